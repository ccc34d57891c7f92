using UnityEngine;

public class StickyBomb : MonoBehaviour {

  public LayerMask canHit;

  public float radius = 1f;
  public float slowTime = 10f;

  private Vector2 pos;

  // Use this for initialization
  void Start () {
    // The position is taken once, so the slowing area stays put if the object moves.
    pos =  new Vector2(transform.position.x, transform.position.y);
  }
	
  // Update is called once per frame
  void Update () {
    // Destroy is deferred, so the area check below still runs in this last frame.
    if(gameObject.particleSystem.IsAlive() == false){
       Destroy(gameObject);
    }

    Collider2D[] hits = Physics2D.OverlapCircleAll(pos, radius, canHit);
    for(int i = 0; i < hits.Length; i++){
        GameObject enemyHit = hits[i].gameObject;
        while(enemyHit.transform.parent != null){
          enemyHit = enemyHit.transform.parent.gameObject;
        }
        BaseEnemy be = enemyHit.GetComponent<BaseEnemy>();
        // Only enemies not already slowed are slowed, for slowTime seconds.
        if(be.isSlow == false){
          be.slowDown(slowTime);
        }
    }
  }
}
