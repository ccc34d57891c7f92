using System;
using System.IO;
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

	// Every control that a shop window disables.
	static bool controlsEnabled() {
		bool all = enabled("AllAnimator/UpgradeButton") && enabled("AllAnimator/GoButton");
		foreach (string w in new[] { "Pistol", "Shotgun", "House", "Turrets" }) {
			all &= World.Find("AllAnimator/Weapons/" + w).GetComponent<RadialButton>().isEnabled;
		}
		all &= World.Find(Props + "0").GetComponent<RadialButton>().isEnabled;
		return all;
	}

	// Job 1: texts in the saved language, the money and the banner.
	[Fact]
	public void OpeningShowsSavedProgressInSavedLanguage() {
		World.Fresh();
		GameData.gameMoney = 1234;
		GameData.currentWave = 2;
		GameData.gameCounter = 3;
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
	public void OpeningWithNoAdsLeavesTheBannerHidden() {
		World.Fresh();
		AdsManager.requestBanner();
		AdsManager.bannerView.Hide();
		GameData.noAds = true;
		GameData.saveAllData();
		Engine.LoadScene("StartMenu");
		Engine.Step(2);
		Assert.Equal("hidden", GoogleMobileAds.Common.DummyClient.bannerState());
	}

	// Job 2: weapons, house and turrets panels; a property's description toggles.
	[Fact]
	public void SelectingShowsPropertiesPricesAndDescriptions() {
		open(0);
		World.Click("AllAnimator/Weapons/Shotgun");
		Assert.Equal("Shotgun", World.Text("AllAnimator/WeaponName"));
		Assert.Equal(GameData.buyWeaponPrices[1].ToString(), World.Text("AllAnimator/WeaponPrice"));
		Assert.False(active("AllAnimator/Properties"));
		World.Click("AllAnimator/Weapons/Turrets");
		Assert.Equal(GameData.getHousePrice(1, 0).ToString(), World.Text("AllAnimator/WeaponPrice"));
		World.Click("AllAnimator/Weapons/House");
		Assert.False(active("AllAnimator/WeaponPrice"));
		Assert.Equal("Base", World.Text("AllAnimator/WeaponName"));
		for (int i = 0; i < 4; i++) {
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

	// Job 3: an upgrade is paid, levels up and is saved; at the top the button is disabled.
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
		Assert.Empty(Engine.Errors);
	}

	// Job 4: a weapon and the turrets are paid, owned, saved and then show their properties.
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

	// Job 5: no money: the window disables the shop; Close enables it, To Market leaves.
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

	// Job 6: the money button opens the same window with the get-more-money texts.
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

	// Job 7: reset shows a new player's progress; the debug buttons change money and wave.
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
		World.Click("AllAnimator/AddMoney");
		Assert.Equal((start + 1000).ToString(), World.Text("AllAnimator/MoneyNum"));
		World.Click("AllAnimator/WaveUp");
		World.Click("AllAnimator/WaveUp");
		World.Click("AllAnimator/WaveDown");
		Assert.Equal("2", World.Text("AllAnimator/LevelNum"));
		Assert.Equal(1, GameData.currentWave);
		Assert.Empty(Engine.Errors);
	}

	// Job 8: Go fades into the match; Escape fades back to the title screen.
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

	// Rules: every level's price is paid exactly, money short by one is refused, the top level
	// has no price and cannot be bought, for every weapon property (the house rows use the same lookups).
	[Fact]
	public void PricesAndLevelsUpToMaxForEveryProperty() {
		World.Fresh();
		for (int w = 0; w < 6; w++) {
			for (int p = 0; p < GameData.numWeaponProperties; p++) {
				for (int level = 0; !GameData.isMaxLevelProperty(w, p); level++) {
					Assert.True(level < 50, "no max level for weapon " + w + " property " + p);
					float price = GameData.getPrice(w, p);
					float next = GameData.nextLevelProperty(w, p);
					Assert.True(price > 0);
					GameData.gameMoney = (int) price - 1;
					Assert.False(GameData.canBuy(w, p));
					GameData.gameMoney = (int) price;
					Assert.True(GameData.canBuy(w, p));
					GameData.buyProperty(w, p);
					Assert.Equal(0, money());
					Assert.Equal(next, GameData.getProperty(w, p));
				}
				Assert.Equal(-1, GameData.getPrice(w, p));
				GameData.gameMoney = 1000000;
				Assert.False(GameData.canBuy(w, p));
			}
		}
		// The flamethrower's empty fourth property has a single level.
		World.Fresh();
		Assert.True(GameData.isMaxLevelProperty(5, 3));
	}

	// Rules: weapons and the turrets are bought once, with money enough; tools set the help flag.
	[Fact]
	public void WeaponAndToolPurchases() {
		World.Fresh();
		Assert.True(GameData.boughtWeapon(0));
		for (int w = 1; w < 6; w++) {
			Assert.False(GameData.boughtWeapon(w));
			GameData.gameMoney = GameData.buyWeaponPrices[w] - 1;
			Assert.False(GameData.canBuyWeapon(w));
			GameData.gameMoney = GameData.buyWeaponPrices[w];
			Assert.True(GameData.canBuyWeapon(w));
			GameData.buyWeapon(w);
			Assert.Equal(0, money());
			Assert.True(GameData.boughtWeapon(w));
			GameData.gameMoney = 1000000;
			Assert.False(GameData.canBuyWeapon(w));
		}
		Assert.Equal(0, GameData.getHouseProperty(1, 0));
		GameData.toolsHelp = false;
		GameData.gameMoney = (int) GameData.getHousePrice(1, 0) - 1;
		Assert.False(GameData.canBuyTurret());
		GameData.gameMoney = (int) GameData.getHousePrice(1, 0);
		GameData.buyTurret();
		Assert.Equal(0, money());
		Assert.True(GameData.getHouseProperty(1, 0) > 0);
		Assert.True(GameData.toolsHelp);
		foreach (int tool in new[] { 2, 3 }) {
			GameData.toolsHelp = false;
			Assert.Equal(0, GameData.getHouseProperty(0, tool));
			GameData.gameMoney = 1000000;
			GameData.buyHouseProperty(0, tool);
			Assert.True(GameData.getHouseProperty(0, tool) > 0);
			Assert.True(GameData.toolsHelp);
		}
	}

	// Rules: progress, levels and settings are saved and read back.
	[Fact]
	public void SavedProgressIsReadBack() {
		World.Fresh();
		GameData.gameMoney = 1000000;
		GameData.buyProperty(2, 1);
		GameData.buyWeapon(4);
		GameData.buyHouseProperty(0, 0);
		float uzi = GameData.getProperty(2, 1), health = GameData.getHouseProperty(0, 0);
		GameData.gameMoney = 777;
		GameData.currentWave = 9;
		GameData.currentWeapon = 4;
		GameData.gameCounter = 3;
		GameData.languageNum = 2;
		GameData.hasSeenInst = true;
		GameData.seeEnemy(5);
		GameData.saveAllData();
		// A copy of the saved files, read after the progress here is wiped.
		string copy = Engine.DataPath + "-copy";
		Directory.CreateDirectory(copy);
		foreach (string f in Directory.GetFiles(Engine.DataPath)) {
			File.Copy(f, Path.Combine(copy, Path.GetFileName(f)));
		}
		GameData.resetAllData();
		GameData.languageNum = 0;
		Engine.DataPath = copy;
		GameData.readAllData();
		Assert.Equal(777, money());
		Assert.Equal(9, GameData.currentWave);
		Assert.Equal(4, GameData.currentWeapon);
		Assert.Equal(3, GameData.gameCounter);
		Assert.Equal(2, GameData.languageNum);
		Assert.True(GameData.hasSeenInst && GameData.hasSeenEnemy[5]);
		Assert.True(GameData.boughtWeapon(4));
		Assert.False(GameData.boughtWeapon(3));
		Assert.Equal(uzi, GameData.getProperty(2, 1));
		Assert.Equal(health, GameData.getHouseProperty(0, 0));
	}

	// Rules: reset brings back a new player's progress, saved, but keeps language, music and a
	// paid noAds.
	[Fact]
	public void ResetKeepsLanguageMusicAndNoAds() {
		World.Fresh();
		float start = money();
		float pistol = GameData.getProperty(0, 0);
		GameData.gameMoney = 1000000;
		GameData.buyProperty(0, 0);
		GameData.buyWeapon(2);
		GameData.buyTurret();
		GameData.currentWave = 6;
		GameData.currentWeapon = 2;
		GameData.gameCounter = 4;
		GameData.hasSeenInst = GameData.hasSeenRush = true;
		GameData.seeEnemy(0);
		GameData.languageNum = 1;
		GameData.noAds = true;
		if (GameData.musicEnabled) {
			GameData.toggleMusicEnabled();
		}
		GameData.saveAllData();
		GameData.resetAllData();
		for (int read = 0; read < 2; read++) {
			Assert.Equal(start, money());
			Assert.Equal(0, GameData.currentWave);
			Assert.Equal(0, GameData.currentWeapon);
			Assert.Equal(0, GameData.gameCounter);
			Assert.Equal(pistol, GameData.getProperty(0, 0));
			Assert.False(GameData.boughtWeapon(2));
			Assert.Equal(0, GameData.getHouseProperty(1, 0));
			Assert.False(GameData.hasSeenInst || GameData.hasSeenRush || GameData.hasSeenEnemy[0] || GameData.toolsHelp);
			Assert.Equal(1, GameData.languageNum);
			Assert.True(GameData.noAds);
			Assert.False(GameData.musicEnabled);
			// The reset is saved.
			GameData.readAllData();
		}
	}
}
