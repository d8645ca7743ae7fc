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
		Assert.Contains("Canvas/RewardPanel/BonusRewardCash: 50\n", screen);
		Assert.Contains("Canvas/RewardPanel/ScoreTxt: 50\n", screen);
		Assert.False(Find<GameUp>().CollectButtton.activeSelf);
		Do("wait 2");
		Assert.Contains("Canvas/RewardPanel/xpBar: fill 0.20", Screen);
		Assert.Contains("Canvas/RewardPanel/XPNeededTxt: 20/100\n", Screen);
		Assert.True(Find<GameUp>().CollectButtton.activeSelf);
		Do("click GameUp.collectReward");
		Assert.Equal(150, Int("total_cash"));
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
		Assert.Equal(2, Int("curr_lvl"));
		Assert.Equal(10, Int("curr_xp"));
		Do("click GameUp.doublerewardBtn", "wait 5");
		string screen = Screen;
		Assert.Contains("Canvas/RewardPanel/MessageBox/message: congrats! reward has been doubled.", screen);
		Assert.Contains("Canvas/RewardPanel/LevelRewardCash: 200\n", screen);
		Do("click GameUp.collectReward");
		Assert.Equal(250, Int("total_cash"));
		Assert.Equal(2, Int("total_gold"));
		Assert.Equal(100, Int("player_score"));
	}

	[Fact]
	public void AfterAGameOverContinueGivesTheBonusAndTheThirdGameAsksForAReview()
	{
		Start();
		PlayerPrefs.SetInt("ReviewCount", 2);
		Hunt();
		Do("click PopUp.PopUpAction", "click GamePlayController.addScoreBonus 30 0", "click PlayerDamage.Damage 100", "wait 2");
		Assert.True(Find<GameUp>().CollectButtton.activeSelf);
		Do("click GameUp.Continue");
		Assert.Equal(30, Int("total_cash"));
		Assert.Equal(30, Int("player_score"));
		Assert.Contains("Do you like the game?", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Equal("Done", PlayerPrefs.GetString("Review"));
		Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.jungle.deerhunt2016", Log.ToString());
	}

	[Fact]
	public void TheXpNeededComesFromPlayerLevelsForTheCurrentLevel()
	{
		Start();
		Assert.Equal(100, Find<GameController>().nextTargetXp);
		Do("click GameController.UpdateXP 60");
		Assert.Equal(1, Int("curr_lvl"));
		Do("click GameController.UpdateXP 70");
		Assert.Equal(2, Int("curr_lvl"));
		Assert.Equal(30, Int("curr_xp"));
		Start();
		Assert.Equal(150, Find<PlayerLevels>().xpNeeded);
		Assert.Equal(2, Find<PlayerLevels>().levelNo);
	}
}
