/*
 * Each click adds amount to gameMoney, saves all data, then refreshes the menu GUI through
 * MenuController.
 */
using UnityEngine;

public class moneyButton : BaseButton
{
    public int amount;

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }

    public override void clickAction()
    {
        GameData.gameMoney += amount;
        GameData.saveAllData();
        menuController.GetComponent<MenuController>().updateGui();
    }
}
