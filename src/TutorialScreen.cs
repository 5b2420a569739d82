/*
 * Tutorial screen with no setup on show; Next follows the flow's Next link.
 */
using UnityEngine;

public class TutorialScreen : ScreenBase
{
	public void OnNextPressed()
	{
		Facades<FlowFacade>.Instance.FollowLink("Next");
	}

	protected override void OnShowScreen()
	{
	}

	private void SetSprite(UISprite obj, string image)
	{
		if (obj != null) { obj.spriteName = image; }
	}
}
