using UnityEngine;

/// <summary>
/// One fighter of the select screen's carousel; only the centre panel's button takes clicks.
/// </summary>
public class FighterPanel : MonoBehaviour
{
	public UITexture _fighterTexture;
	public UILabel _fighterName;

	[HideInInspector]
	public int _fighterIndex;

	private SelectFighterScreen _screen;
	private GameDefines.EFighters _fighter;
	private bool _isTransitioning;
	private Vector3 _from;
	private Vector3 _to;
	private float _time;
	private float _elapsed;

	public bool _pIsTransitioning
	{
		get { return _isTransitioning; }
	}

	public void setScreen(SelectFighterScreen screen)
	{
		_screen = screen;
	}

	public void SetFighterData(GameDefines.EFighters fighter, int index)
	{
		_fighter = fighter;
		_fighterIndex = index;
		gameObject.name = fighter.ToString();
		_fighterTexture.mainTexture = Facades<CharacterLoader>.Instance.GetCharacterTexture(fighter.ToString());
		_fighterName.text = fighter.ToString();
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the panel and moves it to the target's position: at once when time is 0, else eased
	/// over that time.
	/// </summary>
	public void moveTo(UIWidget target, float time, bool centre)
	{
		gameObject.SetActive(true);
		GetComponent<UIButton>().isEnabled = centre;
		_from = transform.localPosition;
		_to = target.transform.localPosition;
		_time = time;
		_elapsed = 0;
		_isTransitioning = time > 0;
		if (!_isTransitioning) { transform.localPosition = _to; }
	}

	private void Update()
	{
		if (!_isTransitioning) { return; }
		_elapsed += Time.deltaTime;
		transform.localPosition = Vector3.Lerp(_from, _to, Easing.Ease(_screen._easeType, Mathf.Clamp01(_elapsed / _time)));
		_isTransitioning = _elapsed < _time;
	}

	/// <summary>
	/// Sent by the UI camera when the panel is clicked.
	/// </summary>
	private void OnClick()
	{
		ProjectScreenBase.SoundGUIPress();
		_screen.SetTeamFighter(_fighter);
	}
}
