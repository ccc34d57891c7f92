/*
 * Works as an instant-hit shot. On Start it linecasts 9 units along its right direction against
 * the canHit layers and hurts the root enemy of each hit in turn. It stops at the first hit where
 * the pierce roll fails. The shot is drawn as a LineRenderer segment from the muzzle to that stop
 * point, or at full length if everything was pierced. Update then narrows and fades the line and
 * destroys the object once both ends are nearly transparent.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
    
    public float pushBack = 100.0f;
    public float power = 1.0f;
    public float alphaStart = 1.0f;
    public float alphaEnd = 1.0f;
    public float fadeOutSpeedStart = 0.1f;
    public float fadeOutSpeedEnd = 0.1f;
    public float widthSpeedStart = 0.1f;
    public float widthSpeedEnd = 0.1f;
    public float lineWidthStart = 0.08f;
    public float lineWidthEnd = 0.08f;
    public LayerMask canHit;             //what layers the bullet hit                                          
    public Color startColor;
    public Color endColor;
    public float pierceProbability;

    private LineRenderer line;
    private GameObject shotFrom;

	// Use this for initialization
	void Start () {        
        line = gameObject.GetComponent<LineRenderer>();
        Vector3 start = transform.position;
        Vector3 endPoint = start + transform.right * 9.0f;
        Vector2 startPoint = new Vector2(start.x, start.y);
        Vector2 end = new Vector2(endPoint.x, endPoint.y);

        // Physics2D.LinecastAll returns hits ordered by distance, so nearer enemies are hurt
        // first.
        RaycastHit2D[] hits = Physics2D.LinecastAll(startPoint, end, canHit); //from starting point , ending point, what we can hit        
        bool shouldPierce = true;
        for(int i=0; i<hits.Length && shouldPierce; i++)
        {            
            endPoint = hits[i].point;
            GameObject enemy = hits[i].collider.gameObject;
            // Climbs to the root object, which must carry the BaseEnemy component.
            while(enemy.transform.parent != null)
            {
                enemy = enemy.transform.parent.gameObject;
            }
            enemy.GetComponent<BaseEnemy>().hurt(power, pushBack, transform.right);
            float probability = Random.Range(0.0f, 1.0f);
            
            // With pierceProbability 0.3 each hit has a 30% chance to let the shot go on to the
            // next enemy. A value of 0 always stops at the first hit.
            shouldPierce = (probability < pierceProbability);
        }
        // True only when every hit was pierced or nothing was hit, so the line is drawn its full 9
        // units.
        if(shouldPierce)
        {
            endPoint = start + transform.right * 9.0f;
        }
        startColor.a = alphaStart;
        endColor.a = alphaEnd;
        line.SetColors(startColor, endColor);
        line.SetWidth(lineWidthStart, lineWidthEnd);
        line.SetPosition(0, new Vector3(start.x, start.y, 0.5f));
        line.SetPosition(1, new Vector3(endPoint.x, endPoint.y, 0.5f));
        
    }
	
	// Update is called once per frame
	void Update () {
        // Lerping toward 0 by a frame-scaled fraction gives an exponential fade. At 60 fps with
        // speed 0.1, each frame keeps about 99.8% of the alpha.
        alphaStart = Mathf.Lerp(alphaStart, 0.0f, Time.deltaTime * fadeOutSpeedStart);
        alphaEnd = Mathf.Lerp(alphaEnd, 0.0f, Time.deltaTime * fadeOutSpeedEnd);
        // Both ends must drop to 0.05 before the bullet is destroyed, so a zero fade speed on
        // either end keeps it alive.
        if(alphaStart <= 0.05f && alphaEnd <= 0.05f)
        {
            Destroy(gameObject);
        }

        lineWidthStart = Mathf.Lerp(lineWidthStart, 0.0f, Time.deltaTime * widthSpeedStart);
        lineWidthEnd = Mathf.Lerp(lineWidthEnd, 0.0f, Time.deltaTime * widthSpeedEnd);
        startColor.a = alphaStart;
        endColor.a = alphaEnd;
        line.SetColors(startColor, endColor);
        line.SetWidth(lineWidthStart, lineWidthEnd);
    }
    

    void FixedUpdate()
    {
    }

}
