using UnityEngine;

/// <summary>
/// Removes the explosion once its particles have all died. An explosion without a particle system
/// is never removed here.
/// </summary>
public class MissileExplosion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
      if(gameObject.particleSystem != null){
        if(gameObject.particleSystem.IsAlive() == false){
           Destroy(gameObject);
        }
      }
	}
}
