/*
 * These tests drive the title scene through the host engine and check each behaviour against scene
 * objects, saved GameData, the ad client's state, opened URLs and quit requests. Most tests begin
 * with open, which resets the world, saves any progress the lambda sets, loads the scene and waits
 * until the fade-in ends. restart keeps the save folder, so settings written earlier are read
 * again by a new world. The small helpers read a button's enabled flag, a window's presence by its
 * "(Clone)" name, whether the music is playing, and the fade component.
 */
using System;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// The title screen ("MainMenu") as the host loads it: each job, and the rules for
/// the rate prompt, the share reward and the exit interstitial.
/// </summary>
public class MainMenuTests {

	/// <summary>
	/// Path prefixes for the panels of the exit and help windows, which the scene creates as
	/// clones.
	/// </summary>
	const string Exit = "WindowExit(Clone)/Panel/";
	const string Help = "WindowHelp(Clone)/Panel/";

	// A fresh world with the progress that prepare sets saved, then the menu faded in.
	static void open(Action prepare = null) {
		// The reset comes first so that prepare's changes are made to new data, and saveAllData
		// then writes them where the scene will read them.
		World.Fresh();
		if (prepare != null) {
			prepare();
			GameData.saveAllData();
		}
		Engine.LoadScene("MainMenu");
		// The wait is 1.1 seconds because the opening test finds the fade finished by then.
		Engine.Wait(1.1f);
	}

	// The program started again on the same save folder.
	static void restart() {
		// The data path is read before Fresh and set again after it, so the reloaded menu finds
		// the same save.
		string data = Engine.DataPath;
		World.Fresh();
		Engine.DataPath = data;
		Engine.LoadScene("MainMenu");
		Engine.Wait(1.1f);
	}

	static bool enabled(string path) {
		return World.Find(path).GetComponent<BaseButton>().isEnabled;
	}

	static bool isOpen(string window) {
		// Windows are looked up by their clone name, so a window counts as open only while its
		// clone is active.
		return Engine.FindActive(window + "(Clone)") != null;
	}

	static bool musicPlaying() {
		return BackgroundMusic.Instance.GetComponent<AudioSource>().isPlaying;
	}

	static FadeScript fade() {
		return World.Find("FadeScript").GetComponent<FadeScript>();
	}

	[Fact]
	public void OpeningFadesInWithSavedLanguageBannerAndMusic() {
		// The progress is saved by hand here instead of through open, so the test can step a
		// single frame and see the fade as it starts.
		World.Fresh();
		GameData.languageNum = 1;
		GameData.saveAllData();
		Engine.LoadScene("MainMenu");
		Engine.Step();
		// After one frame the fade is running and the overlay is nearly opaque.
		Assert.True(fade().doingFade && fade().overlayColor.a > 0.9f);
		Engine.Wait(1.1f);
		Assert.Contains("Slide", Engine.Sounds);
		Assert.False(fade().doingFade);
		Assert.Equal(0f, fade().overlayColor.a);
		// With languageNum 1 saved, the labels are expected in Spanish.
		Assert.Equal("Jugar", World.Text("AllAnimator/StartButton/Text"));
		Assert.Equal("Tienda", World.Text("AllAnimator/MarketButton/Text"));
		Assert.Equal("shown", DummyClient.bannerState());
		Assert.True(AdsManager.interstitial.IsLoaded());
		Assert.True(musicPlaying());
		Assert.False(isOpen("WindowRate"));
	}

	[Fact]
	public void NoAdsRequestsNoneAndAReturnShowsTheHiddenBannerAgain() {
		// With noAds saved, no banner is requested and the interstitial stays null.
		open(() => GameData.noAds = true);
		Assert.Equal("none", DummyClient.bannerState());
		Assert.Null(AdsManager.interstitial);
		open();
		// The same banner object must survive the reload and be shown again, not replaced.
		GoogleMobileAds.Api.BannerView banner = AdsManager.bannerView;
		banner.Hide();
		Engine.LoadScene("MainMenu");
		Engine.Step();
		Assert.Same(banner, AdsManager.bannerView);
		Assert.Equal("shown", DummyClient.bannerState());
	}

	// Past wave 4, not declined, and only on the run's first opening.
	[Fact]
	public void RatePromptConditions() {
		open(() => GameData.currentWave = 4);
		Assert.False(isOpen("WindowRate"));
		// A wave of 5 is high enough, but a saved willRate of false means the player has declined.
		open(() => { GameData.currentWave = 5; GameData.willRate = false; });
		Assert.False(isOpen("WindowRate"));
		open(() => GameData.currentWave = 5);
		Assert.True(isOpen("WindowRate"));
		// Reloading in the same run does not bring the prompt back.
		Engine.LoadScene("MainMenu");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowRate"));
	}

	[Fact]
	public void PlayAndMarketFadeOutToTheirScenes() {
		open();
		World.Click("AllAnimator/StartButton");
		// Half a second in, the scene is still MainMenu and the fade is partly dark; the scene
		// changes by 1.1 seconds.
		Engine.Wait(0.5f);
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.True(fade().doingFade && fade().overlayColor.a > 0.3f);
		Engine.Wait(0.6f);
		Assert.Equal("StartMenu", Engine.SceneName);
		open();
		World.Click("AllAnimator/MarketButton");
		Engine.Wait(1.1f);
		Assert.Equal("Market", Engine.SceneName);
	}

	[Fact]
	public void LanguageChoiceSwitchesTextsSavesAndChangesIcon() {
		open();
		World.Click("AllAnimator/LanguageButton");
		// Korean is index 2 in the string tables and in languageNum.
		World.Click("AllAnimator/Languages/Korean");
		GameObject play = World.Find("AllAnimator/StartButton/Text");
		Assert.Equal(GameStrings.menuStrings[2, 8], play.GetComponent<TextMesh>().text);
		Assert.Equal("KoreanFont", play.GetComponent<TextMesh>().font.name);
		Assert.Equal(GameStrings.facebookStrings[2, 2], World.Text("AllAnimator/FacebookButton/Text"));
		Assert.Null(Engine.FindActive("AllAnimator/Languages"));
		Assert.Equal("FlagKorean", World.Find("LanguageButton/Icon").GetComponent<SpriteRenderer>().sprite.name);
		// languageNum is set to 0 before readAllData, so reading 2 back shows the choice was
		// saved.
		GameData.languageNum = 0;
		GameData.readAllData();
		Assert.Equal(2, GameData.languageNum);
	}

	[Fact]
	public void MusicOffShowsCrossAndStaysOffAcrossScenesAndRestart() {
		open();
		Assert.Null(Engine.FindActive("MusicButton/Cross"));
		World.Click("AllAnimator/MusicButton");
		Engine.Wait(1);
		Assert.NotNull(Engine.FindActive("MusicButton/Cross"));
		Assert.False(musicPlaying());
		Engine.LoadScene("Market");
		Engine.Wait(1);
		Engine.LoadScene("MainMenu");
		Engine.Wait(1);
		Assert.False(musicPlaying());
		// The music setting must be saved, because it holds after a restart as well as across
		// scenes.
		restart();
		Assert.False(musicPlaying());
		Assert.NotNull(Engine.FindActive("MusicButton/Cross"));
		World.Click("AllAnimator/MusicButton");
		Assert.True(musicPlaying());
	}

	[Fact]
	public void HelpPagesArrowsAndClose() {
		open();
		World.Click("AllAnimator/HelpButton");
		Engine.Wait(0.5f);
		Assert.Equal("1 / 3", World.Text(Help + "PageCount"));
		Assert.Equal(GameStrings.getHelp(0), World.Text(Help + "Header"));
		// On the first page Previous is disabled, and the menu buttons stay disabled while the
		// window is open.
		Assert.False(enabled(Help + "PreviousButton"));
		Assert.False(enabled("AllAnimator/StartButton"));
		World.Click(Help + "NextButton");
		World.Click(Help + "NextButton");
		Assert.Equal("3 / 3", World.Text(Help + "PageCount"));
		Assert.Equal(GameStrings.getHelp(6), World.Text(Help + "Page3/Text1"));
		// Only the current page is active, so Page2 is hidden on page 3.
		Assert.Null(Engine.FindActive(Help + "Page2"));
		Assert.False(enabled(Help + "NextButton"));
		World.Click(Help + "PreviousButton");
		Assert.Equal("2 / 3", World.Text(Help + "PageCount"));
		Assert.Equal(GameStrings.getHelp(2), World.Text(Help + "Header"));
		Assert.True(enabled(Help + "NextButton"));
		World.Click(Help + "CloseButton");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowHelp"));
		Assert.True(enabled("AllAnimator/StartButton"));
	}

	// Escape closes the help window and does not open the exit window behind it.
	[Fact]
	public void EscapeInHelpOnlyClosesIt() {
		open();
		World.Click("AllAnimator/HelpButton");
		Engine.Wait(0.5f);
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowHelp"));
		Assert.False(isOpen("WindowExit"));
		Assert.True(enabled("AllAnimator/HelpButton"));
	}

	[Fact]
	public void RateButtonsOpenTheStoreAndPromptYesNeverAsksAgain() {
		open();
		World.Click("AllAnimator/RateMeButton");
		World.Click("AllAnimator/RateButton");
		// The two rate buttons each open a store URL.
		Assert.Equal(2, Engine.Urls.Count);
		Assert.All(Engine.Urls, u => Assert.StartsWith("market://details?id=", u));
		// After open starts a new world, Single expects only the URL opened by the prompt's Yes.
		open(() => GameData.currentWave = 5);
		World.Click("WindowRate(Clone)/Panel/YesButton");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowRate"));
		Assert.Single(Engine.Urls);
		GameData.readAllData();
		Assert.False(GameData.willRate);
	}

	[Fact]
	public void RatePromptRemindOnlyClosesNoNeverAsksAgain() {
		open(() => GameData.currentWave = 5);
		World.Click("WindowRate(Clone)/Panel/RemindButton");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowRate"));
		// Remind closes the prompt but keeps willRate true, so it is shown again after the
		// restart.
		GameData.readAllData();
		Assert.True(GameData.willRate);
		restart();
		World.Click("WindowRate(Clone)/Panel/NoButton");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowRate"));
		// No opens no URL, and the next restart shows no prompt.
		Assert.Empty(Engine.Urls);
		restart();
		Assert.False(isOpen("WindowRate"));
	}

	[Fact]
	public void ShareAddsCoinsOnceADay() {
		open();
		Assert.True(enabled("AllAnimator/FacebookButton"));
		World.Click("AllAnimator/FacebookButton");
		Engine.Wait(0.5f);
		Assert.Equal("+" + GameData.amountFacebook, World.Text("WindowFacebook(Clone)/Panel/Header"));
		// Money starts at zero in a new world, so it equals one share reward.
		Assert.Equal(GameData.amountFacebook, GameData.gameMoney);
		Assert.False(enabled("AllAnimator/StartButton"));
		World.Click("WindowFacebook(Clone)/Panel/CloseButton");
		Engine.Wait(0.5f);
		Assert.True(enabled("AllAnimator/StartButton"));
		World.Click("AllAnimator/FacebookButton");
		Engine.Wait(0.5f);
		// A second share on the same day opens the refusal window, and the saved money stays at
		// one reward.
		Assert.True(isOpen("WindowNoFacebook"));
		GameData.readAllData();
		Assert.Equal(GameData.amountFacebook, GameData.gameMoney);
	}

	[Fact]
	public void EscapeOpensExitNoClosesYesQuits() {
		open();
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(0.5f);
		Assert.Equal(GameStrings.getMenu(25), World.Text(Exit + "Header"));
		Assert.False(enabled("AllAnimator/MarketButton"));
		World.Click(Exit + "CloseButton");
		Engine.Wait(0.5f);
		Assert.False(isOpen("WindowExit"));
		Assert.True(enabled("AllAnimator/MarketButton"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(0.5f);
		// Escape only reopens the exit window and does not quit.
		Assert.False(Engine.QuitRequested);
		World.Click(Exit + "ExitButton");
		Assert.True(Engine.QuitRequested);
	}

	// Escape, then Yes, after the given seconds on the menu.
	static void exitAfter(float seconds) {
		// After the wait the window is used at once, with no delay before the click.
		Engine.Wait(seconds);
		Engine.PressKey(KeyCode.Escape);
		World.Click(Exit + "ExitButton");
		Assert.True(Engine.QuitRequested);
	}

	// No interstitial on the first exit ever (which is saved) nor before one is due.
	[Fact]
	public void ExitInterstitialOnlyWhenDueAfterFirstPlay() {
		open();
		// Even after 60 seconds, the first exit ever shows no ad and saves firstPlay as false.
		exitAfter(60);
		Assert.Equal(0, DummyClient.interstitialsShown);
		GameData.readAllData();
		Assert.False(GameData.firstPlay);
		open(() => GameData.firstPlay = false);
		// Exiting at once is too early for an ad to be due.
		exitAfter(0);
		Assert.Equal(0, DummyClient.interstitialsShown);
		open(() => GameData.firstPlay = false);
		exitAfter(60);
		Assert.Equal(1, DummyClient.interstitialsShown);
		// One that failed to load is asked for again when the menu next opens.
		open(() => { GameData.firstPlay = false; DummyClient.interstitialsFailForTest = true; });
		// The flag is cleared before the reload, so that load's request can succeed.
		DummyClient.interstitialsFailForTest = false;
		Engine.LoadScene("MainMenu");
		exitAfter(60);
		Assert.Equal(1, DummyClient.interstitialsShown);
	}
}
