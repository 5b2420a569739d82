using UnityEngine;

/// <summary>
/// A developer's own log lines.
/// </summary>
public static class PersonalLogs
{
	public static void EvriRix(string message, Object context)
	{
		Debug.Log(message, context);
	}
}
