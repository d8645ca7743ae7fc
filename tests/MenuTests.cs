/*
 * Drives the main menu through the harness in GameTest. Each test calls Start for a fresh launch,
 * sends click and wait commands through Do, then reads the screen text, PlayerPrefs and the
 * captured console Log. Assertions match whole screen lines such as "path: value\n", so the
 * trailing newline keeps 10 from also matching 100. The settings test calls Start twice on the
 * same data folder to show that choices written to PlayerPrefs survive a relaunch.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartSetsTheDefaultsShowsTheBannerAndSignsIn()
	{
		Start();
		// A first launch seeds energy at 10 and player level at 1, opens the spring season and
		// leaves snow locked.
		Assert.Equal(10, Int("curr_energy"));
		Assert.Equal(1, Int("curr_lvl"));
		Assert.Equal("unlocked", PlayerPrefs.GetString("spring"));
		Assert.Equal("locked", PlayerPrefs.GetString("snow"));
		// NowDate must exist after the first launch; the energy refill tests in ServiceTests
		// rewrite it to move the last visit back in time.
		Assert.True(PlayerPrefs.HasKey("NowDate"));
		string screen = Screen;
		Assert.Contains("Canvas/energyText: 10/10\n", screen);
		Assert.Contains("Canvas/MainMenu/Title: MainMenu\n", screen);
		Assert.Contains("Banner: on screen", screen);
		Assert.DoesNotContain("RewardPanel", screen);
		// No command is sent before these checks, so the analytics session and the sign-in both
		// happen inside Start.
		Assert.Contains("GA session", Log.ToString());
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
	}

	[Fact]
	public void MenuButtonsOpenTheirPanelsAndBackWalksBack()
	{
		Start();
		// Back from the gun store returns to the game store it was opened from, not to the main
		// menu, so only the game store title remains.
		Do("click ButtonClickActions.actionOfButton store", "click ButtonClickActions.actionOfButton GunStore", "click ButtonClickActions.actionOfButton back");
		string screen = Screen;
		Assert.Contains("Canvas/GameStore/Title", screen);
		Assert.DoesNotContain("Canvas/GunStore/Title", screen);
		Do("click ButtonClickActions.actionOfButton game_tasks", "click ButtonClickActions.actionOfButton achievements");
		Assert.Contains("Canvas/Tasks/GameAch/Title", Screen);
		Do("click ButtonClickActions.actionOfButton daily_tasks");
		Assert.Contains("Canvas/Tasks/DailyTasks/Title", Screen);
		// Each currency button is clicked once from a fresh start: cash gives 50, gold 100 and xp
		// 10, while energy goes from 10 to 9; rateus only logs that the store page is opened.
		Do("click ButtonClickActions.actionOfButton back_to_main", "click ButtonClickActions.actionOfButton cash", "click ButtonClickActions.actionOfButton gold",
			"click ButtonClickActions.actionOfButton xp", "click ButtonClickActions.actionOfButton energy", "click ButtonClickActions.actionOfButton rateus");
		screen = Screen;
		Assert.Contains("Canvas/MainMenu/Title", screen);
		Assert.Contains("Canvas/cashText: 50\n", screen);
		Assert.Contains("Canvas/goldText: 100\n", screen);
		Assert.Contains("Canvas/energyText: 9/10\n", screen);
		Assert.Equal(10, Int("curr_xp"));
		Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.jungle.deerhunt2016", Log.ToString());
	}

	[Fact]
	public void BackOnTheMainMenuAsksToQuitAndQuittingSchedulesTheBonuses()
	{
		Start();
		// On the main menu back does not navigate but raises a quit confirmation.
		Do("click ButtonClickActions.actionOfButton back");
		Assert.Contains("Do you really want to quit?", Screen);
		Do("click PopUp.PopUpAction");
		Assert.True(Engine.quitting);
		// Seven notifications with energy full; the pause test in ServiceTests spends one energy
		// first and expects ids 1 to 8.
		Assert.Equal(7, AndroidNotificationManager.instance.Scheduled.Count);
	}

	[Fact]
	public void SoundAndMusicSettingsAreKeptBetweenRuns()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton settings");
		ButtonClickActions buttons = Find<ButtonClickActions>();
		// While sound is on, the settings click plays the button's click clip as a one-shot.
		Assert.Equal(buttons.ClickSound, buttons.GetComponent<AudioSource>().oneShot);
		Do("click ButtonClickActions.setMusic false", "click ButtonClickActions.setSound false");
		Assert.DoesNotContain("Canvas/Music: playing", Screen);

		// Relaunch on the same PlayerPrefs folder: sound and music stay off, so the click plays no
		// one-shot.
		Start();
		Do("click ButtonClickActions.actionOfButton settings");
		Assert.Null(Find<ButtonClickActions>().GetComponent<AudioSource>().oneShot);
		string screen = Screen;
		Assert.Contains("Canvas/Settings/Sounds: off", screen);
		Assert.Contains("Canvas/Settings/Musics: off", screen);
		Assert.DoesNotContain("Canvas/Music: playing", screen);
	}

	[Fact]
	public void TheMenuDeerHidesOnAnotherMenuAndShowsAgainAfterAMomentOnTheMainMenu()
	{
		Start();
		SkinnedMeshRenderer skin = Find<MainMenuDeerShowHide>().DeerObjSkin;
		Do("click ButtonClickActions.actionOfButton store");
		Assert.False(skin.enabled);
		Do("click ButtonClickActions.actionOfButton back_to_main");
		// Back on the main menu the deer stays hidden at first and shows again only after a short
		// delay, here within 0.3 seconds.
		Assert.False(skin.enabled);
		Do("wait 0.3");
		Assert.True(skin.enabled);
	}
}
