// One test for each thing a player does in the menus, then the rules it rests on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	
	/// <summary>
	/// Play's constructor resets the engine and starts the scenes before each test, so this checks
	/// what a fresh launch reaches after one frame: the loading scene, persistent data with the
	/// Chartboost controller ready, and the tap-to-start prompt.
	/// </summary>
	[Fact]
	public void BootKeepsDataAndLoadsTheTitle() {
		Assert.Equal("loading scene", Application.loadedLevelName);
		Assert.True(Data.Self && ChartboostController.isReady());
		Assert.True(Shown("TapOnStart"));
	}
	
	[Fact]
	public void TitleStartShowsLoadingAndLoadsMain() {
		GameObject.Find("TapOnStart").SendMessage("OnClick");
		// The loading panel appears as soon as the click lands, but main only becomes the loaded
		// level after one more frame.
		Assert.True(Shown("loadingPanel"));
		Host.Frames(1);
		Assert.Equal("main", Application.loadedLevelName);
	}
	
	/// <summary>
	/// A fresh profile opens main with a one-day streak that pays 100. The second ToMain on the
	/// same day must not show the panel again, and that is what proves the once-per-day rule.
	/// </summary>
	[Fact]
	public void DailyRewardPaysTheStreakOncePerDay() {
		ToMain();
		Assert.True(Shown("dailyPanel"));
		Assert.Equal(1, Data.Self.ContinuousDay);
		Click("OnReward");
		Assert.Equal(100, Data.Self.Money);
		Assert.Equal("100", Text("moneyLabel"));
		Assert.False(Shown("dailyPanel"));
		ToMain();
		Assert.False(Shown("dailyPanel"));
	}
	
	[Theory]
	[InlineData(-1, 3, 4, 1000)]
	[InlineData(-3, 3, 1, 100)]
	[InlineData(-1, 8, 9, 1500)]
	public void DailyStreakGrowsOnlyDayAfterDay(int daysAgo, int streak, int newStreak, int reward) {
		// LastPlayDay is stored as a short date string, so each row sets it relative to today. One
		// day ago with streak 3 grows to 4 and pays 1000. Three days ago resets the streak to 1
		// and pays 100. One day ago at 8 grows to 9 and pays 1500.
		Data.Self.LastPlayDay = DateTime.Today.AddDays(daysAgo).ToShortDateString();
		Data.Self.ContinuousDay = streak;
		ToMain();
		Click("OnReward");
		Assert.Equal(newStreak, Data.Self.ContinuousDay);
		Assert.Equal(reward, Data.Self.Money);
	}
	
	[Fact]
	public void EscapeTogglesTheExitDialogAndConfirmQuits() {
		// Escape opens the dialog and Back closes it. Two more presses open and then close it
		// again, so Escape alone toggles it. ConfirmExit is what sets quitRequested.
		Host.Run("key Escape");
		Assert.True(Shown("exitPanel"));
		Click("Back");
		Assert.False(Shown("exitPanel"));
		Host.Run("key Escape");
		Host.Run("key Escape");
		Assert.False(Shown("exitPanel"));
		Host.Run("key Escape");
		Click("ConfirmExit");
		Assert.True(Application.quitRequested);
	}
	
	[Fact]
	public void LanguageSwitchShowsTheChosenLanguageEverywhere() {
		Assert.True(Shown("title/EN"));
		Click("switch JP");
		Assert.Equal("JP", Data.Self.DefaultLanguage);
		Assert.True(Shown("title/JP"));
		Assert.False(Shown("title/EN"));
		ToMain();
		Assert.True(Shown("title/JP"));
		// Collects every on-screen object whose parent is named title, so exactly one language
		// variant, JP, may be visible after main reloads.
		Assert.Equal(new[] { "JP" }, Host.Screen().Where(l => l.transform.parent.name == "title").Select(l => l.name));
	}
	
	[Fact]
	public void LanguageControllerShowsTheFirstChildWhenNoneMatchesAndCreatesMissingOnes() {
		// Builds a bare object whose only child is FR, which does not match the current language.
		// FR is still shown after one frame because the controller falls back to the first child.
		GameObject go = new GameObject("texts");
		new GameObject("FR").transform.parent = go.transform;
		LanguageController controller = go.AddComponent<LanguageController>();
		Host.Frames(1);
		Assert.True(Shown("texts/FR"));
		// With findLanguage on, the OnDrawGizmos message adds the missing language children until
		// there are eight, RU among them. The existing FR child counts toward that total.
		controller.findLanguage = true;
		go.SendMessage("OnDrawGizmos");
		Assert.Equal(8, go.transform.childCount);
		Assert.NotNull(go.transform.FindChild("RU"));
	}
	
	[Fact]
	public void MapHeaderShowsMoneyLevelAndExperienceAndSwitchesTabs() {
		// Experience 50 fills the bar to 0.5 at level 0. This is consistent with the 100 points
		// that level 0 needs in the mission experience tests. The money label updates right after
		// Money changes, without a reload.
		Data.Self.Experience = 50;
		ToMain(300);
		Assert.Equal("300", Text("moneyLabel"));
		Assert.Equal("lv 00", Text("Main/levelLabel"));
		Assert.Equal(0.5f, GameObject.Find("expSprite").GetComponent<UISprite>().fillAmount);
		Data.Self.Money += 5;
		Assert.Equal("305", Text("moneyLabel"));
		// Each tab click shows its own panel and choose icon and hides the others. The gun and
		// item views sit under the map panel, so the map panel is reopened before they are
		// switched.
		Click("ShowGunPanel");
		Assert.True(Shown("gunPanel") && Shown("gunChooseIcon") && !Shown("mapPanel") && !Shown("mapChooseIcon"));
		Click("ShowStorePanel");
		Assert.True(Shown("storePanel") && Shown("storeChooseIcon") && !Shown("gunPanel"));
		Click("ShowMapPanel");
		Click("ShowGunView");
		Assert.True(Shown("gunView") && !Shown("mapView"));
		Click("ShowItemView");
		Assert.True(Shown("itemView") && !Shown("gunView"));
		// Setting the Player config level to 5 makes the header read MAX on the next load instead
		// of a two-digit level.
		Config<PlayerAttribute>("Player").Level = 5;
		ToMain();
		Assert.Equal("lv MAX", Text("Main/levelLabel"));
	}
	
	[Fact]
	public void MissionsShowRankLockAndHighlightAndOnlyUnlockedOnesAreChosen() {
		// The rank saved for level index 0 appears on "level 1", so the buttons are numbered from
		// one. Highlighting mission 1 pulses the second button's mark and springs the list to x =
		// -200.
		Data.Self.SetRankOfLevel(0, "A");
		Data.Self.HighlightMission = 1;
		ToMain();
		Assert.Equal("A", Text("level 1/rankLabel"));
		Assert.Equal(Color.white, GameObject.Find("level 1/markSprite").GetComponent<UISprite>().color);
		// A locked mission shows a gray label. Clicking it leaves CurrentMission and the selection
		// marker unchanged until its config is unlocked.
		Assert.Equal(Color.gray, GameObject.Find("level 2/levelLabel").GetComponent<UILabel>().color);
		Assert.True(GameObject.Find("level 2/markSprite").GetComponent<TweenScale>().enabled);
		Assert.Equal(-200, GameObject.Find("levels").GetComponent<SpringPosition>().target.x);
		Click("level 2");
		Assert.Equal(0, Data.Self.CurrentMission);
		Assert.False(Shown("level 2/selected"));
		Config<MissionAttribute>("mission")[1].Unlocked = true;
		Click("level 2");
		Assert.Equal(1, Data.Self.CurrentMission);
		Assert.True(Shown("level 2/selected"));
		// Selecting another mission moves the single selected marker away from the previous one.
		Click("level 1");
		Assert.True(Shown("level 1/selected") && !Shown("level 2/selected"));
	}
	
	[Fact]
	public void StartCampaignLoadsTheCurrentMission() {
		// CurrentMission is zero-based while scene names are one-based with two digits, so index 2
		// loads mission03.
		Data.Self.CurrentMission = 2;
		ToMain();
		GameObject.Find("LoadCampaign").SendMessage("OnClick");
		Assert.True(Shown("Main/loadingPanel"));
		Host.Frames(1);
		Assert.Equal("mission03", Application.loadedLevelName);
	}
	
	[Fact]
	public void GunListChoosesCentresAndEquipsOnlyOwnedGuns() {
		ToMain();
		Click("ShowGunView");
		// Choosing a locked gun only sets CurrentChooseGun and shows its stats, and CurrentGun
		// stays pistol. The two-second wait lets the list move to x = -150, which is checked to
		// one decimal place.
		Assert.True(Shown("gunList/rifle/lock") && !Shown("gunList/pistol/lock"));
		Click("gunList/rifle");
		Wait(2);
		Assert.Equal("rifle", Data.Self.CurrentChooseGun);
		Assert.Equal("pistol", Data.Self.CurrentGun);
		Assert.Equal("30", Text("gunView/damageLabel"));
		Assert.Equal(-150, GameObject.Find("gunList").transform.localPosition.x, 1);
		// Once the rifle is unlocked, the same click equips it and hides its lock.
		Config<GunAttribute>("rifle").Unlock();
		Click("gunList/rifle");
		Assert.Equal("rifle", Data.Self.CurrentGun);
		Assert.False(Shown("gunList/rifle/lock"));
	}
	
	[Fact]
	public void GunDetailBuysWithEnoughMoneyAndUpgrades() {
		Data.Self.CurrentChooseGun = "rifle";
		// With 399 against a price of 400, buying opens moreMoneyPanel and leaves the gun locked.
		// At exactly 400 it buys, leaves 0, and swaps the buy button for the ready button.
		ToMain(399);
		Click("ShowGunPanel");
		Assert.Equal("rifle", Text("nameLabel"));
		Assert.Equal("400", Text("priceLabel"));
		Click("buyButton");
		Assert.True(Shown("moreMoneyPanel"));
		Assert.False(Config<GunAttribute>("rifle").Unlocked);
		Data.Self.Money = 400;
		Click("buyButton");
		Assert.True(Config<GunAttribute>("rifle").Unlocked);
		Assert.Equal(0, Data.Self.Money);
		Assert.True(Shown("readyButton") && !Shown("buyButton"));
		// One upgrade raises rifle damage from 30 to 35 and fills the level star to 0.2.
		Click("GunDetail/upgradeButton");
		Assert.Equal(1, Config<GunAttribute>("rifle").Level);
		Assert.Equal("35", Text("GunDetail/damageLabel"));
		Assert.Equal(0.2f, GameObject.Find("GunDetail/levelStar").GetComponent<UISprite>().fillAmount);
	}
	
	[Fact]
	public void UpgradePanelPaysForEachLevelUpToMax() {
		// Costs traced from 1500: the first upgrade leaves 1400, so it cost 100, and the next is
		// priced at 200. Four more upgrades spend the remaining 1400 to reach level 5. At level 5
		// maxLevelObject replaces the next-level page and the upgrade button.
		ToMain(1500);
		Click("ShowGunPanel");
		Assert.Equal("25", Text("nextDamageLabel"));
		Click("UpgradePanel/upgradeButton");
		Assert.Equal(1, Config<GunAttribute>("pistol").Level);
		Assert.Equal("1400", Text("UpgradePanel/moneyLabel"));
		Assert.Equal("200", Text("upgradePriceLabel"));
		for (int i = 0; i < 4; i ++) Click("UpgradePanel/upgradeButton");
		Assert.Equal(5, Config<GunAttribute>("pistol").Level);
		Assert.Equal(0, Data.Self.Money);
		Assert.True(Shown("maxLevelObject") && !Shown("nextLevelPage") && !Shown("UpgradePanel/upgradeButton"));
		// Dropping back to level 2 with no money makes the upgrade fail without changing the
		// level. OK on the money dialog then leads to the store panel.
		Config<GunAttribute>("pistol").Level = 2;
		Click("UpgradePanel/upgradeButton");
		Assert.True(Shown("moreMoneyPanel"));
		Assert.Equal(2, Config<GunAttribute>("pistol").Level);
		Click("OK");
		Assert.True(Shown("storePanel") && !Shown("moreMoneyPanel"));
	}
	
	[Fact]
	public void ItemShopChoosesAnItemAndBuysPacks() {
		// From 1349, the packs of 1 and 5 add six grenades and leave 799, so together they cost
		// 550. The pack of 10 then fails and opens moreMoneyPanel. The count label is checked
		// again after switching views to show it refreshes.
		ToMain(1349);
		Click("ShowItemView");
		Assert.Equal("0", Text("propsList/grenade/count"));
		Click("propsList/grenade");
		Assert.Equal("grenade", Data.Self.CurrentChooseProps);
		Click("ShowStorePanel");
		Assert.True(Shown("PropsDetail/grenade") && !Shown("PropsDetail/medicine"));
		Click("OnBuy1");
		Click("OnBuy5");
		Click("OnBuy10");
		Assert.Equal(6, Config<PropsAttribute>("grenade").Count);
		Assert.Equal(799, Data.Self.Money);
		Assert.True(Shown("moreMoneyPanel"));
		Click("ShowMapPanel");
		Click("ShowItemView");
		Assert.Equal("6", Text("propsList/grenade/count"));
	}
	
	[Fact]
	public void CoinStorePacksAddTheirCoins() {
		ToMain();
		Click("ShowStorePanel");
		// Clicks OnBuyMoney01 to OnBuyMoney05 once each. Starting from 0 they add 116000 in total,
		// and the header label follows.
		for (int i = 1; i <= 5; i ++) Click("OnBuyMoney0" + i);
		Assert.Equal(116000, Data.Self.Money);
		Assert.Equal("116000", Text("moneyLabel"));
	}
	
	[Fact]
	public void ButtonClickAndActiveBindingForwardTheirState() {
		ToMain();
		GameObject page = GameObject.Find("mapPanel").GetComponent<MapPage>().gunView;
		// Adding ButtonClickMessage to ShowGunView makes a click send SwitchGun with "minigun" to
		// the gun view. The minigun's damage of 40 on the label shows the message arrived.
		ButtonClickMessage message = GameObject.Find("ShowGunView").AddComponent<ButtonClickMessage>();
		message.target = page;
		message.functionName = "SwitchGun";
		message.message = "minigun";
		Click("ShowGunView");
		Assert.Equal("40", Text("gunView/damageLabel"));
		// With reverse set, ActiveBinding drives the bound object opposite to its own state.
		// Deactivating ShowGunView shows ShowMapView, and reactivating it hides ShowMapView again.
		ActiveBinding binding = GameObject.Find("ShowGunView").AddComponent<ActiveBinding>();
		binding.bindings = new[] { GameObject.Find("ShowMapView") };
		binding.reverse = true;
		GameObject.Find("ShowGunView").SetActive(false);
		Assert.True(Shown("ShowMapView"));
		binding.gameObject.SetActive(true);
		Assert.False(Shown("ShowMapView"));
	}
}
