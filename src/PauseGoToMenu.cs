/*
 * Button that leaves the level. The first click unpauses the game if needed and starts a
 * coroutine. The coroutine saves data through GameMaster.dataBeforeFinish, fades to black over one
 * second and tries to show an interstitial ad. It then waits half a second more and loads the
 * configured level. The started flag makes later clicks do nothing.
 */
using UnityEngine;
using System.Collections;

public class PauseGoToMenu : BaseButton {

    private FadeScript fadeScript;    
    private bool started;
    private GameMaster gameMaster;
    public bool startFade;
    public string level = "StartMenu";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        started = false;
        fadeScript = GameObject.Find("FadeScript").GetComponent<FadeScript>();
        gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void clickAction()
    {
        if (!started)
        {
            if(GameMaster.pausedGame && gameMaster != null)
            {
                gameMaster.unpauseGame();
            }
            // WaitForSeconds counts scaled time, so these waits only pass while Time.timeScale is
            // above zero.
            StartCoroutine("fadeAndGo");
            started = true;
        }
    }

    public IEnumerator fadeAndGo()
    {
        GameMaster.dataBeforeFinish();
        // The overlay starts fully transparent so the fade begins from a clear screen.
        fadeScript.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
        fadeScript.StartFade(new Color(0.0f, 0.0f, 0.0f, 1.0f), 1.0f);
        yield return new WaitForSeconds(1f);
        AdsManager.tryShowInterstitial();
        
        yield return new WaitForSeconds(0.5f);        
        // Stored in GameData so the next scene can read it after loading.
        GameData.startFade = startFade;
        Application.LoadLevel(level);
    }
}    
