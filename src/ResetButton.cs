using UnityEngine;

public class ResetButton : BaseButton {
	
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void clickAction() {
		GameData.resetAllData();
		// Refreshing right after the reset shows the new money, wave and games count.
		menuController.GetComponent<MenuController>().updateGui();
	}
	
}
