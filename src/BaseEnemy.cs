/*
 * Base behaviour for an enemy that picks a randomized destination near the tower, attacks on a
 * cooldown while touching the Player, takes damage with knockback, and on death pays out money and
 * removes itself. Awake spawns two unparented health bars, which LateUpdate repositions every
 * frame and the death path destroys explicitly. The state field gates attacks: prepareAttack sets
 * Attacking and only attack() returns it to Idle. slowDown and restoreSpeed share the fullSpeed
 * and secondsToAttackOrig values captured in Start.
 */
using UnityEngine;
using System.Collections;

public class BaseEnemy : MonoBehaviour {

	public float health = 10f;
	public float maxHealth;

	public int gameMoney = 1;

	public float hitPower = 1f;
	public float secondsToAttack = 1f;
	public float secondsToAttackOrig;
	public LayerMask canHit;

	public float destinyOffset = 2f;
	public float smoothRotation = 2f;

	public float speed = 1f;
	public float speedOffset = 1f;
	public float fullSpeed;
	public float slowMultiplier = 0.5f;
	public bool isSlow;

	public GameObject dieExplosion;

	public AudioClip attackSound;
	public AudioClip dieSound;
	public float attackVolume = 1f;
	public float dieVolume = 1f;

	public bool isDead;

	protected float lastTimeAttack;
	protected GameObject playerTower;
	protected bool touchingPlayer;
	protected Vector3 destiny;
	protected Animator animator;

	protected GameMaster gameMaster;

	protected GameObject redBar;
	protected GameObject greenBar;

	protected ZombieState state;

	protected GameObject plusCoin;

	protected bool shouldExplode = true;

	protected virtual void Awake() {
		playerTower = GameObject.Find("Tower");
		gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();

		redBar = Instantiate(Resources.Load<GameObject>("RedBar")) as GameObject;
		greenBar = Instantiate(Resources.Load<GameObject>("GreenBar")) as GameObject;

		plusCoin = Resources.Load<GameObject>("PlusCoin");

		putBarsInPlace();
	}

	protected virtual void Start () {

		isDead = false;

		lastTimeAttack = Time.time;
		touchingPlayer = false;
		isSlow = false;

		state = ZombieState.Idle;

		// With the defaults (1 ± 1) speed lands anywhere from 0 to 2; fullSpeed and
		// secondsToAttackOrig snapshot the values that slowDown later scales.
		speed = Random.Range(speed-speedOffset,speed+speedOffset);
		fullSpeed = speed;
		secondsToAttackOrig = secondsToAttack;

		animator = GetComponent<Animator>();

		destiny = playerTower.transform.position;

		Vector3 limitLeft = Camera.main.ScreenToWorldPoint(new Vector3(0f,0f,0f));
		Vector3 limitRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0f));
		// destiny.x is drawn within destinyOffset of the tower but kept 0.1 inside the screen
		// edges, e.g. tower at x 0, offset 2, screen spanning -1.5 to 1.5 gives a range of -1.4 to
		// 1.4.
		float minX = Mathf.Max(limitLeft.x+0.1f,destiny.x - destinyOffset);
		float maxX = Mathf.Min(limitRight.x-0.1f,destiny.x + destinyOffset);
		destiny.x = Random.Range(minX,maxX);
	}

	protected virtual void FixedUpdate() {

	}

	protected virtual void Update () {
		// lastTimeAttack starts at Start's time, so the first attack also waits secondsToAttack;
		// while Attacking, nothing new is queued until attack() resets the state.
		if ((state != ZombieState.Attacking) && (lastTimeAttack+secondsToAttack < Time.time)) {
			if (canAttack()) {
				lastTimeAttack = Time.time;
				prepareAttack();
			}
		}
	}

	protected virtual void prepareAttack() {
		// Without an Animator the state never becomes Attacking, though Update has already
		// restarted the cooldown.
		if (animator != null) {
			animator.SetTrigger("doAttack");
			state = ZombieState.Attacking;
		}
	}
	
	public void playAttackSound() {
		if (attackSound != null) { 
			AudioSource.PlayClipAtPoint(attackSound, Camera.main.transform.position, attackVolume);
		}
	}

	public void playDieSound() {
		if (dieSound != null) {
			AudioSource.PlayClipAtPoint(dieSound, Camera.main.transform.position, dieVolume);
		}
	}
	
	protected virtual void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Player") {
			touchingPlayer = true;
		}
	}

	protected virtual void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "Player") {
			touchingPlayer = false;
		}
	}

	protected virtual bool canAttack() {
		return touchingPlayer;
	}

	/// <summary>
	/// maxHealth is set only here, and hurt divides by it when resizing the health bar.
	/// </summary>
	public void multiplyHealth(float f) {
		health *= f;
		maxHealth = health;
	}

	public void hurt(float power, float pushBack, Vector3 dir) {
		if (!isDead) {
			health -= power;
			// The small threshold treats leftover fractions as death. Otherwise the green bar
			// becomes health/maxHealth of the red bar's width, e.g. 4 of 10 health over a width of
			// 1 gives 0.4; clearing touchingPlayer makes the knocked-back enemy collide again
			// before it can attack.
			if (health <= 0.001f) {
				doSomethingAndDie();
			} else {
				Vector3 scale = new Vector3(greenBar.transform.localScale.x, greenBar.transform.localScale.y, greenBar.transform.localScale.z);
				scale.x = Mathf.Lerp(0f, redBar.transform.localScale.x,(health/maxHealth));
				greenBar.transform.localScale = scale;
				rigidbody2D.AddForce(dir*pushBack);
				touchingPlayer = false;
			}
		}
	}

	protected virtual void attack() {
		playerTower.GetComponent<TowerHurt>().getHurt(hitPower);
		state = ZombieState.Idle;
	}

	protected virtual void doSomethingAndDie(bool giveMoney = true) {

		// The counter drops even when giveMoney is false.
		GameMaster.enemiesLeft--;

		if (shouldExplode && dieExplosion != null) {
			transform.Rotate(0f,90f,0f);
			GameObject explosion = Instantiate (dieExplosion, this.transform.position, this.transform.rotation) as GameObject;
			// Only the explosion root and its direct children are moved to the Default layer at
			// order -1000.
			explosion.GetComponent<ParticleSystem>().renderer.sortingLayerName = "Default";
			explosion.GetComponent<ParticleSystem>().renderer.sortingOrder = -1000;

			foreach (Transform child in explosion.transform) {
				if (child.gameObject.GetComponent<ParticleSystem>() != null) {
					child.gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName = "Default";
					child.gameObject.GetComponent<ParticleSystem>().renderer.sortingOrder = -1000;
				}
			}
		}

		playDieSound();

		gameMaster.updateLeftText();
		if (giveMoney) {
			// The field itself is doubled so the coin popup shows the doubled amount.
			if (GameMaster.doubleMoney)
				gameMoney *= 2;
			GameMaster.gameMoney += gameMoney;
			gameMaster.updateMoneyText();
			GameMaster.enemiesKilled++;

			Vector3 plusPos = this.transform.position;
			plusPos.z = -1f;
			GameObject coinObj = Instantiate(plusCoin, plusPos, Quaternion.identity) as GameObject;
			coinObj.GetComponent<GetCoinGizmo>().setMoney(gameMoney);
		}
		Destroy(greenBar);
		Destroy(redBar);
		// isDead is set before the deferred Destroy so further hurt calls this frame are ignored.
		isDead = true;
		state = ZombieState.Dead;
		Destroy(this.gameObject);
	}

	public virtual void slowDown(float t) {
		isSlow = true;
		// A multiplier of 0.5 halves speed and doubles secondsToAttack (1 to 2). A second slow
		// while slowed compounds to a quarter, and whichever coroutine finishes first restores the
		// full values.
		speed *= slowMultiplier;
		secondsToAttack /= slowMultiplier;
		StartCoroutine("restoreSpeed",t);
	}

	protected virtual IEnumerator restoreSpeed(float t) {
		yield return new WaitForSeconds(t);
		speed = fullSpeed;
		secondsToAttack = secondsToAttackOrig;
		isSlow = false;
	}

	protected enum ZombieState {
		Attacking,
		Walking,
		Dead,
		Idle
	}

	public void destroyBars() {
		Destroy(greenBar);
		Destroy(redBar);
	}

	protected virtual void putBarsInPlace() {
		// Green gets z -0.6, nearer a camera looking along +z than red's -0.5, so it overlays the
		// red bar as it shrinks.
		Vector3 posBarRed = new Vector3(this.transform.position.x-0.3f,this.transform.position.y+0.2f,-0.5f);
		Vector3 posBarGreen = new Vector3(this.transform.position.x-0.3f,this.transform.position.y+0.2f,-0.6f);
		redBar.transform.position = posBarRed;
		greenBar.transform.position = posBarGreen;
	}

	protected virtual void LateUpdate() {
		putBarsInPlace();
	}
}
