/*
 * Covers the app's lifetime: pause and resume, launches opened from a notification id passed to
 * Start, the energy refill judged from the NowDate stamp, and the leaderboard scene with its
 * sign-in. Ids 1 to 8 are scheduled on pause; opened from 3 a 600-cash daily bonus waits to be
 * collected, and 8 fills the energy. Offline runs set reachability through Start and restore it
 * with the net on command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void PausingSchedulesTheBonusesAndTheEnergyReloadAndResumingCancelsThem()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton energy", "pause");
		// Ids are sorted because only the set is asserted; the energy spent first adds the eighth
		// id to the seven.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, AndroidNotificationManager.instance.Scheduled.Select(n => n.Id).OrderBy(id => id));
		Do("resume");
		Assert.Empty(AndroidNotificationManager.instance.Scheduled);
	}

	[Fact]
	public void OpenedFromTheThirdDailyNotificationSixHundredCashAreCollected()
	{
		Start(3);
		Assert.Contains("Canvas/DailyBonus/msg: You got a daily bonus of 600 Cash.", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Equal(600, Int("total_cash"));
	}

	[Fact]
	public void OpenedFromTheEnergyNotificationTheEnergyIsFull()
	{
		Start();
		PlayerPrefs.SetInt("curr_energy", 3);
		// The second launch, opened from notification 8, refills the stored 3 to the full 10.
		Start(8);
		Assert.Equal(10, Int("curr_energy"));
		Assert.Contains("title: Energy FULL", Screen);
	}

	[Fact]
	public void EnergyIsRefilledOnlyAfterMoreThanFifteenMinutesAway()
	{
		Start();
		PlayerPrefs.SetInt("curr_energy", 3);
		// NowDate holds a DateTime in binary form: 14 minutes back is too early for a refill, 16
		// minutes back refills to 10.
		PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-14).ToBinary().ToString());
		Start();
		Assert.Equal(3, Int("curr_energy"));
		PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-16).ToBinary().ToString());
		Start();
		Assert.Equal(10, Int("curr_energy"));
		Assert.Contains("Canvas/energyText: 10/10\n", Screen);
	}

	[Fact]
	public void TheLeaderboardShowsTheProfileAndTakesTheScore()
	{
		Start();
		PlayerPrefs.SetInt("player_score", 70);
		Do("click ButtonClickActions.actionOfButton leaderboard");
		Assert.Contains("Scene: LeaderBoard\n", Screen);
		Assert.Contains("Canvas/UserName: hunter\n", Screen);
		Assert.Equal("hunter@gmail.com", PlayerPrefs.GetString("PlayerGPS"));
		// Signed in, actionOfProfile submits player_score, here 70, to the leaderboard, as the log
		// shows.
		Do("click LeaderBoardManager.actionOfProfile");
		Assert.Contains("leaderboard_leaderboard_of_jungle_deer_hunt_2016 = 70", Log.ToString());
		Do("click GameController.Back");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void OfflineTheLoginFailsWithAPopup()
	{
		Start(online: false);
		Do("click ButtonClickActions.actionOfButton leaderboard");
		Assert.Contains("Canvas/UserName: Player Disconnected\n", Screen);
		Do("click LeaderBoardManager.actionOfProfile");
		Assert.Contains("title: Login Failed", Screen);
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.State);
		// Once the network is back, dismissing the failure and trying again signs in.
		Do("net on", "click PopUp.PopUpAction", "click LeaderBoardManager.actionOfProfile");
		Assert.Contains("Canvas/UserName: hunter\n", Screen);
	}
}
