/*
 * Spawns zombiesLeftToSpawn enemies one by one at random points along the top edge, just past the
 * visible screen, with health and money scaled by the multipliers. Spawning starts one second
 * after Start once canStart becomes true, then after startDelay more.
 */
using UnityEngine;
using System.Collections;

public class SpawnZombie : MonoBehaviour {

  public GameObject zombiePrefab;
  public float borderOffsety = 0.5f;
  public float borderOffsetx;

  public float secondsToSpawn = 1f;
  public float secondsOffset = 1f;
  public bool canStart;
  public float startDelay = 1f;
  public int zombiesLeftToSpawn = 10;
  public float healthMultiplier = 1f;
  public float moneyMultiplier = 1f;

  public float zombiesBetweenPauses = 10f;
  public float pauseTimeMin = 5f;
  public float pauseTimeMax = 12f;


  // Use this for initialization
  IEnumerator Start () {
    yield return new WaitForSeconds(1f);
    while(!canStart){
      // Waits one frame per check until canStart is set.
      yield return 0;
    }
    StartCoroutine("spawnEnemy");
  }

  // Update is called once per frame
  void Update () {
  
  }

  IEnumerator spawnEnemy(){
    yield return new WaitForSeconds(startDelay);
    while(zombiesLeftToSpawn > 0){
      Vector3 offsetVector = new Vector3(borderOffsetx, borderOffsety,0); 
      Vector3 position = new Vector3(0, 0, 0);
      // The screen corners in world space are widened by the border offsets, so spawns can land
      // slightly past the sides and sit above the top edge.
      Vector3 minLimit = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
      minLimit = minLimit - offsetVector;
      Vector3 maxLimit = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
      maxLimit = maxLimit + offsetVector;
      position.x = Random.Range(minLimit.x, maxLimit.x);
      position.y = maxLimit.y;
      GameObject zombie = Instantiate(zombiePrefab, position, Quaternion.identity) as GameObject;
      zombie.GetComponent<BaseEnemy>().multiplyHealth(healthMultiplier);
      // Money is truncated to an int, e.g. 5 times 1.5 gives 7.
      zombie.GetComponent<BaseEnemy>().gameMoney = (int)(zombie.GetComponent<BaseEnemy>().gameMoney * moneyMultiplier);
      zombiesLeftToSpawn--;
      // For example, 1 second with offset 1 waits between 0 and 2 seconds.
      float waiting = secondsToSpawn + Random.Range(-secondsOffset, secondsOffset);
      // While more than 5 remain, each spawn has a 1 in ceil(zombiesBetweenPauses) chance of an
      // extra pause: with 10, Random.Range(0, 10) hits 0 one time in ten.
      if(zombiesLeftToSpawn > 5 && zombiesBetweenPauses > 0 && Random.Range(0, Mathf.CeilToInt(zombiesBetweenPauses)) == 0){
        waiting += Random.Range(pauseTimeMin, pauseTimeMax);
      }
      yield return new WaitForSeconds(waiting);
    }
  }
}
