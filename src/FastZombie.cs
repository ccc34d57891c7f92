/*
 * Enemy that zigzags down toward the tower. Start picks a random number of waypoints between its
 * spawn and the player tower, each at a random x inside the camera view, and adds the inherited
 * destiny as the final target. FixedUpdate steers toward the current waypoint and moves on once
 * the enemy is below it. prepareAttack attacks once, spawns an explosion and removes the enemy.
 */
using UnityEngine;
using System;

public class FastZombie : BaseEnemy {
    public GameObject explosionPrefab;
    public int minDestinies = 1;
    public int maxDestinies = 2;
    public float yOffset = 1.0f;
    
    Vector3[] destinies;
    int currentDest;

	// Use this for initialization
	protected override void Start () {
        base.Start();
        // The integer Range excludes its maximum, hence the +1 so that maxDestinies can be chosen.
        int numDestinies = UnityEngine.Random.Range(minDestinies, maxDestinies + 1);
        // The extra slot holds the final destiny.
        destinies = new Vector3[numDestinies + 1];
        Vector3 cameraLow = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
        Vector3 cameraHigh = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
        Vector3 previous = transform.position;
        for(int i=0; i<numDestinies; i++)
        {
            float x = UnityEngine.Random.Range(cameraLow.x, cameraHigh.x);
            // Divides the remaining height evenly. From y=10 toward a tower at y=0 with 2
            // waypoints, the first lands near 6.67 and the second near 3.33, before the random
            // offset.
            float y = previous.y - ((previous.y - playerTower.transform.position.y) / (numDestinies + 1 - i));
            y += UnityEngine.Random.Range(-yOffset, yOffset);
            destinies[i] = new Vector3(x, y, 0.0f);
            previous = destinies[i];
        }
        destinies[numDestinies] = destiny;
        currentDest = 0;
    }

    protected override void prepareAttack()
    {
        base.attack();
        transform.Rotate(0, 90, 0);
        GameObject effect = Instantiate(explosionPrefab, transform.position, transform.rotation) as GameObject;
        effect.GetComponent<ParticleSystem>().renderer.sortingOrder = -150;
        shouldExplode = false;
        doSomethingAndDie(false);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // The last entry is never skipped, so the enemy ends up heading for destiny.
        if (currentDest + 1 < destinies.Length)
        {
            // A waypoint counts as reached once the enemy is below it, whatever its x.
            if (destinies[currentDest].y > transform.position.y)
            {
                currentDest++;
            }
        }
        Vector3 targetDif = destinies[currentDest] - transform.position;
        float angle = Mathf.Atan2(targetDif.y, targetDif.x) * Mathf.Rad2Deg;
        Quaternion quat = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, quat, smoothRotation * Time.deltaTime);
        // Force is applied along the facing direction, which is slerped toward the target, so
        // turns are gradual.
        rigidbody2D.AddForce(transform.right * speed);
    }
}
