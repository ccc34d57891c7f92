/*
 * Flies along its right axis and damages the tower it hits, then disappears; it is also removed
 * once it leaves the screen.
 */
using UnityEngine;

public class ZombieProjectile : MonoBehaviour {

  public float bulletSpeed = 1f;
  public float bulletPower = 1f;
  public float pushback = 200f;

  // Use this for initialization
  void Start () {
    rigidbody2D.AddForce(transform.right * bulletSpeed);
  }

  void OnTriggerEnter2D(Collider2D col){
    if(col.gameObject.tag == "Player"){
      // Expects a TowerHurt on any object tagged "Player".
      col.gameObject.GetComponent<TowerHurt>().getHurt(bulletPower);
      Destroy(gameObject);
    }
  }

  void OnBecameInvisible(){
    Destroy(gameObject);
  }

  // Update is called once per frame
  void Update () {
	
  }
}
