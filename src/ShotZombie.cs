/*
 * Moves an enemy toward its destiny point until it is within shootingDistance, then fires
 * projectiles instead of moving. FixedUpdate turns it to face the target, updates the distance and
 * walks while out of range. attack fires one projectile per call.
 */
using UnityEngine;

public class ShotZombie : BaseEnemy {


  public GameObject shootingProjectile;
  private Transform shootingPoint;
  private float distance;
  public float shootingDistance = 1f;
  public float shotDeviation = 1f;

  protected override void Start () {
    base.Start();
    shootingPoint = transform.FindChild("zombieShooter");
    // Set here so canAttack has a value before the first FixedUpdate.
    distance = Vector2.Distance(transform.position, destiny);
  }

  void attack2(){
    attack();
  }

  protected override void attack(){
    // For example, shotDeviation 10 tilts each shot by a random angle between -10 and 10 degrees.
    float deviation = Random.Range(-shotDeviation, shotDeviation);
    GameObject bullet = Instantiate(shootingProjectile, shootingPoint.position, transform.rotation) as GameObject;
    // The projectile deals this enemy's hitPower, not its own default.
    bullet.GetComponent<ZombieProjectile>().bulletPower = hitPower;
    bullet.transform.Rotate (0, 0, deviation);
    // Returns to Idle after each shot, so walking resumes with the walk trigger if the target
    // moves out of range.
    state = ZombieState.Idle;
  }

  protected override bool canAttack(){
    return state != ZombieState.Dead && distance <= shootingDistance;
  }

  protected override void FixedUpdate () {
    base.FixedUpdate();
    
    Vector3 relativeDistance = destiny - transform.position;
    float angle = Mathf.Atan2(relativeDistance.y, relativeDistance.x) * Mathf.Rad2Deg;
    Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
    transform.rotation = Quaternion.Slerp(transform.rotation, rot, smoothRotation * Time.deltaTime);

    distance = Vector2.Distance(transform.position, destiny);

    // Force is applied only while out of range, so the enemy stops pushing once it can shoot.
    if(state != ZombieState.Dead && !canAttack()){
      rigidbody2D.AddForce(transform.right * speed);
      if(state == ZombieState.Idle){
        state = ZombieState.Walking;
        animator.SetTrigger("goWalk");
      }
    }
  }

}
