/*
 * Builds the title scene in code: camera, fade, looping music and the AllAnimator root whose
 * MainMenu component gets every button, label and window prefab wired into its fields.
 * buildMainMenu creates the buttons in screen order and fills the menu's fields as it goes. The
 * language picker is built before the click-sound loop so its buttons get the sound too. The
 * window prefabs come last, each from window(), with their texts stacked by mainMenuTexts. The
 * help and rate windows are built by their own helpers.
 */
using System;
using UnityEngine;

/// <summary>
/// The title screen: the menu on AllAnimator, the music kept across scenes, the social sign-in,
/// the language picker and the five windows the menu opens.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// Registered as "MainMenu" in RegisterAll; the engine runs it to create the scene.
	/// </summary>
	static void buildMainMenu() {
		mainCamera();
		FadeScript fadeScript = fade("FadeScript");
		mainMenuMusic();

		GameObject all = obj("AllAnimator", null, 0, 0);
		MainMenu menu = all.AddComponent<MainMenu>();
		menu.fadeScript = fadeScript.gameObject;
		menu.slideSound = sound("Slide");
		// The entry clip sends playSlideSound at 0.1 s and animationFinished at 0.5 s to the root.
		slideIn(all, "animationFinished");

		// The five main buttons stack 1.2 apart (y 1.8, 0.6, -0.6, -1.8, -3) with radius 0.5
		// instead of the default 0.3.
		StartMenuButton play = button<StartMenuButton>("StartButton", all, 0, 1.8f, 0.5f);
		play.level = "StartMenu";
		menu.buttonStart = play.gameObject;
		menu.stringStart = text("Text", play.gameObject, 0, 0);

		StartMenuButton market = button<StartMenuButton>("MarketButton", all, 0, 0.6f, 0.5f);
		market.level = "Market";
		menu.buttonMarket = market.gameObject;
		menu.stringMarket = text("Text", market.gameObject, 0, 0);

		openHelpButton help = button<openHelpButton>("HelpButton", all, 0, -0.6f, 0.5f);
		help.mainMenu = all;
		menu.buttonHelp = help.gameObject;
		menu.stringHelp = text("Text", help.gameObject, 0, 0);

		facebookButton share = button<facebookButton>("FacebookButton", all, 0, -1.8f, 0.5f);
		share.mainMenu = all;
		menu.buttonFacebook = share.gameObject;
		// The label is moved 0.3 left so the amount label at x 0.6 fits beside it on the same
		// button.
		menu.stringShare = text("Text", share.gameObject, -0.3f, 0);
		menu.stringAmountFacebook = text("AmountText", share.gameObject, 0.6f, 0);

		RateButton rateMe = button<RateButton>("RateMeButton", all, 0, -3f, 0.5f);
		menu.buttonRateMe = rateMe.gameObject;
		menu.stringRateMe = text("Text", rateMe.gameObject, 0, 0);
		// A second RateButton in the top-left corner with the default radius; the music button
		// mirrors it at x 2.2.
		menu.buttonRate = button<RateButton>("RateButton", all, -2.2f, 4.2f).gameObject;

		MusicButton music = button<MusicButton>("MusicButton", all, 2.2f, 4.2f);
		// The cross sits 0.1 nearer the camera than its button; MusicButton toggles it through
		// crossSprite.
		GameObject cross = obj("Cross", music.gameObject, 0, 0, -0.1f);
		cross.AddComponent<SpriteRenderer>().sprite = sprite("Cross");
		music.crossSprite = cross;
		menu.buttonSound = music.gameObject;

		mainMenuLanguages(all, menu);
		// Covers every BaseButton under AllAnimator, including the language ones just built;
		// window buttons are not under it and get their sounds where they are made.
		foreach (BaseButton b in all.GetComponentsInChildren<BaseButton>()) {
			b.clickSound = sound("Click");
		}

		// After the buttons: its Awake signs in at once and enables the share button.
		obj("FacebookManager", null, 0, 0).AddComponent<FacebookManager>();

		GameObject panel;
		GameObject w = window("WindowFacebook", out panel);
		// Texts go at y 1.2, 0.6 and 0 down the panel.
		mainMenuTexts(panel, "Header", "Description1", "Description2");
		closeButton(panel, "CloseButton", 0, -1.2f);
		menu.windowFacebookPrefab = w;

		w = window("WindowNoFacebook", out panel);
		mainMenuTexts(panel, "Header", "Description1");
		closeButton(panel, "CloseButton", 0, -1.2f);
		menu.windowNoFacebookPrefab = w;

		w = window("WindowExit", out panel);
		mainMenuTexts(panel, "Header", "Description");
		// Close and exit sit at x -0.8 and 0.8, each label placed on its button.
		closeButton(panel, "CloseButton", -0.8f, -1.2f);
		text("CloseText", panel, -0.8f, -1.2f);
		button<ExitButton>("ExitButton", panel, 0.8f, -1.2f).clickSound = sound("Click");
		text("ExitText", panel, 0.8f, -1.2f);
		menu.windowExitPrefab = w;

		menu.windowRatePrefab = mainMenuRateWindow();
		menu.windowHelpPrefab = mainMenuHelpWindow();
	}

	// The music object; it keeps itself across scenes.
	static void mainMenuMusic() {
		GameObject go = obj("BackgroundMusic", null, 0, 0);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = sound("Music");
		source.loop = true;
		source.playOnAwake = false;
		go.AddComponent<BackgroundMusic>();
	}

	// The language button with its icon and the picker of three choices.
	static void mainMenuLanguages(GameObject all, MainMenu menu) {
		LanguageButton lang = button<LanguageButton>("LanguageButton", all, -2.2f, -4f);
		GameObject icon = obj("Icon", lang.gameObject, 0, 0, -0.1f);
		icon.AddComponent<SpriteRenderer>();
		lang.iconDrawing = icon;
		lang.icons = new Sprite[] { sprite("FlagEnglish"), sprite("FlagSpanish"), sprite("FlagKorean") };
		// Both MainMenu fields point to the same language button.
		menu.languageButton = menu.buttonLanguage = lang.gameObject;

		GameObject group = obj("Languages", all, -2.2f, -4f);
		string[] names = { "English", "Spanish", "Korean" };
		for (int i = 0; i < names.Length; i++) {
			// The choices fan out from the group: English at (0, 0.9), Spanish at (0.9, 1.0),
			// Korean at (1.8, 1.1).
			chooseLanguageButton choice = button<chooseLanguageButton>(names[i], group, 0.9f * i, 0.9f + 0.1f * i);
			choice.languageButton = lang.gameObject;
			// The index matches both the icons array and GameData.languageNum's numbering.
			choice.languageNum = i;
		}
		lang.radialGroup = group;
	}

	static void mainMenuTexts(GameObject panel, params string[] names) {
		for (int i = 0; i < names.Length; i++) {
			// Row i goes at y = 1.2 - 0.6 i, so three names take 1.2, 0.6 and 0.
			text(names[i], panel, 0, 1.2f - 0.6f * i);
		}
	}

	// The rate prompt: Yes rates and never asks again, No never asks again, Remind me later
	// only closes.
	static GameObject mainMenuRateWindow() {
		GameObject panel;
		GameObject w = window("WindowRate", out panel);
		mainMenuTexts(panel, "Header", "Description");
		string[] names = { "NoButton", "YesButton", "RemindButton" };
		string[] texts = { "CloseText", "YesText", "RemindText" };
		for (int i = 0; i < 3; i++) {
			// x is -1.4, 0 and 1.4 for No, Yes and Remind; remember holds for the first two,
			// goRate only for Yes.
			float x = -1.4f + 1.4f * i;
			RateWindowButton b = button<RateWindowButton>(names[i], panel, x, -1.2f);
			b.windowSound = sound("Window");
			b.clickSound = sound("Click");
			b.remember = i < 2;
			b.goRate = i == 1;
			text(texts[i], panel, x, -1.2f);
		}
		return w;
	}

	// The help window: three pages, one shown at a time, with arrows and a page count.
	static GameObject mainMenuHelpWindow() {
		GameObject panel;
		GameObject w = window("WindowHelp", out panel);
		HelpWindow help = w.AddComponent<HelpWindow>();
		help.headerString = text("Header", panel, 0, 1.8f);
		help.pageCount = text("PageCount", panel, 0, -1.8f);
		help.pageContents = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			help.pageContents[i] = obj("Page" + (i + 1), panel, 0, 0);
		}
		help.p1Text1 = text("Text1", help.pageContents[0], 0, 0.6f);
		help.p2Text1 = text("Text1", help.pageContents[1], 0, 0.6f);
		help.p2Text2 = text("Text2", help.pageContents[1], 0, 0);
		help.p2Text3 = text("Text3", help.pageContents[1], 0, -0.6f);
		help.p3Text1 = text("Text1", help.pageContents[2], 0, 0.6f);
		// Only page 1 starts active; HelpWindow switches pages from here.
		help.pageContents[1].SetActive(false);
		help.pageContents[2].SetActive(false);
		// The arrows flank the page count at y -1.8.
		help.nextButton = mainMenuHelpArrow(panel, w, "NextButton", 1.6f, true);
		help.previousButton = mainMenuHelpArrow(panel, w, "PreviousButton", -1.6f, false);
		help.closeButton = closeButton(panel, "CloseButton", 1.6f, 1.8f).gameObject;
		return w;
	}

	static GameObject mainMenuHelpArrow(GameObject panel, GameObject w, string name, float x, bool next) {
		HelpPageButton b = button<HelpPageButton>(name, panel, x, -1.8f);
		b.window = w;
		b.isNext = next;
		b.clickSound = sound("Click");
		return b.gameObject;
	}
}
