/*
 * Invisible damage volume spawned by the flame weapon. It moves forward a fixed 1/20 unit per
 * physics step and hurts the root BaseEnemy of any Enemy-tagged collider it enters, with no
 * pushback. It destroys itself when it leaves the view.
 */
using UnityEngine;

public class FlameCollider : MonoBehaviour {
    public float hitPower = 0.5f;
	// Use this for initialization
	void Start () {
	
	}

    void FixedUpdate()
    {
        transform.Translate(Vector3.right / 20);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            GameObject enemy = col.gameObject;
            // Climbs to the root because the BaseEnemy component is expected there.
            while(enemy.transform.parent != null)
            {
                enemy = enemy.transform.parent.gameObject;
            }
            enemy.GetComponent<BaseEnemy>().hurt(hitPower, 0, transform.right);
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
