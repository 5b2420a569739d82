using UnityEngine;

/// <summary>
/// Screen with the project's shared helpers: branding, shadowed text, localised text and navigation.
/// </summary>
public abstract class ProjectScreenBase : ScreenBase
{
	protected void ScreenBranding()
	{
		foreach (ComponentBranding c in gameObject.GetComponentsInChildren<ComponentBranding>(true)) { c.setBrandingColor(); }
	}

	protected void ScreenShadowText()
	{
		foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>(true)) { label.effectStyle = UILabel.Effect.Shadow; }
	}

	protected void SetText(UILabel obj, string text)
	{
		if (obj != null) { obj.text = text; }
	}

	/// <summary>
	/// Sets the localised string, or the id itself where there is none.
	/// </summary>
	protected void SetLocalText(UILabel obj, string id)
	{
		string text = Facades<LocalisationFacade>.Instance.GetString(id);
		SetText(obj, string.IsNullOrEmpty(text) ? id : text);
	}

	protected void Navigate(string link)
	{
		SoundGUIPress();
		Facades<FlowFacade>.Instance.FollowLink(link);
	}

	public static void SoundGUIPress()
	{
		if (SFXTriggerManager.Instance != null) { SFXTriggerManager.Instance.Fire("GUIPress"); }
	}
}
