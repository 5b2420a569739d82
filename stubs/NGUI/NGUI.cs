// Stand-in for the NGUI user-interface library: only the members that the scripts call. Widgets
// keep what they would show (there is no renderer); tweens time themselves and call their
// onFinished delegates at the end.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow
	}

	public string text = "";
	public Effect effectStyle;
}

public class UISprite : UIWidget
{
	private float _fillAmount = 1f;

	public UIAtlas atlas;
	public string spriteName;

	public float fillAmount
	{
		get { return _fillAmount; }
		set { _fillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
}

public class EventDelegate
{
	private MonoBehaviour _target;
	private string _methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		_target = target;
		_methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) { Host.Send(d._target, d._methodName); }
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Sent by the UI camera to the clicked object.</summary>
	private void OnClick()
	{
		if (isEnabled) { EventDelegate.Execute(onClick); }
	}
}

public static class RealTime
{
	/// <summary>
	/// This returns the scaled Time.deltaTime, whereas NGUI's RealTime.deltaTime is unaffected by
	/// Time.timeScale.
	/// </summary>
	public static float deltaTime { get { return Time.deltaTime; } }
}

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}
}

public abstract class UITweener : MonoBehaviour
{
	private float _factor;

	public float duration = 1f;
	public AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void ResetToBeginning()
	{
		_factor = (direction == AnimationOrTween.Direction.Reverse) ? 1f : 0f;
	}

	public void PlayForward() { Play(AnimationOrTween.Direction.Forward); }

	public void PlayReverse() { Play(AnimationOrTween.Direction.Reverse); }

	private void Play(AnimationOrTween.Direction playDirection)
	{
		direction = playDirection;
		enabled = true;
	}

	private void Update()
	{
		_factor = Mathf.Clamp01(_factor + (int)direction * RealTime.deltaTime / duration);
		if (_factor == ((direction == AnimationOrTween.Direction.Reverse) ? 0f : 1f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

/// <summary>
/// The tween subclasses here only time themselves and animate nothing, whereas NGUI's TweenScale,
/// TweenPosition and TweenAlpha change scale, position and alpha between their from and to values.
/// </summary>
public class TweenScale : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class TweenAlpha : UITweener
{
}
