using System;
using UnityEngine;

/// <summary>
/// The coin market: Market on AllAnimator with six buy buttons, the billing manager and the
/// no-billing and loading windows.
/// </summary>
public static partial class Scenes {

	static void buildMarket() {
		mainCamera();
		FadeScript fadeScript = fade("FadeScript");

		GameObject all = obj("AllAnimator", null, 0, 0);
		Market market = all.AddComponent<Market>();
		market.fadeScript = fadeScript.gameObject;
		market.slideSound = sound("Slide");
		slideIn(all);
		market.descText = text("Description", all, 0, 3.2f);
		market.moneyText0 = text("MoneyLabel", all, -0.8f, 4.2f);
		market.moneyText = text("Money", all, 0.8f, 4.2f);

		// In the order of GameStrings' prices.
		string[] skus = {
			OpenIABManager.SKU_COINS_15000, OpenIABManager.SKU_COINS_35000, OpenIABManager.SKU_COINS_60000,
			OpenIABManager.SKU_COINS_100000, OpenIABManager.SKU_COINS_200000, OpenIABManager.SKU_COINS_1000000
		};
		market.buttons = new GameObject[skus.Length];
		market.priceTexts = new GameObject[skus.Length];
		for (int i = 0; i < skus.Length; i++) {
			marketButton b = button<marketButton>("Coins" + skus[i].Substring(6), all, i % 2 == 0 ? -1.2f : 1.2f, 1.6f - 1.6f * (i / 2), 0.6f);
			b.sku = skus[i];
			b.clickSound = sound("Click");
			market.buttons[i] = b.gameObject;
			market.priceTexts[i] = text("Price", b.gameObject, 0, -0.4f);
		}

		// After Market, whose Start locks the buttons before billing may unlock them.
		obj("OpenIABManager", null, 0, 0).AddComponent<OpenIABManager>().MarketObject = all;

		market.windowNoBillingPrefab = marketWindow("MarketWindowNoBilling");
		market.windowLoadingPrefab = marketWindow("MarketWindowLoading");
	}

	static GameObject marketWindow(string name) {
		GameObject panel;
		GameObject w = window(name, out panel);
		text("Header", panel, 0, 1.2f);
		text("Description1", panel, 0, 0.4f);
		closeButton(panel, "CloseButton", 0, -1.2f);
		return w;
	}
}
