using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On-screen log: keeps the logged messages and draws the newest of them.
/// </summary>
public class ScreenDebug : MonoBehaviour
{
	private const int SHOWN = 10;

	private List<string> _log = new List<string>();

	private void Awake()
	{
		Application.logMessageReceived += OnLogMessage;
	}

	private void OnLogMessage(string condition, string stackTrace, LogType type)
	{
		_log.Add(condition);
	}

	private void OnGUI()
	{
		int first = System.Math.Max(0, _log.Count - SHOWN);
		GUI.Label(new Rect(5, Screen.height - 260, 1014, 200), string.Join("\n", _log.GetRange(first, _log.Count - first)));
	}

	public void ClearLog()
	{
		_log.Clear();
	}
}
