using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test, loaded as the host loads it: new save folder, engine and plug-in
/// stand-ins reset, the game's statics back to a new run.
/// </summary>
public static class World {

	public static void Fresh() {
		Engine.Reset();
		// A new GUID folder for each call keeps saves from earlier tests out of this one.
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.DataPath);
		FacebookManager.isInit = false;
		FacebookManager.doingInit = false;
		AdsManager.bannerView = null;
		AdsManager.interstitial = null;
		AdsManager.requestingBanner = AdsManager.requestingInterstitial = false;
		AdsManager.showingInterstitial = AdsManager.willExit = false;
		AdsManager.lastInterstitialTime = -180;
		// The field is private and static, so it can only be reached through reflection.
		typeof(MainMenu).GetField("firstStart", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		OpenIABManager.firstTime = true;
		OpenIABManager._processingPayment = false;
		GameMaster.pausedGame = GameMaster.playerDead = GameMaster.alreadyWon = GameMaster.doubleMoney = false;
		GoogleMobileAds.Common.DummyClient.resetForTest();
		FB.resetForTest();
		OnePF.OpenIAB.resetForTest();
		Scenes.RegisterAll();
		// Game data is read last, once the new save folder exists and the statics are reset.
		GameData.readAllData();
	}

	public static GameObject Find(string path) {
		GameObject go = Engine.FindActive(path);
		// Failing here names the missing path instead of letting a null reach the caller.
		Assert.True(go != null, "no active object " + path);
		return go;
	}

	public static void Click(string path) {
		Engine.Click(Find(path));
	}

	public static string Text(string path) {
		return Find(path).GetComponent<TextMesh>().text;
	}
}
