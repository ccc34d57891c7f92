/*
 * Turns an enemy toward its destiny point and pushes it forward each physics step until it is dead
 * or touching the player.
 */
using UnityEngine;

public class SimpleWalkZombie : BaseEnemy {

  // Use this for initialization
  protected override void Start () {
    base.Start();
  }

  protected override void Update () {
    base.Update();
  }

  protected override void FixedUpdate () {
    base.FixedUpdate();
    if(state != ZombieState.Dead && !touchingPlayer){
      // The walk trigger fires only on the change into Walking, not on every step.
      if(state != ZombieState.Walking){
        state = ZombieState.Walking;
        animator.SetTrigger("goWalk");
      }
      Vector3 relativeDistance = destiny - transform.position;
      float angle = Mathf.Atan2(relativeDistance.y, relativeDistance.x) * Mathf.Rad2Deg;
      Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
      transform.rotation = Quaternion.Slerp(transform.rotation, rot, smoothRotation * Time.deltaTime);
      rigidbody2D.AddForce(transform.right * speed);
    }
  } 
}
