/*
 * Checks the reward screen after a level, won through Win or lost through LoseAndContinue. Amounts
 * trace from Win's score of 50 and bonus of 10: level 1 pays 100 cash plus the 10 bonus and one
 * gold, and collectReward moves them into total_cash, total_gold and player_score. Doubling
 * depends on the online flag passed to Start, and the review prompt on the ReviewCount stored
 * before each game.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	[Fact]
	public void TheRewardScreenFillsTheXpBarThenCollects()
	{
		Win();
		string screen = Screen;
		Assert.Contains("Canvas/RewardPanel/LevelRewardCash: 100\n", screen);
		Assert.Contains("Canvas/RewardPanel/BonusRewardCash: 10\n", screen);
		Assert.Contains("Canvas/RewardPanel/ScoreTxt: 50\n", screen);
		// The collect button stays hidden until the xp bar has filled, about 2 seconds.
		Assert.False(Find<GameUp>().CollectButtton.activeSelf);
		Do("wait 2");
		// A win gives 20 xp toward the 100 needed at level 1, so the bar fills to 0.20.
		Assert.Contains("Canvas/RewardPanel/xpBar: fill 0.20", Screen);
		Assert.Contains("Canvas/RewardPanel/XPNeededTxt: 20/100\n", Screen);
		Assert.True(Find<GameUp>().CollectButtton.activeSelf);
		Do("click GameUp.collectReward");
		Assert.Equal(110, Int("total_cash"));
		Assert.Equal(1, Int("total_gold"));
		Assert.Equal(50, Int("player_score"));
		Assert.DoesNotContain("RewardPanel", Screen);
	}

	[Fact]
	public void AWatchedVideoDoublesTheRewardAndXpRaisesTheLevel()
	{
		Start();
		PlayerPrefs.SetInt("curr_xp", 90);
		Win();
		// From 90 xp the win's 20 pass 100: level 2 with 10 xp left over.
		Assert.Equal(2, Int("curr_lvl"));
		Assert.Equal(10, Int("curr_xp"));
		// Doubling covers every part: 200 + 20 cash on screen, then 2 gold and a score of 100 on
		// collect; no separate video reward pop-up appears.
		Do("click GameUp.doublerewardBtn", "wait 5");
		string screen = Screen;
		Assert.Contains("Canvas/RewardPanel/MessageBox/message: congrats! reward has been doubled.", screen);
		Assert.Contains("Canvas/RewardPanel/LevelRewardCash: 200\n", screen);
		Assert.Contains("Canvas/RewardPanel/BonusRewardCash: 20\n", screen);
		Assert.DoesNotContain("Video Reward", screen);
		Do("click GameUp.collectReward");
		Assert.Equal(220, Int("total_cash"));
		Assert.Equal(2, Int("total_gold"));
		Assert.Equal(100, Int("player_score"));
	}

	[Fact]
	public void EachDoublingInOneRunDoublesOnce()
	{
		Win();
		Do("wait 2", "click GameUp.doublerewardBtn", "wait 6", "click GameUp.collectReward");
		PlaySpring();
		// The second game is level 2 with three targets; doubling again in the same run shows 300
		// cash and 2 gold, twice its own reward, and a plain rewarded video afterwards still gets
		// its own pop-up without an exception.
		Do("click GamePlayController.getTarget 3", "wait 4.5", "click GameUp.doublerewardBtn", "wait 6");
		string screen = Screen;
		Assert.Contains("Canvas/RewardPanel/LevelRewardCash: 300\n", screen);
		Assert.Contains("Canvas/RewardPanel/LevelRewardGold: 2\n", screen);
		Do("click GameUp.collectReward", "click AllAds.IncentiveChartboost", "wait 6");
		Assert.Contains("Canvas/VideoCompleted/title: Video Reward", Screen);
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	[Fact]
	public void OfflineTheRewardIsNotDoubledAndTheSingleRewardIsPaid()
	{
		Win(online: false);
		Do("click GameUp.doublerewardBtn");
		// Offline the doubling fails and the screen keeps the single 100.
		Assert.Contains("Canvas/RewardPanel/MessageBox/message: failed! reward can't be doubled.", Screen);
		Assert.Contains("Canvas/RewardPanel/LevelRewardCash: 100\n", Screen);
		Do("click GameUp.collectReward");
		Assert.Equal(110, Int("total_cash"));
		Assert.Equal(1, Int("total_gold"));
	}

	[Fact]
	public void AGameLeftFromThePauseMenuLeavesNoScoreForTheNext()
	{
		Hunt();
		// The 40 points of the abandoned game must not carry over: the next game, lost at once
		// with 100 damage, shows and saves a score of 0.
		Do("click PopUp.PopUpAction", "click GamePlayController.addScoreBonus 40 5", "click GamePlayController.Hud pause", "click PauseMenu.ClickButton main", "wait 1");
		PlaySpring();
		Do("click PlayerDamage.Damage 100", "wait 2");
		Assert.Contains("Canvas/RewardPanel/ScoreTxt: 0\n", Screen);
		Do("click GameUp.Continue");
		Assert.Equal(0, Int("player_score"));
	}

	// A game lost with 30 points and a bonus of 10, continued from the reward screen.
	void LoseAndContinue()
	{
		Hunt();
		Do("click PopUp.PopUpAction", "click GamePlayController.addScoreBonus 30 10", "click PlayerDamage.Damage 100", "wait 2", "click GameUp.Continue");
	}

	[Fact]
	public void AfterAGameOverContinueGivesTheBonusAndOnlyTheThirdGameAsksForAReviewOnce()
	{
		Start();
		// With the count at 1 the first call is the second game and the next is the third: only
		// that one asks. After accepting, Review is Done, and even with the count forced to 3 no
		// prompt returns.
		PlayerPrefs.SetInt("ReviewCount", 1);
		LoseAndContinue();
		// Continue after a loss pays the 10 bonus as cash and keeps the 30 points as score.
		Assert.Equal(10, Int("total_cash"));
		Assert.Equal(30, Int("player_score"));
		Assert.DoesNotContain("Do you like the game?", Screen);
		LoseAndContinue();
		Assert.Contains("Do you like the game?", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Equal("Done", PlayerPrefs.GetString("Review"));
		Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.jungle.deerhunt2016", Log.ToString());
		PlayerPrefs.SetInt("ReviewCount", 3);
		LoseAndContinue();
		Assert.DoesNotContain("Do you like the game?", Screen);
	}

	[Fact]
	public void TheXpNeededIsTheCurrentLevelsFromPlayerLevels()
	{
		Start();
		// Each xp click adds 10: 24 clicks are 240, which after level 1's 100 leaves 140 at level
		// 2; the 25th reaches 150 and level 3, so level 2 needs 141 to 150, and a relaunch shows
		// level 3 needs 200.
		for (int i = 0; i < 24; i++)
			Do("click ButtonClickActions.actionOfButton xp");
		Assert.Equal(2, Int("curr_lvl"));
		Assert.Equal(140, Int("curr_xp"));
		Do("click ButtonClickActions.actionOfButton xp");
		Assert.Equal(3, Int("curr_lvl"));
		Start();
		Assert.Equal(200, Find<PlayerLevels>().xpNeeded);
		Assert.Equal(3, Find<PlayerLevels>().levelNo);
	}
}
