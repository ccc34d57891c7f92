using System;
using UnityEngine;

/// <summary>
/// The upgrade shop ("StartMenu"): AllAnimator with its MenuController, the weapons and properties
/// radial groups, the texts, the buy and debug buttons, and the no-money window prefab.
/// </summary>
public static partial class Scenes {

	// Weapon button names in GameData's order; the house (10) and the turrets (11) follow.
	static readonly string[] shopWeaponNames = { "Pistol", "Shotgun", "Uzi", "Rocket", "Crossbow", "Flamethrower", "House", "Turrets" };
	static readonly int[] shopWeaponNums = { 0, 1, 2, 3, 4, 5, 10, 11 };

	static void buildStartMenu() {
		mainCamera();
		FadeScript fadeScript = fade("FadeScript");
		AudioClip click = sound("Click");
		AudioClip windowSound = sound("Window");

		// The menu's root: AnimatorScript fades in, and fades out before every scene change.
		GameObject all = obj("AllAnimator", null, 0, 0);
		AnimatorScript animator = all.AddComponent<AnimatorScript>();
		animator.fadeScript = fadeScript.gameObject;
		animator.slideSound = sound("Slide");
		slideIn(all, "animationFinished");
		MenuController menu = obj("MenuController", all, 0, 0).AddComponent<MenuController>();

		// Header: money, level (wave + 1) and games today, each a label and a number.
		menu.stringMoney = text("MoneyLabel", all, -2.6f, 4.6f);
		menu.gameMoney = text("MoneyNum", all, -1.6f, 4.6f);
		menu.stringDay = text("LevelLabel", all, -0.4f, 4.6f);
		menu.waveNum = text("LevelNum", all, 0.4f, 4.6f);
		menu.stringGames = text("GamesLabel", all, 1.4f, 4.75f);
		menu.stringToday = text("TodayLabel", all, 1.4f, 4.45f);
		menu.todayNum = text("TodayNum", all, 2.4f, 4.6f);

		// The money icon opens the get-more-money window.
		GoToMarketButton market = button<GoToMarketButton>("MoneyButton", all, -2.5f, 3.8f);
		startMenuSprites(market, click);
		menu.moneyButton = market.gameObject;

		// Weapons group: every child is a weaponButton; idNum is the array position.
		GameObject weapons = obj("Weapons", all, 0, 2.4f);
		RadialGroup weaponGroup = weapons.AddComponent<RadialGroup>();
		weaponGroup.buttons = new GameObject[shopWeaponNames.Length];
		for (int i = 0; i < shopWeaponNames.Length; i++) {
			weaponButton b = button<weaponButton>(shopWeaponNames[i], weapons, -2.25f + 1.5f * (i % 4), i < 4 ? 0.4f : -0.4f);
			b.weaponNum = shopWeaponNums[i];
			b.idNum = i;
			b.normalButtonSprite = b.GetComponent<SpriteRenderer>().sprite;
			b.pressedButtonSprite = sprite(shopWeaponNames[i] + "Pressed");
			b.clickSound = click;
			weaponGroup.buttons[i] = b.gameObject;
		}
		menu.radialGroupWeapons = weapons;
		menu.weaponName = text("WeaponName", all, 0, 1.3f);

		// An unowned weapon shows its price with the buy button under it.
		menu.weaponPrice = text("WeaponPrice", all, 0, 0.4f);
		BuyWeaponButton buy = button<BuyWeaponButton>("BuyWeaponButton", menu.weaponPrice, 0, -0.8f);
		startMenuSprites(buy, click);
		menu.buyWeaponButton = buy.gameObject;

		// Properties group: each button carries its name, value and price, hidden with it.
		GameObject properties = obj("Properties", all, -2.5f, 0.6f);
		RadialGroup propertyGroup = properties.AddComponent<RadialGroup>();
		int n = GameData.numWeaponProperties;
		propertyGroup.buttons = new GameObject[n];
		menu.weaponProperties = new GameObject[n];
		menu.weaponPropertyValues = new GameObject[n];
		menu.weaponPropertyPrices = new GameObject[n];
		for (int i = 0; i < n; i++) {
			PropertiesRadial p = button<PropertiesRadial>("Property" + i, properties, 0, -0.8f * i);
			p.propertyNum = i;
			p.idNum = i;
			// Drawn only while selected: Start clears the sprite.
			p.pressedButtonSprite = sprite("PropertySelected");
			p.clickSound = click;
			propertyGroup.buttons[i] = p.gameObject;
			menu.weaponProperties[i] = text("Name", p.gameObject, 0.5f, 0);
			menu.weaponPropertyValues[i] = text("Value", p.gameObject, 2.7f, 0);
			menu.weaponPropertyPrices[i] = text("Price", p.gameObject, 4.3f, 0);
		}
		menu.radialGroupProperties = properties;
		menu.propertyDescription = text("PropertyDescription", all, 0, -2.7f);

		UpgradeButton upgrade = button<UpgradeButton>("UpgradeButton", all, 1.8f, -3.6f);
		startMenuSprites(upgrade, click);
		menu.buyUpgradeButton = upgrade.gameObject;

		GoToButton go = button<GoToButton>("GoButton", all, 2.3f, -4.5f);
		startMenuSprites(go, click);
		go.level = "Game";
		go.startFade = true;
		// The match has no banner; the shop shows it again when it opens.
		go.hideBanner = true;
		go.showInterstitial = false;
		menu.goButton = go.gameObject;

		// Reset and the debug buttons.
		startMenuSprites(button<ResetButton>("ResetButton", all, -2.5f, -4.5f), click);
		moneyButton addMoney = button<moneyButton>("AddMoney", all, -1.5f, -4.5f);
		startMenuSprites(addMoney, click);
		addMoney.amount = 1000;
		waveButton waveUp = button<waveButton>("WaveUp", all, -0.5f, -4.5f);
		startMenuSprites(waveUp, click);
		waveUp.pluswave = true;
		waveButton waveDown = button<waveButton>("WaveDown", all, 0.5f, -4.5f);
		startMenuSprites(waveDown, click);
		waveDown.pluswave = false;

		menu.windowPrefab = startMenuWindow(click, windowSound);

		// The money as a GUIText, placed in viewport coordinates.
		GameObject score = obj("ScoreTextMenu", null, 0.05f, 0.97f);
		score.AddComponent<GUIText>();
		score.AddComponent<ScoreTextMenu>();
	}

	static void startMenuSprites(BaseButton b, AudioClip click) {
		b.normalButtonSprite = b.GetComponent<SpriteRenderer>().sprite;
		b.pressedButtonSprite = sprite(b.name + "Pressed");
		b.clickSound = click;
	}

	// The no-money / get-more-money window: root / Panel / texts, close and to-market buttons.
	static GameObject startMenuWindow(AudioClip click, AudioClip windowSound) {
		GameObject panel;
		GameObject root = window("ShopWindow", out panel);
		text("Header", panel, 0, 1.2f);
		text("Description", panel, 0, 0.4f);
		text("CloseText", panel, -1, -1.2f);
		text("MarketText", panel, 1, -1.2f);
		CloseWindowButton close = button<CloseWindowButton>("CloseButton", panel, -1, -1.2f, 0.4f);
		startMenuSprites(close, click);
		close.windowSound = windowSound;
		CloseWindowgoMarket toMarket = button<CloseWindowgoMarket>("MarketButton", panel, 1, -1.2f, 0.4f);
		startMenuSprites(toMarket, click);
		toMarket.windowSound = windowSound;
		return root;
	}
}
