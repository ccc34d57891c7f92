/*
 * Loads another scene after fading the screen to black. Inspector flags choose whether the next
 * scene fades in, whether the banner is hidden and whether an interstitial is tried first.
 */
using UnityEngine;
using System.Collections;

public class GoToButton : BaseButton {

  public string level = "StartMenu";
  public bool startFade;
  public bool hideBanner;
  public bool showInterstitial;

  private FadeScript fadeScript;
  private bool started;

	// Use this for initialization
	protected override void Start () {
    base.Start();
    started = false;
    GameObject fadeObject = GameObject.Find("FadeScript");
    fadeScript = fadeObject.GetComponent<FadeScript>();
	}
	
	// Update is called once per frame
	void Update () {
	}

  public override void clickAction(){
    // started keeps repeated clicks from running the fade twice.
    if(!started){
      StartCoroutine("fadeAndGo");
      started = true;
    }
  }

  public IEnumerator fadeAndGo(){
    fadeScript.SetScreenOverlayColor( new Color(0, 0, 0, 0));
    fadeScript.StartFade( new Color(0, 0, 0, 1), 1);
    // Matches the one-second fade started just above.
    yield return new WaitForSeconds(1f);
    // Stored in GameData for the next scene to read.
    GameData.startFade = startFade;
    if(hideBanner == true && AdsManager.bannerView != null){
      AdsManager.bannerView.Hide();
    }
    if(showInterstitial == true){
      AdsManager.tryShowInterstitial();
      // Gives the interstitial half a second before the scene changes.
      yield return new WaitForSeconds(.5f);
    }
    Application.LoadLevel(level);
  }
}
