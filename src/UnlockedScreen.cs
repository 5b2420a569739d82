/*
 * On show, sets a fixed item label and applies branding and shadow text; Next follows the flow
 * link.
 */
using UnityEngine;

public class UnlockedScreen : ProjectScreenBase
{

	public UILabel _itemLabel;
	public UISprite _itemImage;

	public void OnNextPressed()
	{
		Facades<FlowFacade>.Instance.FollowLink("Next");
	}

	protected override void OnShowScreen()
	{
		SetText(_itemLabel, "BATMAN UTILITY BELT");
		ScreenBranding();
		ScreenShadowText();
	}
}
