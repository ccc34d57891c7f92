/*
 * Sends an app request to friends and grants money at most once per calendar day when a request is
 * sent. A click disables the main menu's buttons, logs in with publish permission if needed, then
 * opens the friend selector. Errors, declined logins and cancels re-enable the buttons, while a
 * sent request shows either the reward window or the no-reward window. If the SDK is not yet
 * initialised, the click only starts initialisation, so a later click is needed to send.
 */
using System;
using Facebook;
using UnityEngine;

public class facebookButton : BaseButton
{
    public GameObject mainMenu;

    /// <summary>
    /// JSON array of selector filters, passed unchanged to AppRequest.
    /// </summary>
    public string FriendSelectorFilters = "[\"all\"]";

    public string FriendSelectorData = "{}";

    /// <summary>
    /// Comma-separated user IDs to hide from the selector, where empty means none; for example
    /// "12,34" becomes two entries.
    /// </summary>
    public string FriendSelectorExcludeIds = string.Empty;

    /// <summary>
    /// Upper bound on how many friends can be picked in one request.
    /// </summary>
    public int FriendSelectorMax = 10;

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }

    public override void clickAction()
    {
        if (FacebookManager.isInit)
        {
            mainMenu.GetComponent<MainMenu>().disableButtons();
            if (!FB.IsLoggedIn)
            {
                FB.Login("publish_actions", loginCallback);
            }
            else
            {
                callAppRequestAsFriendSelector();
            }
        }
        else if (!FacebookManager.doingInit)
        {
            FacebookManager.startFB();
        }
    }

    private void loginCallback(FBResult result)
    {
        // The buttons were disabled before login, so both an error and a declined login must
        // re-enable them.
        if (result.Error != null)
        {
            mainMenu.GetComponent<MainMenu>().enableButtons();
        }
        else if (!FB.IsLoggedIn)
        {
            mainMenu.GetComponent<MainMenu>().enableButtons();
        }
        else
        {
            callAppRequestAsFriendSelector();
        }
    }

    private void callAppRequestAsFriendSelector()
    {
        string[] excludeIds = (FriendSelectorExcludeIds == string.Empty) ? null : FriendSelectorExcludeIds.Split(',');
        // The link and the message come from GameStrings entries 1 and 0 respectively.
        string appLinkUrl = GameStrings.getFacebook(0);
        string message = GameStrings.getFacebook(1);
        FB.AppRequest(message, null, FriendSelectorFilters, excludeIds, FriendSelectorMax, FriendSelectorData, appLinkUrl, Callback);
    }

    private void Callback(FBResult result)
    {
        if (result != null)
        {
            if (result.Error != null && result.Error != string.Empty)
            {
                mainMenu.GetComponent<MainMenu>().enableButtons();
            }
            else if (result.Text.Contains("request") && !result.Text.Contains("cancelled"))
            {
                // For example, a second request sent on the same day only shows the no-reward
                // window and saves nothing.
                if (!GameData.sameDay(DateTime.Today, GameData.facebookDate))
                {
                    mainMenu.GetComponent<MainMenu>().makeWindowFacebook();
                    // The date, the balance and the save change together, so the stored reward
                    // carries the date that blocks a repeat.
                    GameData.facebookDate = DateTime.Now;
                    GameData.gameMoney += GameData.amountFacebook;
                    GameData.saveAllData();
                }
                else
                {
                    mainMenu.GetComponent<MainMenu>().makeWindowNoFacebook();
                }
            }
            else
            {
                mainMenu.GetComponent<MainMenu>().enableButtons();
            }
        }
    }

    private void callFeedPublish()
    {
        string text = "I just smashed " + GameData.gameMoney + " friends! Can you beat it?";
        FB.Feed(string.Empty, "https://play.google.com/store/apps/details?id=com.TorraVik.ZombieAttack", "Checkout my Friend Smash greatness!", text, string.Empty, "http://images.example/share.png", string.Empty, string.Empty, string.Empty, string.Empty, null, feedCallback);
    }

    private void feedCallback(FBResult result)
    {
        if (result != null)
        {
            if (result.Error != null && result.Error != string.Empty)
            {
                mainMenu.GetComponent<MainMenu>().enableButtons();
            }
            else if (!GameData.sameDay(DateTime.Today, GameData.facebookDate))
            {
                mainMenu.GetComponent<MainMenu>().makeWindowFacebook();
                GameData.facebookDate = DateTime.Now;
                GameData.gameMoney += GameData.amountFacebook;
                GameData.saveAllData();
            }
            else
            {
                mainMenu.GetComponent<MainMenu>().makeWindowNoFacebook();
            }
        }
    }
}
