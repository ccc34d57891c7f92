/*
 * Builds every object of a match at load time and registers the prefabs and clips that match
 * scripts later load by name. buildGame adds the GameMaster first, then places the tower, shield
 * and cannon on one spot, and calls one helper per group: HUD, turrets, weapon radial, tools,
 * spawners, resources, tags and windows. Each helper hands the objects it makes to GameMaster
 * fields. Shared helpers give every group the same rules: gameButton makes every button a trigger
 * with a click sound, gameBody pairs a Rigidbody2D with a circle collider, and gameZombieName
 * gives spawners and icons matching names.
 */
using System;
using UnityEngine;

/// <summary>
/// A match: the tower with its cannon, turrets, glue bomb and shield, the twelve spawners with
/// their zombies, the HUD, the weapon radial, and the prefabs and resources the match loads.
/// </summary>
public static partial class Scenes {

	// Zombies live on this layer; every bullet, blast and glue bomb hits it.
	public const int GameEnemyLayer = 8;
	/// <summary>
	/// 1 &lt;&lt; 8 = 256, the mask with only the enemy layer's bit set; it is the canHit of the
	/// turret bullet, the glue bomb and every missile.
	/// </summary>
	const int gameEnemyMask = 1 << GameEnemyLayer;

	// Zombie kinds in spawner order; the tiers 2 and 3 follow the first four.
	static readonly string[] gameZombieNames = { "Weak", "Big", "Shot", "Fast" };
	/// <summary>
	/// The index of a name is the weapon number. The radial and the weapon resources loop to
	/// GameData.numWeapons and index this array, and build sprite and prefab names from it, such as
	/// "WeaponShotgunPressed" or "RocketCannonPrefab".
	/// </summary>
	static readonly string[] gameWeaponNames = { "Pistol", "Shotgun", "Uzi", "Rocket", "Crossbow", "Flame" };

	static void buildGame() {
		mainCamera();
		// First, so its Start reads the saved data and sets the tower before the others start.
		GameMaster gm = obj("GameMaster", null, 0, 0).AddComponent<GameMaster>();
		gm.fadeObject = fade("FadeScript").gameObject;
		fade("FadeController");

		// Wave settings (GameMaster's comments): 30 s waves growing to 90 s over 60 waves.
		gm.minTimeLevel = 30;
		gm.maxTimeLevel = 90;
		gm.maxLevelTime = 60;
		gm.maxLevel = 60;
		gm.maxHealthMultiplier = 3;
		gm.maxMoneyMultiplier = 2;
		// Twelve entries each, one per spawner in the order of gm.spawners: Weak, Big, Shot, Fast,
		// then their tiers 2 and 3.
		gm.whenAppear = new int[] { 0, 2, 4, 6, 9, 12, 15, 18, 22, 26, 30, 35 };
		gm.numZombiesBase = new int[] { 5, 2, 2, 2, 3, 2, 2, 2, 3, 2, 2, 2 };
		gm.zombiesPerLevel = new float[] { 0.5f, 0.4f, 0.3f, 0.3f, 0.5f, 0.4f, 0.3f, 0.3f, 0.5f, 0.4f, 0.3f, 0.3f };

		// The tower, shield and cannon share x 0 and y -4.2 and differ only in z: tower 0, cannon
		// -0.1, shield -0.2.
		GameObject tower = obj("Tower", null, 0, -4.2f);
		tower.tag = "Player";
		tower.AddComponent<SpriteRenderer>().sprite = sprite("House");
		tower.AddComponent<Animator>();
		tower.AddComponent<CircleCollider2D>().radius = 1f;
		tower.AddComponent<TowerHurt>();
		gm.playerTower = tower;

		GameObject shield = obj("Shield", null, 0, -4.2f, -0.2f);
		shield.AddComponent<SpriteRenderer>().sprite = sprite("Shield");
		shield.AddComponent<Animator>();

		// At the house's centre, so it can aim at a zombie come to rest at the house's side.
		GameObject cannon = obj("Cannon", null, 0, -4.2f, -0.1f);
		cannon.AddComponent<SpriteRenderer>().sprite = sprite("PistolCannon");
		ControlCannon control = cannon.AddComponent<ControlCannon>();
		control.smoothRotation = 10;
		control.shootingThreshold = 0.1f;
		// The muzzle sits 0.6 along the cannon's local x. Once the cannon is turned 90 degrees
		// about z, that axis points to world +y, so the muzzle ends 0.6 above the house's centre.
		GameObject cannonEnd = obj("CannonEnd", cannon, 0.6f, 0);
		cannonEnd.AddComponent<SpriteRenderer>();
		obj("ShootingHalo", cannonEnd, 0.1f, 0).AddComponent<SpriteRenderer>();
		// Turned up after its children are made, so they keep its axes.
		cannon.transform.rotation = Quaternion.Euler(0, 0, 90);
		gm.playerCannon = cannon;

		// Each helper fills GameMaster fields; the turret array is the only group that comes back
		// as a return value.
		gameHud(gm);
		gm.turrets = gameTurrets();
		gameWeaponRadial(gm);
		gameTools();
		gameSpawners(gm);
		gameWeaponResources();
		gameEnemyResources();
		gameTags(gm);
		gameWindows(gm);
	}

	// Health bar, texts and the pause button.
	static void gameHud(GameMaster gm) {
		GameObject back = obj("HealthBarBack", null, -2.8f, 4.7f, 0.1f);
		back.AddComponent<SpriteRenderer>().color = Color.black;
		GameObject bar = obj("HealthBar", null, -2.8f, 4.7f);
		bar.AddComponent<SpriteRenderer>().sprite = sprite("HealthBar");
		gm.healthBar = bar;

		gm.zombiesText = text("ZombiesText", null, -1.2f, 4.7f, true);
		gm.zombiesText.GetComponent<TextMesh>().text = "Zombies:";
		gm.leftText = text("LeftText", null, 0.4f, 4.7f, true);
		obj("MoneyIcon", null, 1.2f, 4.7f).AddComponent<SpriteRenderer>().sprite = sprite("Coin");
		gm.moneyText = text("MoneyText", null, 1.5f, 4.7f, true);

		Pausebutton pause = gameButton<Pausebutton>("PauseButton", null, 2.6f, 4.1f, 0.3f);
		pause.pausedColor = new Color(0, 0, 0, 0.5f);
	}

	// Three turrets on the house, off until bought; their bullet is shared (GameMaster sets its power).
	static GameObject[] gameTurrets() {
		// One prefab serves all three turrets, so a change here applies to every turret.
		GameObject bullet = Engine.Prefab("TurretBullet");
		bullet.AddComponent<LineRenderer>();
		BulletScript bs = bullet.AddComponent<BulletScript>();
		bs.canHit = gameEnemyMask;
		bs.pushBack = 30;
		bs.alphaEnd = 0.6f;
		// The chained assignments give start and end the same value, so fade speed, width speed
		// and line width stay constant over the shot.
		bs.fadeOutSpeedStart = bs.fadeOutSpeedEnd = 8;
		bs.widthSpeedStart = bs.widthSpeedEnd = 4;
		bs.lineWidthStart = bs.lineWidthEnd = 0.05f;
		bs.startColor = new Color(1, 1, 0.5f, 1);
		bs.endColor = new Color(1, 0.8f, 0.2f, 1);
		AudioClip shot = sound("TurretShot");

		// Turret i takes xs[i] and ys[i]: two turrets flank the house at x ±1.2 and y -3.4, and
		// the third sits centred below it at y -4.7.
		float[] xs = { -1.2f, 1.2f, 0 };
		float[] ys = { -3.4f, -3.4f, -4.7f };
		GameObject[] turrets = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject t = obj("Turret" + (i + 1), null, xs[i], ys[i], -0.2f);
			t.AddComponent<SpriteRenderer>().sprite = sprite("Turret");
			obj("TurretEnd", t, 0.35f, 0);
			// As with the cannon, the turret is turned after its TurretEnd child is placed at
			// local x 0.35, so the muzzle ends up above the turret.
			t.transform.rotation = Quaternion.Euler(0, 0, 90);
			AutoTurret at = t.AddComponent<AutoTurret>();
			at.bulletPrefab = bullet;
			at.shotSound = shot;
			at.soundVolume = 0.3f;
			at.smoothRotation = 8;
			// Turrets start inactive and keep their place in the array, so turret i is always the
			// one at xs[i], ys[i].
			t.SetActive(false);
			turrets[i] = t;
		}
		return turrets;
	}

	// The choose-weapon button and its radial of six weapons, one above another.
	static void gameWeaponRadial(GameMaster gm) {
		ChooseWeaponButton choose = gameButton<ChooseWeaponButton>("ChooseWeaponButton", null, -2.4f, -4.5f, 0.4f);
		obj("WeaponIcon", choose.gameObject, 0, 0, -0.05f).AddComponent<SpriteRenderer>();
		gm.chooseWeaponButton = choose.gameObject;

		GameObject radial = obj("WeaponRadial", null, 0, 0, -0.5f);
		RadialGroup group = radial.AddComponent<RadialGroup>();
		group.buttons = new GameObject[GameData.numWeapons];
		for (int i = 0; i < GameData.numWeapons; i++) {
			// y = -3.5 + 0.7·i stacks the buttons above the choose button at -4.5: Pistol at -3.5,
			// up to Flame at 0.0.
			chooseWeaponRadial b = gameButton<chooseWeaponRadial>("Weapon" + gameWeaponNames[i], radial, -2.4f, -3.5f + 0.7f * i, 0.3f);
			b.weaponNum = i;
			// The normal sprite is whatever button() gave the object, stored so the button can
			// switch back from the pressed sprite.
			b.normalButtonSprite = b.GetComponent<SpriteRenderer>().sprite;
			b.pressedButtonSprite = sprite("Weapon" + gameWeaponNames[i] + "Pressed");
			GameObject icon = obj("Icon", b.gameObject, 0, 0, -0.05f);
			icon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			icon.AddComponent<SpriteRenderer>().sprite = sprite(gameWeaponNames[i] + "Icon");
			group.buttons[i] = b.gameObject;
		}
		gm.weaponRadialGroup = radial;
	}

	// Glue bomb and shield buttons with their timer bars.
	static void gameTools() {
		GameObject bomb = Engine.Prefab("StickyBombPrefab");
		// Particles run once for 8 s, longer than the 6 s slowTime set below.
		ParticleSystem ps = gameParticles(bomb, 8, 1, false, true);
		ps.emissionRate = 30;
		StickyBomb sb = bomb.AddComponent<StickyBomb>();
		sb.canHit = gameEnemyMask;
		sb.slowTime = 6;

		StickyBombButton glue = gameButton<StickyBombButton>("GlueButton", null, 1.6f, -4.5f, 0.35f);
		glue.bombPrefab = bomb;
		// Each timer bar takes its button's x and sits under it at y -4.95.
		glue.timerBar = gameTimerBar("GlueTimer", 1.6f);

		ShieldButton shield = gameButton<ShieldButton>("ShieldButton", null, 2.5f, -4.5f, 0.35f);
		AudioSource source = shield.gameObject.AddComponent<AudioSource>();
		source.clip = sound("ShieldSound");
		source.clip.length = 1;
		source.playOnAwake = false;
		shield.timerBar = gameTimerBar("ShieldTimer", 2.5f);
	}

	static GameObject gameTimerBar(string name, float x) {
		GameObject bar = obj(name, null, x, -4.95f);
		bar.transform.localScale = new Vector3(0.7f, 0.1f, 1);
		bar.AddComponent<SpriteRenderer>().sprite = sprite("TimerBar");
		bar.AddComponent<TimerBar>();
		return bar;
	}

	// Twelve spawners, each with its zombie prefab: weak, big, spitter, exploder in three tiers.
	static void gameSpawners(GameMaster gm) {
		GameObject spit = Engine.Prefab("ZombieSpit");
		spit.AddComponent<SpriteRenderer>().sprite = sprite("Spit");
		gameBody(spit, 1, 0, 0.1f, true);
		ZombieProjectile zp = spit.AddComponent<ZombieProjectile>();
		zp.bulletSpeed = 150;

		GameObject boom = Engine.Prefab("ZombieBoom");
		gameParticles(boom, 0.3f, 0.6f, false, true);
		boom.AddComponent<MissileExplosion>();

		GameObject blood = Engine.Prefab("ZombieBlood");
		gameParticles(blood, 0.2f, 0.5f, false, true);
		blood.AddComponent<MissileExplosion>();

		AudioClip attackSound = sound("ZombieHit");
		AudioClip dieSound = sound("ZombieDie");
		// Spawner i gets kind i % 4 and tier i / 4. For example, i = 9 gives kind 1 (Big) and tier
		// 2, named "Big3".
		gm.spawners = new GameObject[GameData.numEnemies];
		for (int i = 0; i < GameData.numEnemies; i++) {
			string name = gameZombieName(i);
			GameObject z = gameZombie(name + "ZombiePrefab", i % 4, i / 4, spit, boom);
			BaseEnemy be = z.GetComponent<BaseEnemy>();
			be.dieExplosion = blood;
			be.attackSound = attackSound;
			be.dieSound = dieSound;
			be.attackVolume = be.dieVolume = 0.5f;

			// All spawners start at (0, 6), above the HUD at y 4.7.
			Spawner sp = obj(name + "Spawner", null, 0, 6).AddComponent<Spawner>();
			sp.zombiePrefab = z;
			sp.startDelay = 3;
			sp.maxWave = 25;
			sp.zombiesRow = 15;
			sp.rowSeparation = 0.5f;
			sp.Offy = 0.1f;
			gm.spawners[i] = sp.gameObject;
		}
	}

	// The kind of spawner i with its tier: "Weak", ..., "Weak2", ..., "Fast3".
	static string gameZombieName(int i) {
		// Example: for i = 9, i % 4 = 1 gives "Big", and since i ≥ 4 the suffix is 9 / 4 + 1 = 3,
		// giving "Big3". For i = 2 there is no suffix, giving "Shot".
		return gameZombieNames[i % 4] + (i < 4 ? "" : (i / 4 + 1).ToString());
	}

	// A zombie prefab; each tier is tougher, richer and a little faster.
	static GameObject gameZombie(string name, int kind, int tier, GameObject spit, GameObject boom) {
		GameObject z = Engine.Prefab(name);
		z.tag = "Enemy";
		z.layer = GameEnemyLayer;
		// The sprite name drops "Prefab": "Big3ZombiePrefab" loads the sprite "Big3Zombie".
		z.AddComponent<SpriteRenderer>().sprite = sprite(name.Replace("Prefab", ""));
		// Each array is indexed by kind: 0 Weak, 1 Big, 2 Shot, 3 Fast.
		float[] health = { 3, 10, 4, 2 };
		int[] money = { 2, 5, 4, 4 };
		float[] power = { 1, 2, 1, 3 };
		float[] attackTime = { 1, 2, 2.5f, 1 };
		float[] speed = { 1.5f, 2.4f, 1.2f, 3 };
		float[] mass = { 1, 3, 1, 1 };
		float[] radius = { 0.25f, 0.4f, 0.25f, 0.22f };
		// grow multiplies health by 1, 2 or 3 for tiers 0, 1 and 2.
		float grow = 1 + tier;
		// The collider is solid with drag 2, unlike the trigger bodies of bullets and spit.
		gameBody(z, mass[kind], 2, radius[kind], false);
		Animator animator = z.AddComponent<Animator>();
		BaseEnemy be;
		if (kind == 2) {
			obj("zombieShooter", z, 0.3f, 0);
			ShotZombie shot = z.AddComponent<ShotZombie>();
			shot.shootingProjectile = spit;
			// Reach grows by half a unit per tier: 4, 4.5 and 5.
			shot.shootingDistance = 4 + tier * 0.5f;
			shot.shotDeviation = 2;
			// At 0.4 into "doAttack", walkers call attack and the shooter calls attack2. The Fast
			// kind gets only the sound event below.
			Engine.AnimatorEvent(animator, "doAttack", "attack2", 0.4f);
			be = shot;
		} else if (kind == 3) {
			FastZombie fast = z.AddComponent<FastZombie>();
			fast.explosionPrefab = boom;
			fast.minDestinies = 1;
			fast.maxDestinies = 2;
			fast.yOffset = 1;
			be = fast;
		} else {
			be = z.AddComponent<SimpleWalkZombie>();
			Engine.AnimatorEvent(animator, "doAttack", "attack", 0.4f);
		}
		Engine.AnimatorEvent(animator, "doAttack", "playAttackSound", 0.4f);
		// Worked example, Big at tier 2: health 10·3 = 30, money (int)(5·2) = 10, power 2·2 = 4,
		// speed 2.4·1.4 = 3.36, speedOffset 0.504. The int cast truncates any fractional money.
		be.health = be.maxHealth = health[kind] * grow;
		be.gameMoney = (int)(money[kind] * (1 + tier * 0.5f));
		be.hitPower = power[kind] * (1 + tier * 0.5f);
		be.secondsToAttack = attackTime[kind];
		// 1 << 0 is the mask of layer 0, not the enemy layer.
		be.canHit = 1 << 0;
		be.destinyOffset = 0.9f;
		be.smoothRotation = 5;
		be.speed = speed[kind] * (1 + tier * 0.2f);
		be.speedOffset = be.speed * 0.15f;
		be.slowMultiplier = 0.5f;
		return z;
	}

	// The cannons, bullets, flame and sounds that GameMaster.attachWeapon and FlameWeapon load by name.
	static void gameWeaponResources() {
		// Per-weapon scale and muzzle distance, in gameWeaponNames order.
		float[] scales = { 1, 1.1f, 1, 1.2f, 1.1f, 1.1f };
		float[] ends = { 0.6f, 0.65f, 0.6f, 0.7f, 0.6f, 0.7f };
		for (int i = 0; i < GameData.numWeapons; i++) {
			GameObject c = Engine.Prefab(gameWeaponNames[i] + "CannonPrefab");
			c.transform.localScale = new Vector3(scales[i], scales[i], 1);
			c.AddComponent<SpriteRenderer>().sprite = sprite(gameWeaponNames[i] + "Cannon");
			GameObject end = obj("CannonEnd", c, ends[i], 0);
			end.AddComponent<SpriteRenderer>();
			// Index 5 is Flame.
			if (i != 5) {
				// The muzzle flash; the flamethrower has none.
				SpriteRenderer halo = obj("ShootingHalo", end, 0.1f, 0).AddComponent<SpriteRenderer>();
				halo.sprite = sprite(gameWeaponNames[i] + "Halo");
				// Alpha 0 keeps the flash invisible until its colour is changed.
				halo.color = new Color(1, 0.9f, 0.5f, 0);
			}
		}
		// Each clip is trimmed to 0.5 s and registered under its own name.
		foreach (string s in new string[] { "PistolShot", "ShotgunShot", "RocketShot", "CrossbowShot", "gasStove" }) {
			AudioClip clip = sound(s);
			clip.length = 0.5f;
			Engine.RegisterResource(s, clip);
		}

		// Pistol, shotgun and uzi share this bullet; attachWeapon sets its power and push.
		GameObject bullet = gameMissile("PistolBullet", 0.1f, 0.06f);
		bullet.GetComponent<MissileScript>().explosionRadius = 0;

		GameObject missile = gameMissile("Missile", 0.2f, 0.1f);
		MissileScript ms = missile.GetComponent<MissileScript>();
		// The smoke child trails 0.2 behind the missile, looping while it flies.
		GameObject smoke = obj("Smoke", missile, -0.2f, 0);
		gameParticles(smoke, 1, 0.4f, true, true);
		smoke.AddComponent<MissileExplosion>();
		GameObject blast = Engine.Prefab("RocketExplosion");
		gameParticles(blast, 0.3f, 0.5f, false, true);
		blast.AddComponent<MissileExplosion>();
		ms.explosionPrefab = blast;
		ms.explosionSound = sound("Explosion");
		ms.explosionVol = 0.8f;

		GameObject arrow = gameMissile("CrossbowArrow", 0.12f, 0.06f);
		arrow.GetComponent<MissileScript>().explosionRadius = 0;

		// Both flame systems loop and do not play on awake.
		GameObject flame = Engine.Prefab("FlameThrowerPrefab");
		gameParticles(flame, 1, 0.5f, true, false).emissionRate = 40;
		GameObject inner = obj("InnerFlame", flame, 0, 0);
		gameParticles(inner, 1, 0.5f, true, false).emissionRate = 20;

		// A trigger circle of radius 0.25.
		GameObject flameCollider = Engine.Prefab("FlameColliderPrefab");
		flameCollider.AddComponent<SpriteRenderer>();
		CircleCollider2D fc = flameCollider.AddComponent<CircleCollider2D>();
		fc.radius = 0.25f;
		fc.isTrigger = true;
		flameCollider.AddComponent<FlameCollider>();
	}

	// A bullet that flies by force: light body, trigger collider, MissileScript.
	static GameObject gameMissile(string name, float mass, float radius) {
		GameObject go = Engine.Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = sprite(name);
		gameBody(go, mass, 0, radius, true);
		MissileScript ms = go.AddComponent<MissileScript>();
		ms.bulletSpeed = 100;
		ms.canHit = gameEnemyMask;
		return go;
	}

	// What BaseEnemy and the enemy windows load: bars, the coin and the twelve icons.
	static void gameEnemyResources() {
		// Both bars share the 0.6 × 0.06 scale and differ only in colour.
		GameObject red = Engine.Prefab("RedBar");
		red.transform.localScale = new Vector3(0.6f, 0.06f, 1);
		red.AddComponent<SpriteRenderer>().color = Color.red;
		GameObject green = Engine.Prefab("GreenBar");
		green.transform.localScale = new Vector3(0.6f, 0.06f, 1);
		green.AddComponent<SpriteRenderer>().color = Color.green;

		GameObject coin = Engine.Prefab("PlusCoin");
		TextMesh mesh = coin.AddComponent<TextMesh>();
		mesh.characterSize = 0.1f;
		mesh.color = Color.yellow;
		coin.AddComponent<GetCoinGizmo>();

		// Prefab and sprite share one name, e.g. "Fast3ZombieIcon".
		for (int i = 0; i < GameData.numEnemies; i++) {
			string name = gameZombieName(i) + "ZombieIcon";
			Engine.Prefab(name).AddComponent<SpriteRenderer>().sprite = sprite(name);
		}
	}

	// The level tag (its number as digits) and the rush tag; their clips end with finishAnim.
	static void gameTags(GameMaster gm) {
		GameObject tag = Engine.Prefab("LevelTag");
		tag.transform.position = new Vector3(-1, 1.5f, -1);
		tag.AddComponent<SpriteRenderer>().sprite = sprite("LevelTag");
		text("LevelText", tag, 0, 0).GetComponent<TextMesh>().text = GameStrings.getMenu(5);
		LevelTag lt = tag.AddComponent<LevelTag>();
		lt.numbers = obj("Numbers", tag, 0, 0);
		lt.levelSound = sound("LevelSound");
		// numberPrefabs[d] shows digit d, so a level number can be built digit by digit.
		lt.numberPrefabs = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			GameObject n = Engine.Prefab("Number" + i);
			TextMesh digit = n.AddComponent<TextMesh>();
			digit.text = i.ToString();
			digit.characterSize = 0.15f;
			lt.numberPrefabs[i] = n;
		}
		Animator a = tag.AddComponent<Animator>();
		// Events on the default state: the sound at 0.2 s and finishAnim at 2 s. The rush tag ends
		// at 2.5 s.
		Engine.AnimatorEvent(a, "", "playLevelSound", 0.2f);
		Engine.AnimatorEvent(a, "", "finishAnim", 2);
		gm.levelTagPrefab = tag;

		GameObject rush = Engine.Prefab("RushTimeTag");
		rush.transform.position = new Vector3(0, 1.5f, -1);
		rush.AddComponent<SpriteRenderer>().sprite = sprite("RushTime");
		text("RushText", rush, 0, 0.4f).GetComponent<TextMesh>().text = GameStrings.getMenu(19);
		GameObject rushBar = obj("RushTimeBar", rush, 0, -0.3f);
		rushBar.AddComponent<SpriteRenderer>().sprite = sprite("RushTimeBar");
		text("MoneyText", rushBar, 0, 0);
		rush.AddComponent<RushTimeAnim>().rushSound = sound("RushSound");
		Animator ra = rush.AddComponent<Animator>();
		Engine.AnimatorEvent(ra, "", "playAttackSound", 0.2f);
		Engine.AnimatorEvent(ra, "", "finishAnim", 2.5f);
		gm.rushTimePrefab = rush;
	}

	/// <summary>
	/// The enemy, pause and glue windows each reuse the close-button name UnpauseButton, the name
	/// the help window avoids.
	/// </summary>
	static void gameWindows(GameMaster gm) {
		AudioClip windowSound = sound("CloseWindow");
		GameObject panel;

		// End of the match: kills, time, money (or the rush's 2x lines), games until rush.
		gm.endWindowPrefab = window("EndWindow", out panel);
		text("YouWon", panel, 0, 1.9f).GetComponent<TextMesh>().text = "You Won!";
		text("YouLost", panel, 0, 1.9f).GetComponent<TextMesh>().text = "You Lost!";
		// Rows fall at 1.3, 0.9 and 0.5. The rush rows start at 0.5, the same row as MoneyText,
		// and continue at 0.1.
		gameTextPairs(panel, 1.3f, "ZombiesText", "ZombiesVar", "TimeText", "TimeVar", "MoneyText", "MoneyVar");
		gameTextPairs(panel, 0.5f, "RushMoneyText", "RushMoneyVar", "RushTotalText", "RushTotalVar");
		text("RushText1", panel, -1.4f, -0.6f);
		text("RushText2", panel, -1.4f, -0.9f);
		// RushVar's y of -0.75 lies midway between RushText1 at -0.6 and RushText2 at -0.9.
		text("RushVar", panel, 1.2f, -0.75f);
		text("Description", panel, 0, -1.3f);
		GoToButton next = gameButton<GoToButton>("NextButton", panel, 0, -2f, 0.4f);
		next.level = "StartMenu";
		next.showInterstitial = true;
		text("NextText", next.gameObject, 0, 0).GetComponent<TextMesh>().text = GameStrings.getMenu(20);

		// A new enemy: its names, picture and description.
		gm.enemyWindowPrefab = window("EnemyWindow", out panel);
		gameEnemyPanel(panel);
		gameCloseButton("UnpauseButton", panel, 0, -1.8f, windowSound);
		text("ContinueText", panel, 0, -1.8f).GetComponent<TextMesh>().text = GameStrings.getMenu(14);

		// Escape: a seen enemy, Continue and To Menu.
		gm.pauseWindowPrefab = window("PauseWindow", out panel);
		gameEnemyPanel(panel);
		gameCloseButton("UnpauseButton", panel, 0.9f, -1.8f, windowSound);
		// Each label text sits on the same x and y as its button.
		text("UnpauseText", panel, 0.9f, -1.8f);
		PauseGoToMenu toMenu = gameButton<PauseGoToMenu>("MenuButton", panel, -0.9f, -1.8f, 0.4f);
		toMenu.level = "StartMenu";
		toMenu.startFade = true;
		text("MenuText", panel, -0.9f, -1.8f);

		gm.glueWindowPrefab = window("GlueWindow", out panel);
		text("GlueName", panel, 0, 1.2f);
		text("Description", panel, 0, 0);
		gameCloseButton("UnpauseButton", panel, 0, -1.5f, windowSound);

		gm.helpWindowPrefab = gameHelpWindow(windowSound);
	}

	/// <summary>
	/// Shared by the enemy and pause windows, so both lay out an enemy the same way.
	/// </summary>
	static void gameEnemyPanel(GameObject panel) {
		text("ZombieName1", panel, 0, 1.6f);
		text("ZombieName2", panel, 0, 1.3f);
		obj("EnemySprite", panel, 0, 0.4f, -0.1f);
		text("Description", panel, 0, -0.7f);
	}

	// Label and value texts in rows 0.4 apart.
	static void gameTextPairs(GameObject panel, float y, params string[] names) {
		// Names come in label/value pairs. An odd count would make names[i + 1] index past the
		// end.
		for (int i = 0; i < names.Length; i += 2) {
			text(names[i], panel, -1.4f, y);
			text(names[i + 1], panel, 1.2f, y);
			y -= 0.4f;
		}
	}

	static CloseWindowButton gameCloseButton(string name, GameObject panel, float x, float y, AudioClip clip) {
		CloseWindowButton close = gameButton<CloseWindowButton>(name, panel, x, y, 0.4f);
		close.windowSound = clip;
		return close;
	}

	// The help window: instructions, tools and rush pages; the close button is not named
	// UnpauseButton, as HelpWindow handles Escape itself.
	static GameObject gameHelpWindow(AudioClip windowSound) {
		GameObject panel;
		GameObject w = window("GameHelpWindow", out panel);
		// HelpWindow lives on the panel, the object both page buttons take as their window.
		HelpWindow help = panel.AddComponent<HelpWindow>();
		help.headerString = text("Header", panel, 0, 2);
		help.pageCount = text("PageCount", panel, 0, -2.3f);
		HelpPageButton prev = gameButton<HelpPageButton>("PreviousButton", panel, -1.3f, -2.3f, 0.35f);
		prev.window = panel;
		prev.isNext = false;
		HelpPageButton next = gameButton<HelpPageButton>("NextButton", panel, 1.3f, -2.3f, 0.35f);
		next.window = panel;
		next.isNext = true;
		help.previousButton = prev.gameObject;
		help.nextButton = next.gameObject;
		help.closeButton = gameCloseButton("CloseButton", panel, 1.7f, 2.1f, windowSound).gameObject;

		GameObject page1 = obj("Page1", panel, 0, 0);
		help.p1Text1 = text("Text1", page1, 0, 0.5f);
		GameObject page2 = obj("Page2", panel, 0, 0);
		help.p2Text1 = text("Text1", page2, 0.4f, 1.2f);
		help.p2Text2 = text("Text2", page2, 0.4f, 0);
		help.p2Text3 = text("Text3", page2, 0.4f, -1.2f);
		string[] tools = { "TurretIcon", "GlueIcon", "ShieldIcon" };
		for (int i = 0; i < 3; i++) {
			obj(tools[i], page2, -1.6f, 1.2f - 1.2f * i).AddComponent<SpriteRenderer>().sprite = sprite(tools[i]);
		}
		GameObject page3 = obj("Page3", panel, 0, 0);
		help.p3Text1 = text("Text1", page3, 0, -0.3f);
		obj("RushImage", page3, 0, 1.3f).AddComponent<SpriteRenderer>().sprite = sprite("RushTime");
		help.pageContents = new GameObject[] { page1, page2, page3 };
		// All three pages start inactive.
		page1.SetActive(false);
		page2.SetActive(false);
		page3.SetActive(false);
		return w;
	}

	// A game button: its collider is a trigger, so zombies walk through the HUD and windows.
	static T gameButton<T>(string name, GameObject parent, float x, float y, float radius) where T : Component {
		// button<T> is relied on to add a CircleCollider2D. Otherwise GetComponent returns null
		// and the next line throws.
		T b = button<T>(name, parent, x, y, radius);
		b.GetComponent<CircleCollider2D>().isTrigger = true;
		// The click sound is set on a BaseButton or a RadialButton. A type that is neither gets no
		// click sound.
		BaseButton bb = b as BaseButton;
		if (bb != null) {
			bb.clickSound = sound("Click");
		}
		RadialButton rb = b as RadialButton;
		if (rb != null) {
			rb.clickSound = sound("Click");
		}
		return b;
	}

	/// <summary>
	/// Trigger bodies (spit, missiles) pass through and only report contacts. Solid bodies
	/// (zombies) collide and push.
	/// </summary>
	static void gameBody(GameObject go, float mass, float drag, float radius, bool trigger) {
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.mass = mass;
		rb.drag = drag;
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	/// <summary>
	/// Returned so callers can set emissionRate.
	/// </summary>
	static ParticleSystem gameParticles(GameObject go, float duration, float lifetime, bool loop, bool playOnAwake) {
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		ps.duration = duration;
		ps.startLifetime = lifetime;
		ps.loop = loop;
		ps.playOnAwake = playOnAwake;
		return ps;
	}
}
