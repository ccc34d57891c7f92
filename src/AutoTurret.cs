/*
 * While the player is alive, the turret picks the nearest Enemy-tagged object within maxDistance,
 * turns about the z axis toward it with a frame-rate-scaled Slerp, and keeps that target until it
 * is destroyed; canShoot is true only while a target is held.
 */
using UnityEngine;

public class AutoTurret : BaseWeapon {

	GameObject target;

	public float smoothRotation = 1f;
	public float maxDistance = 1f;

	protected override void Start() {
		base.Start();
		target = null;
	}

	protected override void Update () {
		base.Update();
		if (!GameMaster.playerDead) {
			if (target == null) {
				GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
				float minDist = maxDistance;
				foreach (GameObject enemy in objs) {
					float dist = Vector3.Distance(transform.position,enemy.transform.position);
					// Using <= lets a later enemy at an equal distance replace an earlier one.
					if (dist <= minDist) {
						minDist = dist;
						target = enemy;
					}
				}
			}
			if (target != null) {
				Vector3 direc = target.transform.position - transform.position;
				float angle = Mathf.Atan2(direc.y,direc.x)*Mathf.Rad2Deg;
				Quaternion desired = Quaternion.AngleAxis(angle, Vector3.forward);
				transform.rotation = Quaternion.Slerp(transform.rotation,desired,(Time.deltaTime*smoothRotation));
			}
		}
	}

	protected override bool canShoot() {
		return (target != null);
	}
}
