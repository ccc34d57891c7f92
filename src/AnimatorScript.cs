using UnityEngine;

public class AnimatorScript : MonoBehaviour {

  public bool clickedSomething;
  public AudioClip slideSound;

  public GameObject fadeScript;
  private string level;
  private bool hideBanner;

  private FadeScript fade;

	// Use this for initialization
	void Start () {
    clickedSomething = false;
    fade = fadeScript.GetComponent<FadeScript>();
    // Starts fully black and fades to clear over 1 second.
    fade.SetScreenOverlayColor( new Color(0, 0, 0, 1));
    fade.StartFade( new Color(0, 0, 0, 0), 1);

    if(GameData.noAds == false){
      // With no banner yet, one is requested unless a request is already in flight. An existing
      // banner is simply shown.
      if(AdsManager.bannerView == null){
        if(AdsManager.requestingBanner == false){
          AdsManager.requestBanner();
        }
      }else{  
        AdsManager.bannerView.Show();
      }
    }

    BackgroundMusic.playMusic();
	}
	
	// Update is called once per frame
	void Update () {
    // The level loads only after the fade to black has finished.
    if(clickedSomething && fade.doingFade == false){
      if(hideBanner == true && AdsManager.bannerView != null){
        AdsManager.bannerView.Hide();
      }
      Application.LoadLevel(level);
    }
	}

  public void playSlideSound(){
    if(slideSound != null){
	   AudioSource.PlayClipAtPoint(slideSound, Camera.main.transform.position);
    }
  }

  /// <summary>
  /// Fades to black over 1 s. Update loads dest once the fade is done.
  /// </summary>
  public void menuDisappear(string dest, bool hideban){
    hideBanner = hideban;
    clickedSomething = true;
    level = dest;
    fade.SetScreenOverlayColor( new Color(0, 0, 0, 0));
    fade.StartFade( new Color(0, 0, 0, 1), 1);
  }

  public void animationFinished(){
  } 
}
