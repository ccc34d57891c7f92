/*
 * Toggles pause. Pausing tells GameMaster, snaps the overlay to pausedColor and stops time with
 * timeScale 0. A second click reverses all three. The fade controller is looked up in Awake by the
 * name FadeController.
 */
using UnityEngine;

public class Pausebutton : BaseButton {
    public Color pausedColor;

    private FadeScript fadeScript;    
    private GameMaster gameMaster;

    protected override void Awake()
    {
        base.Awake();
        fadeScript = GameObject.Find("FadeController").GetComponent<FadeScript>();
    }

    protected override void Start()
    {
        base.Start();
        gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
    }

    // Update is called once per frame
    void Update()
    {          
    }

    public override void clickAction()
    {
        if (!GameMaster.pausedGame)
        {
            gameMaster.pauseGame();
            fadeScript.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
            fadeScript.StartFade(pausedColor, 0.0f);
            // A zero time scale also freezes anything driven by Time.deltaTime or WaitForSeconds.
            Time.timeScale = 0.0f;
        }
        else
        {
            gameMaster.unpauseGame();
            fadeScript.SetScreenOverlayColor(pausedColor);
            fadeScript.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), 0.0f);
            Time.timeScale = 1.0f;
        }
    }
}
