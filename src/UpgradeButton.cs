using UnityEngine;

public class UpgradeButton : BaseButton {
	
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void clickAction() {
		// Buys the selected property. MenuController opens the no-money window when it can't.
		menuController.GetComponent<MenuController>().buySelected();
	}
	
}
