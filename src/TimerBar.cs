/*
 * Cooldown bar. Awake builds a black copy of this sprite just behind it as the empty track.
 * startTimer makes Update regrow this bar's x scale from 0 to its original width over the given
 * seconds. disable collapses the bar to zero width, and it stays that way until a later
 * startTimer.
 */
using UnityEngine;

public class TimerBar : MonoBehaviour {        
    bool isFull;    
    GameObject blackBar;
    SpriteRenderer spriter;                 
    float fullScale;
    float timeStart, timeFinish;

	// Use this for initialization
	void Awake () {
        isFull = true;

        blackBar = new GameObject("blackBar");
        Vector3 newPos = transform.position;
        // A slightly larger z, with the same sorting layer and order, draws the black copy behind
        // the bar.
        newPos.z += 0.01f;
        blackBar.transform.position = newPos;                
        blackBar.transform.localRotation = transform.localRotation;
        blackBar.transform.localScale = transform.localScale;

        SpriteRenderer newSprite = blackBar.AddComponent<SpriteRenderer>();
        spriter = GetComponent<SpriteRenderer>();
        newSprite.sprite = spriter.sprite;
        newSprite.sortingLayerID = spriter.sortingLayerID;
        newSprite.sortingLayerName = spriter.sortingLayerName;
        newSprite.sortingOrder = spriter.sortingOrder;        
        newSprite.color = Color.black;
        
        // The original width is kept so the bar can be regrown after it shrinks.
        fullScale = transform.localScale.x;
	}
    void Start()
    {
    }

    public void disable()
    {
        Vector3 transS = transform.localScale;
        transS.x = 0.0f;
        transform.localScale = transS;
    }

    public void startTimer(float t)
    {
        timeStart = Time.time;
        timeFinish = timeStart + t;
        // Clearing isFull starts the growth in Update from zero width, even if disable had shrunk
        // the bar.
        isFull = false;
    }

	// Update is called once per frame
	void Update () {
        if (!isFull)
        {
            // After startTimer(30) and 15 s, perc is 0.5 and the bar is half width. Lerp clamps,
            // so overshooting past 1 stops at full width.
            float perc = (Time.time - timeStart) / (timeFinish - timeStart);
            Vector3 auxS = transform.localScale;
            auxS.x = Mathf.Lerp(0.0f, fullScale, perc);
            transform.localScale = auxS;
            if (perc >= 1.0f)
            {
                isFull = true;
            }
        }
	}
}
