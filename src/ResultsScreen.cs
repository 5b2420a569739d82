/*
 * Runs the post-fight results screen. OnShowScreen builds this round's stud awards (victory 100 or
 * 0, studs picked up, pickups times 25, and 100 more when three team members are alive) and writes
 * the fight's stats into the achievement system. It then starts the first award's tween. Update
 * counts each award into the persistent totalStuds stat over _addTime seconds and moves the
 * progress bar toward the next Unlocks threshold. Update pauses while a stud tween or the unlock
 * panel is up. Achievements reported through OnAchievementCompleted are queued and shown one at a
 * time, each counting its REWARD into the same stat, and tween callbacks clear the flags that let
 * Update advance. When the queue is empty, the buttons are enabled and the total is saved.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ResultsScreen : ProjectScreenBase , AchievementSystem.IAchievementListener {



    public TweenScale[] _scoreStud;
	/// <summary>
	/// One object per score row, indexed by _scoreIndex; playStudTweens replays every TweenScale
	/// beneath the current one, so it needs an entry for each award in _scores (three or four).
	/// </summary>
	public GameObject[] _scoreStuds;
	public UILabel	 _totalLabel;
	public UILabel _totalShadowLabel;
	public UIButton _nextButton;
	public UIButton _retryButton;
	
	public GameObject _achievementPanelRef;
	public AchievementPanel _achiRef;
	public UISprite _fillBar;
	public UILabel _studsValueLabel;
	public UILabel _victoryValueLabel;
	public UILabel _victoryTextLabel;
	public UILabel _bonusValueLabel;
	public UILabel _studsCollectedValueLabel;
	public UILabel _titleLabel;
	public UILabel _titleShadowLabel;
	public GameObject _flawlessLabel;
	
	public GameObject _unlockPanel;
	public TweenPosition _unlockPanelTween;
	public UIButton _unlockPanelButton;
	public UILabel _unlockLabel;
	public UISprite _unlockSprite;
	public UIAtlas _itemsAtlas;
	

	/// <summary>
	/// Sum of this round's awards plus each non-unlock achievement's REWARD; it is only logged,
	/// while saveTotalScore reads the totalStuds stat instead.
	/// </summary>
	private int _totalScoreForSavingPurposes;
	/// <summary>
	/// Awards in display order; e.g. a win with 37 studs, 2 pickups and three alive gives [100, 37,
	/// 50, 100].
	/// </summary>
	private List<int>	_scores = new List<int>();
	private int			_scoreIndex;
	/// <summary>
	/// Completed achievements outside the Unlocks category, shown in order by walking _achiIndex
	/// from 0.
	/// </summary>
	private List<Achievement> _achiList = new List<Achievement>();
	private List<Achievement> _unlockList = new List<Achievement>();
	private int _unlockCount = 0;
	/// <summary>
	/// Indexes into AchievementSystem.Instance.achievements for the Unlocks category; the threshold
	/// lookups scan them in this order, and _unlockCount caches the length.
	/// </summary>
	private int[] _unlockCatIndices;
	

	/// <summary>
	/// _studTween and _unlockPanelFlag make Update return early until their tweens report done;
	/// _achiPanelFlag marks an achievement panel on screen and _achiAward starts counting its
	/// reward.
	/// </summary>
	private bool _achiPanelFlag;
	private bool _unlockPanelFlag;
	private bool _studTween;
	private bool _resultsDone;
	private bool _achiDone;
	private bool _achiAward;
	/// <summary>
	/// Set by updateStudsProgress once no Unlocks achievement is left incomplete; it makes every
	/// count finish in one frame and skips stud tweens.
	/// </summary>
	private bool _maxLevel;
	
	/// <summary>
	/// Seconds spent counting each award.
	/// </summary>
	private double _addTime = 1.0;
	private double _scDelta;
	private double _scTimer;
	/// <summary>
	/// _tempStuds is the part of the current award counted so far, _baseStuds the totalStuds value
	/// before that award began, and _studsAwarded the award's full size.
	/// </summary>
	private double _tempStuds;
	private double _baseStuds;
	private double _studsAwarded;
	private int	_achiIndex;


	public void Awake()
	{
		if (AchievementSystem.Instance != null)
		{
			AchievementSystem.Instance.RegisterForNotifications(this);
		}
		else
		{
			Debug.LogError("Achievement Sytem not found!");
		}
	}


	public void Update()
	{
		// Wait for the tween to finish before proceeding.
		if(_studTween) { return; }
		// The unlock panel is showing; counting resumes after onUnlockTweenDone clears this on the
		// panel's reverse tween.
		if(_unlockPanelFlag) { return; }


		// Derives the partial count from the timer; e.g. 0.25 s into an award of 40 with _addTime
		// 1.0 gives _tempStuds 10.
		calculateScores();
		// Phase one counts the round's awards; once _resultsDone is set, the else branch handles
		// achievements.
		if (_scoreIndex <= _scores.Count && _resultsDone == false)
		{
			// Increment our delta timer...
			_scTimer += RealTime.deltaTime;
			// At max level the timer jumps to the end, so each award completes in a single frame.
			if(_maxLevel) { _scTimer = _addTime; }

			//if timer is over...
			if (_scTimer >= _addTime) 
			{
				// Clamping makes the final calculateScores yield exactly _studsAwarded, so the
				// whole award is added with no fraction lost.
				_scTimer = _addTime;
				
				// Do Final Delta Count calculation.
				calculateScores();
				updateStudsProgress();
				// Rebase on the value just written so the next award counts on top of it;
				// otherwise its partial values would be added to the old base and the previous
				// award would vanish from the stat.
				_baseStuds = AchievementSystem.Instance.stats.GetStatInteger("totalStuds");

	
				// Move to next Score.
				_scoreIndex+=1;
				// Each further award replays its row's stud tween, which blocks Update until
				// onStudTweenDone.
				if (_scoreIndex < _scores.Count) 
				{
					// init values.
					_scTimer = 0.0f;
					_tempStuds= 0.0f;
					playStudTweens();
					_studsAwarded = _scores[_scoreIndex];
				}
				else 
				{
					_resultsDone = true;
					_studsAwarded = 0.0f;
					_scTimer = 0.0f;
					_tempStuds= 0.0f;
				}
			}
		}
		else
		{
			// Phase two: when every queued achievement has faded out, the buttons are enabled, the
			// total is saved and achievements are written to prefs; _achiDone keeps this to once.
			if(_achiIndex >= _achiList.Count && _achiDone == false)
			{
				_achiDone = true;
				onIntroFinished();

				Debug.LogError("Total studs earned: " + _totalScoreForSavingPurposes);

				AchievementSystem achi = AchievementSystem.Instance;
				if (achi != null)
				{
					achi.saveAchievementsToPrefs();
				}
				return;
			}
			else
			{
				// Shows the next queued achievement; populateAchiPanel loads its REWARD into
				// _studsAwarded, and counting waits until onAchiTweenPosDone sets _achiAward.
				if (_achiPanelFlag == false && _achiIndex < _achiList.Count)
				{
					populateAchiPanel();
					ScreenBranding();
					ScreenShadowText();
					_achievementPanelRef.SetActive(true);

					// At max level the panel's scale tweens are turned off.
					disableAchiStudTween(!_maxLevel);				

					_achiPanelFlag = true;
					_achiAward = false;
				}

				// Counts the reward exactly as in phase one, then starts the fade whose end,
				// onAlphaTweenDone, advances to the next achievement.
				if (_achiAward)
				{
					_scTimer += RealTime.deltaTime;

					if (_scTimer >= _addTime) 
					{
						_scTimer = _addTime;
						
						// Do Final Delta Count calculation.
						calculateScores();
						updateStudsProgress();
						_baseStuds = AchievementSystem.Instance.stats.GetStatInteger("totalStuds");

						_scTimer = 0.0f;
						_tempStuds= 0.0f;

						_achiAward = false;

						fadeAchievementPanel();
					}
				}
			}
		}

		//Continue Updating Studs for Achievements
		if(_resultsDone == false)
		{
			// Writes the partial count to the stat and labels every frame while awards or an
			// achievement reward are being counted.
			updateStudsProgress();
		}
		else
		{
			if(_achiAward)
			{
				updateStudsProgress();
			}
		}


		// Testing purposes
		if(Input.GetKeyDown(KeyCode.A) && _achiPanelFlag == false) 
		{
			_achievementPanelRef.SetActive(true);
			_achiPanelFlag = true;
		}
		// F5 reruns OnShowScreen, rebuilding the awards and writing this fight's stats again.
		if(Input.GetKeyDown(KeyCode.F5)) 
		{
			OnShowScreen();
		}

	
	}


	public void OnRetryPressed(){ Navigate("Retry"); }
	public void OnNextPressed(){ Navigate("Next"); }
	public void OnNewUnlocked(){ Navigate("Unlocked"); }

	
	/// <summary>
	/// Plays the unlock panel's tween backwards; onUnlockTweenDone sees the Reverse direction and
	/// closes the panel.
	/// </summary>
	public void OnUnlockButton()
	{
		_unlockPanelButton.isEnabled = false;
		_unlockPanelTween.PlayReverse();
		_unlockPanelTween.enabled = true;
	}
	
	public bool HasGameObject()
	{
		return(true);
	}
	
	public void OnStatChanged(string statName)
	{
	}
	
	public void OnAchievementChanged(string achiName, Achievement achi)
	{
	}
	
	/// <summary>
	/// Non-Unlocks achievements are queued, and their REWARD is parsed with int.Parse, which throws
	/// on non-numeric text. Unlocks for pickups invalid in this game or needing a later release are
	/// ignored. Any other unlock opens the unlock panel at once and sets _unlockPanelFlag, so
	/// Update waits.
	/// </summary>
	public void OnAchievementCompleted(string achiName, Achievement achi)
	{
		// When _pPartnerVersion is true, completions are ignored entirely.
		if (GameDefines.GlobalDefines._pPartnerVersion == true) { return; }

		// Unlock ID
		if (achi.category != "Unlocks")
		{
			Debug.Log(achiName + " completed");
			_achiList.Add(achi);
			string studString = achi.GetMetaString("REWARD");
			_totalScoreForSavingPurposes += int.Parse(studString);
		}
		else
		{
			GameDefines.EPickupType type = PoolPickUp.GetTypeFromString(achi.GetMetaString("PICKUP"));
			if (!ActorPickUp.ValidGame(type) || GameDefines.GlobalDefines._pReleaseId < ActorPickUp.RequiredRelease(type))
			{
				Debug.Log("Silently ignored achi: " + achiName + " as it is an unlock for a version of the game not yet available");
			}
			else
			{
				Debug.Log(achiName + " completed");
				_unlockList.Add(achi);
				_unlockPanelFlag = true;
				SetLocalText(_unlockLabel, achi.GetMetaString("NODEID"));
				SetItemImage(_unlockSprite, PoolPickUp.GetTypeFromString(achi.GetMetaString("PICKUP")));
				_unlockPanelTween.ResetToBeginning();
				_unlockPanelTween.enabled = true;
				_unlockPanel.SetActive(true);
				// The button stays disabled until the forward slide ends and onUnlockTweenDone
				// enables it.
				_unlockPanelButton.isEnabled = false;
			}
		}
	}

	//--------------
	/// SetItemImage
	public void SetItemImage(UISprite obj, GameDefines.EPickupType type)
	{
		// this expects that the type has already been pre-checked to see if it is valid to show
		if (type >= GameDefines.EPickupType.NUM_PICKUPS) { return; }

		
		if(obj == null) { return; }
		if(_itemsAtlas == null) { return; }
		
		obj.atlas = _itemsAtlas;
		// The sprite name is the enum member's name, so the atlas needs a sprite named after each
		// pickup type.
		obj.spriteName = type.ToString();
	}

	/// <summary>
	/// After the reverse (closing) play, restores the forward direction, rewinds, hides the panel
	/// and releases Update; after the forward play, enables the close button.
	/// </summary>
	public void onUnlockTweenDone()
	{
		if (_unlockPanelTween.direction == AnimationOrTween.Direction.Reverse)
		{
			_unlockPanelTween.PlayForward();
			_unlockPanelTween.ResetToBeginning();
			_unlockPanel.SetActive(false);
			_unlockPanelFlag = false;
		}
		else
		{
			_unlockPanelButton.isEnabled = true;
		}
	}


	/// <summary>
	/// Ends one achievement display and rewinds the panel's child tweens so the next display
	/// replays them. Alpha tweens stay disabled until fadeAchievementPanel, and scales are restored
	/// to full size.
	/// </summary>
	public void onAlphaTweenDone()
	{
		_achievementPanelRef.SetActive(false);

		//Get all tweens in achiPanel & reset..
		TweenPosition[] pos = _achievementPanelRef.GetComponentsInChildren<TweenPosition>(true);
		TweenAlpha[] alpha = _achievementPanelRef.GetComponentsInChildren<TweenAlpha>(true);
		TweenScale[] scale = _achievementPanelRef.GetComponentsInChildren<TweenScale>(true);

		for (int i=0; i < pos.Length; i++) {
			pos[i].ResetToBeginning();
			pos[i].enabled = true;
		}
		for (int i=0; i < alpha.Length; i++) {
			alpha[i].ResetToBeginning();
			alpha[i].enabled = false;
		}
		for (int i=0; i < scale.Length; i++) {
			scale[i].ResetToBeginning();
			scale[i].enabled = true;
			scale[i].transform.localScale = Vector3.one;
		}



		// Clearing the flag lets Update populate the next achievement or, past the end, finish
		// phase two.
		_achiPanelFlag = false;
		_achiIndex++;
	}


	public void onStudTweenDone()
	{
		_studTween = false;
	}

	public void onAchiTweenPosDone()
	{
		_achiAward= true;
	}


	/// <summary>
	/// Rebuilds the awards from ManagerFight and GlobalDefines and resets counting state. It
	/// records fight stats, reads the unlock thresholds, and starts row 0's stud tween with the
	/// buttons disabled.
	/// </summary>
	protected override void OnShowScreen()
	{
		// Clear Scores, and Repopulate for this Round
		_scores.Clear();

		// Victory?
		if(ManagerFight._pInstance._pPlayerWon)
		{
			MusicFlowHandlerProject._pInstance.PlaySoundConnection(MusicFlowHandlerProject.EMusicInstance.WIN);
			_scores.Add(100);
			_totalScoreForSavingPurposes = 100;
			_victoryTextLabel.text = Facades<LocalisationFacade>.Instance.GetString("Results.TitleWin");
			_victoryValueLabel.text = "100";
		}
		else
		{
			MusicFlowHandlerProject._pInstance.PlaySoundConnection(MusicFlowHandlerProject.EMusicInstance.LOSE);
			_scores.Add(0);
			_totalScoreForSavingPurposes = 0;
			_victoryTextLabel.text = Facades<LocalisationFacade>.Instance.GetString("Results.TitleLose");
			_victoryValueLabel.text = "0";
		}

		// Studs Picked Up In-Game
		_scores.Add(GameDefines.GlobalDefines._inGameStuds);
		_studsCollectedValueLabel.text = "" + GameDefines.GlobalDefines._inGameStuds;
		_totalScoreForSavingPurposes +=  GameDefines.GlobalDefines._inGameStuds;

		// Pickups?
		int pickupVal =  GameDefines.GlobalDefines._pickUpsCollected * 25;
		_scores.Add(pickupVal);
		_bonusValueLabel.text = pickupVal.ToString();
		_totalScoreForSavingPurposes +=  pickupVal;

		// Jobbed!!
		if (ManagerFight._pInstance.GetTeamMembersAlive() == 3)
		{
			_scores.Add(100);
			_totalScoreForSavingPurposes += 100;
			_flawlessLabel.SetActive(true);
		}
		else
		{
			_flawlessLabel.SetActive(false);
		}


		//Init the values.
		_studsAwarded = _scores[0];
		_scTimer = 0.0f;
		_tempStuds= 0.0f;

		//Reset
		_achiPanelFlag = false;
		_unlockPanelFlag = false;
		_resultsDone = false;
		_scDelta = 0.0f;
		_achiIndex = 0;
		_achiDone = false;
		// Cleared before updateAchievementStats so the queue starts empty for completions reported
		// from here on.
		_achiList.Clear();
		_unlockPanelTween.enabled = false;


		//Update Achievements & Stats
		updateAchievementStats();

		//Get Total and Next Achievements
		_unlockCatIndices = AchievementSystem.Instance.GetAchievementIndexesInCategory("Unlocks");
		_unlockCount = _unlockCatIndices.Length;

		_baseStuds = AchievementSystem.Instance.stats.GetStatInteger("totalStuds");

		// The first call shows the current total with no partial count and sets _maxLevel if every
		// unlock is done.
		updateStudsProgress();



		// Prep for Ran of Tween Effect...
		_scoreIndex = 0;

		playStudTweens();
		ScreenBranding();
		ScreenShadowText();
		setButtonsEnabled(false);
		if(_titleLabel != null && _titleShadowLabel != null && Facades<LocalisationFacade>.Instance != null)
		{
			_titleLabel.text = Facades<LocalisationFacade>.Instance.GetString("Results.Title");
			_titleShadowLabel.text = _titleLabel.text;
		}
	}


	/// <summary>
	/// Skipped at max level, so Update is never blocked there.
	/// </summary>
	private void playStudTweens()
	{
		if(_maxLevel) { return;}
		TweenScale[] ts = _scoreStuds[_scoreIndex].GetComponentsInChildren<TweenScale>(true);

		foreach (TweenScale t in ts) {
			t.ResetToBeginning();
			t.enabled = true;
			t.PlayForward();
		}
		_studTween = true;
	}
	

	/// <summary>
	/// Linear count over _addTime; e.g. award 100, _addTime 1.0, timer 0.3 gives _tempStuds 30, and
	/// _scDelta is the time per stud, 0.01.
	/// </summary>
	private void calculateScores()
	{
		_scDelta = _addTime / _studsAwarded;
		_tempStuds = (_scTimer*_studsAwarded)/_addTime;
	}
	
	
	/// <summary>
	/// Writes base plus partial count to totalStuds and shows progress toward the next Unlocks
	/// threshold. The fill is (stud − last) / (next − last); e.g. last 500, next 1000 and stud 750
	/// give 0.5.
	/// </summary>
	private void updateStudsProgress()
	{
		// Handles over Flow of Score
		int check = (int.MaxValue - (int)_tempStuds);	
		// Tested before adding: if the base exceeds int.MaxValue minus the partial count, the sum
		// cannot fit in an int, so stud is pinned at int.MaxValue.
		bool overflow =  (check < _baseStuds);
		
		// Get & Update Current Stat
		int stud = (int)(_baseStuds + _tempStuds);
		if(overflow){ stud = int.MaxValue; }

		
		

	
		// Get Current Levels for Achievements & Stats
		
		int catNext = nextUnlockStudValue();
		// Each threshold is the stat named by an unlock's first rule's valBName.
		int catLast =  lastUnlockStudValue();

		//No further unlocks, hold at the last level
		if(catNext < 0 ) 
		{ 
			catNext = catLast; 
			_maxLevel = true;
		}


		_studsValueLabel.text = stud + " / " + catNext;

		double valueDiff = 1.0f/ (catNext - catLast);
		double studDiff = stud- catLast;
		//if we've over,  make up the diff
		if(stud == catNext)
		{
			studDiff = 1.0f;
		}

		_fillBar.fillAmount = (float)(studDiff* valueDiff);
		// Writing the stat each frame makes the saved total follow the on-screen count.
		AchievementSystem.Instance.stats.SetStatInteger("totalStuds",stud);
	}
	
	
	
	public void fadeAchievementPanel()
	{
		TweenAlpha[] alpha = _achievementPanelRef.GetComponentsInChildren<TweenAlpha>(true);
		for (int i=0; i < alpha.Length; i++) {
			alpha[i].enabled = true;
		}
	}


	/// <summary>
	/// Passing true enables and false disables every scale tween under the achievement panel.
	/// </summary>
	private void disableAchiStudTween(bool show)
	{
		TweenScale[] ts = _achievementPanelRef.GetComponentsInChildren<TweenScale>(true);
		foreach (TweenScale t in ts) {
			t.enabled = show;
		}
	}


	
	
	/// <summary>
	/// Loads achievements from prefs, writes this fight's results into stats, then saves.
	/// BattleWon, TeamCount and RandomTeam are set only after a win. FightCount goes up by one on
	/// each call.
	/// </summary>
	private void updateAchievementStats()
	{
		AchievementSystem ach = AchievementSystem.Instance;


		if (ach != null)
		{
			ach.loadAchievementsFromPrefs();


			//Base Stat, this lets us start at 0 score.
			int stud = ach.stats.GetStatInteger("totalStuds");
			ach.stats.SetStatInteger("totalStuds",stud);

			// Boss Battle Win?
			if(ManagerFight._pInstance._pPlayerWon == true)
			{
				ach.stats.SetStatBoolean("BattleWon",true);
		
				// Team Count?
				int members = ManagerFight._pInstance.GetTeamMembersAlive();
				ach.stats.SetStatInteger("TeamCount",members);
		
				
				if(GameDefines.GlobalDefines._randomTeam == true)
				{
					ach.stats.SetStatBoolean("RandomTeam",true);
				}
			}


			// Mega SJ Count...
			ach.stats.SetStatInteger("SuperMegaJumps",GameDefines.GlobalDefines._megaSuperJumpCount);
			
			// Get Total Fightcount & Set it.
			int fightStat = ach.stats.GetStatInteger("FightCount");
			fightStat = fightStat +1;
			
			// Update achievement State
			ach.stats.SetStatInteger("FightCount",fightStat);
			
			// Tagged Partner?
			ach.stats.SetStatBoolean("TagTeamMate",GameDefines.GlobalDefines._taggedTeamMate);
		
			// PickUps?
			ach.stats.SetStatInteger("PickUpCount",GameDefines.GlobalDefines._pickUpsCollected);
		
			// Drum Stick Kill?
			ach.stats.SetStatBoolean("DrumStickKill",GameDefines.GlobalDefines._drumStickKill);


			//Save Stats , then the new achievements unlocked.
			ach.saveAchievementsToPrefs();

		}
	}
	
	
	/// <summary>
	/// Returns the threshold of the first incomplete Unlocks achievement in index order, or −1 when
	/// all are complete.
	/// </summary>
	private int nextUnlockStudValue()
	{
		//Get Current Levels for Achievements & Stats
		for (int i = 0; i < _unlockCount; i++) 
		{
			int index =_unlockCatIndices[i];
		
			if(AchievementSystem.Instance.achievements[index].completed == false)
			{
				string valueBName = AchievementSystem.Instance.achievements[index].rulePairs[0].valBName;
				int catNext = AchievementSystem.Instance.stats.GetStatInteger(valueBName);
				return (catNext);
			}
		}
		return (-1);
	}
	
	/// <summary>
	/// Returns the threshold of the last completed Unlocks achievement in index order, or 0 when
	/// none is complete, so the bar starts from zero.
	/// </summary>
	private int lastUnlockStudValue()
	{
		int completedCount = 0;
		int catLastI = 0;
		
		for (int i = 0; i < _unlockCount; i++) 
		{
			int index =_unlockCatIndices[i];
			if(AchievementSystem.Instance.achievements[index].completed)
			{
				completedCount++;
				catLastI = index;
			}
		}
		
		//Base Lvl - First
		if(completedCount == 0) { return(0); }
		
		string valueBName = AchievementSystem.Instance.achievements[catLastI].rulePairs[0].valBName;
		int studs = AchievementSystem.Instance.stats.GetStatInteger(valueBName);
		
		return (studs);
		
	}

	/// <summary>
	/// The title is the localised NODEID string, falling back to the raw id when that is null or
	/// empty. REWARD is shown and parsed into _studsAwarded for counting.
	/// </summary>
	private void populateAchiPanel()
	{
		// TranslationNode ID
		string titleID = _achiList[_achiIndex].GetMetaString("NODEID");
		string locTitle = Facades<LocalisationFacade>.Instance.GetString(titleID);
		if (!string.IsNullOrEmpty(locTitle))
		{
			_achiRef._titleLabel.text = locTitle;
		}
		else
		{
			_achiRef._titleLabel.text = titleID;
		}
		

		_achiRef._studsLabel.text = _achiList[_achiIndex].GetMetaString("REWARD");
		_studsAwarded = int.Parse(_achiRef._studsLabel.text);

		//Unlocks TrackingFacade when an achievement is awarded.
		if (Facades<TrackingFacade>.Instance != null)
		{
			Facades<TrackingFacade>.Instance.LogProgress("Unlock-"+titleID);
			Facades<TrackingFacade>.Instance.LogMetric(titleID, "Progress", false);
		}
	}


	private void onIntroFinished()
	{
		// Enable Buttons, disabled until length of rewards played out.
		setButtonsEnabled(true);

		saveTotalScore();
	}
	
	private void setButtonsEnabled(bool doEnable)
	{
		_nextButton.isEnabled = doEnable;
		_retryButton.isEnabled = doEnable;
	}

	/// <summary>
	/// Saves the whole totalStuds stat, not just this round's awards, as the score on the Total
	/// leaderboard. It then stores it as HighScore in ObscuredPrefs when that key is missing or
	/// lower.
	/// </summary>
	private void saveTotalScore()
	{
		int totalStuds = AchievementSystem.Instance.stats.GetStatInteger ("totalStuds");

		// Save Scores.
		UserData currentUserData = new UserData();
		currentUserData._name = DatabaseFacade.Instance._userData._name;

		currentUserData.addData("leaderboardName","Total");
		currentUserData.addData("score", ""+totalStuds);

		DatabaseFacade.Instance.saveUserToAllActiveDatabases(currentUserData, null, null);

		int highScore = 0;

		if(ObscuredPrefs.HasKey("HighScore") == false)
		{
			ObscuredPrefs.SetInt("HighScore", totalStuds);


		} 
		else 
		{
			highScore = ObscuredPrefs.GetInt("HighScore");


			if(highScore < totalStuds) 
			{
				ObscuredPrefs.SetInt("HighScore", totalStuds);
			} 
		}
	}
	
}
