using UnityEngine;

/// <summary>
/// Plays sounds by trigger name: each trigger is a child AudioSource named after it, made on first use.
/// </summary>
public class SFXTriggerManager : MonoBehaviour
{
	public static SFXTriggerManager Instance;

	private void Awake()
	{
		Instance = this;
	}

	public AudioSource Fire(string trigger)
	{
		AudioSource source = null;
		foreach (AudioSource a in gameObject.GetComponentsInChildren<AudioSource>(true))
		{
			if (a.gameObject.name == trigger) { source = a; }
		}
		if (source == null)
		{
			GameObject go = new GameObject(trigger);
			go.transform.parent = transform;
			source = go.AddComponent<AudioSource>();
		}
		source.Play();
		return source;
	}
}
