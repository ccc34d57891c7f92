using System;
using UnityEngine;

/// <summary>
/// The player's settings and progress, saved with PlayerPrefs by saveAllData and loaded by
/// readAllData (a new player's values when nothing is saved).
/// </summary>
public static class GameData {

	// Settings
	public static int languageNum = 0; // 0 English, 1 Spanish, 2 Korean
	public static bool musicEnabled = true;
	public static bool noAds = false;
	public static bool firstPlay = true;
	public static bool willRate = true;

	// Progress
	public static int gameMoney = 0;
	public static int currentWave = 0; // 0-based
	public static int currentWeapon = 0;
	public static int gameCounter = 0; // games played on gameCounterDate
	public static DateTime gameCounterDate = DateTime.MinValue;
	static int savedGameCounter; // gameCounter as last read or saved, before this match
	public const int amountRush = 5; // every amountRush-th game is a rush round

	// Share reward, once a day
	public static int amountFacebook = 500;
	public static DateTime facebookDate = DateTime.MinValue;

	// Help windows
	public static bool hasSeenInst, hasSeenRush, toolsHelp;
	public const int numEnemies = 12;
	public static bool[] hasSeenEnemy = new bool[numEnemies];

	// Set on leaving a scene for the next one, not saved
	public static bool startFade = false;

	// [wave, spawner, k]: read only by GameMaster.generateSpecialWave, which nothing calls
	public static float[,,] specialWaves = new float[1, 13, 4];

	// Weapons, in GameStrings order: pistol, shotgun, uzi, rocket, crossbow, flamethrower.
	// weaponValues[w][p] holds a property's value at each level; weaponPrices[w][p][l] is the
	// price from level l to l + 1. Properties as GameMaster.attachWeapon uses them.
	public const int numWeapons = 6, numWeaponProperties = 4;
	public static readonly int[] buyWeaponPrices = { 0, 1000, 2500, 5000, 8000, 12000 };
	static readonly float[][][] weaponValues = {
		new[] { // power, shots per second, deviation in degrees, pushback
			new[] { 2f, 3f, 4f, 5f, 6f }, new[] { 2f, 2.5f, 3f, 3.5f, 4f },
			new[] { 6f, 5f, 4f, 3f, 2f }, new[] { 50f, 75f, 100f, 125f, 150f } },
		new[] { // power per shell, shots per second, deviation, shells
			new[] { 2f, 2.5f, 3f, 3.5f, 4f }, new[] { 1f, 1.25f, 1.5f, 1.75f, 2f },
			new[] { 15f, 13f, 11f, 9f, 7f }, new[] { 3f, 4f, 5f, 6f, 7f } },
		new[] { // power, shots per second, deviation, pushback
			new[] { 1.5f, 2f, 2.5f, 3f, 3.5f }, new[] { 6f, 7f, 8f, 9f, 10f },
			new[] { 10f, 8f, 6f, 4f, 2f }, new[] { 20f, 30f, 40f, 50f, 60f } },
		new[] { // power, shots per second, splash radius, pushback
			new[] { 8f, 10f, 12f, 15f, 18f }, new[] { 0.6f, 0.7f, 0.8f, 0.9f, 1f },
			new[] { 1f, 1.25f, 1.5f, 1.75f, 2f }, new[] { 150f, 200f, 250f, 300f, 350f } },
		new[] { // power, shots per second, piercing chance, arrows
			new[] { 4f, 5f, 6f, 7f, 8f }, new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f },
			new[] { 0.2f, 0.35f, 0.5f, 0.65f, 0.8f }, new[] { 1f, 2f, 3f, 4f, 5f } },
		new[] { // power per flame hit, density, distance (flame seconds), nothing
			new[] { 0.5f, 0.6f, 0.7f, 0.85f, 1f }, new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f },
			new[] { 0.5f, 0.6f, 0.7f, 0.8f, 1f }, new[] { 0f } }
	};
	static readonly int[][][] weaponPrices = {
		new[] { new[] { 100, 250, 500, 1000 }, new[] { 100, 250, 500, 1000 },
			new[] { 80, 200, 400, 800 }, new[] { 80, 200, 400, 800 } },
		new[] { new[] { 200, 500, 1000, 2000 }, new[] { 200, 500, 1000, 2000 },
			new[] { 150, 400, 800, 1600 }, new[] { 300, 700, 1400, 2800 } },
		new[] { new[] { 300, 700, 1400, 2800 }, new[] { 300, 700, 1400, 2800 },
			new[] { 200, 500, 1000, 2000 }, new[] { 200, 500, 1000, 2000 } },
		new[] { new[] { 500, 1200, 2500, 5000 }, new[] { 500, 1200, 2500, 5000 },
			new[] { 400, 1000, 2000, 4000 }, new[] { 300, 700, 1400, 2800 } },
		new[] { new[] { 600, 1500, 3000, 6000 }, new[] { 600, 1500, 3000, 6000 },
			new[] { 500, 1200, 2500, 5000 }, new[] { 800, 2000, 4000, 8000 } },
		new[] { new[] { 800, 2000, 4000, 8000 }, new[] { 800, 2000, 4000, 8000 },
			new[] { 600, 1500, 3000, 6000 }, new int[0] }
	};
	static int[,] weaponLevels = new int[numWeapons, numWeaponProperties];
	static bool[] boughtWeapons = new bool[numWeapons];

	// House: row 0 the base (health, repair seconds per point, glue bomb reuse seconds, shield
	// seconds), row 1 the turrets (amount, power, shots per second, range). Level 0 of repair,
	// glue bomb, shield and turret amount is 0: not owned. The game scene has 3 turrets.
	public const int numHouseProperties = 4;
	static readonly float[][][] houseValues = {
		new[] { new[] { 20f, 30f, 40f, 50f, 60f }, new[] { 0f, 3f, 2f, 1.5f, 1f },
			new[] { 0f, 30f, 25f, 20f, 15f }, new[] { 0f, 5f, 7f, 9f, 12f } },
		new[] { new[] { 0f, 1f, 2f, 3f }, new[] { 1f, 1.5f, 2f, 2.5f, 3f },
			new[] { 1f, 1.25f, 1.5f, 1.75f, 2f }, new[] { 2f, 2.5f, 3f, 3.5f, 4f } }
	};
	static readonly int[][][] housePrices = {
		new[] { new[] { 200, 500, 1000, 2000 }, new[] { 300, 600, 1200, 2400 },
			new[] { 500, 800, 1500, 3000 }, new[] { 600, 1000, 1800, 3500 } },
		new[] { new[] { 1500, 3000, 6000 }, new[] { 300, 600, 1200, 2400 },
			new[] { 300, 600, 1200, 2400 }, new[] { 300, 600, 1200, 2400 } }
	};
	static int[,] houseLevels = new int[2, numHouseProperties];

	// Shared by the weapon and house tables: the value up levels above the current one (capped
	// at the top level), whether the top is reached, and the price of the next level (-1 at max).
	static float valueAt(float[][][] values, int[,] levels, int a, int p, int up) {
		return values[a][p][Math.Min(levels[a, p] + up, values[a][p].Length - 1)];
	}

	static bool isMax(float[][][] values, int[,] levels, int a, int p) {
		return levels[a, p] >= values[a][p].Length - 1;
	}

	static int priceAt(float[][][] values, int[][][] prices, int[,] levels, int a, int p) {
		return isMax(values, levels, a, p) ? -1 : prices[a][p][levels[a, p]];
	}

	public static float getProperty(int w, int p) { return valueAt(weaponValues, weaponLevels, w, p, 0); }

	public static float nextLevelProperty(int w, int p) { return valueAt(weaponValues, weaponLevels, w, p, 1); }

	public static bool isMaxLevelProperty(int w, int p) { return isMax(weaponValues, weaponLevels, w, p); }

	public static int getPrice(int w, int p) { return priceAt(weaponValues, weaponPrices, weaponLevels, w, p); }

	public static bool canBuy(int w, int p) {
		return !isMaxLevelProperty(w, p) && gameMoney >= getPrice(w, p);
	}

	public static void buyProperty(int w, int p) {
		if(canBuy(w, p)) {
			gameMoney -= getPrice(w, p);
			weaponLevels[w, p]++;
			saveAllData();
		}
	}

	// The pistol is always owned.
	public static bool boughtWeapon(int n) {
		return n == 0 || boughtWeapons[n];
	}

	public static bool canBuyWeapon(int n) {
		return !boughtWeapon(n) && gameMoney >= buyWeaponPrices[n];
	}

	public static void buyWeapon(int n) {
		if(canBuyWeapon(n)) {
			gameMoney -= buyWeaponPrices[n];
			boughtWeapons[n] = true;
			saveAllData();
		}
	}

	public static float getHouseProperty(int h, int p) { return valueAt(houseValues, houseLevels, h, p, 0); }

	public static float nextLevelHouseProperty(int h, int p) { return valueAt(houseValues, houseLevels, h, p, 1); }

	public static bool isMaxLevelHouseProperty(int h, int p) { return isMax(houseValues, houseLevels, h, p); }

	public static int getHousePrice(int h, int p) { return priceAt(houseValues, housePrices, houseLevels, h, p); }

	public static bool canBuyHouse(int h, int p) {
		return !isMaxLevelHouseProperty(h, p) && gameMoney >= getHousePrice(h, p);
	}

	// Getting a tool (glue bomb, shield, the first turret) shows the tools help next match.
	public static void buyHouseProperty(int h, int p) {
		if(canBuyHouse(h, p)) {
			bool isTool = (h == 0 && p >= 2) || (h == 1 && p == 0);
			if(isTool && houseLevels[h, p] == 0) {
				toolsHelp = true;
			}
			gameMoney -= getHousePrice(h, p);
			houseLevels[h, p]++;
			saveAllData();
		}
	}

	// The turrets are bought with the first level of their amount.
	public static bool canBuyTurret() {
		return houseLevels[1, 0] == 0 && canBuyHouse(1, 0);
	}

	public static void buyTurret() {
		if(canBuyTurret()) {
			buyHouseProperty(1, 0);
		}
	}

	public static void seeEnemy(int i) {
		hasSeenEnemy[i] = true;
	}

	public static bool sameDay(DateTime a, DateTime b) {
		return a.Date == b.Date;
	}

	// Counts today's games: a match finished on another day than the count's starts it again
	// from that match (1 if it counted, else 0). The caller saves (saveAllData), the day with it.
	public static void checkGameCounter() {
		if(!sameDay(DateTime.Today, gameCounterDate)) {
			gameCounter -= savedGameCounter;
			gameCounterDate = DateTime.Today;
		}
	}

	public static void toggleMusicEnabled() {
		musicEnabled = !musicEnabled;
		saveAllData();
		applyMusic();
		if(musicEnabled) {
			// Also back up if it is still fading out: playMusic leaves a playing source alone.
			BackgroundMusic.volumeGoal = BackgroundMusic.volume;
			BackgroundMusic.playMusic();
		}
	}

	// The scenes' playMusic() plays at this volume, so music that is off stays off.
	static void applyMusic() {
		BackgroundMusic.volume = musicEnabled ? 1f : 0f;
		if(!musicEnabled) {
			BackgroundMusic.stopMusic();
		}
	}

	public static void saveFirstPlay() {
		setBool("firstPlay", firstPlay);
		PlayerPrefs.Save();
	}

	public static void readAllData() {
		languageNum = PlayerPrefs.GetInt("languageNum", 0);
		musicEnabled = getBool("musicEnabled", true);
		noAds = getBool("noAds", false);
		firstPlay = getBool("firstPlay", true);
		willRate = getBool("willRate", true);
		gameMoney = PlayerPrefs.GetInt("gameMoney", 0);
		currentWave = PlayerPrefs.GetInt("currentWave", 0);
		currentWeapon = PlayerPrefs.GetInt("currentWeapon", 0);
		gameCounterDate = getDate("gameCounterDate");
		// A count saved on another day is none of today's games.
		gameCounter = savedGameCounter = sameDay(DateTime.Today, gameCounterDate) ? PlayerPrefs.GetInt("gameCounter", 0) : 0;
		facebookDate = getDate("facebookDate");
		hasSeenInst = getBool("hasSeenInst", false);
		hasSeenRush = getBool("hasSeenRush", false);
		toolsHelp = getBool("toolsHelp", false);
		for(int i = 0; i < numEnemies; i++) {
			hasSeenEnemy[i] = getBool("hasSeenEnemy" + i, false);
		}
		for(int w = 0; w < numWeapons; w++) {
			boughtWeapons[w] = getBool("boughtWeapon" + w, false);
			for(int p = 0; p < numWeaponProperties; p++) {
				// Clamped, so a level saved beyond the table reads as its max.
				weaponLevels[w, p] = Mathf.Clamp(PlayerPrefs.GetInt("weaponLevel" + w + "_" + p, 0), 0, weaponValues[w][p].Length - 1);
			}
		}
		for(int h = 0; h < 2; h++) {
			for(int p = 0; p < numHouseProperties; p++) {
				houseLevels[h, p] = Mathf.Clamp(PlayerPrefs.GetInt("houseLevel" + h + "_" + p, 0), 0, houseValues[h][p].Length - 1);
			}
		}
		applyMusic();
	}

	public static void saveAllData() {
		PlayerPrefs.SetInt("languageNum", languageNum);
		setBool("musicEnabled", musicEnabled);
		setBool("noAds", noAds);
		setBool("firstPlay", firstPlay);
		setBool("willRate", willRate);
		PlayerPrefs.SetInt("gameMoney", gameMoney);
		PlayerPrefs.SetInt("currentWave", currentWave);
		PlayerPrefs.SetInt("currentWeapon", currentWeapon);
		PlayerPrefs.SetInt("gameCounter", savedGameCounter = gameCounter);
		PlayerPrefs.SetString("gameCounterDate", gameCounterDate.Ticks.ToString());
		PlayerPrefs.SetString("facebookDate", facebookDate.Ticks.ToString());
		setBool("hasSeenInst", hasSeenInst);
		setBool("hasSeenRush", hasSeenRush);
		setBool("toolsHelp", toolsHelp);
		for(int i = 0; i < numEnemies; i++) {
			setBool("hasSeenEnemy" + i, hasSeenEnemy[i]);
		}
		for(int w = 0; w < numWeapons; w++) {
			setBool("boughtWeapon" + w, boughtWeapons[w]);
			for(int p = 0; p < numWeaponProperties; p++) {
				PlayerPrefs.SetInt("weaponLevel" + w + "_" + p, weaponLevels[w, p]);
			}
		}
		for(int h = 0; h < 2; h++) {
			for(int p = 0; p < numHouseProperties; p++) {
				PlayerPrefs.SetInt("houseLevel" + h + "_" + p, houseLevels[h, p]);
			}
		}
		PlayerPrefs.Save();
	}

	// Progress back to a new player's; the settings (language, music, noAds, firstPlay, willRate)
	// and the share date stay.
	public static void resetAllData() {
		gameMoney = currentWave = currentWeapon = gameCounter = 0;
		hasSeenInst = hasSeenRush = toolsHelp = false;
		Array.Clear(hasSeenEnemy, 0, hasSeenEnemy.Length);
		Array.Clear(boughtWeapons, 0, boughtWeapons.Length);
		Array.Clear(weaponLevels, 0, weaponLevels.Length);
		Array.Clear(houseLevels, 0, houseLevels.Length);
		saveAllData();
	}

	static bool getBool(string key, bool defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void setBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	// Dates are kept as ticks; none saved is DateTime.MinValue (no day yet).
	static DateTime getDate(string key) {
		long ticks;
		return long.TryParse(PlayerPrefs.GetString(key, "0"), out ticks) ? new DateTime(ticks) : DateTime.MinValue;
	}
}
