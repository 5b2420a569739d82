using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localised strings from Strings.txt, an "Id=Text" line each.
/// </summary>
public class LocalisationFacade : MonoBehaviour
{
	private Dictionary<string, string> _strings = new Dictionary<string, string>();

	private void Awake()
	{
		Facades<LocalisationFacade>.Instance = this;
		foreach (string line in (Resources.Load("Strings") as TextAsset).text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0) { _strings[line.Substring(0, split)] = line.Substring(split + 1).Trim(); }
		}
	}

	/// <summary>
	/// The string with that id; empty when there is none.
	/// </summary>
	public string GetString(string id)
	{
		string text;
		return _strings.TryGetValue(id, out text) ? text : "";
	}
}
