/*
 * Saves the chosen language index to game data and then refreshes the main menu text and the
 * linked LanguageButton. That button's own click action and icon update run last.
 */
using UnityEngine;

public class chooseLanguageButton : BaseButton
{
    public GameObject languageButton;
    public int languageNum;

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }

    public override void clickAction()
    {
        GameData.languageNum = languageNum;
        GameData.saveAllData();
        // The menu object may be absent from the scene, so the string refresh is skipped rather
        // than failing.
        GameObject allAnimator = GameObject.Find("AllAnimator");
        if (allAnimator != null)
        {
            allAnimator.GetComponent<MainMenu>().initStrings();
        }
        languageButton.GetComponent<LanguageButton>().clickAction();
        languageButton.GetComponent<LanguageButton>().updateIcon();
    }

    protected override bool canClick()
    {
        return !GameMaster.pausedGame && !GameMaster.alreadyWon && !GameMaster.playerDead;
    }
}
