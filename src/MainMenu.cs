/*
 * Runs the main menu scene. It loads saved data, fades in, fills the localized labels, requests
 * ads unless noAds is set, plays music and may offer the rating window once per run. Leaving goes
 * through menuDisappear, which starts a fade-out and records the destination; Update loads that
 * level once the fade ends. The popup builders all spawn a prefab at a fixed spot with zero
 * height, run its OpenWindow animation and fill named text children. windowInstance remembers the
 * latest popup, so Escape opens the exit window only when none is up.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public bool clickedSomething;
	public GameObject languageButton;
	public AudioClip slideSound;
	public GameObject windowFacebookPrefab, windowNoFacebookPrefab, windowExitPrefab, windowHelpPrefab, windowRatePrefab;
    public GameObject fadeScript;
	public GameObject buttonStart, buttonRate, buttonSound, buttonMarket, buttonHelp, buttonRateMe, buttonFacebook, buttonLanguage;
	public GameObject stringStart, stringRateMe, stringMarket, stringShare, stringHelp, stringAmountFacebook;
    private GameObject windowInstance;
    private string level;
    private FadeScript fade;
    
	void Awake () {
        GameData.readAllData();
    }
	
	/// <summary>
	/// Static, so it keeps its value when the menu scene is reloaded; the rating prompt is
	/// considered only on the first menu Start of a run.
	/// </summary>
	static bool firstStart = true;
	// Use this for initialization
	void Start ()
	{
		clickedSomething = false;
		fade = fadeScript.GetComponent<FadeScript>();
		// Starts opaque black and fades to transparent over one second; menuDisappear runs the
		// reverse.
		fade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 1f));
	    fade.StartFade(new Color(0f, 0f, 0f, 0f), 1f);

		initStrings();

		if(!GameData.noAds) {
			// A new banner is requested only when none exists and none is pending, so returning to
			// the menu does not stack requests.
			if(AdsManager.bannerView == null && !AdsManager.requestingBanner) {
				AdsManager.requestBanner();
			} else {
				// requestBanner sets bannerView as it sets requestingBanner, so it is never null here.
				AdsManager.bannerView.Show();
			}
			if(AdsManager.interstitial == null && !AdsManager.requestingInterstitial) {
				AdsManager.requestInterstitial();
			}
		}	
		
		// Sharing is unavailable until the Facebook manager reports it has initialized.
		if(!FacebookManager.isInit) {
			buttonFacebook.GetComponent<BaseButton>().disable();
		}
		
		BackgroundMusic.playMusic();			
		
		// All three must hold: for example, currentWave 5 passes but 4 does not, and willRate must
		// still be true.
		if(firstStart && GameData.currentWave > 4 && GameData.willRate) {
			makeWindowRate();
		}
		firstStart = false;

	}
	public void initStrings() {
		stringStart.GetComponent<TextScript>().changeText(GameStrings.getMenu(8));
		stringRateMe.GetComponent<TextScript>().changeText(GameStrings.getMenu(9));
		stringMarket.GetComponent<TextScript>().changeText(GameStrings.getMenu(10));
		
		stringHelp.GetComponent<TextScript>().changeText(GameStrings.getMenu(29));
		
		stringShare.GetComponent<TextScript>().changeText(GameStrings.getFacebook(2));
		
		stringAmountFacebook.GetComponent<TextScript>().changeText(GameData.amountFacebook.ToString());
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
        // clickedSomething and level are set together by menuDisappear; the level loads only after
        // the fade-out finishes.
        if (clickedSomething && !fade.doingFade) {
			Application.LoadLevel(level);
		}
		// A destroyed window compares equal to null in Unity, so Escape works again once the
		// previous popup is gone.
		if (Input.GetKeyDown(KeyCode.Escape) && windowInstance == null) {
			// Buttons are locked first so the menu cannot be used behind the exit window.
			disableButtons();
			makeWindowExit();
		}
	}

    public void playSlideSound() {
        if(slideSound != null) {
            AudioSource.PlayClipAtPoint(slideSound, Camera.main.transform.position);
        }
    }
	
	public void menuDisappear(string dest)
	{
		fade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 0f));
    	fade.StartFade(new Color(0f, 0f, 0f, 1f), 1f);
		
		LanguageButton lb = languageButton.GetComponent<LanguageButton>();
        
        // Closes the language group through its own clickAction so that languagesOpen stays in
        // step with the visible state.
        if (lb.languagesOpen) {
            lb.clickAction();
        }

		clickedSomething = true;
		level = dest;
	}

	public void animationFinished()
	{
	}
	
	public void makeWindowFacebook() {
        // The chained assignment stores the new popup in windowInstance; its y scale of 0 is the
        // start state for the OpenWindow animation coroutine.
        GameObject go = windowInstance = (GameObject) Instantiate(windowFacebookPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		// Labels are looked up by name under the prefab's first child; if a name is missing, Find
		// returns null and .gameObject throws.
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		// The header shows the amount with a plus sign, for example 50 becomes "+50".
		child.GetComponent<TextScript>().changeText("+" + GameData.amountFacebook.ToString());
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getFacebook(3));
		child = go.transform.Find("Description2").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getFacebook(4));
	}
	
	public void makeWindowNoFacebook() {
        GameObject go = windowInstance = (GameObject) Instantiate(windowNoFacebookPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getFacebook(5));
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getFacebook(6));
	}
	
	public void makeWindowRate() {
        GameObject go = windowInstance = (GameObject) Instantiate(windowRatePrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		// The close and yes labels reuse menu strings 27 and 28, the same ones the exit window
		// uses.
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(31));
		
		child = go.transform.Find("Description").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(32));
		
		child = go.transform.Find("CloseText").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(27));
		
		child = go.transform.Find("YesText").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(28));
		
		child = go.transform.Find("RemindText").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(33));

	}
		
	public void makeWindowExit() {
		GameObject go = windowInstance = (GameObject) Instantiate(windowExitPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(25));
		
		child = go.transform.Find("Description").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(26));
		
		child = go.transform.Find("CloseText").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(27));

		child = go.transform.Find("ExitText").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getMenu(28));
	}
	
	/// <summary>
	/// Only opens the window; HelpWindow fills its own text.
	/// </summary>
	public void makeHelpWindow() {
		GameObject go = windowInstance = (GameObject) Instantiate(windowHelpPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
	}
	/// <summary>
	/// Sets only the isEnabled flag on all eight menu buttons; enableButtons sets the same eight
	/// back.
	/// </summary>
	public void disableButtons() {

		buttonStart.GetComponent<BaseButton>().isEnabled = false;
		buttonMarket.GetComponent<BaseButton>().isEnabled = false;
		buttonLanguage.GetComponent<BaseButton>().isEnabled = false;

		buttonRate.GetComponent<BaseButton>().isEnabled = false;
		buttonSound.GetComponent<BaseButton>().isEnabled = false;
		buttonFacebook.GetComponent<BaseButton>().isEnabled = false;
		buttonHelp.GetComponent<BaseButton>().isEnabled = false;
		
		buttonRateMe.GetComponent<BaseButton>().isEnabled = false;
		
	}
	public void enableButtons() {
		buttonStart.GetComponent<BaseButton>().isEnabled = true;
		buttonMarket.GetComponent<BaseButton>().isEnabled = true;
		buttonLanguage.GetComponent<BaseButton>().isEnabled = true;
		
		buttonRate.GetComponent<BaseButton>().isEnabled = true;
		buttonSound.GetComponent<BaseButton>().isEnabled = true;
		buttonFacebook.GetComponent<BaseButton>().isEnabled = true;
		buttonHelp.GetComponent<BaseButton>().isEnabled = true;
		
		buttonRateMe.GetComponent<BaseButton>().isEnabled = true;
	}
}
