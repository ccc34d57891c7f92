/*
 * Keeps the tower's health, regaining one point every timeToRecover seconds and losing health on
 * each hit unless shielded. Each change is passed to GameMaster's health bar, and reaching zero
 * calls playerDied.
 */
using UnityEngine;
using System.Collections;

public class TowerHurt : MonoBehaviour {

  public float maxHealth = 10f;
  public float health = 10f;
  public float immuneTime = 1f;
  public bool hasShield;
  public float timeToRecover;

  private Animator animator;
  private GameMaster gameMaster;

  void Awake(){
    animator = GetComponent<Animator>();
    // Needs an object named "GameMaster" in the scene.
    gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
  }

  // Use this for initialization
  void Start () {
    health = maxHealth;
    hasShield = false;
    // Started once, so recovery does not resume after the loop ends.
    StartCoroutine("recoverHealth");
  }

  // Update is called once per frame
  void Update () {
  
  }

  IEnumerator recoverHealth(){
    // The loop ends for good when health reaches 0 or timeToRecover is 0 or less.
    while(health > 0 && timeToRecover > 0){
      if(health < maxHealth){
        health = Mathf.Min( health+1, maxHealth);
        gameMaster.changeHealthBar(health, maxHealth);
      }
      yield return new WaitForSeconds(timeToRecover);
    }
  }


  public void getHurt(float power){
    if(!hasShield && GameMaster.playerDead == false){
      animator.SetTrigger("GetHurt");
      health -= power;
      // Clamped at 0 so the health bar never shows a negative value.
      if(health <= 0){
        health = 0;
      }
      gameMaster.changeHealthBar(health, maxHealth);
      if(health <= 0){
        gameMaster.playerDied();
      }
    }
  }
}
