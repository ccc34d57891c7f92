/*
 * Spawns enemies in waves of random size until zombiesLeft runs out or the player dies.
 * startSpawning caps the wave size and starts the timer, and spawnWave places each wave in rows
 * above the top of the screen. The health and money multipliers are static, so every Spawner
 * shares them.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {
  public GameObject zombiePrefab;
  public static float healthMultiplier = 1f;
  public static float moneyMultiplier = 1f;
  
  public int zombiesLeft;
  public float secPerZombie = 1f;
  public float startDelay = 3f;

  public int maxWave = 25;

  public int zombiesRow = 15;
  public float rowSeparation = 0.5f;
  public float Offy = 0.1f;

  private int minWaves = 5;
  
	// Use this for initialization
	void Start () {
	}

  public void startSpawning(){
    // Caps a wave at a fifth of all zombies, e.g. 40 zombies give at most 8 per wave.
    maxWave = Mathf.Min(maxWave, (zombiesLeft/minWaves));
    float spd = Random.Range(secPerZombie*.33f, secPerZombie * .66f);
    // The first wave comes after at least 3 seconds.
    startDelay = Mathf.Max(3, spd);
    StartCoroutine("spawnTimer");
  }
	
	IEnumerator spawnTimer () {
    yield return new WaitForSeconds(startDelay);
    while(zombiesLeft > 0 && GameMaster.playerDead == false){
      // The int Random.Range excludes its upper bound, hence maxWave+1. If the cap works out to 0,
      // Max(1, …) still spawns one zombie, and Min keeps the wave no larger than what is left.
      int thisTime = Random.Range(1, maxWave+1);
      thisTime = Mathf.Max(1, thisTime);
      thisTime = Mathf.Min(zombiesLeft, thisTime);
      spawnWave(thisTime);
      zombiesLeft -= thisTime;
      // Bigger waves wait longer, e.g. 4 zombies at 1 second each wait 4 to 6 seconds.
      float timer = secPerZombie * thisTime;
      yield return new WaitForSeconds(Random.Range(timer, timer*1.5f));
    }
	}

  void spawnWave(int num){
    Vector3 minLimit = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
    Vector3 maxLimit = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    // The first row sits rowSeparation above the top edge, and each later row one rowSeparation
    // higher.
    float offset = maxLimit.y + rowSeparation;
    while(num > 0){
      int numRow = Mathf.Min(zombiesRow, num);
      numRow = Random.Range(1, numRow);

      // The width is split into numRow+1 gaps so zombies sit at evenly spaced slots, e.g. width 10
      // and 4 zombies give slots 2, 4, 6 and 8 from the left edge.
      float nSep = (maxLimit.x - minLimit.x)/(numRow + 1);
      float aux = minLimit.x + nSep;
      for(int i = 0; i < numRow; i++){
        float rand = nSep/2;
        // A lone zombie can be jittered by a full gap either way, reaching any point across the
        // width.
        if(numRow == 1){
          rand = nSep;
        }
        float posx = Random.Range(aux - rand, aux + rand);
        // A position past one edge wraps round to the other side by the same overshoot.
        if(posx < minLimit.x){
          posx = maxLimit.x - (minLimit.x - posx);
        }else if(posx > maxLimit.x){
          posx = minLimit.x + (posx - maxLimit.x);
        }
        spawnZombie(posx , Random.Range(offset, offset + Offy));
        aux += nSep;
      }
      num -= numRow;
      offset += rowSeparation;
    }
  }

  void spawnZombie(float x, float y){
    Vector3 pos = new Vector3(x, y, 0);
    GameObject zombie = Instantiate(zombiePrefab, pos, Quaternion.identity) as GameObject;
    zombie.GetComponent<BaseEnemy>().multiplyHealth(healthMultiplier);
    zombie.GetComponent<BaseEnemy>().gameMoney = (int)(zombie.GetComponent<BaseEnemy>().gameMoney * moneyMultiplier);
  }

	// Update is called once per frame
	void Update () {
	}
}
