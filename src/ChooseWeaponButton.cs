/*
 * Button that forwards clicks to GameMaster.clickChooseWeapon. It ignores clicks while the game is
 * paused, won or the player is dead, and starts unselected.
 */
using UnityEngine;

public class ChooseWeaponButton : BaseButton {

    GameMaster gameMaster;
	// Use this for initialization
	protected override void Start () {
        base.Start();
        gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
        isSelected = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public override void clickAction()
    {
        gameMaster.clickChooseWeapon();
    }

    protected override bool canClick()
    {
        return !GameMaster.pausedGame && !GameMaster.alreadyWon && !GameMaster.playerDead;
    }
}
