/*
 * Places a bomb in two steps. A click on the button arms it, and the next mouse press while armed
 * drops a bomb prefab at the pointer if that point is at or above the tower. Property 2 of house 0
 * both enables the button and sets its cooldown in seconds. After a placement the button is
 * disabled, the timer bar runs and a coroutine fades the button in until it is re-enabled. Any
 * press while armed disarms it, even one below the tower that places nothing.
 */
using UnityEngine;
using System.Collections;

public class StickyBombButton : BaseButton {
    public GameObject bombPrefab;
    public GameObject timerBar;
    
    private float timeToReuse = 30.0f;
    private float timePassed;
    private GameObject tower;
    private bool clickedOnce;
    // Use this for initialization
    protected override void Start () {
        base.Start();
        tower = GameObject.Find("Tower");
        clickedOnce = false;
        if(GameData.getHouseProperty(0, 2) == 0.0f)
        {
            disable();
            timerBar.GetComponent<TimerBar>().disable();
        } else
        {
            timeToReuse = GameData.getHouseProperty(0, 2);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(canClick() && clickedOnce && Input.GetMouseButton(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Replaces the depth taken from the camera with a fixed z for the bomb.
            mousePos.z = -0.5f;            
            //Only works on air, not in defense tower!
            if(mousePos.y >= tower.transform.position.y)
            {
                disable();
                timePassed = 0.0f;
                GameObject clone = Instantiate(bombPrefab, mousePos, Quaternion.identity) as GameObject;
                clone.renderer.sortingLayerName = "Background";
				timerBar.GetComponent<TimerBar>().startTimer(timeToReuse);
                StartCoroutine("countdownActivate");
            }
            // Reached on every armed press, so a press below the tower cancels without placing.
            unselect();
            clickedOnce = false;
        }
	}    

    public override void clickAction()
    {
       // Arms the next press, like the release handler below.
       clickedOnce = true;        
    }

    protected override void OnMouseUpAsButton()
    {
        // Arms on release only while selected, and only if not already armed.
        if(isSelected && !clickedOnce)
        {
            clickedOnce = true;
        }
    }

    /// <summary>
    /// Empty override, so leaving the button does not run BaseButton's exit handling and does not
    /// disarm it.
    /// </summary>
    protected override void OnMouseExit()
    {
    }

    protected override bool canClick()
    {
        return !GameMaster.pausedGame && !GameMaster.alreadyWon && !GameMaster.playerDead; 
    }

    IEnumerator countdownActivate()
    {
        while (timePassed < timeToReuse)
        {
            // Same fade as the shield button. With a 20 s cooldown, for example, alpha is 0.375
            // after 10 s.
            float aux = timePassed / timeToReuse;
            aux = Mathf.Lerp(0.2f, 0.55f, aux);
            Color auxColor = spriterenderer.color;
            spriterenderer.color = new Color(auxColor.r, auxColor.g, auxColor.b, aux);
            foreach (SpriteRenderer childs in GetComponentsInChildren<SpriteRenderer>())
            {
                childs.color = new Color(auxColor.r, auxColor.g, auxColor.b, aux);
            }
            timePassed += Time.deltaTime;
            yield return 0;
        }
        enable();
    }
}
