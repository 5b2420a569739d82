using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves between the screens (its children) along the links of Flow.txt, a "From Link To" line each.
/// A target with no screen object (the fight) only becomes current.
/// </summary>
public class FlowFacade : MonoBehaviour
{
	private List<string[]> _links = new List<string[]>();
	private string _current;

	private void Awake()
	{
		Facades<FlowFacade>.Instance = this;
		foreach (string line in (Resources.Load("Flow") as TextAsset).text.Split('\n'))
		{
			string[] link = line.Trim().Split(' ');
			if (link.Length == 3) { _links.Add(link); }
		}
	}

	private void Start()
	{
		_current = _links[0][0];
		FindScreen(_current).ShowScreen();
	}

	public void FollowLink(string link)
	{
		foreach (string[] l in _links)
		{
			if (l[0] == _current && l[1] == link)
			{
				ScreenBase from = FindScreen(_current);
				if (from != null) { from.HideScreen(); }
				_current = l[2];
				ScreenBase to = FindScreen(_current);
				if (to != null) { to.ShowScreen(); }
				return;
			}
		}
		Debug.Log("No link " + link + " from " + _current);
	}

	private ScreenBase FindScreen(string screenName)
	{
		foreach (ScreenBase screen in gameObject.GetComponentsInChildren<ScreenBase>(true))
		{
			if (screen.gameObject.name == screenName) { return screen; }
		}
		return null;
	}
}
