/*
 * xUnit tests that build the whole game scene through Scene and drive it as a player would, by
 * command strings and frame steps. Each test starts from Scene.Game, which clears PlayerPrefs
 * unless asked to keep them, then checks which screens are shown, which buttons are enabled, the
 * team slots, the fight setup, the results labels, the achievement stats and the saved prefs. The
 * tests share static state (Scene.Log, AchievementSystem.Instance, ManagerFight._pInstance,
 * GameDefines.GlobalDefines._randomTeam), so they depend on running one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using F = GameDefines.EFighters;

public class GameTests
{
	/// <summary>
	/// Stub listener for the achievement test: HasGameObject returns whatever the test sets, and
	/// only completions are recorded, so a listener built with the flag false shows whether the
	/// system skips listeners without a game object.
	/// </summary>
	private class Listener : AchievementSystem.IAchievementListener
	{
		public bool _hasGameObject;
		public List<string> _completed = new List<string>();

		public bool HasGameObject() { return _hasGameObject; }
		public void OnStatChanged(string statName) { }
		public void OnAchievementChanged(string achiName, Achievement achi) { }
		public void OnAchievementCompleted(string achiName, Achievement achi) { _completed.Add(achiName); }
	}

	[Fact]
	public void FlowFollowsNextAndBackAndIgnoresALinkTheScreenLacks()
	{
		Scene.Game();
		Assert.True(Scene.Shown("TutorialScreen"));
		Scene.Do("press TutorialScreen/Next");
		Assert.True(Scene.Shown("SelectFighterScreen"));
		Assert.False(Scene.Shown("TutorialScreen"));
		// SelectFighterScreen is expected to have no "Unlocked" link, so following it must leave
		// the current screen in place.
		Facades<FlowFacade>.Instance.FollowLink("Unlocked");
		Assert.True(Scene.Shown("SelectFighterScreen"));
		Scene.Do("press SelectFighterScreen/Back");
		Assert.True(Scene.Shown("TutorialScreen"));
		Assert.False(Scene.Shown("SelectFighterScreen"));
	}

	[Fact]
	public void CarouselMovesTheCentreStopsAtBothEndsAndIgnoresPressesWhileMoving()
	{
		Scene.Game();
		Scene.Do("press TutorialScreen/Next");
		// The carousel opens centred on its first fighter, so Left starts disabled.
		Assert.False(Scene.Get<UIButton>("SelectFighterScreen/Left").isEnabled);
		// The second press comes before any frame runs, while the first move is still going, so it
		// is ignored: after 0.5 s (15 frames at 30 per second) ROBIN is one step in, at x 0, with
		// BATMAN 200 units to its left.
		Scene.Do("press SelectFighterScreen/Right", "press SelectFighterScreen/Right");
		Scene.Frames(0.5);
		// Only the centre fighter's carousel button is enabled, which is how these asserts tell
		// where the centre is.
		Assert.True(Scene.Get<UIButton>("Carousel/ROBIN").isEnabled);
		Assert.Equal(0f, Program.Find("Carousel/ROBIN").transform.localPosition.x);
		Assert.Equal(-200f, Program.Find("Carousel/BATMAN").transform.localPosition.x);
		for (int i = 0; i < 5; i++) { Scene.Right(); }
		Assert.True(Scene.Get<UIButton>("Carousel/THE_FLASH").isEnabled);
		// Right is disabled once THE_FLASH, the last fighter, is centred.
		Assert.False(Scene.Get<UIButton>("SelectFighterScreen/Right").isEnabled);
		Scene.Do("press SelectFighterScreen/Left");
		Scene.Frames(0.5);
		Assert.True(Scene.Get<UIButton>("Carousel/WONDER_WOMAN").isEnabled);
		Assert.False(Scene.Get<UIButton>("Carousel/THE_FLASH").isEnabled);
	}

	[Fact]
	public void TeamTakesPicksInTheFirstEmptySlotRefusesRepeatsAndSwapPartnersAndDeleteEmptiesASlot()
	{
		Scene.Game();
		// The second BATMAN press is a repeat and is refused, which leaves slot 2 free for ROBIN.
		Scene.Do("press TutorialScreen/Next", "press Carousel/BATMAN", "press Carousel/BATMAN");
		Scene.Right();
		Scene.Do("press Carousel/ROBIN");
		Scene.Right();
		Scene.Do("press Carousel/NIGHTWING");
		// NIGHTWING is refused as ROBIN's swap partner; NUM_FIGHTERS marks an empty slot.
		Assert.Equal(new[] { F.BATMAN, F.ROBIN, F.NUM_FIGHTERS }, new[] { Scene.Slot(1), Scene.Slot(2), Scene.Slot(3) });
		// Fight stays disabled until all three slots hold a fighter.
		Assert.False(Scene.Get<UIButton>("SelectFighterScreen/Fight").isEnabled);
		Scene.Right();
		Scene.Do("press Carousel/SUPERMAN");
		Assert.Equal(F.SUPERMAN, Scene.Slot(3));
		Assert.True(Scene.Get<UIButton>("SelectFighterScreen/Fight").isEnabled);
		// The flag is set by hand only to check that Delete clears it.
		GameDefines.GlobalDefines._randomTeam = true;
		Scene.Do("press Team2/Delete");
		Assert.Equal(F.NUM_FIGHTERS, Scene.Slot(2));
		Assert.False(GameDefines.GlobalDefines._randomTeam);
		Assert.False(Scene.Get<UIButton>("SelectFighterScreen/Fight").isEnabled);
	}

	[Fact]
	public void RandomTeamTakesAvailableHeroesWithoutRepeatsAndStaysOnTheScreen()
	{
		Scene.Game();
		Scene.Do("press TutorialScreen/Next");
		// Random draws vary, so twenty presses give the checks below many chances to fail.
		for (int i = 0; i < 20; i++)
		{
			Scene.Do("press SelectFighterScreen/Random");
			List<F> team = new[] { Scene.Slot(1), Scene.Slot(2), Scene.Slot(3) }.Where(f => f != F.NUM_FIGHTERS).ToList();
			// Empty slots are filtered out first; every fighter drawn must be one of the six
			// heroes.
			Assert.All(team, f => Assert.Contains(f, new[] { F.BATMAN, F.ROBIN, F.NIGHTWING, F.SUPERMAN, F.WONDER_WOMAN, F.THE_FLASH }));
			Assert.False(team.Contains(F.ROBIN) && team.Contains(F.NIGHTWING));
			// Only a swap partner drawn after its partner leaves a slot empty: the draws do not repeat.
			Assert.True(team.Count == 3 || team.Contains(F.ROBIN) || team.Contains(F.NIGHTWING));
		}
		// Random sets the flag and fills the team without leaving the screen.
		Assert.True(GameDefines.GlobalDefines._randomTeam);
		Assert.True(Scene.Shown("SelectFighterScreen"));
	}

	[Fact]
	public void FightCopiesTheTeamChoosesAnotherEnemyEachMatchAndLeavesForTheFight()
	{
		Scene.Game();
		Scene.Round("fight won 0 0 3");
		ManagerFight fight = ManagerFight._pInstance;
		// Fight copies slots 1 to 3 into ManagerFight in order, then the fight's outcome opens
		// ResultsScreen.
		Assert.Equal(new[] { F.BATMAN, F.ROBIN, F.SUPERMAN }, new[] { fight._pTeamPlayer1, fight._pTeamPlayer2, fight._pTeamPlayer3 });
		Assert.False(Scene.Shown("SelectFighterScreen"));
		Assert.True(Scene.Shown("ResultsScreen"));
		// Ten more matches: each call must pick one of the three villains and never the enemy of
		// the match before.
		for (int i = 0; i < 10; i++)
		{
			F last = fight._pEnemy;
			Assert.Contains(last, new[] { F.JOKER, F.LEX_LUTHOR, F.BANE });
			fight.ChooseEnemiesForMatch();
			Assert.NotEqual(last, fight._pEnemy);
		}
	}

	[Fact]
	public void ResultsCountTheEntriesOfAWinIntoTotalStuds()
	{
		Scene.Game();
		Scene.Round("fight won 40 2 3");
		// A win shows 100 for victory, the 40 collected studs and a 50 bonus.
		Assert.Equal(new[] { "100", "40", "50" }, new[] { "VictoryValue", "StudsCollectedValue", "BonusValue" }.Select(l => Scene.Get<UILabel>(l).text));
		Assert.True(Scene.Shown("ResultsScreen/Flawless"));
		Scene.Until(() => Scene.Shown("AchievementPanel"));
		// When the first achievement panel appears, the running total is 290 of the 300 target, so
		// the fill bar is about 0.967, compared to 3 decimal places.
		Assert.Equal(290, AchievementSystem.Instance.stats.GetStatInteger("totalStuds"));
		Assert.Equal("290 / 300", Scene.Get<UILabel>("StudsValue").text);
		Assert.Equal(290.0 / 300, Scene.Get<UISprite>("FillBar").fillAmount, 3);
	}

	[Fact]
	public void ResultsShowEachAchievementPauseForAnUnlockAndSaveTheTotal()
	{
		Scene.Game();
		Scene.Round("fight won 40 2 3");
		Scene.Until(() => Scene.Shown("AchievementPanel"));
		Assert.Equal("First Victory", Scene.Get<UILabel>("AchievementPanel/Title").text);
		Scene.Until(() => Scene.Shown("UnlockPanel"));
		Assert.Equal("Utility Belt", Scene.Get<UILabel>("UnlockPanel/Item").text);
		// While the unlock panel is up the count pauses: 2 s (60 frames) later the total must be
		// unchanged.
		int paused = AchievementSystem.Instance.stats.GetStatInteger("totalStuds");
		Scene.Frames(2);
		Assert.Equal(paused, AchievementSystem.Instance.stats.GetStatInteger("totalStuds"));
		Scene.Do("press UnlockPanel/OK");
		Scene.Until(() => Scene.Get<UILabel>("AchievementPanel/Title").text == "Flawless Team");
		// Next stays disabled until the count finishes, at 440.
		Assert.False(Scene.Get<UIButton>("ResultsScreen/Next").isEnabled);
		Scene.Until(() => Scene.Get<UIButton>("ResultsScreen/Next").isEnabled);
		Assert.Equal(440, AchievementSystem.Instance.stats.GetStatInteger("totalStuds"));
		Assert.Contains("Total studs earned: 440", Scene.Log);
		// The final total is logged and saved twice, as a string under Player.score and as an int
		// in ObscuredPrefs under HighScore.
		Assert.Equal("440", PlayerPrefs.GetString("Player.score"));
		Assert.Equal(440, ObscuredPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ResultsOfALossSkipUnlocksOfAnotherGameOrALaterReleaseAndKeepTheHigherHighScore()
	{
		Scene.Game();
		// Prefs are seeded after the scene is built, so the stat read at Stat.totalStuds starts at
		// 1600 and the stored high score at 5000.
		PlayerPrefs.SetInt("Stat.totalStuds", 1600);
		ObscuredPrefs.SetInt("HighScore", 5000);
		Scene.Round("fight lost 0 0 0");
		Assert.Equal("0", Scene.Get<UILabel>("VictoryValue").text);
		Assert.Equal("Batarang", Scene.Get<UILabel>("UnlockPanel/Item").text);
		// Kryptonite and Shield are only logged, never shown; Batarang is the unlock that is
		// shown.
		Assert.Contains(Scene.Log, m => m.StartsWith("Silently ignored achi: Kryptonite"));
		Assert.Contains(Scene.Log, m => m.StartsWith("Silently ignored achi: Shield"));
		Scene.Until(() => Scene.Get<UIButton>("UnlockPanel/OK").isEnabled);
		Scene.Do("press UnlockPanel/OK");
		Scene.Until(() => Scene.Get<UIButton>("ResultsScreen/Next").isEnabled);
		// A loss adds nothing: the total stays 1600, BattleWon stays 0, and the higher stored high
		// score of 5000 is kept.
		Assert.Equal(1600, AchievementSystem.Instance.stats.GetStatInteger("totalStuds"));
		Assert.Equal(0, AchievementSystem.Instance.stats.GetStatInteger("BattleWon"));
		Assert.Equal(5000, ObscuredPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ResultsButtonsFollowTheirLinksOnlyOnceEnabled()
	{
		Scene.Game();
		Scene.Round("fight lost 0 0 0");
		// Retry is still disabled while results count, so this first press must change nothing.
		Scene.Do("press ResultsScreen/Retry");
		Assert.True(Scene.Shown("ResultsScreen"));
		Scene.Until(() => Scene.Get<UIButton>("ResultsScreen/Retry").isEnabled);
		Scene.Do("press ResultsScreen/Retry");
		Assert.False(Scene.Shown("ResultsScreen"));
		// A new fight outcome is given with no team selection, then Next leads back to fighter
		// selection.
		Scene.Do("fight lost 0 0 0");
		Scene.Until(() => Scene.Get<UIButton>("ResultsScreen/Next").isEnabled);
		Scene.Do("press ResultsScreen/Next");
		Assert.True(Scene.Shown("SelectFighterScreen"));
	}

	[Fact]
	public void UnlockedScreenShowsItsItemAndGoesNextAndTheSidebarIsBranded()
	{
		Scene.Game();
		// The sidebar background is tinted, not left white.
		Assert.NotEqual(Color.white, Scene.Get<UISprite>("SidebarLayer/Background").color);
		Scene.Round("fight lost 0 0 0");
		Scene.Do("press ResultsScreen/Unlocked");
		Assert.Equal("BATMAN UTILITY BELT", Scene.Get<UILabel>("UnlockedScreen/Item").text);
		Scene.Do("press UnlockedScreen/Next");
		Assert.True(Scene.Shown("SelectFighterScreen"));
	}

	[Fact]
	public void AchievementsCompleteOnceWhenEveryRuleHoldsAndOnlyListenersWithAGameObjectHear()
	{
		Scene.Game();
		AchievementSystem system = AchievementSystem.Instance;
		Listener told = new Listener { _hasGameObject = true };
		Listener untold = new Listener();
		system.RegisterForNotifications(told);
		system.RegisterForNotifications(untold);
		// One achievement needing both rules, replacing the loaded list, so only "Both" can
		// complete.
		system.achievements = new[] { new Achievement("Both", "Battles", "BattleWon>=One,TeamCount>=Three", "REWARD=1") };
		system.stats.SetStatBoolean("BattleWon", true);
		// BattleWon alone meets one rule of two, so nothing completes yet.
		Assert.Empty(told._completed);
		system.stats.SetStatInteger("TeamCount", 3);
		// TeamCount 3 completes the achievement; raising it to 4 must not report it a second time,
		// so exactly one entry is expected.
		system.stats.SetStatInteger("TeamCount", 4);
		Assert.Equal(new[] { "Both" }, told._completed);
		Assert.Empty(untold._completed);
	}

	[Fact]
	public void AchievementStateComesBackFromPrefsAndCategoriesKeepFileOrder()
	{
		Scene.Game();
		AchievementSystem system = AchievementSystem.Instance;
		// The indexes map back to names in the order the achievements file lists them.
		Assert.Equal(new[] { "UtilityBelt", "Batarang", "Kryptonite", "Shield" }, system.GetAchievementIndexesInCategory("Unlocks").Select(i => system.achievements[i].name));
		system.stats.SetStatInteger("FightCount", 5);
		system.saveAchievementsToPrefs();
		// Rebuilds the scene but keeps prefs, so what was saved above is what loads.
		Scene.Game(true);
		AchievementSystem.Instance.loadAchievementsFromPrefs();
		Assert.Equal(5, AchievementSystem.Instance.stats.GetStatInteger("FightCount"));
		Assert.True(AchievementSystem.Instance.achievements.Single(a => a.name == "Regular").completed);
	}
}
