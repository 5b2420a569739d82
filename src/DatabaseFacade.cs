using UnityEngine;
using System;

/// <summary>
/// Saves users to the active databases; the one active here is the device's PlayerPrefs.
/// </summary>
public class DatabaseFacade : MonoBehaviour
{
	public static DatabaseFacade Instance;

	public UserData _userData = new UserData { _name = "Player" };

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Stores each data pair under "name.key", then calls onSaved when given.
	/// </summary>
	public void saveUserToAllActiveDatabases(UserData user, Action onSaved, Action onFailed)
	{
		foreach (string key in user._data.Keys) { PlayerPrefs.SetString(user._name + "." + key, user._data[key]); }
		if (onSaved != null) { onSaved(); }
	}
}
