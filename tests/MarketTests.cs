/*
 * These tests drive the coin market through OpenIAB's test hooks and check the loading window,
 * prices, money, saved data and the Escape behaviour. open saves the money in a new world, loads
 * the scene and steps once, so the loading window is still up. Tests then wait 1.1 seconds for the
 * billing check and the fade. buttonsEnabled reads the Market component's button list.
 */
using System;
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>
/// The coin market ("Market") as the host loads it, through the billing stand-in.
/// </summary>
public class MarketTests {

	/// <summary>
	/// This panel prefix is used both for the loading window and for the purchase result windows.
	/// </summary>
	const string Window = "MarketWindowLoading(Clone)/Panel/";

	// A fresh world with the money saved, then the market loaded and started.
	static void open(int money = 0) {
		World.Fresh();
		GameData.gameMoney = money;
		GameData.saveAllData();
		Engine.LoadScene("Market");
		// Only one frame is stepped, so the opening test can read the loading window before the
		// check ends.
		Engine.Step();
	}

	// Whether every buy button is enabled (or every one disabled).
	static bool buttonsEnabled(bool enabled) {
		// An empty button list makes the method return true for either value.
		foreach (GameObject b in World.Find("AllAnimator").GetComponent<Market>().buttons) {
			if (b.GetComponent<BaseButton>().isEnabled != enabled) {
				return false;
			}
		}
		return true;
	}

	[Fact]
	public void OpeningChecksBillingThenEnablesTheShop() {
		open(1234);
		Assert.Equal(GameStrings.getBilling(11), World.Text(Window + "Description1"));
		Assert.Equal("0.99$", World.Text("AllAnimator/Coins15000/Price"));
		Assert.Equal("9.99$", World.Text("AllAnimator/Coins1000000/Price"));
		Assert.Equal("1234", World.Text("AllAnimator/Money"));
		Assert.Equal(GameStrings.getMenu(23), World.Text("AllAnimator/Description"));
		// By 1.1 seconds the loading window is gone, and the buttons and exit are enabled.
		Engine.Wait(1.1f);
		Assert.Contains("Slide", Engine.Sounds);
		Assert.Null(Engine.FindActive("MarketWindowLoading(Clone)"));
		Assert.True(buttonsEnabled(true));
		Assert.True(World.Find("AllAnimator").GetComponent<Market>().canExit);
	}

	[Fact]
	public void UnpaidPurchaseShowsErrorAndGivesNoCoins() {
		open(100);
		Engine.Wait(1.1f);
		// Without payForTest(true) the purchase fails, so the error header shows and the buttons
		// stay locked.
		World.Click("AllAnimator/Coins15000");
		Assert.Equal(GameStrings.getBilling(6), World.Text(Window + "Header"));
		Assert.True(buttonsEnabled(false));
		Engine.Wait(0.4f);
		World.Click(Window + "CloseButton");
		Engine.Wait(0.4f);
		Assert.Null(Engine.FindActive("MarketWindowLoading(Clone)"));
		Assert.True(buttonsEnabled(true));
		Assert.Equal("100", World.Text("AllAnimator/Money"));
		GameData.readAllData();
		Assert.Equal(100, GameData.gameMoney);
		Assert.False(GameData.noAds);
	}

	[Fact]
	public void PaidPurchaseAddsItsCoinsRemovesAdsAndSaysDelivered() {
		open(100);
		Engine.Wait(1.1f);
		// payForTest(true) makes the purchase succeed; with it, 1000000 coins on top of 100 gives
		// 1000100, and noAds is saved.
		OpenIAB.payForTest(true);
		World.Click("AllAnimator/Coins1000000");
		Assert.Equal(GameStrings.getBilling(4), World.Text(Window + "Header"));
		Assert.Equal(GameStrings.getBilling(5), World.Text(Window + "Description1"));
		Assert.Equal("1000100", World.Text("AllAnimator/Money"));
		GameData.readAllData();
		Assert.True(GameData.noAds);
		Assert.Equal(1000100, GameData.gameMoney);
		Engine.Wait(0.4f);
		World.Click(Window + "CloseButton");
		Engine.Wait(0.4f);
		Assert.True(buttonsEnabled(true));
	}

	// A paid purchase left pending is delivered at start, in a window of its own.
	[Fact]
	public void PendingPurchaseIsDeliveredAtStart() {
		World.Fresh();
		OpenIAB.payForTest(true);
		// This purchase is made before the scene loads, so it is pending when the market starts.
		OpenIAB.purchaseProduct(OpenIABManager.SKU_COINS_15000, "");
		Engine.LoadScene("Market");
		Engine.Wait(1.1f);
		// A pending purchase produces exactly one loading window, and starting from zero money
		// gives 15000.
		Assert.Single(Engine.SceneObjects, o => o.name == "MarketWindowLoading(Clone)");
		Assert.Equal(GameStrings.getBilling(4), World.Text(Window + "Header"));
		Assert.Equal("15000", World.Text("AllAnimator/Money"));
		World.Click(Window + "CloseButton");
		Engine.Wait(0.4f);
		Assert.Null(Engine.FindActive("MarketWindowLoading(Clone)"));
	}

	[Fact]
	public void BillingNotSupportedShowsTheUnavailableWindow() {
		World.Fresh();
		// With billing unsupported, the unavailable window shows and the buy buttons stay
		// disabled.
		OpenIAB.billingSupportedForTest(false);
		Engine.LoadScene("Market");
		Engine.Wait(0.5f);
		Assert.Equal(GameStrings.getBilling(0), World.Text("MarketWindowNoBilling(Clone)/Panel/Header"));
		Assert.Null(Engine.FindActive("MarketWindowLoading(Clone)"));
		Assert.True(buttonsEnabled(false));
	}

	[Fact]
	public void EscapeFadesBackToStartMenu() {
		open();
		Engine.Wait(1.1f);
		Engine.PressKey(KeyCode.Escape);
		// Half a second in, the scene is still Market and fading; by 1.1 seconds it is StartMenu.
		Engine.Wait(0.5f);
		Assert.Equal("Market", Engine.SceneName);
		Assert.True(World.Find("FadeScript").GetComponent<FadeScript>().doingFade);
		Engine.Wait(0.6f);
		Assert.Equal("StartMenu", Engine.SceneName);
	}

	// Escape does nothing during the opening fade nor while a purchase window locks the shop.
	[Fact]
	public void EscapeIgnoredWhileFadingOrLocked() {
		open();
		// This Escape comes during the opening fade.
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(1.2f);
		Assert.Equal("Market", Engine.SceneName);
		// This click opens a purchase window that locks the shop, so the following Escape is
		// ignored.
		World.Click("AllAnimator/Coins35000");
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(1.2f);
		Assert.Equal("Market", Engine.SceneName);
	}
}
