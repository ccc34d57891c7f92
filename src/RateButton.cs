using UnityEngine;

public class RateButton : BaseButton {
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Opens the store listing through the market: URI scheme.
	/// </summary>
	public override void clickAction() {
		Application.OpenURL("market://details?id=com.TorraVik.ZombieAttack");
	}
	
}
