using UnityEngine;
using System;

/// <summary>
/// A screen of the flow: showing activates its GameObject, then lets the screen fill itself.
/// </summary>
public abstract class ScreenBase : MonoBehaviour
{
	protected abstract void OnShowScreen();

	public void ShowScreen()
	{
		gameObject.SetActive(true);
		OnShowScreen();
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void ExitScreen(Action onExited)
	{
		HideScreen();
		if (onExited != null) { onExited(); }
	}
}
