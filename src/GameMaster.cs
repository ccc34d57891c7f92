/*
 * Runs one match of a zombie defense scene. On start it loads saved data, sets up the tower,
 * turrets and weapon from purchased upgrades, builds the wave for GameData.currentWave and queues
 * tutorial or enemy-introduction windows. Match-wide counters live in static fields so other
 * scripts can change them, and Update watches enemiesLeft to start the win sequence once it
 * reaches zero. Windows are shown one at a time from a queue: each close pulls the next one, and
 * the game is unpaused only when the queue is empty. Both the win path and playerDied call
 * dataBeforeFinish to save money and progress, then open the end window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMaster : MonoBehaviour {
	/// <summary>
	/// Static counters keep their values across scene loads, so Start resets them before each
	/// match. enemiesLeft is filled by the wave generators and must reach 0 for Update to declare a
	/// win.
	/// </summary>
	public static int enemiesKilled = 0;
	public static int enemiesLeft;
	public static int gameMoney;

	/// <summary>
	/// alreadyWon and playerDead are the two end states, and each guard checks the other so a match
	/// ends only once: Update skips the win when playerDead is set, and playerDied returns early
	/// when alreadyWon is set.
	/// </summary>
	public static bool alreadyWon;

	/// <summary>
	/// Set by pauseGame and cleared by unpauseGame. The window coroutines read it so they do not
	/// pause twice, and closeWindow reads it to decide whether to restore time.
	/// </summary>
	public static bool pausedGame;
	public static bool playerDead;
	private bool choosingWeapon;

	//Variables de dinero extra
	public static bool doubleMoney;

	public GameObject playerTower;
	public GameObject playerCannon;
	public GameObject healthBar;
	public GameObject moneyText;
	public GameObject leftText;
	public GameObject zombiesText;
	public GameObject weaponRadialGroup;
	public GameObject chooseWeaponButton;
	/// <summary>
	/// startPlayer activates only the first getHouseProperty(1, 0) entries, so the array needs at
	/// least that many elements.
	/// </summary>
	public GameObject[] turrets;


	//Prefabs de objetos
	public GameObject levelTagPrefab;
	public GameObject rushTimePrefab;
	public GameObject endWindowPrefab;
	public GameObject enemyWindowPrefab;
	public GameObject pauseWindowPrefab;
	public GameObject glueWindowPrefab;
	public GameObject helpWindowPrefab;

	public Color pausedColor;

	//Variables para el nivel aleatorio
	public float maxHealthMultiplier;
	public float maxMoneyMultiplier;
	/// <summary>
	/// spawners, whenAppear, numZombiesBase and zombiesPerLevel are parallel arrays indexed by
	/// enemy type and are read for indices 0 to GameData.numEnemies - 1.
	/// </summary>
	public GameObject[] spawners;
	public int[] whenAppear;
	public int[] numZombiesBase;
	public float[] zombiesPerLevel;
	/// <summary>
	/// Scales every enemy type's per-wave growth at once.
	/// </summary>
	public float globalPerLevel = 1;
	/// <summary>
	/// maxLevelTime and maxLevel are the wave numbers at which spawn time and the health and money
	/// multipliers stop growing, because Mathf.Lerp clamps its fraction to 1.
	/// </summary>
	public float maxLevelTime;
	public float maxLevel;
	public float minTimeLevel;
	public float maxTimeLevel;
	public GameObject fadeObject;
	private FadeScript fadeScript;

	/// <summary>
	/// Full width of the health bar, captured in Start before any change; changeHealthBar treats it
	/// as the 100% value.
	/// </summary>
	private float healthBarScale;
	/// <summary>
	/// Static so that the static dataBeforeFinish can measure how long the match lasted.
	/// </summary>
	private static float startTime;

	private bool windowOpen;
	/// <summary>
	/// Never assigned in this class, so it keeps its default 0, and pauseGame stops time-scaled
	/// movement.
	/// </summary>
	private float pauseTime;
	/// <summary>
	/// Points at the inner child of the most recently opened window; Update searches it for the
	/// UnpauseButton when Escape is pressed.
	/// </summary>
	private GameObject pauseWindowInstance;
	/// <summary>
	/// Holds window names as strings in display order. An "enemy" entry is always followed by a
	/// second entry holding the enemy index, and openNextWindow dequeues both together.
	/// </summary>
	Queue windowsToOpen;

	static Dictionary<string, int> bo;

	/// <summary>
	/// Stops the menu music as the match scene loads.
	/// </summary>
	void Awake () {
		BackgroundMusic.stopMusic ();
	}

	// The match is over: the title's language picker reads these.
	void OnDestroy () {
		alreadyWon = playerDead = false;
	}

	void Start () {
		// Starts from a fully black overlay that fades to transparent over 1 unit. Update and the
		// window coroutines wait on fadeScript.doingFade, so this must be set before them.
		fadeScript = fadeObject.GetComponent<FadeScript> ();
		fadeScript.SetScreenOverlayColor(new Color(0, 0, 0, 1));
		fadeScript.StartFade(new Color(0, 0, 0, 0.0f), 1);

		// Saved data must be loaded before anything below reads GameData.
		GameData.readAllData ();
		initStrings ();

		// These static counters still hold the previous match's values, so they are zeroed here.
		gameMoney = 0;
		enemiesKilled = 0;
		enemiesLeft = 0;

		healthBarScale = healthBar.transform.localScale.x;
		windowOpen = false;
		pauseWindowInstance = null;
		updateMoneyText();
		// startPlayer calls changeHealthBar, which needs healthBarScale to be captured first.
		startPlayer ();

		choosingWeapon = false;
		weaponRadialGroup.SetActive (false);

		alreadyWon = false;
		playerDead = false;

		// The queue must exist before the rush check and generateRandomWave enqueue onto it.
		windowsToOpen = new Queue ();

		// Enqueue order sets display order: instructions, tools help, rush help, then the enemy
		// introductions added by generateRandomWave.
		if (!GameData.hasSeenInst) {
			windowsToOpen.Enqueue("instructions");
			GameData.hasSeenInst = true;
		}
		if (GameData.toolsHelp) {
			windowsToOpen.Enqueue("tools");
			GameData.toolsHelp=false;
		}

		// Every amountRush-th match is a rush match with doubled money. Example: amountRush 5 and
		// gameCounter 4 give (4 + 1) % 5 == 0, so this match is a rush; gameCounter 5 gives 1 and
		// a normal match.
		if ((GameData.gameCounter +1) % GameData.amountRush == 0)
		{
			doubleMoney = true;
			GameObject tagObject = Instantiate (rushTimePrefab) as GameObject;
			GameObject text = tagObject.transform.Find ("RushTimeBar/MoneyText").gameObject;
			text.GetComponent<TextScript> ().changeText(GameStrings.getMenu (15));
			if (!GameData.hasSeenRush) {
				windowsToOpen.Enqueue("rushtime");
				//se mostró la ventana de rush
				GameData.hasSeenRush= true;
			}
		}else
		{
			Instantiate (levelTagPrefab);
			doubleMoney= false;
		}
		// Adds each type's zombie count to enemiesLeft, so updateLeftText must come after it.
		generateRandomWave (GameData.currentWave);
		updateLeftText ();
		// Marks the match start for the time shown in the end window and for the 100-second rule
		// in dataBeforeFinish.
		startTime = Time.time;
		// Shows the first queued window, if any; the rest open one by one as each is closed
		// through closeWindow.
		openNextWindow ();
	}

	/// <summary>
	/// Moves the three HUD texts to the "GUI" sorting layer and has each TextScript refresh its
	/// layers.
	/// </summary>
	private void initStrings() {
		moneyText.GetComponent<MeshRenderer> ().sortingLayerName="GUI";
		moneyText.GetComponent<TextScript> ().updateLayers ();
		leftText.GetComponent<MeshRenderer> ().sortingLayerName="GUI";
		leftText.GetComponent<TextScript> ().updateLayers ();
		zombiesText.GetComponent<MeshRenderer> ().sortingLayerName="GUI";
		zombiesText.GetComponent<TextScript> ().updateLayers ();
	}

	/// <summary>
	/// For waves 0 to 199, appends to money.txt in the working directory the money each wave pays
	/// and a running total. It uses the same count formula as generateRandomWave, with each enemy's
	/// gameMoney scaled by the clamped money multiplier and truncated to an int before being
	/// multiplied by the count.
	/// </summary>
	private void getMoneyForWaves() {
		int totalMoney = 0;
		for (int i = 0; i < 200; i++)
		{
			float perc = (i+1) / maxLevel;
			float moneyMulti = Mathf.Lerp (1.0f, maxMoneyMultiplier, perc);

			int moneyForAct = 0;
			for (int j = 0; j < GameData.numEnemies; j++)
			{
				if (i >= whenAppear [j]) {
					int act = i - whenAppear [j];
					Spawner spawner = spawners [j].GetComponent<Spawner> ();
					int moneyPerEnemy = (int) (spawner.zombiePrefab.GetComponent<BaseEnemy> ().gameMoney * moneyMulti);
					int zombiesForEnemy = numZombiesBase [j] + (int) (act * zombiesPerLevel [j] * globalPerLevel);
					moneyForAct += zombiesForEnemy * moneyPerEnemy;
				}
			}
			totalMoney += moneyForAct;
			// Columns are a label, the wave index, a label, the wave's money with thousands
			// separators, a label and the running total. Because the file is appended, repeated
			// runs add rows after the earlier ones.
			string moneyS = string.Format("{0,-6}{1,5}{2,8}{3,10:N0}{4,10}{5,10:N0}", "Wave:",i , "Act:", moneyForAct, "Total:", totalMoney);
			System.IO.File.AppendAllText ("money.txt", moneyS + "\n");
		}
	}

	/// <summary>
	/// Appends per-type zombie counts for waves 0 to 199 to zombies.txt, one row per wave; types
	/// that have not yet appeared keep 0. The format reads indices 0 to 11, so GameData.numEnemies
	/// must be at least 12.
	/// </summary>
	private void countZombies() {
		for (int i = 0; i < 200; i++)
		{
			int [] zombiesForEnemy = new int[GameData.numEnemies];
			for (int j = 0; j < GameData.numEnemies; j++)
			{
				if (i >= whenAppear [j]) {
					int act = i - whenAppear [j];
					zombiesForEnemy [j] = numZombiesBase [j] + (int) (act * zombiesPerLevel [j] * globalPerLevel);
				}
			}
			string zom = string.Format("{0,4}{1,4}{2,4}{3,4}{4,4}{5,4}{6,4}{7,4}{8,4}{9,4}{10,4}{11,4}", zombiesForEnemy [0], zombiesForEnemy [1], zombiesForEnemy [2], zombiesForEnemy [3], zombiesForEnemy [4], zombiesForEnemy [5], zombiesForEnemy [6], zombiesForEnemy [7], zombiesForEnemy [8], zombiesForEnemy [9], zombiesForEnemy [10], zombiesForEnemy [11]);
			System.IO.File.AppendAllText ("zombies.txt", zom + "\n");
		}
	}

	//Generar oleada aleatoria. n es la n-ésima oleada a jugar
	private void generateRandomWave(int n) {
		// The time over which each type spreads its zombies grows from minTimeLevel to
		// maxTimeLevel as n + 1 approaches maxLevelTime, and stays clamped after that.
		float timeOfLevel = Mathf.Lerp(minTimeLevel, maxTimeLevel, (n+1)/maxLevelTime);

		// The first three waves (n = 0, 1, 2) always last 33 seconds.
		if (n < 3) {
			timeOfLevel = 33;
		}
		// Health and money multipliers rise linearly from 1 and stop at their maxima once n + 1
		// reaches maxLevel. They are static on Spawner, so they apply to every spawner.
		float perc = (n+1)/maxLevel;
		Spawner.healthMultiplier = Mathf.Lerp (1.0f, maxHealthMultiplier, perc);
		Spawner.moneyMultiplier = Mathf.Lerp (1.0f, maxMoneyMultiplier, perc);
		for (int i = 0; i < GameData.numEnemies; i++) {
			// A type joins once n reaches whenAppear[i], and its count then grows by
			// zombiesPerLevel[i] * globalPerLevel per wave. Example: whenAppear 2, base 5,
			// perLevel 1.5, global 1 and n = 5 give act 3 and 5 + (int)4.5 = 9 zombies.
			if (n >= whenAppear [i]) {
				// The first time a type appears, this queues its introduction window and marks it
				// seen through GameData.seeEnemy.
				if (!GameData.hasSeenEnemy [i]) {
					windowsToOpen.Enqueue ("enemy");
					windowsToOpen.Enqueue (i.ToString());
					GameData.seeEnemy (i);
				}
				int act = n - whenAppear [i];
				Spawner spawner = spawners [i].GetComponent<Spawner> ();
				int zombiesForEnemy = numZombiesBase [i] + (int) (act * zombiesPerLevel [i] * globalPerLevel);
				spawner.zombiesLeft = zombiesForEnemy;
				enemiesLeft += zombiesForEnemy;
				// Spreads the spawns evenly over timeOfLevel: 9 zombies over 33 seconds come about
				// 3.67 seconds apart.
				spawner.secPerZombie = timeOfLevel/spawner.zombiesLeft;
				spawner.startSpawning (); }
		}
	}

	//n es el valor del nivel
	private void generateSpecialWave(int n) {
		// Builds a scripted wave from GameData.specialWaves[n, i, k], creating one spawner per
		// slot i from 1 to 8. Column k = 0 gives the spawn interval, 1 the offset, 2 the zombie
		// count and 3 the health multiplier.
		for (int i = 1; i <= 8; i++) {
			GameObject spawner = Instantiate (Resources.Load<GameObject> ("Spawner")) as GameObject;
			SpawnZombie spawnZombieScript = spawner.GetComponent<SpawnZombie> ();

			spawnZombieScript.secondsToSpawn = GameData.specialWaves [n, i, 0];
			spawnZombieScript.secondsOffset = GameData.specialWaves [n, i, 1];
			spawnZombieScript.healthMultiplier = GameData.specialWaves [n, i, 3];
			// Slot i chooses the prefab and corresponds to enemy index i - 1, the index used by
			// hasSeenEnemy and the enemy windows.
			if (i == 1) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("WeakZombiePrefab");
			} else if (i == 2) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("BigZombiePrefab");
			} else if (i == 3) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("ShotZombiePrefab");
			} else if (i == 4) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("FastZombiePrefab");
			} else if (i == 5) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Weak2ZombiePrefab");
			} else if (i == 6) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Big2ZombiePrefab");
			} else if (i == 7) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Shot2ZombiePrefab");
			} else if (i == 8) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Fast2ZombiePrefab");
			} else if (i == 9) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Weak3ZombiePrefab");
			} else if (i == 10) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Big3ZombiePrefab");
			} else if (i == 11) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Shot3ZombiePrefab");
			} else if (i == 12) {
				spawnZombieScript.zombiePrefab = Resources.Load<GameObject> ("Fast3ZombiePrefab");
			}
			spawnZombieScript.zombiesLeftToSpawn = (int) GameData.specialWaves [n, i, 2];
			// Only slots that actually spawn zombies mark their type as seen.
			if (spawnZombieScript.zombiesLeftToSpawn > 0 && !GameData.hasSeenEnemy[i - 1]) {
				GameData.seeEnemy(i - 1);
				makeEnemyWindow(i - 1, false);
			}
			// Each slot's count, zero included, is added to enemiesLeft before canStart lets the
			// spawner run.
			enemiesLeft += spawnZombieScript.zombiesLeftToSpawn;
			spawnZombieScript.canStart = true;
		}
	}

	/// <summary>
	/// Configures the tower and turrets from house upgrades. getHouseProperty(0, k) feeds the tower
	/// (0 health, 1 recovery time) and getHouseProperty(1, k) feeds the turrets (0 count, 1 power,
	/// 2 shots per second, 3 range).
	/// </summary>
	private void startPlayer() {
		float towerHealth = GameData.getHouseProperty (0, 0);
		playerTower.GetComponent<TowerHurt> ().maxHealth = towerHealth;
		playerTower.GetComponent<TowerHurt> ().health = towerHealth;
		playerTower.GetComponent<TowerHurt> ().timeToRecover = GameData.getHouseProperty (0, 1);
		// The bar starts full.
		changeHealthBar (towerHealth, towerHealth);
		changeWeapon (GameData.currentWeapon);
		for (int i = 0; i < GameData.getHouseProperty (1, 0); i++) {
			turrets [i].SetActive (true);
			GameObject bulletPrefab = turrets [i].GetComponent<AutoTurret> ().bulletPrefab;
			// Power is written onto the bullet prefab, so every bullet later spawned from that
			// prefab carries it.
			bulletPrefab.GetComponent<BulletScript> ().power = GameData.getHouseProperty (1, 1);
			// Shots per second become a delay between shots: 2 shots per second give 0.5 seconds
			// per shot.
			turrets [i].GetComponent<AutoTurret> ().secondsPerShot = 1.0f / GameData.getHouseProperty (1, 2);
			turrets [i].GetComponent<AutoTurret> ().maxDistance = GameData.getHouseProperty (1, 3);
		}
	}

	//Ajusta/Dibuja el arma según lo que está comprado en la tienda
	private void attachWeapon(int n) {
		// Records the weapon as current, replaces the cannon's BaseWeapon with a newly configured
		// component and copies the chosen cannon prefab's look onto playerCannon. getProperty(n,
		// k) holds the purchased stats, and the meaning of each column depends on the weapon, as
		// each case shows.
		GameData.currentWeapon = n;
		BaseWeapon weapon = playerCannon.GetComponent<BaseWeapon> ();
		// cleanBeforeDestroy runs before Destroy so the old weapon can release what it created.
		if (weapon != null) {
			weapon.cleanBeforeDestroy ();
			Destroy (weapon);
		}
		GameObject bullet = null;
		GameObject cannon = null;
		// Cases 0 to 5 match weapon numbers. Any other n logs a message and leaves cannon null, so
		// the cannon's look is not changed.
		switch(n) {
		case 0:
			cannon = Resources.Load ("PistolCannonPrefab") as GameObject;
			weapon = playerCannon.AddComponent<BaseWeapon> ();
			weapon.shotSound = Resources.Load<AudioClip> ("PistolShot");
			weapon.soundVolume = 0.35f;
			// Values below are set on the loaded bullet prefab, so they apply to every bullet
			// spawned from it.
			bullet = weapon.bulletPrefab = Resources.Load<GameObject> ("PistolBullet");
			bullet.GetComponent<MissileScript> ().bulletPower = GameData.getProperty (n, 0);
			// Column 1 is shots per second, inverted here into a delay.
			weapon.secondsPerShot = 1.0f / GameData.getProperty (n, 1);
			weapon.shotDeviation = GameData.getProperty (n, 2);
			bullet.GetComponent<MissileScript> ().pushBack = GameData.getProperty (n, 3);
			break;
		case 1:
			cannon = Resources.Load ("ShotgunCannonPrefab") as GameObject;
			weapon = playerCannon.AddComponent<BaseWeapon> ();
			weapon.shotSound = Resources.Load<AudioClip>("ShotgunShot");
			weapon.soundVolume = 0.2f;
			bullet = weapon.bulletPrefab = Resources.Load<GameObject> ("PistolBullet");
			weapon.shootingArch = 0.0001f;
			bullet.GetComponent<MissileScript> ().bulletPower = GameData.getProperty (n, 0);
			weapon.secondsPerShot = 1.0f / GameData.getProperty (n, 1);
			weapon.shotDeviation = GameData.getProperty (n, 2);
			// For the shotgun, column 3 is the pellet count rather than push-back.
			weapon.numBullets = (int)GameData.getProperty (n, 3);
			break;
		case 2:
			cannon = Resources.Load ("UziCannonPrefab") as GameObject;
			weapon = playerCannon.AddComponent<BaseWeapon> ();
			weapon.shotSound = Resources.Load<AudioClip>("PistolShot");
			weapon.soundVolume = 0.25f;
			bullet = weapon.bulletPrefab = Resources.Load<GameObject> ("PistolBullet");
			weapon.shootingArch = 0.0001f;
			weapon.numBullets = 1;
			bullet.GetComponent<MissileScript> ().bulletPower = GameData.getProperty (n, 0);
			weapon.secondsPerShot = 1.0f / GameData.getProperty (n, 1);
			weapon.shotDeviation = GameData.getProperty (n, 2);
			bullet.GetComponent<MissileScript> ().pushBack = GameData.getProperty (n, 3);
			break;
		case 3:
			cannon = Resources.Load ("RocketCannonPrefab") as GameObject;
			weapon = playerCannon.AddComponent<BaseWeapon> ();
			weapon.shotSound = Resources.Load<AudioClip>("RocketShot");
			weapon.soundVolume = 1;
			bullet = weapon.bulletPrefab = Resources.Load<GameObject> ("Missile");
			weapon.shootingArch = 0.0001f;
			weapon.numBullets = 1;
			bullet.GetComponent<MissileScript> ().bulletPower = GameData.getProperty (n, 0);
			weapon.secondsPerShot = 1.0f / GameData.getProperty (n, 1);
			bullet.GetComponent<MissileScript> ().explosionRadius = GameData.getProperty (n, 2);
			bullet.GetComponent<MissileScript> ().pushBack =  GameData.getProperty (n, 3);
			break;
		case 4:
			cannon = Resources.Load ("CrossbowCannonPrefab") as GameObject;
			weapon = playerCannon.AddComponent<BaseWeapon> ();
			weapon.shotSound = Resources.Load<AudioClip> ("CrossbowShot");
			weapon.soundVolume = 0.5f;
			bullet = weapon.bulletPrefab = Resources.Load<GameObject> ("CrossbowArrow");
			weapon.numBullets = (int)GameData.getProperty (n, 3);
			// Sets the crossbow spread. Two arrows use 3; any other count k uses (2 + 5k) / k, so
			// one arrow gives 7 and three give 17 / 3, about 5.67.
			if (weapon.numBullets == 2) {
				weapon.shootingArch = 3;
			} else {
				weapon.shootingArch = (2+weapon.numBullets * 5.0f) / weapon.numBullets;
			}
			bullet.GetComponent<MissileScript> ().bulletPower = GameData.getProperty (n, 0);
			weapon.secondsPerShot = 1.0f / GameData.getProperty (n, 1);
			bullet.GetComponent<MissileScript> ().pierceProb = GameData.getProperty (n, 2);
			break;
		case 5:
			cannon = Resources.Load ("FlameCannonPrefab") as GameObject;
			FlameWeapon flameWeapon = playerCannon.AddComponent<FlameWeapon> ();
			flameWeapon.flameSystemPrefab = Resources.Load<GameObject> ("FlameThrowerPrefab");
			flameWeapon.flameColliderPrefab = Resources.Load<GameObject> ("FlameColliderPrefab");
			// initParticles must run before flameSystem is read below.
			flameWeapon.initParticles ();
			flameWeapon.flameColliderPrefab.GetComponent<FlameCollider> ().hitPower = GameData.getProperty (n, 0);
			ParticleSystem ps1 = flameWeapon.flameSystem.GetComponent<ParticleSystem>();
			ParticleSystem ps2 = flameWeapon.flameSystem.transform.GetChild (0).gameObject.GetComponent<ParticleSystem>();

			// Column 1 multiplies both particle emission rates and divides the burn interval, so a
			// value of 2 doubles emission and halves secondsPerShot.
			ps1.emissionRate *= GameData.getProperty (n, 1);
			ps2.emissionRate *= GameData.getProperty (n, 1);
			flameWeapon.secondsPerShot /= GameData.getProperty (n, 1);
			// Column 2 sets the lifetime of both flame particle systems.
			ps1.startLifetime = GameData.getProperty (n, 2);
			ps2.startLifetime = GameData.getProperty (n, 2);
			break;
		default:
			Debug.Log ("Trying to attach wrong weapon");
			break;
		}

		//Esto se encarga de actualizar la imagen del arma
		if (cannon != null) {
			// Copies the prefab's sprite, scale and the placement of its first child onto
			// playerCannon, whose child 0 therefore has to exist.
			playerCannon.GetComponent<SpriteRenderer> ().sprite = cannon.GetComponent<SpriteRenderer>().sprite;
			playerCannon.transform.localScale = cannon.transform.localScale;
			Transform subCannonT = cannon.transform.GetChild(0);
			playerCannon.transform.GetChild (0).localPosition = subCannonT.localPosition;
			playerCannon.transform.GetChild (0).localScale = subCannonT.localScale;


			//incluyendo el indicador de disparo
			SpriteRenderer spr = cannon.transform.GetChild(0).GetComponent<SpriteRenderer>();
			// If the prefab's child has no renderer, the sprite is cleared instead of keeping the
			// previous weapon's.
			if (spr != null) {
				playerCannon.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = spr.sprite;
			}else {
				playerCannon.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = null;
			}
			Transform shootingIndicatorT = playerCannon.transform.Find("CannonEnd/ShootingHalo");
			// The halo takes the sprite and colour of the first child of the prefab's sub-cannon.
			// Without such a child it is cleared and made fully transparent.
			if (shootingIndicatorT != null) {
				if (subCannonT.childCount > 0) {
					Transform shootHaloT = subCannonT.GetChild(0);
					shootingIndicatorT.gameObject.GetComponent<SpriteRenderer> ().sprite = shootHaloT.gameObject.GetComponent<SpriteRenderer> ().sprite;
					shootingIndicatorT.gameObject.GetComponent<SpriteRenderer> ().color = shootHaloT.gameObject.GetComponent<SpriteRenderer> ().color;
				} else {
					shootingIndicatorT.gameObject.GetComponent<SpriteRenderer> ().sprite = null;
					shootingIndicatorT.gameObject.GetComponent<SpriteRenderer> ().color = new Color(0, 0, 0, 0);
				}
			}
		}
	}

	/// <summary>
	/// Removes every BaseWeapon on the cannon; Unity's Destroy takes effect at the end of the
	/// frame.
	/// </summary>
	private void detachAllWeapons() {
		BaseWeapon[] baseWeapons = playerCannon.GetComponents<BaseWeapon>(); 
		for (int i = 0; i < baseWeapons.Length; i++) {
			Destroy (baseWeapons[i]);
		}
	}

	/// <summary>
	/// Swaps the weapon, then makes the choose-weapon button show the selected radial entry. With
	/// no selection, as when startPlayer calls this, it falls back to buttons[n], so button order
	/// must match weapon numbers.
	/// </summary>
	public void changeWeapon(int n) {
		detachAllWeapons ();
		attachWeapon (n);
		GameObject selButton = weaponRadialGroup.GetComponent<RadialGroup>().selectedButton;
		if (selButton == null) {
			selButton = weaponRadialGroup.GetComponent<RadialGroup>().buttons[n];
		}
		Sprite selSprite = selButton.GetComponent<chooseWeaponRadial> ().getSprite ();
		Transform selSpriteTrans = selButton.GetComponent<chooseWeaponRadial>().getTransform ();
		// Every child that has a SpriteRenderer gets the entry's sprite and local transform.
		foreach (Transform t in chooseWeaponButton.transform) {
			SpriteRenderer sr = t.GetComponent<SpriteRenderer> ();
			if (sr != null) {
				t.localPosition = selSpriteTrans.localPosition;
				t.localRotation = selSpriteTrans.localRotation;
				t.localScale = selSpriteTrans.localScale;
				sr.sprite = selSprite;
			}
		}
		// Clears the selection so the next pick starts from none.
		weaponRadialGroup.GetComponent<RadialGroup>().unselectAll();
	}

	/// <summary>
	/// Toggles the weapon menu. On opening it refreshes each button from purchases, so a weapon
	/// bought since the last opening becomes selectable.
	/// </summary>
	public void clickChooseWeapon() {
		if (!choosingWeapon) {
			choosingWeapon = true;
			weaponRadialGroup.SetActive (true);
			RadialGroup r = weaponRadialGroup.GetComponent<RadialGroup>();
			for (int i = 0; i < r.buttons.Length; i++) {
				int weaponNum = r.buttons [i].GetComponent<chooseWeaponRadial> ().weaponNum;
				if (!GameData.boughtWeapon (weaponNum)) {
					r.buttons [i].GetComponent<RadialButton> ().disable();
				} else {
					r.buttons [i].GetComponent<RadialButton> ().enable();
				}
			}

		} else {
			choosingWeapon = false;
			weaponRadialGroup.SetActive (false);
		}
	}
	/// <summary>
	/// Runs when a window closes. If another window is queued, that one opens and the game stays
	/// paused; only when the queue is empty are windowOpen cleared and time restored.
	/// </summary>
	public void closeWindow() {
		if (!openNextWindow ()) {
			windowOpen = false;
			pauseWindowInstance = null;
			if (pausedGame) {
				unpauseGame ();
			}
		}
	}

	/// <summary>
	/// Sets the flag that the window coroutines and closeWindow check.
	/// </summary>
	public void pauseGame() {
		pausedGame = true;
		Time.timeScale = pauseTime;
	}

	/// <summary>
	/// Restores normal game speed.
	/// </summary>
	public void unpauseGame() {
		pausedGame = false;
		Time.timeScale = 1;
	}


	void Update () {
		// Escape does nothing during the fade or once the match has ended.
		if (Input.GetKeyDown (KeyCode.Escape) && !alreadyWon && !playerDead && !fadeScript.doingFade)
		{
			// With no window open, Escape opens the pause window showing a random enemy and
			// pauses; that window does not pause by itself. The pick comes from the run of types
			// seen in order from index 0: if types 0, 1 and 2 are seen and 3 is not, cnt is 3 and
			// the pick is 0 to 2.
			if (!windowOpen) {
				int cnt = 0;
				while(cnt < GameData.numEnemies && GameData.hasSeenEnemy[cnt]) 
				{	cnt++;	}
				StartCoroutine (makeEnemyWindow (Random.Range(0, cnt), true));
				pauseGame ();
			} else {
				// With a window open, Escape acts like its UnpauseButton; windows without that
				// child ignore it.
				if (pauseWindowInstance != null) {
					Transform closeTransform = pauseWindowInstance.transform.Find ("UnpauseButton");
					if (closeTransform != null) {
						closeTransform.gameObject.GetComponent<CloseWindowButton> ().clickAction ();
					}
				}
			}
		}
		// alreadyWon makes sure waitAndWin starts only once, even though enemiesLeft stays at 0
		// for later frames. A dead player's match is lost, whatever dies after.
		if (enemiesLeft == 0 && !alreadyWon && !playerDead) {
			alreadyWon = true;
			StartCoroutine ("waitAndWin");
		}
	}

	/// <summary>
	/// Runs once when a match ends. It adds the match money to the saved total and advances
	/// gameCounter, which drives rush matches, only if the match lasted over 100 seconds, killed
	/// more than remain, or was a rush. A win ends with enemiesLeft at 0, so any kill counts.
	/// </summary>
	static public void dataBeforeFinish() {
		GameData.gameMoney += gameMoney;
		if (Time.time - startTime > 100 || enemiesKilled > enemiesLeft || doubleMoney) {
			GameData.gameCounter ++;
		}
		GameData.checkGameCounter ();
		GameData.saveAllData ();
	}
	/// <summary>
	/// Scales the bar's x by the share of health left: 30 of 100 health with a full scale of 2
	/// gives 0.6. Lerp clamps, so overheal or negative health stays between 0 and full.
	/// </summary>
	public void changeHealthBar(float health, float maxHealth) {
		float newHealthBarScale = Mathf.Lerp (0, healthBarScale, health / maxHealth);
		healthBar.transform.localScale = new Vector3 (newHealthBarScale, healthBar.transform.localScale.y, 1);
	}

	public void updateMoneyText() {
		moneyText.GetComponent<TextScript> ().changeText(gameMoney.ToString());
	}

	public void updateLeftText() {
		leftText.GetComponent<TextScript> ().changeText(enemiesLeft.ToString());
	}

	/// <summary>
	/// Ends the match as a loss and opens the end window with title 1, which hides "YouWon".
	/// </summary>
	public void playerDied() {
		// A won match stays won: a spit still in flight does not end it again.
		if (alreadyWon) {
			return;
		}
		// Setting this before saving stops Update's win check at once.
		playerDead = true;
		dataBeforeFinish ();
		makeWindow ("StartMenu", 1);
	}

	/// <summary>
	/// Opens the glue window, fills in its name and description, and pauses once the fade has
	/// finished unless the game is already paused.
	/// </summary>
	IEnumerator makeGlueWindow() {
		windowOpen = true;
		GameObject window = Instantiate(glueWindowPrefab, new Vector3(0, 1, -1.5f), Quaternion.identity) as GameObject;
		StartCoroutine (window.GetComponent<Animation> ().Play ("OpenWindow", false, null));
		// pauseWindowInstance points at the inner child, which holds the window's texts and
		// buttons.
		window = pauseWindowInstance = window.transform.GetChild (0).gameObject;
		GameObject text = window.transform.Find("GlueName").gameObject;
		text.GetComponent<TextScript> ().changeText(GameStrings.getHouseProperty (0, 2));
		text = window.transform.Find("Description").gameObject;
		text.GetComponent<TextScript> ().changeText(GameStrings.getMenu (24));

		// Pausing waits until the fade has finished.
		while(fadeScript.doingFade) {
			yield return null;
		}

		if (!pausedGame) {
			pauseGame ();
		}
	}

	//Hace la ventana de botones para las opciones al terminar el nivel
	void makeWindow(string scene, int title) {
		// Fills the end-of-match window with kills, seconds since startTime, matches left until
		// the next rush, and money.
		windowOpen = true;
		GameObject window = Instantiate (endWindowPrefab, new Vector3(0f, 1f, -1.5f), Quaternion.identity) as GameObject;
		StartCoroutine (window.GetComponent<Animation> ().Play ("OpenWindow", false, null));
		window = pauseWindowInstance = window.transform.GetChild(0).gameObject;
		GameObject text = window.transform.Find ("ZombiesVar").gameObject;
		text.GetComponent<TextScript> ().changeText (enemiesKilled.ToString ());
		text = window.transform.Find ("ZombiesText").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (11));

		text = window.transform.Find ("TimeVar").gameObject;
		text.GetComponent<TextScript> ().changeText ((Time.time - startTime).ToString ("0") + "s");
		text = window.transform.Find ("TimeText").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (12));

		text = window.transform.Find ("RushVar").gameObject;
		// Both callers run dataBeforeFinish first, so this uses the updated gameCounter. With
		// amountRush 5, gameCounter 7 gives 8 % 5 = 3 and shows 2; gameCounter 4 gives 0 and
		// remVar 5, which shows "0" because the next match is a rush.
		int remVar=GameData.amountRush-((GameData.gameCounter+1)%GameData.amountRush);
		if (remVar == GameData.amountRush) {
			text.GetComponent<TextScript> ().changeText ("0");
		} else {
			text.GetComponent<TextScript> ().changeText (remVar.ToString());
		}
		text = window.transform.Find ("RushText1").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (18));
		text = window.transform.Find ("RushText2").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (19));

		// Rush matches show half of gameMoney as the base with "2x" and the full gameMoney as the
		// total; integer division shows 75 as 37.
		if (doubleMoney) {
			window.transform.Find("MoneyText").gameObject.SetActive(false);
			window.transform.Find("MoneyVar").gameObject.SetActive(false);

			text = window.transform.Find ("RushMoneyText").gameObject;
			text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (4));
			text = window.transform.Find ("RushMoneyVar").gameObject;
			text.GetComponent<TextScript> ().changeText ("2x  " + (gameMoney/2).ToString());
			text = window.transform.Find ("RushTotalText").gameObject;
			text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (30));
			text = window.transform.Find ("RushTotalVar").gameObject;
			text.GetComponent<TextScript> ().changeText (gameMoney.ToString());
			text = window.transform.Find ("Description").gameObject;
		}else {
			window.transform.Find("RushMoneyText").gameObject.SetActive(false);
			window.transform.Find("RushMoneyVar").gameObject.SetActive(false);
			window.transform.Find("RushTotalText").gameObject.SetActive(false);
			window.transform.Find("RushTotalVar").gameObject.SetActive(false);

			text = window.transform.Find ("MoneyText").gameObject;
			text.GetComponent<TextScript> ().changeText (GameStrings.getMenu (4));
			text = window.transform.Find ("MoneyVar").gameObject;
			text.GetComponent<TextScript> ().changeText (gameMoney.ToString());
		}

			// The next button always returns to StartMenu.
			GameObject nextButton = window.transform.Find ("NextButton").gameObject;
			nextButton.GetComponent<GoToButton> ().level = "StartMenu";
		// Title 0 is a win and hides "YouLost"; title 1 is a loss and hides "YouWon".
		if (title == 0) {
			window.transform.Find ("YouLost").gameObject.SetActive (false);
			text = window.transform.Find ("Description").gameObject;
			text.GetComponent<TextScript> ().changeText (string.Empty);
		}
		if (title == 1) {
			window.transform.Find ("YouWon").gameObject.SetActive (false);
			text = window.transform.Find ("Description").gameObject;
			text.GetComponent<TextScript> ().changeText (string.Empty);
		}
	}

	//Se encarga de lidiar con las ventanas de los zombies
	IEnumerator makeEnemyWindow(int enemy, bool pauseWindow) {
		// Builds either an enemy introduction window or the pause window. Both share the name,
		// description and icon layout, and the pause window adds menu and unpause labels.
		windowOpen = true;
		GameObject windowRoot = null;
		if (!pauseWindow) {
			windowRoot = Instantiate (enemyWindowPrefab, new Vector3 (0f, 1f, -3.2f), Quaternion.identity) as GameObject;
		} else {
			windowRoot = Instantiate (pauseWindowPrefab, new Vector3 (0f, 1f, -3.2f), Quaternion.identity) as GameObject;
		}
		GameObject window = pauseWindowInstance = windowRoot.transform.GetChild (0).gameObject;
		GameObject text = window.transform.Find("ZombieName1").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getZombie (enemy, 0));
		text = window.transform.Find("ZombieName2").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getZombie (enemy, 1));
		text = window.transform.Find("Description").gameObject;
		text.GetComponent<TextScript> ().changeText (GameStrings.getZombie (enemy, 2));
		if (pauseWindow) {
			GameObject textWin = window.transform.Find("MenuText").gameObject;
			textWin.GetComponent<TextScript> ().changeText (GameStrings.getMenu (13));
			textWin = window.transform.Find("UnpauseText").gameObject;
			textWin.GetComponent<TextScript> ().changeText (GameStrings.getMenu (14));
		}
		// Picks the icon by enemy index. enemy must be 0 to 11, since any other value leaves
		// enemyIconPre null for Instantiate.
		Object enemyIconPre = null;
		if (enemy==0) {
			enemyIconPre = Resources.Load("WeakZombieIcon");
		}
		if (enemy==1) {
			enemyIconPre = Resources.Load("BigZombieIcon");
		}
		if (enemy==2) {
			enemyIconPre = Resources.Load("ShotZombieIcon");
		}
		if (enemy==3) {
			enemyIconPre = Resources.Load("FastZombieIcon");
		}
		if (enemy==4) {
			enemyIconPre = Resources.Load("Weak2ZombieIcon");
		}
		if (enemy==5) {
			enemyIconPre = Resources.Load("Big2ZombieIcon");
		}
		if (enemy==6) {
			enemyIconPre = Resources.Load("Shot2ZombieIcon");
		}
		if (enemy==7) {
			enemyIconPre = Resources.Load("Fast2ZombieIcon");
		}
		if (enemy==8) {
			enemyIconPre = Resources.Load("Weak3ZombieIcon");
		}
		if (enemy==9) {
			enemyIconPre = Resources.Load("Big3ZombieIcon");
		}
		if (enemy==10) {
			enemyIconPre = Resources.Load("Shot3ZombieIcon");
		}
		if (enemy==11) {
			enemyIconPre = Resources.Load("Fast3ZombieIcon");
		}
		//cambiar icono
		Transform enemySprite = window.transform.Find ("EnemySprite");
		GameObject enemyIcon = Instantiate (enemyIconPre, enemySprite.position, enemySprite.rotation) as GameObject;
		enemyIcon.transform.localScale = enemySprite.localScale;
		// Parenting the icon under EnemySprite makes it move with the window.
		enemyIcon.transform.parent = enemySprite;

		StartCoroutine (windowRoot.GetComponent<Animation> ().Play ("OpenWindow", false, null));
		while (fadeScript.doingFade) {
			yield return null;
		}
		// Introduction windows pause after the fade; the pause window was already paused by
		// Update.
		if (!pauseWindow && !pausedGame) {
			pauseGame ();
		}
	}


	/// <summary>
	/// Opens the help window at the given page; openNextWindow passes 1 for instructions, 2 for
	/// tools and 3 for rush time.
	/// </summary>
	IEnumerator makeHelpWindow (int page) {
		windowOpen = true;
		GameObject window = Instantiate(helpWindowPrefab, new Vector3(0f, 1f, -1.5f), Quaternion.identity) as GameObject;
		StartCoroutine (window.GetComponent<Animation> ().Play ("OpenWindow", false, null));
		window = pauseWindowInstance = window.transform.GetChild (0).gameObject;

		window.GetComponent<HelpWindow> ().goToPage (page);
		while(fadeScript.doingFade) {
			yield return null;
		}

		if (!pausedGame) {
			pauseGame ();
		}
	}

	/// <summary>
	/// Dequeues and opens the next window, returning false only when the queue is empty. For
	/// "enemy" it also dequeues the index stored after it.
	/// </summary>
	private bool openNextWindow() {
		if (windowsToOpen.Count == 0)
		{
			return false;
		}
		string window = windowsToOpen.Dequeue ().ToString();
		if (window=="instructions") {
			StartCoroutine (makeHelpWindow (1));
		}
		if (window=="tools") {
			StartCoroutine (makeHelpWindow (2));
		}
		if (window=="rushtime") {
			StartCoroutine (makeHelpWindow (3));
		}

		if (window=="enemy") {
			string enemy = windowsToOpen.Dequeue ().ToString();
			StartCoroutine (makeEnemyWindow (int.Parse(enemy), false));
		}
		return true;
	}

	/// <summary>
	/// On the win path, currentWave is incremented before saving so the next match builds the
	/// following wave.
	/// </summary>
	IEnumerator waitAndWin() {
	 	GameData.currentWave ++;
		dataBeforeFinish ();
		// WaitForSeconds runs on scaled time, so the 2-second delay is held while the game is
		// paused.
		yield return new WaitForSeconds (2);
		makeWindow ("StartMenu", 0);
	}
}
