/*
 * Screen layer that only applies branding when shown.
 */
using UnityEngine;

public class SidebarLayer : ProjectScreenBase
{
	protected override void OnShowScreen()
	{
		ScreenBranding();
	}	
}
