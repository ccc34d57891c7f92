/*
 * Turns on a timed shield for the tower. Property 3 of house 0 is the shield duration in seconds.
 * When it is zero, the button and its timer bar are disabled at Start. A click disables the
 * button, plays the shield animation and sound, and sets TowerHurt.hasShield. It then runs two
 * coroutines: one removes the shield after the duration, the other fades the button in over a
 * fixed 30 s cooldown and then re-enables it. The TimerBar shows the same cooldown.
 */
using UnityEngine;
using System.Collections;

public class ShieldButton : BaseButton {        
    public GameObject timerBar;
        
    private TowerHurt towerHurt;
    private GameObject shield;
    private Animator animator;
    private float timeToReuse = 30.0f;    
    private float shieldTimePassed, timePassed;    
	// Use this for initialization
	protected override void Start () {
        base.Start();
        shield = GameObject.Find("Shield");
        animator = shield.GetComponent<Animator>();
        towerHurt = GameObject.Find("Tower").GetComponent<TowerHurt>();
        // Every level starts unshielded.
        towerHurt.hasShield = false;
        if(GameData.getHouseProperty(0, 3) == 0.0f)
        {
            disable();
            timerBar.GetComponent<TimerBar>().disable();
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
    protected override bool canClick()
    {
        return !GameMaster.pausedGame && !GameMaster.alreadyWon && !GameMaster.playerDead; 
    }

    public override void clickAction()
    {
        disable();        
        animator.SetTrigger("appearShield");
        // Both counters reset so that both coroutines count from zero.
        shieldTimePassed = timePassed = 0.0f;
        towerHurt.hasShield = true;
        GetComponent<AudioSource>().Play();
        StartCoroutine("putShield");
        timerBar.GetComponent<TimerBar>().startTimer(timeToReuse);
        StartCoroutine("countdownActivate");
    }

    IEnumerator putShield()
    {
        // The duration is read again every frame, and each pass advances by one frame's deltaTime.
        while(shieldTimePassed < GameData.getHouseProperty(0, 3))
        {
            shieldTimePassed += Time.deltaTime;
            yield return 0;
        }
        towerHurt.hasShield = false;
        animator.SetTrigger("disappearShield");
    }

    IEnumerator countdownActivate()
    {
        while(timePassed < timeToReuse)
        {
            float aux = timePassed / timeToReuse;
            // Alpha rises linearly from 0.2 to 0.55. At 15 s of the 30 s cooldown it is 0.375.
            aux = Mathf.Lerp(0.2f, 0.55f, aux);
            Color auxColor = spriterenderer.color;
            spriterenderer.color = new Color(auxColor.r, auxColor.g, auxColor.b, aux);
            // Children get the button's own RGB with the new alpha, replacing their colors.
            foreach(SpriteRenderer childs in GetComponentsInChildren<SpriteRenderer>())
            {
                childs.color = new Color(auxColor.r, auxColor.g, auxColor.b, aux);
            }
            timePassed += Time.deltaTime;
            yield return 0;
        }
        // Runs only once the full cooldown has passed, whether or not the shield is still up.
        enable();        
    }
}
