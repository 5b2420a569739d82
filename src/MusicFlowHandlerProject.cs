using UnityEngine;

/// <summary>
/// Plays the music for a moment of the flow through the sound triggers.
/// </summary>
public class MusicFlowHandlerProject : MonoBehaviour
{
	public enum EMusicInstance
	{
		WIN,
		LOSE
	}

	private static MusicFlowHandlerProject _instance;

	public static MusicFlowHandlerProject _pInstance { get { return _instance; } }

	private void Awake()
	{
		_instance = this;
	}

	public void PlaySoundConnection(EMusicInstance music)
	{
		if (SFXTriggerManager.Instance != null) { SFXTriggerManager.Instance.Fire(music.ToString()); }
	}
}
