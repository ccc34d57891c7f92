using UnityEngine;

public class ExitButton : BaseButton {

	// Use this for initialization
	protected override void Start () {
    base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

  public override void clickAction(){
    // Sets willExit before asking for the interstitial; what follows is left to AdsManager.
    AdsManager.willExit = true;
    AdsManager.tryShowInterstitial();
  }

}
