using UnityEngine;

public class StartMenuButton : BaseButton {
	
	public string level;

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void clickAction() {
		// The parent must carry MainMenu. level is handed to it unchanged.
		transform.parent.gameObject.GetComponent<MainMenu>().menuDisappear(level);
	}
	
}
