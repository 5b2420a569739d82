/*
 * One team slot on the selection screen, holding the chosen hero, with NUM_FIGHTERS meaning empty.
 * It swaps between a placeholder sprite and the hero's loaded texture. SelectFighterScreen fills
 * it with SetFighterData and clears it with ResetFighterData; the delete button clears it too.
 */
using UnityEngine;

public class TeamFighterPanel : MonoBehaviour
{
	public UIButton _fighterDelete;
	public UISprite _fighterImage;
	public UITexture _fighterTexture;

	private const string TEAM_UNSET = "unknown";
	private const string TEAM_TEMP = "BATMAN";

	private SelectFighterScreen _screen;
	private GameDefines.EFighters _fighter = GameDefines.EFighters.NUM_FIGHTERS;

	public GameDefines.EFighters _pFighter
	{
		get { return _fighter; }
		set { _fighter = value; }
	}

	public void setScreen(SelectFighterScreen screen)
	{
		_screen = screen;

		//Mandatory Branding for Colours
		ComponentBranding[] cb = gameObject.GetComponentsInChildren<ComponentBranding>(true);
		PersonalLogs.EvriRix("COLOURING TEXTURE" + cb.Length.ToString(), null);
		foreach (ComponentBranding c in cb) { c.setBrandingColor(); }
	}

	public void OnDeletePressed()
	{
		SoundGUIPress();
		// A hand-edited team no longer counts as random for the RandomTeam stat.
		GameDefines.GlobalDefines._randomTeam = false;
		ResetFighterData();
	}

	public void SetFighterData(GameDefines.EFighters fighter)
	{
		_fighter = fighter;
		SetTexture(_fighterTexture, fighter.ToString());
		if (_fighterDelete != null)
		{
			_fighterDelete.gameObject.SetActive(true);
		}
	}

	//--------------
	/// ResetFighterData
	public void ResetFighterData()
	{
		_fighter = GameDefines.EFighters.NUM_FIGHTERS;
		SetTexture(_fighterTexture, null);
		if (_fighterDelete != null)
		{
			_fighterDelete.gameObject.SetActive(false);
		}
	}

	private void SetText(UILabel obj, string text)
	{
		if (obj != null) { obj.text = text; }
	}

	private void SetSprite(UISprite obj, string image)
	{
		if (obj != null) 
		{ 
			// Needs setScreen called first, because the atlases come from the owning screen.
			obj.atlas = (GameDefines.GlobalDefines._pMarvel == true) ? _screen._atlasMarvel : _screen._atlasDC;
			obj.spriteName = image; 
		}
	}

	/// <summary>
	/// A null id shows the placeholder and makes the texture fully transparent; otherwise the
	/// placeholder is hidden and the hero texture shown opaque, so _fighterImage must be assigned
	/// whenever the texture is.
	/// </summary>
	private void SetTexture(UITexture obj, string fighterId)
	{
		if (obj != null)
		{
			if (fighterId == null)
			{
				_fighterImage.gameObject.SetActive(true);
				obj.color = new Color(1, 1, 1, 0.0f);
			}
			else
			{
				_fighterImage.gameObject.SetActive(false);
				obj.mainTexture = Facades<CharacterLoader>.Instance.GetCharacterTexture(fighterId);
				obj.color = new Color(1, 1, 1, 1.0f);
			}
		}
	}

	//----------------------
	// Sound Boards
	private void SoundGUIPress()
	{
		if (SFXTriggerManager.Instance != null)
		{
			AudioSource aso = SFXTriggerManager.Instance.Fire("GUIBack");
			if (aso != null)
			{
				aso.ignoreListenerPause = true; // So if game paused results whilstr true still play
			}
		}
	}

}
