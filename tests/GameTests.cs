using System;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// A match ("Game" scene) as the host loads it: start, shooting, zombies, win and lose, the tools,
/// pause and rush rounds; then the rules they rest on: today's games count, the rush cycle and
/// the building of a wave.
/// </summary>
public class GameTests {

	// A match for a player who has seen the help and the first four enemies; setup
	// changes the data before it is saved and the scene loaded.
	static void play(Action setup = null, bool seen = true) {
		World.Fresh();
		UnityEngine.Random.InitState(7);
		if (seen) {
			GameData.hasSeenInst = true;
			for (int i = 0; i < 4; i++) {
				GameData.seeEnemy(i);
			}
		}
		if (setup != null) {
			GameData.gameMoney = 100000;
			setup();
			// A bought tool queues the tools help, seen here.
			GameData.toolsHelp &= !seen;
		}
		GameData.saveAllData();
		Engine.LoadScene("Game");
		Engine.Wait(1.2f);
	}

	static GameMaster master() {
		return World.Find("GameMaster").GetComponent<GameMaster>();
	}

	static TowerHurt tower() {
		return World.Find("Tower").GetComponent<TowerHurt>();
	}

	static T[] all<T>() where T : class {
		return Engine.SceneObjects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	static int count(string name) {
		return Engine.SceneObjects.Count(o => o.name == name);
	}

	// No more zombies from the wave: the test brings its own.
	static void quiet() {
		foreach (Spawner s in all<Spawner>()) {
			s.StopAllCoroutines();
		}
	}

	static BaseEnemy spawn(string prefab, float x, float y) {
		GameObject z = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab), new Vector3(x, y, 0), Quaternion.identity);
		return z.GetComponent<BaseEnemy>();
	}

	static bool hurt(BaseEnemy z) {
		return z == null || z.health < z.maxHealth;
	}

	// Plays as the host's player does: holds the mouse a second on the lowest zombie, until the end.
	static void fight(float seconds) {
		for (float t = 0; t < seconds && !GameMaster.alreadyWon && !GameMaster.playerDead; t += 1) {
			BaseEnemy z = all<BaseEnemy>().Where(e => e.transform.position.y < 4.8f).OrderBy(e => e.transform.position.y).FirstOrDefault();
			if (z == null) {
				Engine.Wait(1);
			} else {
				Engine.Hold(z.transform.position - new Vector3(0, 0.3f, 0), 1);
			}
		}
		Engine.Wait(2.5f);
	}

	// Runs frames until done says so, at most seconds.
	static bool waitFor(Func<bool> done, float seconds) {
		for (int i = 0; i < seconds * 50 && !done(); i++) {
			Engine.Step();
		}
		return done();
	}

	// Holds on a zombie a tenth of a second at a time until done says so (at most 5 s).
	static bool holdUntil(BaseEnemy z, Func<bool> done) {
		Vector3 p = z.transform.position;
		for (int i = 0; i < 50; i++) {
			if (z != null) {
				p = z.transform.position;
			}
			Engine.Hold(p, 0.1f);
			if (done()) {
				return true;
			}
		}
		return false;
	}

	// ---- a match ----

	[Fact]
	public void StartSetsUpFromTheDataAndOpensTheQueuedWindowsOneByOne() {
		play(() => {
			GameData.buyHouseProperty(0, 0);
			GameData.buyTurret();
			GameData.buyWeapon(2);
			GameData.buyProperty(2, 1);
			GameData.currentWeapon = 2;
		}, false);
		Assert.Equal(0, World.Find("FadeScript").GetComponent<FadeScript>().overlayColor.a, 2);
		Assert.Equal(30, tower().health);
		BaseWeapon uzi = World.Find("Cannon").GetComponent<BaseWeapon>();
		Assert.Equal(1 / 7f, uzi.secondsPerShot, 4);
		Assert.True(World.Find("Turret1").activeSelf, "turret on");
		Assert.Null(Engine.FindActive("Turret2"));
		Assert.Equal("1", World.Text("LevelTag(Clone)/Numbers/Number1(Clone)"));
		Assert.Equal("5", World.Text("LeftText"));

		// Instructions, then the tools page (a turret was bought), then the new enemy: paused until the last closes.
		Assert.Equal("Instructions", World.Text("GameHelpWindow(Clone)/Panel/Header"));
		Assert.Equal(0, Time.timeScale);
		World.Click("CloseButton");
		Engine.Wait(0.5f);
		Assert.Equal("2 / 3", World.Text("GameHelpWindow(Clone)/Panel/PageCount"));
		Assert.Equal(0, Time.timeScale);
		World.Click("CloseButton");
		Engine.Wait(0.5f);
		Assert.Null(Engine.FindActive("GameHelpWindow(Clone)"));
		Assert.Equal("Weak", World.Text("EnemyWindow(Clone)/Panel/ZombieName1"));
		Assert.Equal(0, Time.timeScale);
		World.Click("UnpauseButton");
		Engine.Wait(0.5f);
		Assert.Null(Engine.FindActive("EnemyWindow(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameData.toolsHelp);
	}

	[Fact]
	public void EachWeaponShootsAsAttachedAndHitZombiesDieWithACoin() {
		play(() => {
			for (int w = 1; w < GameData.numWeapons; w++) {
				GameData.buyWeapon(w);
			}
			GameData.buyProperty(5, 1);
		});
		quiet();
		// The pistol: hits cost health (the green bar shrinks) and push the zombie back.
		BaseEnemy z = spawn("WeakZombiePrefab", 0.5f, 1.5f);
		Engine.Step();
		z.health = z.maxHealth = 10;
		z.speed = 0;
		Engine.Wait(0.5f);
		float y = z.transform.position.y;
		Assert.True(holdUntil(z, () => hurt(z)), "hit");
		Engine.Wait(0.2f);
		Assert.True(z.transform.position.y > y + 0.1f, "pushed");
		Assert.Contains("PistolShot", Engine.Sounds);
		Vector3 bar = Engine.SceneObjects.First(o => o.name == "GreenBar(Clone)").transform.localScale;
		Assert.True(bar.x < 0.6f, "green bar");
		z.health = 1;
		Assert.True(holdUntil(z, () => z == null), "killed");
		Assert.Equal(2, GameMaster.gameMoney);
		Assert.Equal(1, GameMaster.enemiesKilled);
		Assert.Equal("4", World.Text("LeftText"));
		Assert.Equal("2", World.Text("MoneyText"));
		Assert.Equal("+2", World.Text("PlusCoin(Clone)"));

		// Shotgun shells, uzi, rocket splash, crossbow arrows and the flame.
		string[] shots = { "", "PistolBullet(Clone)", "PistolBullet(Clone)", "RocketExplosion(Clone)", "CrossbowArrow(Clone)", "FlameColliderPrefab(Clone)" };
		int[] atOnce = { 0, 3, 1, 1, 1, 5 };
		for (int w = 1; w < GameData.numWeapons; w++) {
			master().changeWeapon(w);
			Engine.Wait(0.5f);
			// Near the house: the flame reaches a metre and a half.
			BaseEnemy a = spawn("BigZombiePrefab", -0.3f, -1.6f);
			BaseEnemy b = spawn("BigZombiePrefab", -1.1f, -1.5f);
			if (w == 3) {
				// b's collider on a child part, which the splash reaches too.
				UnityEngine.Object.Destroy(b.GetComponent<CircleCollider2D>());
				GameObject part = new GameObject("Part");
				part.layer = b.gameObject.layer;
				part.transform.parent = b.transform;
				part.transform.localPosition = Vector3.zero;
				part.AddComponent<CircleCollider2D>().radius = 0.4f;
			}
			Engine.Step();
			bool fired = false;
			Assert.True(holdUntil(a, () => (fired |= count(shots[w]) >= atOnce[w]) && hurt(a)), "weapon " + w);
			if (w == 3) {
				Assert.True(hurt(b), "splash");
			}
			// Taken away, not killed: the wave must not end.
			foreach (BaseEnemy e in new[] { a, b }.Where(e => e != null)) {
				e.destroyBars();
				UnityEngine.Object.Destroy(e.gameObject);
			}
		}
		FlameWeapon flame = World.Find("Cannon").GetComponent<FlameWeapon>();
		Assert.Equal("CannonEnd", flame.flameSystem.transform.parent.name);
		Assert.Equal(0.5f, flame.flameSystem.GetComponent<ParticleSystem>().startLifetime);
		// Density 1.2: the flame's hits come 1.2 times as often.
		Assert.Equal(0.1f / 1.2f, flame.secondsPerShot, 4);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ZombiesHurtTheTowerAndItRepairs() {
		play();
		quiet();
		// The exploder runs at the tower and blows up.
		BaseEnemy fast = spawn("FastZombiePrefab", -1.5f, 1);
		Assert.True(waitFor(() => fast == null, 12), "exploded");
		Assert.Equal(17, tower().health);
		Assert.Equal(0.85f, World.Find("HealthBar").transform.localScale.x, 3);
		// The spitter stops at its range and shoots.
		BaseEnemy shot = spawn("ShotZombiePrefab", 0.5f, 0.5f);
		Assert.True(waitFor(() => tower().health == 16, 8), "spat");
		Assert.True(Vector2.Distance(shot.transform.position, tower().transform.position) > 3, "at range");
		shot.hurt(100, 0, Vector3.up);
		// The walker hurts it on its attack.
		spawn("BigZombiePrefab", 0, -2);
		Engine.Wait(4.5f);
		Assert.Equal(14, tower().health);

		// Repair: a point every 3 s.
		play(() => GameData.buyHouseProperty(0, 1));
		quiet();
		BaseEnemy boom = spawn("FastZombiePrefab", -1.5f, 1);
		Assert.True(waitFor(() => boom == null, 12), "exploded");
		Engine.Step();
		float before = tower().health;
		Engine.Wait(3.05f);
		Assert.True(tower().health > before, "repairing");
		Assert.True(waitFor(() => tower().health == 20, 7), "repaired");
		Engine.Wait(3.1f);
		Assert.Equal(20, tower().health);
	}

	// A zombie come to rest at the house's side can still be aimed at and shot.
	[Fact]
	public void AZombieAtTheHousesSideCanBeShot() {
		play();
		quiet();
		foreach (Vector2 p in new[] { new Vector2(1.25f, -4.15f), new Vector2(-1.23f, -3.98f) }) {
			BaseEnemy z = spawn("WeakZombiePrefab", p.x, p.y);
			Engine.Step();
			z.speed = 0;
			Assert.True(holdUntil(z, () => z == null), "killed at " + p);
		}
	}

	[Fact]
	public void WinningRaisesTheWaveSavesAndShowsTheEndWindow() {
		play();
		fight(90);
		Assert.True(GameMaster.alreadyWon, "won");
		// A spit landing after the win does not end the match again.
		tower().getHurt(100);
		Engine.Wait(2.5f);
		Assert.Null(Engine.FindActive("YouLost"));
		World.Find("EndWindow(Clone)/Panel/YouWon");
		Assert.Equal("5", World.Text("ZombiesVar"));
		Assert.Equal("10", World.Text("MoneyVar"));
		Assert.Equal("3", World.Text("RushVar"));
		Assert.EndsWith("s", World.Text("TimeVar"));
		GameData.readAllData();
		Assert.Equal(1, GameData.currentWave);
		Assert.Equal(10, GameData.gameMoney);
		Assert.Equal(1, GameData.gameCounter);
		Assert.Empty(Engine.Errors);
		World.Click("NextButton");
		Engine.Wait(2);
		Assert.Equal("StartMenu", Engine.SceneName);
		// Back on the title after a match, the language can still be chosen.
		Engine.PressKey(KeyCode.Escape);
		Engine.Wait(2);
		World.Click("LanguageButton");
		World.Click("Spanish");
		Assert.Equal("Jugar", World.Text("StartButton/Text"));
	}

	[Fact]
	public void LosingShowsTheLostWindowAndSavesTheMoney() {
		play(() => GameData.gameMoney = 50);
		Engine.Wait(10);
		all<BaseEnemy>().First().hurt(100, 0, Vector3.up);
		Engine.Wait(60);
		Assert.True(GameMaster.playerDead, "dead");
		Assert.Equal(0, tower().health);
		// Zombies that die after the tower do not win the lost match.
		foreach (BaseEnemy z in all<BaseEnemy>()) {
			z.hurt(100, 0, Vector3.up);
		}
		Engine.Wait(2.5f);
		Assert.Equal(0, GameMaster.enemiesLeft);
		World.Find("EndWindow(Clone)/Panel/YouLost");
		Assert.Null(Engine.FindActive("YouWon"));
		GameData.readAllData();
		Assert.Equal(52, GameData.gameMoney);
		Assert.Equal(0, GameData.currentWave);
	}

	// ---- tools, pause and rush ----

	[Fact]
	public void TheRadialAttachesABoughtWeaponAndIsBlockedWhilePaused() {
		play(() => GameData.buyWeapon(1));
		World.Click("ChooseWeaponButton");
		Assert.True(World.Find("WeaponRadial").activeSelf, "radial open");
		Assert.False(World.Find("WeaponUzi").GetComponent<RadialButton>().isEnabled);
		World.Click("WeaponUzi");
		Assert.NotNull(Engine.FindActive("WeaponRadial"));
		World.Click("WeaponShotgun");
		Assert.Null(Engine.FindActive("WeaponRadial"));
		Assert.Equal(1, GameData.currentWeapon);
		BaseWeapon gun = World.Find("Cannon").GetComponent<BaseWeapon>();
		Assert.Equal(3, gun.numBullets);
		Assert.Equal("ShotgunShot", gun.shotSound.name);
		Assert.Equal("ShotgunCannon", World.Find("Cannon").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("ShotgunIcon", World.Find("WeaponIcon").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("ShotgunHalo", World.Find("ShootingHalo").GetComponent<SpriteRenderer>().sprite.name);

		World.Click("PauseButton");
		World.Click("ChooseWeaponButton");
		Assert.Null(Engine.FindActive("WeaponRadial"));
	}

	[Fact]
	public void BoughtTurretsAimAtTheNearestZombieAndFire() {
		play(() => {
			GameData.buyTurret();
			GameData.buyHouseProperty(1, 1);
		});
		quiet();
		Assert.Null(Engine.FindActive("Turret2"));
		Assert.Equal(1.5f, Resources.Load<GameObject>("TurretBullet").GetComponent<BulletScript>().power);
		BaseEnemy far = spawn("BigZombiePrefab", 2.5f, 3);
		BaseEnemy near = spawn("BigZombiePrefab", -1.5f, -1.7f);
		Engine.Wait(1.5f);
		Assert.True(hurt(near), "near hurt");
		Assert.False(hurt(far));
		Assert.True(World.Find("Turret1").transform.eulerAngles.z > 90, "turned");
	}

	[Fact]
	public void TheGlueBombSlowsZombiesInItAndWaitsItsReuseTime() {
		play(() => { });
		Assert.False(World.Find("GlueButton").GetComponent<BaseButton>().isEnabled);
		Assert.Equal(0, World.Find("GlueTimer").transform.localScale.x);

		play(() => GameData.buyHouseProperty(0, 2));
		quiet();
		BaseEnemy z = spawn("WeakZombiePrefab", 1, 2);
		Engine.Step();
		float speed = z.speed;
		World.Click("GlueButton");
		Engine.Hold(z.transform.position, 0.02f);
		Assert.Equal(1, count("StickyBombPrefab(Clone)"));
		Assert.True(z.isSlow, "slowed");
		Assert.Equal(speed / 2, z.speed, 4);
		Assert.False(World.Find("GlueButton").GetComponent<BaseButton>().isEnabled);
		Assert.True(World.Find("GlueTimer").transform.localScale.x < 0.1f, "timer empty");
		Engine.Wait(7);
		Assert.Equal(speed, z.speed, 4);
		z.hurt(100, 0, Vector3.up);
		Engine.Wait(24);
		Assert.True(World.Find("GlueButton").GetComponent<BaseButton>().isEnabled, "glue back");
		Assert.Equal(0.7f, World.Find("GlueTimer").transform.localScale.x, 3);
	}

	[Fact]
	public void TheShieldBlocksDamageForItsSecondsThenWaits() {
		play(() => { });
		Assert.False(World.Find("ShieldButton").GetComponent<BaseButton>().isEnabled);

		play(() => GameData.buyHouseProperty(0, 3));
		quiet();
		World.Click("ShieldButton");
		Assert.True(tower().hasShield, "shield up");
		BaseEnemy z = spawn("WeakZombiePrefab", 0, -2.9f);
		Engine.Wait(2);
		Assert.Equal(20, tower().health);
		Engine.Wait(3.2f);
		Assert.False(tower().hasShield);
		Engine.Wait(2);
		Assert.InRange(tower().health, 17, 19);
		z.hurt(100, 0, Vector3.up);
		Assert.False(World.Find("ShieldButton").GetComponent<BaseButton>().isEnabled);
		Engine.Wait(25);
		Assert.True(World.Find("ShieldButton").GetComponent<BaseButton>().isEnabled, "shield back");
	}

	[Fact]
	public void PauseTintsAndStopsTimeAndThePauseWindowGoesToTheMenu() {
		play();
		World.Click("PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.5f, World.Find("FadeController").GetComponent<FadeScript>().overlayColor.a);
		World.Click("PauseButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, World.Find("FadeController").GetComponent<FadeScript>().overlayColor.a);

		Engine.PressKey(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("To Menu", World.Text("PauseWindow(Clone)/Panel/MenuText"));
		Assert.Equal("Continue", World.Text("UnpauseText"));
		Assert.Contains(World.Text("ZombieName1"), new[] { "Weak", "Brain", "Infected", "Exploding" });
		World.Click("UnpauseButton");
		Engine.Wait(0.5f);
		Assert.Null(Engine.FindActive("PauseWindow(Clone)"));
		Assert.Equal(1, Time.timeScale);

		// To Menu with an interstitial due: money saved, the ad shown, then the shop.
		Engine.Wait(8);
		all<BaseEnemy>().First().hurt(100, 0, Vector3.up);
		GameData.firstPlay = false;
		AdsManager.requestInterstitial();
		AdsManager.lastInterstitialTime = -1000;
		int shown = DummyClient.interstitialsShown;
		Engine.PressKey(KeyCode.Escape);
		World.Click("MenuButton");
		Engine.Wait(2);
		Assert.Equal("StartMenu", Engine.SceneName);
		Assert.Equal(shown + 1, DummyClient.interstitialsShown);
		GameData.readAllData();
		Assert.Equal(2, GameData.gameMoney);
	}

	[Fact]
	public void EveryFifthGameIsARushWithDoubleCoinsAndItsWindows() {
		play(() => {
			GameData.gameMoney = 0;
			GameData.gameCounter = 4;
			GameData.gameCounterDate = DateTime.Today;
		});
		Assert.Equal("Double Money!", World.Text("RushTimeTag(Clone)/RushTimeBar/MoneyText"));
		Assert.Null(Engine.FindActive("LevelTag(Clone)"));
		Assert.Equal("3 / 3", World.Text("PageCount"));
		World.Click("CloseButton");
		Engine.Wait(0.5f);
		Assert.Equal(1, Time.timeScale);
		fight(90);
		Assert.True(GameMaster.alreadyWon, "won");
		Assert.Equal("2x  10", World.Text("RushMoneyVar"));
		Assert.Equal("20", World.Text("RushTotalVar"));
		Assert.Null(Engine.FindActive("EndWindow(Clone)/Panel/MoneyVar"));
		GameData.readAllData();
		Assert.Equal(20, GameData.gameMoney);
		Assert.Equal(5, GameData.gameCounter);
		Assert.True(GameData.hasSeenRush, "rush seen");
	}

	// ---- the rules under the jobs ----

	// Starts a match on the saved data and ends it at once with the given kills (none in a rush
	// unless rushKills); tells whether it was a rush.
	static bool finish(int kills, bool rushKills = true) {
		Engine.LoadScene("Game");
		Engine.Step();
		bool rush = GameMaster.doubleMoney;
		GameMaster.enemiesKilled = rush && !rushKills ? 0 : kills;
		GameMaster.dataBeforeFinish();
		GameData.readAllData();
		return rush;
	}

	[Fact]
	public void TodaysGamesCountOnlyMatchesThatCountAndRestartEachDay() {
		World.Fresh();
		GameData.gameCounter = 2;
		GameData.gameCounterDate = DateTime.Today;
		GameData.saveAllData();
		finish(6);
		Assert.Equal(3, GameData.gameCounter);
		// A match quit at once with no kills is not a game.
		finish(0);
		Assert.Equal(3, GameData.gameCounter);

		// Yesterday's count: today's first real game is game 1, saved with today's date.
		GameData.gameCounter = 3;
		GameData.gameCounterDate = DateTime.Today.AddDays(-1);
		GameData.saveAllData();
		GameData.readAllData();
		Assert.Equal(0, GameData.gameCounter);
		finish(6);
		Assert.Equal(1, GameData.gameCounter);
		Assert.Equal(DateTime.Today, GameData.gameCounterDate);

		// A match quit at once on a new day is not a game either.
		GameData.gameCounter = 3;
		GameData.gameCounterDate = DateTime.Today.AddDays(-1);
		GameData.saveAllData();
		finish(0);
		Assert.Equal(0, GameData.gameCounter);
	}

	// The fifth game of the day is a rush, and it counts even when quit at once.
	[Fact]
	public void AQuitRushStillCounts() {
		World.Fresh();
		GameData.gameCounter = 4;
		GameData.gameCounterDate = DateTime.Today;
		GameData.saveAllData();
		Assert.True(finish(6, false), "rush");
		Assert.Equal(5, GameData.gameCounter);
	}

	[Fact]
	public void AWaveHoldsTheEnemiesThatHaveAppearedGrowingSinceAndWindowsOnlyForNewOnes() {
		World.Fresh();
		GameData.hasSeenInst = true;
		for (int i = 0; i < 4; i++) {
			GameData.seeEnemy(i);
		}
		GameData.currentWave = 9;
		GameData.saveAllData();
		Engine.LoadScene("Game");
		Engine.Step();
		// Wave 10: 5 + 4 weak, 2 + 2 big, 2 + 1 spitters, 2 exploders, 3 of the new kind.
		int[] expect = { 9, 4, 3, 2, 3, 0, 0, 0, 0, 0, 0, 0 };
		GameMaster gm = master();
		for (int i = 0; i < GameData.numEnemies; i++) {
			Assert.Equal(expect[i], gm.spawners[i].GetComponent<Spawner>().zombiesLeft);
		}
		Assert.Equal("21", World.Text("LeftText"));
		Assert.Equal(40f / 9, gm.spawners[0].GetComponent<Spawner>().secPerZombie, 3);
		Assert.Equal("1", World.Text("Numbers/Number1(Clone)"));
		Transform digits = World.Find("Numbers").transform;
		Assert.Equal(new[] { "Number1(Clone)", "Number0(Clone)" }, new[] { digits.GetChild(0).name, digits.GetChild(1).name });
		Assert.True(digits.GetChild(0).position.x < digits.GetChild(1).position.x, "digit order");
		Engine.Wait(1.2f);
		Assert.Equal("Ordinary", World.Text("ZombieName1"));
		World.Click("UnpauseButton");
		Engine.Wait(0.5f);
		Assert.Null(Engine.FindActive("EnemyWindow(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}
}
