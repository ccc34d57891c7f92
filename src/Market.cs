/*
 * Runs the market scene. It fades in, fills the description, price and money texts, and starts
 * with the buttons and the Escape exit locked until enableButtons is called. Billing progress
 * appears in popups built from prefabs. windowInstance holds the current loading or billing popup
 * so that the update methods can rewrite its text in place and closeWindow can trigger its close
 * button. Escape, when allowed, fades to black and Update then loads StartMenu; finishedAnim loads
 * it at once.
 */
using UnityEngine;

public class Market : MonoBehaviour
{
    public GameObject descText, moneyText0, moneyText;
    public GameObject fadeScript;
    public AudioClip slideSound;
	public GameObject windowNoBillingPrefab, windowLoadingPrefab;
    public GameObject[] buttons, priceTexts;
    public bool canExit;
    private bool clickedSomething;
    private GameObject windowInstance;
    private FadeScript fade;
    
	void Start () {
        clickedSomething = false;
        fade = fadeScript.GetComponent<FadeScript>();
        fade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 1f));
        fade.StartFade(new Color(0f, 0f, 0f, 0f), 1f);
        
        initStrings();
        updateMoney();
        // Also sets canExit to false, so Escape does nothing until enableButtons runs.
        disableButtons();
	}
	
	void initStrings() {
        descText.GetComponent<TextScript>().changeText(GameStrings.getMenu(23));
        moneyText0.GetComponent<TextScript>().changeText(GameStrings.getMenu(4));
        
        // priceTexts[i] shows GameStrings.getPrice(i), so the array order must match the price
        // indices.
        for(int i = 0; i < priceTexts.Length; i++) {
            priceTexts[i].GetComponent<TextScript>().changeText(GameStrings.getPrice(i));
        }
	}
	
    public void playSlideSound() {
        if(slideSound != null) {
            AudioSource.PlayClipAtPoint(slideSound, Camera.main.transform.position);
        }
    }
    
	void Update () {

        // While any fade runs, Escape is ignored and no level loads; this delays the StartMenu
        // load until the fade-out completes.
        if (!fade.doingFade) {

            if (clickedSomething) {
                Application.LoadLevel("StartMenu");
            } else if (canExit && Input.GetKeyDown(KeyCode.Escape)) {

                fade.SetScreenOverlayColor(new Color(0f, 0f, 0f,  0f));
                fade.StartFade(new Color(0f, 0f, 0f, 1f), 1f);

                // Set after starting the fade-out; once the fade ends, the first branch above
                // loads StartMenu.
                clickedSomething = true;

            }
        }
        
        
	}
	public void makeNoBillingWindow() {
        // Replaces any existing popup; Unity's Destroy takes effect at the end of the frame.
        if (windowInstance != null) {
            Destroy(windowInstance);
        }
        GameObject go = (GameObject) Instantiate(windowNoBillingPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(0));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(1));
	}
	
	public void makeBillingWindow() {
		// Shows billing strings 8 and 9 in the loading prefab; the close button starts disabled.
		GameObject go = (GameObject) Instantiate(windowLoadingPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
		windowInstance = go;
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(8));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(9));
        
		GameObject close = go.transform.Find("CloseButton").gameObject;
		close.GetComponent<BaseButton>().disable();
	}
	
	public void updateBillingWindow() {
        // Needs windowInstance from makeBillingWindow or makeLoadingWindow; it swaps in texts 10
        // and 11 without making a new popup.
        GameObject go = windowInstance.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(10));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(11));
	}
	
	public void closeWindow() {
        if (windowInstance != null) {
            // Closing goes through the popup's own close button, so its clickAction behavior is
            // reused.
            GameObject go = windowInstance.transform.GetChild(0).Find("CloseButton").gameObject;
            go.GetComponent<BaseButton>().clickAction();
        }
	}
	
	public void makeLoadingWindow() {
        if (windowInstance != null) {
            Destroy(windowInstance);
        }
		GameObject go = (GameObject) Instantiate(windowLoadingPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
		windowInstance = go;
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(2));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(3));
		
		GameObject close = go.transform.Find("CloseButton").gameObject;
		// The close button stays disabled while loading; updateLoadingWindow re-enables it with
		// texts 4 and 5.
		close.GetComponent<BaseButton>().disable();
	}
	
	public void updateLoadingWindow() {
        GameObject go = windowInstance.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(4));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(5));
		
		GameObject close = go.transform.Find("CloseButton").gameObject;
		// Once loading has finished (texts 4 and 5), the user may dismiss the popup.
		close.GetComponent<BaseButton>().enable();
	}
	
	public void makeErrorWindow() {
        if (windowInstance != null) {
            Destroy(windowInstance);
        }
        GameObject go = (GameObject) Instantiate(windowLoadingPrefab, new Vector3(0f, 0.5f, -4f), Quaternion.identity);
        go.transform.localScale = new Vector3(1f, 0f, 1f);
		StartCoroutine(go.GetComponent<Animation>().Play("OpenWindow", true, null));
		go = go.transform.GetChild(0).gameObject;
		GameObject child = go.transform.Find("Header").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(6));
		
		child = go.transform.Find("Description1").gameObject;
		child.GetComponent<TextScript>().changeText(GameStrings.getBilling(7));
	}
	
	public void enableButtons() {
        // canExit follows the same lock as the buttons, so Escape is allowed exactly when the
        // buttons are.
        canExit = true;
		for(int i = 0; i < buttons.Length; i++) {
            buttons[i].GetComponent<BaseButton>().isEnabled = true;
        }
	}
	
	public void disableButtons() {
        canExit = false;
	    for(int i = 0; i < buttons.Length; i++) {
            buttons[i].GetComponent<BaseButton>().isEnabled = false;
        }
	}
	
	public void updateMoney() {
		moneyText.GetComponent<TextScript>().changeText(GameData.gameMoney.ToString());
	}

	public void finishedAnim()
	{
		// Loads the menu at once, without the fade that the Escape path uses.
		Application.LoadLevel("StartMenu");
	}
}
