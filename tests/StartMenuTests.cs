using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The upgrade shop ("StartMenu") as the host loads it, and the GameData rules it rests on:
/// prices, levels, purchases, saving and reset.
/// </summary>
public class StartMenuTests {

	const string Props = "AllAnimator/Properties/Property";
	const string Window = "ShopWindow(Clone)/Panel/";
	const string Buy = "AllAnimator/WeaponPrice/BuyWeaponButton";

	// A fresh world with the given money saved, then the shop loaded and started.
	static void open(int money) {
		World.Fresh();
		GameData.gameMoney = money;
		GameData.saveAllData();
		Engine.LoadScene("StartMenu");
		Engine.Step(2);
	}

	static bool active(string path) {
		return Engine.FindActive(path) != null;
	}

	static bool enabled(string path) {
		return World.Find(path).GetComponent<BaseButton>().isEnabled;
	}

	static float money() {
		return (float) GameData.gameMoney;
	}

	// Controls that a shop window disables.
	static bool controlsEnabled() {
		bool all = enabled("AllAnimator/UpgradeButton") && enabled("AllAnimator/GoButton");
		foreach (string w in new[] { "Pistol", "Shotgun", "House", "Turrets" }) {
			all &= World.Find("AllAnimator/Weapons/" + w).GetComponent<RadialButton>().isEnabled;
		}
		all &= World.Find(Props + "0").GetComponent<RadialButton>().isEnabled;
		return all;
	}

	// Texts in the saved language, the money and the banner.
	[Fact]
	public void OpeningShowsSavedProgressInSavedLanguage() {
		World.Fresh();
		GameData.gameMoney = 1234;
		GameData.currentWave = 2;
		GameData.gameCounter = 3;
		GameData.gameCounterDate = DateTime.Today;
		GameData.languageNum = 1;
		GameData.saveAllData();
		GameData.languageNum = 0;
		GameData.readAllData();
		AdsManager.requestBanner();
		AdsManager.bannerView.Hide();
		Engine.LoadScene("StartMenu");
		Engine.Step(2);
		Assert.Equal("Dinero:", World.Text("AllAnimator/MoneyLabel"));
		Assert.Equal("1234", World.Text("AllAnimator/MoneyNum"));
		Assert.Equal("3", World.Text("AllAnimator/LevelNum"));
		Assert.Equal("3", World.Text("AllAnimator/TodayNum"));
		Assert.Equal("Pistola", World.Text("AllAnimator/WeaponName"));
		Assert.Equal("Daño", World.Text(Props + "0/Name"));
		Assert.Equal(GameData.getProperty(0, 0).ToString("0.##"), World.Text(Props + "0/Value"));
		Assert.Equal("1234$", World.Find("ScoreTextMenu").GetComponent<GUIText>().text);
		Assert.Equal("shown", GoogleMobileAds.Common.DummyClient.bannerState());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OpeningRequestsABannerAndNoAdsLeavesItHidden() {
		open(0);
		Assert.Equal("shown", GoogleMobileAds.Common.DummyClient.bannerState());
		World.Fresh();
		AdsManager.requestBanner();
		AdsManager.bannerView.Hide();
		GameData.noAds = true;
		GameData.saveAllData();
		Engine.LoadScene("StartMenu");
		Engine.Step(2);
		Assert.Equal("hidden", GoogleMobileAds.Common.DummyClient.bannerState());
	}

	// Weapons, house and turrets panels; a property's description toggles.
	[Fact]
	public void SelectingShowsPropertiesPricesAndDescriptions() {
		open(0);
		World.Click("AllAnimator/Weapons/Shotgun");
		Assert.Same(World.Find("AllAnimator/Weapons/Shotgun"), World.Find("AllAnimator/Weapons").GetComponent<RadialGroup>().selectedButton);
		Assert.Equal("Shotgun", World.Text("AllAnimator/WeaponName"));
		Assert.Equal(GameData.buyWeaponPrices[1].ToString(), World.Text("AllAnimator/WeaponPrice"));
		Assert.False(active("AllAnimator/Properties"));
		World.Click("AllAnimator/Weapons/Turrets");
		Assert.Equal(GameData.getHousePrice(1, 0).ToString(), World.Text("AllAnimator/WeaponPrice"));
		World.Click("AllAnimator/Weapons/House");
		Assert.False(active("AllAnimator/WeaponPrice"));
		Assert.Equal("Base", World.Text("AllAnimator/WeaponName"));
		for (int i = 0; i < GameData.numHouseProperties; i++) {
			Assert.Equal(GameStrings.houseProperties[0, 0, i], World.Text(Props + i + "/Name"));
			Assert.Equal(GameData.getHouseProperty(0, i).ToString("0.##"), World.Text(Props + i + "/Value"));
			Assert.Equal(GameData.getHousePrice(0, i).ToString(), World.Text(Props + i + "/Price"));
		}
		World.Click(Props + "1");
		string next = GameData.nextLevelHouseProperty(0, 1).ToString("0.##");
		Assert.EndsWith("Next level: " + next, World.Text("AllAnimator/PropertyDescription"));
		Assert.True(enabled("AllAnimator/UpgradeButton"));
		World.Click(Props + "1");
		Assert.False(active("AllAnimator/PropertyDescription"));
		Assert.False(enabled("AllAnimator/UpgradeButton"));
		// The flamethrower has three properties.
		GameData.gameMoney = 100000;
		GameData.buyWeapon(5);
		World.Click("AllAnimator/Weapons/Flamethrower");
		Assert.True(active(Props + "2"));
		Assert.False(active(Props + "3"));
		Assert.Empty(Engine.Errors);
	}

	// An upgrade is paid, levels up and is saved; at the top the button is disabled.
	[Fact]
	public void BuyingUpgradesUpToTheMaxLevel() {
		open(1000000);
		World.Click(Props + "0");
		float price = GameData.getPrice(0, 0);
		float next = GameData.nextLevelProperty(0, 0);
		World.Click("AllAnimator/UpgradeButton");
		Assert.Equal(1000000 - price, money());
		Assert.Equal(next, GameData.getProperty(0, 0));
		Assert.Equal(next.ToString("0.##"), World.Text(Props + "0/Value"));
		Assert.Equal(money().ToString(), World.Text("AllAnimator/MoneyNum"));
		GameData.gameMoney = 0;
		GameData.readAllData();
		Assert.Equal(1000000 - price, money());
		Assert.Equal(next, GameData.getProperty(0, 0));
		for (int i = 0; i < 50 && enabled("AllAnimator/UpgradeButton"); i++) {
			World.Click("AllAnimator/UpgradeButton");
		}
		Assert.True(GameData.isMaxLevelProperty(0, 0));
		Assert.Equal("Max", World.Text(Props + "0/Price"));
		Assert.DoesNotContain("Next level", World.Text("AllAnimator/PropertyDescription"));
		Assert.False(enabled("AllAnimator/UpgradeButton"));
		// Still disabled once a window has come and gone.
		World.Click("AllAnimator/MoneyButton");
		Engine.Wait(0.5f);
		World.Click(Window + "CloseButton");
		Engine.Wait(0.5f);
		Assert.False(enabled("AllAnimator/UpgradeButton"));
		Assert.Empty(Engine.Errors);
	}

	// A weapon and the turrets are paid, owned, saved and then show their properties.
	[Fact]
	public void BuyingAWeaponAndTheTurrets() {
		open(1000000);
		World.Click("AllAnimator/Weapons/Rocket");
		World.Click(Buy);
		float left = 1000000 - GameData.buyWeaponPrices[3];
		Assert.Equal(left, money());
		Assert.False(active("AllAnimator/WeaponPrice"));
		Assert.Equal("Radius", World.Text(Props + "2/Name"));
		World.Click("AllAnimator/Weapons/Turrets");
		left -= GameData.getHousePrice(1, 0);
		World.Click(Buy);
		Assert.Equal(left, money());
		Assert.True(active(Props + "0"));
		Assert.Equal(GameData.getHouseProperty(1, 0).ToString("0.##"), World.Text(Props + "0/Value"));
		GameData.readAllData();
		Assert.True(GameData.boughtWeapon(3));
		Assert.True(GameData.getHouseProperty(1, 0) > 0);
		Assert.Equal(left, money());
		Assert.Empty(Engine.Errors);
	}

	// No money: the window disables the shop; Close enables it, To Market leaves.
	[Fact]
	public void NotEnoughMoneyWindowClosesOrGoesToMarket() {
		open(0);
		World.Click(Props + "0");
		World.Click("AllAnimator/UpgradeButton");
		Engine.Wait(0.5f);
		Assert.Equal("Not enough money!", World.Text(Window + "Header"));
		Assert.Equal("To Market", World.Text(Window + "MarketText"));
		Assert.False(controlsEnabled());
		// Escape is blocked while the window is open.
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(1.5f);
		Assert.Equal("StartMenu", Engine.SceneName);
		World.Click(Window + "CloseButton");
		Engine.Wait(0.5f);
		Assert.False(active("ShopWindow(Clone)"));
		Assert.True(controlsEnabled());
		Assert.Equal(0, money());
		World.Click("AllAnimator/Weapons/Uzi");
		World.Click(Buy);
		Engine.Wait(0.5f);
		Assert.False(enabled(Buy));
		World.Click(Window + "MarketButton");
		Engine.Wait(1.5f);
		Assert.Equal("Market", Engine.SceneName);
	}

	// The money button opens the same window with the get-more-money texts.
	[Fact]
	public void MoneyButtonOpensGetMoreMoneyWindow() {
		open(0);
		World.Click("AllAnimator/MoneyButton");
		Engine.Wait(0.5f);
		Assert.Equal("Get more money!", World.Text(Window + "Header"));
		Assert.False(enabled("AllAnimator/MoneyButton"));
		Assert.False(controlsEnabled());
		World.Click(Window + "CloseButton");
		Engine.Wait(0.5f);
		Assert.True(enabled("AllAnimator/MoneyButton"));
		Assert.Empty(Engine.Errors);
	}

	// Reset shows a new player's progress; the debug buttons change money and wave.
	[Fact]
	public void ResetAndDebugButtons() {
		World.Fresh();
		float start = money();
		GameData.gameMoney = 5000;
		GameData.currentWave = 7;
		GameData.gameCounter = 2;
		GameData.buyWeapon(1);
		GameData.saveAllData();
		Engine.LoadScene("StartMenu");
		Engine.Step(2);
		World.Click("AllAnimator/ResetButton");
		Assert.Equal(start.ToString(), World.Text("AllAnimator/MoneyNum"));
		Assert.Equal("1", World.Text("AllAnimator/LevelNum"));
		Assert.Equal("0", World.Text("AllAnimator/TodayNum"));
		World.Click("AllAnimator/Weapons/Shotgun");
		Assert.True(active("AllAnimator/WeaponPrice"));
		World.Click("AllAnimator/WaveUp");
		World.Click("AllAnimator/WaveUp");
		World.Click("AllAnimator/WaveDown");
		Assert.Equal("2", World.Text("AllAnimator/LevelNum"));
		// Each is saved, so the match reads it.
		GameData.readAllData();
		Assert.Equal(1, GameData.currentWave);
		World.Click("AllAnimator/AddMoney");
		Assert.Equal((start + 1000).ToString(), World.Text("AllAnimator/MoneyNum"));
		GameData.readAllData();
		Assert.Equal(start + 1000, money());
		Assert.Empty(Engine.Errors);
	}

	// Go fades into the match; Escape fades back to the title screen.
	[Fact]
	public void GoStartsTheMatchAndEscapeGoesBack() {
		open(0);
		World.Click("AllAnimator/GoButton");
		Engine.Wait(0.5f);
		Assert.Equal("StartMenu", Engine.SceneName);
		Engine.Wait(1);
		Assert.Equal("Game", Engine.SceneName);
		Assert.True(GameData.startFade);
		open(0);
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(1.5f);
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	// Rules: money short by one is refused; the flamethrower's empty fourth property has a
	// single level, with no price.
	[Fact]
	public void ShortMoneyIsRefusedAndASingleLevelHasNoPrice() {
		World.Fresh();
		GameData.gameMoney = GameData.getPrice(0, 0) - 1;
		Assert.False(GameData.canBuy(0, 0));
		GameData.buyProperty(0, 0);
		Assert.Equal((float) GameData.getPrice(0, 0) - 1, money());
		Assert.True(GameData.isMaxLevelProperty(5, 3));
		Assert.Equal(-1, GameData.getPrice(5, 3));
	}

	// Rules: getting the glue bomb or the shield shows the tools help next match.
	[Fact]
	public void BuyingAToolSetsTheToolsHelp() {
		World.Fresh();
		foreach (int tool in new[] { 2, 3 }) {
			GameData.toolsHelp = false;
			GameData.gameMoney = 1000000;
			GameData.buyHouseProperty(0, tool);
			Assert.True(GameData.toolsHelp);
		}
	}

	// Rules: reset keeps the language, the music setting and a paid noAds, saved.
	[Fact]
	public void ResetKeepsLanguageMusicAndNoAds() {
		World.Fresh();
		GameData.languageNum = 1;
		GameData.noAds = true;
		GameData.toggleMusicEnabled();
		GameData.resetAllData();
		GameData.languageNum = 0;
		GameData.readAllData();
		Assert.Equal(1, GameData.languageNum);
		Assert.True(GameData.noAds);
		Assert.False(GameData.musicEnabled);
	}
}
