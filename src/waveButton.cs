/*
 * Each click moves GameData.currentWave up by one when pluswave is set, or down by one otherwise,
 * then saves all data and refreshes the menu GUI.
 */
using UnityEngine;

public class waveButton : BaseButton
{
    public bool pluswave = true;

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }

    public override void clickAction()
    {
        if (pluswave)
        {
            GameData.currentWave++;
        }
        else
        {
            GameData.currentWave--;
        }
        GameData.saveAllData();
        menuController.GetComponent<MenuController>().updateGui();
    }
}
