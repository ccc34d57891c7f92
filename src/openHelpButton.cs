/*
 * Opens the help window from the main menu, disabling the menu's buttons before the window is
 * built.
 */
using NativeDialogModes;
using UnityEngine;

public class openHelpButton : BaseButton
{
    public GameObject mainMenu;

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }

    public override void clickAction()
    {
        MainMenu menu = mainMenu.GetComponent<MainMenu>();
        menu.disableButtons();
        menu.makeHelpWindow();
    }
}
