/*
 * Exercises the shops: guns bought with cash or gold, the in-app pack store, rewarded videos,
 * interstitials and the season unlock. Each purchase is checked through its PlayerPrefs keys, such
 * as the gun name followed by _status and the gun type followed by _CurrentGunName, and through
 * the pop-up title on screen. Currency comes from UpdateCash, UpdateGold or the gold menu button,
 * which gives 100. A pop-up is dismissed with PopUp.PopUpAction before the next step.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void GunStoreShowsTheStatsAndBuysWithCashOrGoldWhenTheTotalCovers()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton GunStore", "click GunStore.openGunType Rifle");
		string screen = Screen;
		Assert.Contains("Canvas/GunStore/CurrentGunName: AK 47\n", screen);
		Assert.Contains("Canvas/GunStore/CurrentGunPrice: 300\n", screen);
		Assert.Contains("Canvas/GunStore/rangeBar: fill 0.60", screen);
		Assert.Contains("Canvas/GunStore/GunImg: sprite AK 47", screen);
		// AK 47 costs 300 against no cash, so the insufficiency pop-up shows and its status stays
		// unpurchased; 350 then covers it and leaves 50.
		Do("click GunStore.buyGun");
		Assert.Contains("Canvas/NotEnoughCash/title: Insufficient Cash", Screen);
		Assert.Equal("unpurchased", PlayerPrefs.GetString("AK 47_status"));
		Do("click PopUp.PopUpAction", "click GameController.UpdateCash 350", "click GunStore.buyGun");
		Assert.Equal("purchased", PlayerPrefs.GetString("AK 47_status"));
		Assert.Equal(50, Int("total_cash"));
		// Once bought, the same button turns into equip.
		Assert.Contains("Canvas/GunStore/buyBtn: sprite equipSprite", Screen);

		// MK 11 is priced in gold: with none it raises Insufficient Gold, and after 100 gold the
		// purchase leaves 40, so it costs 60.
		Do("click PopUp.PopUpAction", "click GunStore.openGunName MK 11", "click GunStore.buyGun");
		Assert.Contains("Canvas/NotEnoughGold/title: Insufficient Gold", Screen);
		Do("click PopUp.PopUpAction", "click GameController.UpdateGold 100", "click GunStore.buyGun");
		Assert.Equal("purchased", PlayerPrefs.GetString("MK 11_status"));
		Assert.Equal(40, Int("total_gold"));
	}

	[Fact]
	public void ABoughtGunIsEquippedOnceAndThenSaidToBeEquipped()
	{
		Start();
		// buyGun works in steps: the first click buys, the second equips, and a third only reports
		// that the gun is already equipped.
		Do("click ButtonClickActions.actionOfButton GunStore", "click GunStore.openGunType Rifle", "click GunStore.openGunName M 16",
			"click GameController.UpdateCash 600", "click GunStore.buyGun", "click PopUp.PopUpAction", "click GunStore.buyGun");
		Assert.Equal("M 16", PlayerPrefs.GetString("Rifle_CurrentGunName"));
		Assert.Contains("Canvas/GunStore/buyBtn: sprite equippedSprite", Screen);
		Do("click GunStore.buyGun");
		Assert.Contains("M 16 is already equiped", Screen);
		Do("click PopUp.PopUpAction", "click GunStore.openGunType Sniper", "click GunStore.openGunName MK 11", "click ButtonClickActions.actionOfButton gold",
			"click GunStore.buyGun", "click PopUp.PopUpAction", "click GunStore.buyGun");
		Assert.Equal("MK 11", PlayerPrefs.GetString("Sniper_CurrentGunName"));
		Do("click GunStore.buyGun");
		Assert.Contains("MK 11 is already equiped", Screen);
		// Switching between types keeps the gun equipped for each type.
		Do("click PopUp.PopUpAction", "click GunStore.openGunType Rifle", "click GunStore.openGunType Sniper");
		Assert.Equal("M 16", PlayerPrefs.GetString("Rifle_CurrentGunName"));
		Assert.Equal("MK 11", PlayerPrefs.GetString("Sniper_CurrentGunName"));
	}

	[Fact]
	public void TheStoreShowsThePacksAfterThreeSecondsAndPurchasesStayUnpaid()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton store");
		// Packs appear only after 3 seconds; showPack then swaps the cash packs for the gold ones.
		Assert.DoesNotContain("cash_UI1/UI_value", Screen);
		Do("wait 3");
		Assert.Contains("Canvas/GameStore/CashPacks/cash_UI1/UI_value: 1000\n", Screen);
		Do("click InappStore.showPack GoldPacks");
		string screen = Screen;
		Assert.Contains("Canvas/GameStore/GoldPacks/gold_UI1/UI_value", screen);
		Assert.DoesNotContain("CashPacks", screen);

		// goldpack_2 maps to gp_2 as cashpack_1 maps to cp_1; neither purchase is paid, and a
		// product marked purchased is no longer purchased after buying it again through IAPs.
		Do("click IAPs.PurchasePack cashpack_1", "click IAPs.PurchasePack removeads");
		Assert.Contains("purchase of cp_1 not paid", Log.ToString());
		AndroidInventory inventory = AndroidInAppPurchaseManager.instance.Inventory;
		inventory.MarkPurchased("gp_2");
		Do("click IAPs.PurchasePack goldpack_2");
		Assert.False(inventory.IsProductPurchased("gp_2"));
	}

	[Fact]
	public void AWatchedVideoGivesOneHundredCash()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton PopUpBeforeVideo");
		Assert.Contains("Canvas/WatchVideo/title: Watch Video!", Screen);
		// The video completes within 5 seconds and the confirmation pays 100; a second video
		// through the other network pays another 100, to 200.
		Do("click PopUp.PopUpAction", "wait 5");
		Assert.Contains("Canvas/VideoCompleted/title: Video Reward", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Equal(100, Int("total_cash"));
		UnityEngine.Random.InitState(2);	// the next draw picks Chartboost
		Do("click ButtonClickActions.actionOfButton PopUpBeforeVideo", "click PopUp.PopUpAction");
		Assert.Contains("Chartboost: rewarded video playing", Log.ToString());
		Do("wait 5", "click PopUp.PopUpAction");
		Assert.Equal(200, Int("total_cash"));
	}

	[Fact]
	public void OfflineTheVideosFailAndAreUnavailable()
	{
		Start(online: false);
		// Offline, launching alone shows no failure; one video path reports the video unavailable,
		// the other a connection failure, and neither pays.
		Assert.DoesNotContain("Connection Failure", Screen);
		Do("click AllAds.IncentiveChartboost");
		Assert.Contains("Canvas/VideoNotAvailable/title: Video Unavailable", Screen);
		Do("click PopUp.PopUpAction", "click AllAds.showUnityAdRewarded");
		Assert.Contains("Canvas/VideoFailure/title: Connection Failure", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Equal(0, Int("total_cash"));
	}

	[Fact]
	public void InterstitialsShowUnlessTheAdsAreRemoved()
	{
		Start();
		Do("click AllAds.ShowInterstitialAd", "click AllAds.ShowCharboost");
		Assert.Contains("AdMob: interstitial shown", Log.ToString());
		Assert.Contains("Chartboost: interstitial shown", Log.ToString());
		PlayerPrefs.SetString("NoAds", "true");
		// The log is cleared so the shows before NoAds cannot match; with NoAds true none of the
		// three calls logs a show.
		Log.GetStringBuilder().Clear();
		Do("click AllAds.ShowInterstitialAd", "click AllAds.ShowCharboost", "click AllAds.ShowUnityAds");
		Assert.DoesNotContain("shown", Log.ToString());
	}

	[Fact]
	public void ALockedSeasonIsBoughtForTwoHundredGoldOrOffersGoldPacks()
	{
		Start();
		Do("click ButtonClickActions.actionOfButton play_to_levels");
		Assert.Contains("Canvas/SeasonSelection/temperatureText: 25\u00B0 C", Screen);
		// Snow is locked: confirming the 200-gold offer without gold leads to the gold pack offer,
		// and accepting opens the store on its second pack list while snow stays locked.
		Do("click LevelSelection.selectSeason snow");
		Assert.Contains("Do you want to purchase using 200 Gold?", Screen);
		Do("click PopUp.PopUpAction");
		Assert.Contains("Do you want to purchase Gold packs?", Screen);
		Do("click PopUp.PopUpAction");
		Assert.True(Find<InappStore>().packs[1].activeInHierarchy);
		Assert.Equal("locked", PlayerPrefs.GetString("snow"));

		// With 250 gold the first selection asks, the confirmation pays 200 and unlocks snow,
		// leaving 50, and selecting snow again opens its levels.
		Do("click GameController.UpdateGold 250", "click LevelSelection.selectSeason snow", "click PopUp.PopUpAction", "click LevelSelection.selectSeason snow");
		Assert.Equal("unlocked", PlayerPrefs.GetString("snow"));
		Assert.Equal(50, Int("total_gold"));
		Assert.Contains("Canvas/LevelSelection/seasonText: Snow\n", Screen);
	}
}
