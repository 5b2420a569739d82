/*
 * Runs team selection. A carousel of FighterPanel objects, one per hero available in this release,
 * scrolls with the left and right buttons. Chosen heroes fill TeamFighterPanel slots, and a slot
 * holding EFighters.NUM_FIGHTERS counts as empty. Update enables Fight only when no slot is empty.
 * Fight copies the first three slots into ManagerFight and follows its link after the exit
 * transition; Random fills the slots with distinct random heroes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectFighterScreen : ProjectScreenBase
{
	private const string TEAM_UNSET = "unknown";
	private const string TEAM_TEMP = "teamSlot1";

	public UIButton _buttonFight;
	public UIButton _buttonLeft;
	public UIButton _buttonRight;

	public UIAtlas _atlasDC;
	public UIAtlas _atlasMarvel;

	public GameObject _fighterPanelPrefab;
	public UIWidget _fighterPanelContainer;
	public UIWidget[] _fighterPanelPositions;
	public TeamFighterPanel[] _teamFighters;

	public float _transitionTime;
	public Easing.EaseType _easeType;

	private List<FighterPanel> _fighterPanels = new List<FighterPanel>();
	private List<GameDefines.EFighters> _fighters;
	private int _currentIndex;
	private int _transitionIndex;
	private bool _hasFullTeam = true;

	public bool _pHasFullTeam
	{
		get { return _hasFullTeam; }
	}

	private void Update()
	{
		_hasFullTeam = true;
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			if (_teamFighters[i]._pFighter == GameDefines.EFighters.NUM_FIGHTERS)
			{
				_hasFullTeam = false;
				break;
			}
		}
		if (_buttonFight != null)
		{
			_buttonFight.isEnabled = _hasFullTeam;
		}
	}

	public void OnLeftPressed()
	{
		// Presses are ignored while the centred panel is still moving, which keeps the index and
		// panel positions in step.
		if (_fighterPanels[_transitionIndex]._pIsTransitioning == false)
		{
			ProjectScreenBase.SoundGUIPress();
			ChangeIndex(false);
			SetOptionData();
		}
	}

	public void OnRightPressed()
	{
		if (_fighterPanels[_transitionIndex]._pIsTransitioning == false)
		{
			ProjectScreenBase.SoundGUIPress();
			ChangeIndex(true);
			SetOptionData();
		}
	}

	public void OnBackPressed()
	{
		ProjectScreenBase.SoundGUIPress();
		Facades<FlowFacade>.Instance.FollowLink("Back");
	}

	public void OnRandomPressed()
	{
		if (Facades<TrackingFacade>.Instance != null)
		{
			// Adding Metrics for the Big Button! :)
			Facades<TrackingFacade>.Instance.LogMetric("Random", "Button", false);
		}
		
		// Works on a copy so ManagerFight's list is untouched; each pick is removed so no hero is
		// drawn twice, and this assumes at least as many heroes as slots.
		List<GameDefines.EFighters> fighters = new List<GameDefines.EFighters>(ManagerFight._pInstance._pHerosAvailableInReleaseList);
		ResetTeam();
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			int index = UnityEngine.Random.Range(0, fighters.Count);
			// SetTeamFighter skips a hero whose swap counterpart is already chosen, so a slot can
			// stay empty.
			SetTeamFighter(fighters[index]);
			fighters.RemoveAt(index);
		}

		GameDefines.GlobalDefines._randomTeam = true;

		//Sound
		ProjectScreenBase.SoundGUIPress();

		Facades<FlowFacade>.Instance.FollowLink("Random");
	}

	public void OnFightPressed()
	{
		// Evaluate the right enemies for the match, e.g. to avoid replaying the same enemy twice
		ManagerFight._pInstance.ChooseEnemiesForMatch();

		//Sound
		ProjectScreenBase.SoundGUIPress();

		// Copy team onto game based fighter team
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			// Slot i maps to player i + 1; slots beyond the third are not copied.
			switch (i)
			{
				case 0: ManagerFight._pInstance._pTeamPlayer1 = _teamFighters[i]._pFighter;
					break;
				case 1: ManagerFight._pInstance._pTeamPlayer2 = _teamFighters[i]._pFighter;
					break;
				case 2: ManagerFight._pInstance._pTeamPlayer3 = _teamFighters[i]._pFighter;
					break;
				default:
					break;
			}
		}

		ExitScreen(
			delegate
			{
				Facades<FlowFacade>.Instance.FollowLink("Fight");
			}
		);
	}

	//--------------
	/// SetTeamFighter
	public void SetTeamFighter(GameDefines.EFighters fighter)
	{
		// Places the hero in the first empty slot; does nothing if it or its swap counterpart is
		// already chosen, or if every slot is full.
		if (IsFighterInTeam(fighter) == true)
		{
			return;
		}
		
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			if (_teamFighters[i]._pFighter == GameDefines.EFighters.NUM_FIGHTERS)
			{
				_teamFighters[i].SetFighterData(fighter);
				break;
			}
		}
	}

	//--------------
	/// IsFighterInTeam
	public bool IsFighterInTeam(GameDefines.EFighters fighter)
	{
		// check against already chosen team members
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			// A hero also counts as chosen when it is the _swapType of a chosen hero; the
			// NUM_FIGHTERS check keeps empty slots from indexing _fighters.
			if (_teamFighters[i]._pFighter == fighter)
			{
				return true;
			}
			else if (_teamFighters[i]._pFighter < GameDefines.EFighters.NUM_FIGHTERS 
				&& GameDefines.GlobalDefines._fighters[(int)_teamFighters[i]._pFighter]._swapType == fighter)
			{
				return true;
			}
		}

		return false;
	}

	public void ResetTeam()
	{
		for (int i = 0; i < _teamFighters.Length; i++)
		{
			// setScreen also reapplies branding colours to the slot.
			_teamFighters[i].setScreen(this);
			_teamFighters[i].ResetFighterData();
		}
	}

	protected override void OnShowScreen()
	{
		_currentIndex = 0;
		GameDefines.GlobalDefines._randomTeam = false;


		//Localise the fighter data from the fighters INT list.
		_fighters = ManagerFight._pInstance._pHerosAvailableInReleaseList;
		ScreenBranding();
		SetFighters();
		SetPanelPositions(0.0f);
		ResetTeam();
		SetOptionData();
		ScreenShadowText();
	}

	/// <summary>
	/// Resizes the panel pool to the hero count, adding clones or destroying from the front, then
	/// gives panel i hero i and carousel index i.
	/// </summary>
	private void SetFighters()
	{
		if (_fighterPanels.Count < _fighters.Count)
		{
			while (_fighterPanels.Count < _fighters.Count)
			{
				GameObject go = (GameObject)GameObject.Instantiate(_fighterPanelPrefab);
				go.transform.parent = _fighterPanelContainer.transform;
				go.transform.localScale = Vector3.one;
				FighterPanel panel = go.GetComponent<FighterPanel>();
				panel.setScreen(this);
				_fighterPanels.Add(panel);
			}
		}
		else if (_fighterPanels.Count > _fighters.Count)
		{
			while (_fighterPanels.Count > _fighters.Count)
			{
				GameObject go = _fighterPanels[0].gameObject;
				_fighterPanels.RemoveAt(0);
				GameObject.Destroy(go);
			}
		}

		for (int i = 0; i < _fighterPanels.Count; i++)
		{
			_fighterPanels[i].SetFighterData(_fighters[i], i);
		}
	}

	private void SetOptionData()
	{
		if (_buttonLeft != null)
		{
			_buttonLeft.isEnabled = _currentIndex > 0;
		}
		if (_buttonRight != null)
		{
			_buttonRight.isEnabled = _currentIndex < _fighters.Count - 1;
		}
	}

	private void ChangeIndex(bool doIncrement)
	{
		// Stops at either end of the list.
		if ((doIncrement == true && _currentIndex >= _fighters.Count - 1) || (doIncrement == false && _currentIndex <= 0))
		{ return; }

		_currentIndex += (doIncrement == true ? 1 : -1);
		SetPanelPositions(_transitionTime);

		//Refresh page displayed labels - prefer for this refresh to be called to reset the panels over the current one also.
		ScreenShadowText();
	}

	/// <summary>
	/// Positions panels relative to _currentIndex. E.g. with 5 positions the middle is 2; at
	/// _currentIndex 3, fighter 1 goes to position 0 and fighter 6 maps to 5, so it is hidden. The
	/// centred panel's list index goes to _transitionIndex.
	/// </summary>
	private void SetPanelPositions(float transitionTime)
	{
		int middle = Mathf.FloorToInt(_fighterPanelPositions.Length / 2f);
		for (int i = 0, ii = _fighterPanels.Count; i < ii; i++)
		{
			int index = _fighterPanels[i]._fighterIndex - _currentIndex + middle;
			if (index < 0 || index >= _fighterPanelPositions.Length)
			{
				_fighterPanels[i].hide();
			}
			else
			{
				_fighterPanels[i].moveTo(_fighterPanelPositions[index], transitionTime, (index == middle));
				if (index == middle)
				{
					_transitionIndex = i;
				}
			}
		}
	}
}
