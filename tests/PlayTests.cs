/*
 * Plays levels through the GamePlay scene. Hunt reaches Spring level 1 with the sensitivity hint
 * open, so most tests first dismiss it with PopUp.PopUpAction before sending score, damage, touch
 * or pause commands. Win scores 50 and reports two targets, and later waits let the end-of-level
 * delay pass before the Main scene is checked. Because Start seeds Random after launching, animal
 * movement repeats from run to run. Results are read from PlayerPrefs, from components found with
 * Find, from the loaded level name and from the screen text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void PlayingALevelStoresItsMissionAndRewardsAndCostsOneEnergy()
	{
		Win();
		// The next level's mission is already in PlayerPrefs once the season is selected, before
		// anything is played.
		Do("wait 2", "click GameUp.collectReward", "click ButtonClickActions.actionOfButton play_to_levels", "click LevelSelection.selectSeason spring");
		Assert.Equal(2, Int("SpringSniper_Level"));
		Assert.Equal("Deer", PlayerPrefs.GetString("GPTarget"));
		Assert.Equal(3, Int("GPDeer"));
		// GPTime is in seconds: 150 shows as 2:30 in the objective text.
		Assert.Equal(150f, PlayerPrefs.GetFloat("GPTime"));
		string screen = Screen;
		Assert.Contains("Canvas/LevelSelection/objectiveText: Hunt 3 Deer in 2:30\n", screen);
		Assert.Contains("Canvas/LevelSelection/series1/panel_currentLevelText: 2/10\n", screen);
		Assert.Contains("Canvas/LevelSelection/series1/panel_currentObjText: Hunt 3 Deer in 2:30\n", screen);
		Assert.Contains("Canvas/LevelSelection/series1/panel_currentCashRewardText: 150\n", screen);
		Do("click PlayModes.PlayGame");
		// Energy went from 10 to 9 for the first level and to 8 here, and the level's cash and xp
		// rewards are stored at this click, before the scene loads.
		Assert.Equal(8, Int("curr_energy"));
		Assert.Equal(150, Int("CashReward"));
		Assert.Equal(25, Int("XpReward"));
		Do("wait 1");
		Assert.Contains("Scene: GamePlay\n", Screen);
		// Levels is zero-based, so index 1 is level 2, and its target count of 3 matches GPDeer.
		Assert.True(Find<GamePlayController>().Levels[1].activeSelf);
		Assert.Contains("Canvas/targetText: 3\n", Screen);
	}

	[Fact]
	public void WithNoEnergyPlayOffersEnergyForOneHundredCash()
	{
		Start();
		PlayerPrefs.SetInt("curr_energy", 0);
		// With zero energy, PlayGame raises a pop-up, and two confirmations lead to the offer of
		// energy for cash; nothing is spent yet.
		Do("click ButtonClickActions.actionOfButton play_to_levels", "click LevelSelection.selectSeason spring", "click PlayModes.PlayGame", "click PopUp.PopUpAction", "click PopUp.PopUpAction");
		Assert.Contains("Get 1 Energy for 100 Cash?", Screen);
		Assert.Equal(0, Int("curr_energy"));
		// With exactly 100 cash, accepting leaves cash at 0 and energy at 1, and the game stays on
		// Main instead of loading the level.
		Do("click GameController.UpdateCash 100", "click PopUp.PopUpAction", "wait 1");
		Assert.Equal(1, Int("curr_energy"));
		Assert.Equal(0, Int("total_cash"));
		string screen = Screen;
		Assert.DoesNotContain("Get 1 Energy", screen);
		Assert.Contains("Scene: Main\n", screen);
	}

	[Fact]
	public void WithFullEnergyNoEnergyIsSold()
	{
		Start();
		// Energy is full at 10, so the purchase is refused and the 100 cash stay.
		Do("click GameController.UpdateCash 100", "click GameController.PurchaseEnergy", "click PopUp.PopUpAction");
		Assert.Contains("title: Energy FULL", Screen);
		Assert.Equal(100, Int("total_cash"));
	}

	[Fact]
	public void HittingEveryTargetWinsTheLevelAndOpensTheNext()
	{
		Hunt();
		// Level 1 has two targets: one hit leaves 1 on the counter, and addScoreBonus 50 10 puts
		// 50 on the score.
		Do("click PopUp.PopUpAction", "click GamePlayController.getHitPoint Deer", "click GamePlayController.getTarget 1", "click GamePlayController.addScoreBonus 50 10");
		string screen = Screen;
		Assert.Contains("Canvas/hitText: Deer Shot\n", screen);
		Assert.Contains("Canvas/targetText: 1\n", screen);
		Assert.Contains("Canvas/scoreTxt: 50\n", screen);
		Assert.Contains("Canvas/progressTxt: Deer Remaining\n", screen);
		// The second hit empties the counter; 4 seconds later the game is on Main and the
		// completion counter has gone from 2 to 3.
		Do("click GamePlayController.getTarget 1", "wait 4");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(3, Int("SpringSniper_LevelComp"));
	}

	[Fact]
	public void WinningLevelTenPlaysLevelTenAgain()
	{
		Start();
		// The completion counter runs one ahead of the level to play: 2 plays level 1, 3 shows
		// level 2, and 11 plays level 10, index 9.
		PlayerPrefs.SetInt("SpringSniper_LevelComp", 11);
		PlaySpring();
		Do("click PopUp.PopUpAction");
		Assert.True(Find<GamePlayController>().Levels[9].activeSelf);
		// total_target is read from the running controller so all of level 10's targets are
		// reported at once; the counter stays at 11 and selection offers level 10 again.
		Do("click GamePlayController.getTarget " + Find<GamePlayController>().total_target, "wait 4");
		Assert.Equal(11, Int("SpringSniper_LevelComp"));
		Do("click ButtonClickActions.actionOfButton play_to_levels", "click LevelSelection.selectSeason spring");
		Assert.Contains("Canvas/LevelSelection/levelText: Level 10\n", Screen);
	}

	[Fact]
	public void TheHintHoldsTheClockAndTimeRunningOutIsGameOver()
	{
		Hunt();
		Assert.Contains("Canvas/Hint/title: Sensitivity Option", Screen);
		Do("wait 5");
		// While the hint is open, level 1's 120-second clock does not move, even over 5 seconds.
		Assert.Equal(120f, Find<GamePlayController>().time);
		Do("click PopUp.PopUpAction", "wait 60");
		Assert.Contains("Canvas/GameTimerTxt: 00:0:59\n", Screen);
		// Another 61 seconds run the clock out: GameOver, back on Main, and the counter stays at 2
		// because level 1 was not won.
		Do("wait 61");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
		Assert.Equal(2, Int("SpringSniper_LevelComp"));
	}

	[Fact]
	public void AnimalsWanderAndIdleRunWhenAlertedAndABearAttacks()
	{
		Hunt();
		Do("click PopUp.PopUpAction");
		// Waits in half-second steps, at most 20 seconds, until any animal on screen idles or
		// grazes, then checks that this animal moved.
		Animal deer = Find<Animal>();
		Vector3 from = deer.transform.position;
		bool idled = false;
		for (int i = 0; i < 40 && !idled; i++)
		{
			Do("wait 0.5");
			idled = Screen.Contains(": idle,") || Screen.Contains(": graze,");
		}
		Assert.True(idled);
		Assert.NotEqual(from, deer.transform.position);
		// Alert makes Deer1 run at once; the loop then waits up to 40 seconds for the bear or the
		// rhino to attack, and 2 seconds after that the game is over.
		Do("set Animal.Alert true");
		Assert.Contains("Animal Deer1: run", Screen);
		bool attacked = false;
		for (int i = 0; i < 80 && !attacked; i++)
		{
			Do("wait 0.5");
			attacked = Screen.Contains("Animal Bear7: attack") || Screen.Contains("Animal Rhino8: attack");
		}
		Assert.True(attacked);
		Do("wait 2");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
	}

	[Fact]
	public void DamageLowersTheHealthShowsBloodAndKills()
	{
		Hunt();
		Do("click PopUp.PopUpAction", "click PlayerDamage.Damage 40");
		PlayerDamage player = Find<PlayerDamage>();
		// Health starts full: 40 damage leaves a fill of 0.6, checked to three decimals, and the
		// blood overlay fades from 1 to 0 within 2.1 seconds; the remaining 60 ends the game.
		Assert.Equal(0.6f, player.HealthBar.fillAmount, 3);
		Assert.Equal(1f, player.bloodEffect.alpha);
		Do("wait 2.1");
		Assert.Equal(0f, player.bloodEffect.alpha);
		Do("click PlayerDamage.Damage 60", "wait 2");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
	}

	/// <summary>
	/// Yaw in degrees from 2·atan2(y, w), exact for a rotation about the vertical axis only; a
	/// quarter turn has y = w ≈ 0.707 and gives 90.
	/// </summary>
	static float Yaw()
	{
		Quaternion q = Find<MouseLooking>().transform.localRotation;
		return (float)(2 * Math.Atan2(q.y, q.w) * 180 / Math.PI);
	}

	[Fact]
	public void DraggingTurnsTheViewByThePauseMenuSensitivity()
	{
		Hunt();
		Do("click PopUp.PopUpAction", "touch 100 300 400 300");
		float first = Yaw();
		Assert.True(first > 1f);
		// Sensitivity starts at 0.4, as the pause slider shows; 0.8 doubles it, so the same
		// 300-pixel drag must turn twice as far, within 0.01 degrees.
		Do("click GamePlayController.Hud pause", "click PauseMenu.setValue 0.8", "click PauseMenu.ClickButton resume", "touch 100 300 400 300");
		Assert.InRange(Yaw() - first, 2 * first - 0.01f, 2 * first + 0.01f);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("sens"));
	}

	[Fact]
	public void ThePauseMenuHoldsTheClockAndResumesReplaysOrLeaves()
	{
		Hunt();
		Do("click PopUp.PopUpAction", "click GamePlayController.Hud pause");
		Assert.Contains("Canvas/PauseMenu/SensitivitySlider: value 0.40", Screen);
		float held = Find<GamePlayController>().time;
		Do("wait 2");
		// While paused the clock holds over 2 seconds; resume runs it again, and replay reloads
		// GamePlay with a clock above the resumed value.
		Assert.Equal(held, Find<GamePlayController>().time);
		Do("click PauseMenu.ClickButton resume", "wait 1");
		float resumed = Find<GamePlayController>().time;
		Assert.True(resumed < held);
		Do("click GamePlayController.Hud pause", "click PauseMenu.ClickButton replay", "wait 1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.True(Find<GamePlayController>().time > resumed);
		Do("click GamePlayController.Hud pause", "click PauseMenu.ClickButton main", "wait 1");
		Assert.Equal("Main", Application.loadedLevelName);
		// Leaving through main sets GameStatus to NONE and shows no reward panel.
		Assert.Equal("NONE", PlayerPrefs.GetString("GameStatus"));
		Assert.DoesNotContain("RewardPanel", Screen);
	}

	[Fact]
	public void LoadingFillsItsBarAndShowsAnInterstitialHalfWay()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton play_to_levels", "click LevelSelection.selectSeason spring", "click PlayModes.PlayGame");
		// PlayGame opens the loading screen with the camera Find returns disabled; the bar is
		// under half after 0.05 seconds, the interstitial is logged only once it passes half, and
		// GamePlay is loaded by 0.2 seconds.
		Assert.False(Find<Camera>().enabled);
		Image bar = Find<Loading>().bar;
		Do("wait 0.05");
		Assert.InRange(bar.fillAmount, 0.01f, 0.5f);
		Assert.DoesNotContain("interstitial shown", Log.ToString());
		Do("wait 0.05");
		Assert.True(bar.fillAmount > 0.5f);
		Assert.Contains("AdMob: interstitial shown", Log.ToString());
		Do("wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}
}
