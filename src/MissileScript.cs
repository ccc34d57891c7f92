/*
 * Moves a fired missile, damages the enemy it hits and splashes weaker damage on nearby enemies.
 * Start pushes it along its right axis and also checks enemies it already overlaps.
 * OnTriggerEnter2D deals the damage, plays sound and effects, and removes the missile unless it
 * pierces. Suicide detaches the trail so it outlives the missile.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {

  public float bulletSpeed = 100f;
  public float bulletPower = 1f;
  public float pushBack = 100f;

  public GameObject explosionPrefab;
  public float explosionRadius = 1f;
  public float explosionVol = 1f;
  public AudioClip explosionSound;

  public float pierceProb;

  public LayerMask canHit;

  /// <summary>
  /// Lets OnTriggerStay2D forward to OnTriggerEnter2D until the first trigger call, so an overlap
  /// present at spawn still counts.
  /// </summary>
  private bool firstTime;

  // Use this for initialization
  void Start () {
    firstTime = true;
    if(transform.childCount > 0){
      TrailRenderer tr = transform.GetChild(0).gameObject.GetComponent<TrailRenderer>();
      if(tr != null){
        tr.sortingLayerName = "Default";
        tr.sortingOrder = -999;
      }
    }
    rigidbody2D.AddForce(transform.right * bulletSpeed);
    // Colliders already overlapping when the missile appears are handled as hits right away.
    Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, 0.1f);
    foreach(Collider2D hit in hits){
      OnTriggerEnter2D(hit);
    }
  }

  void OnTriggerEnter2D(Collider2D col){
    firstTime = false;
    if(col.gameObject.tag == "Enemy"){
      
      GameObject enemyHit = col.gameObject;
      // Enemy colliders may sit on child objects; BaseEnemy is found on the root.
      while(enemyHit.transform.parent != null){
        enemyHit = enemyHit.transform.parent.gameObject;
      }
      enemyHit.GetComponent<BaseEnemy>().hurt(bulletPower, pushBack, transform.right);

      if(explosionRadius > 0){
        Vector2 sPos =  new Vector2(transform.position.x, transform.position.y);
        Collider2D[] hits = Physics2D.OverlapCircleAll(sPos, explosionRadius, canHit);
        for(int i = 0; i < hits.Length; i++){
          GameObject splashHit = hits[i].gameObject;
          while(splashHit.transform.parent != null){
            splashHit = splashHit.transform.parent.gameObject;
          }
          // The enemy hit directly is skipped here. Others take reduced damage pushed away from
          // the blast, e.g. power 5 and pushback 150 become 2 and 100.
          if(splashHit != enemyHit){
            Vector3 origVec = hits[i].transform.position - transform.position;
            BaseEnemy be = splashHit.GetComponent<BaseEnemy>();
            if(be != null){ 
              be.hurt(bulletPower/2.5f, pushBack/1.5f, origVec.normalized);
            }
          }
        }
      }
      
      if(explosionSound != null){
	   AudioSource.PlayClipAtPoint(explosionSound, Camera.main.transform.position, explosionVol);
      }

      if(explosionPrefab != null){
	   GameObject explo = Instantiate(explosionPrefab, transform.position, transform.rotation) as GameObject;
	   // A larger radius keeps the particles alive longer, e.g. radius 2 adds 0.2 seconds.
	   explo.GetComponent<ParticleSystem>().startLifetime += explosionRadius/10f;
      }
      // pierceProb is the chance to keep flying: with 0.3, about three hits in ten leave the
      // missile alive.
      if(Random.Range(0.0f,1.0f) > pierceProb){
        Suicide();
      }
    }
  }

  void OnTriggerStay2D(Collider2D col){
    if(firstTime){
      OnTriggerEnter2D(col);
    }
  }

  void OnBecameInvisible(){
    Suicide();
  }

  void Suicide(){
    if(transform.childCount > 0){
      GameObject trail = transform.GetChild(0).gameObject;
      // The trail is unparented so it is not destroyed with the missile; a particle trail is
      // stopped first so it stops emitting.
      if(trail.particleSystem != null){
        trail.particleSystem.Stop();
        trail.transform.parent = null;
      }
      if(trail.GetComponent<TrailRenderer>() != null){
        trail.transform.parent = null;
      }
    }
    Destroy(gameObject);
  }

	// Update is called once per frame
	void Update () {
	
	}
}
