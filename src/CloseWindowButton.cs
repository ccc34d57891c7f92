/*
 * Closes a popup window, which is this button's grandparent object, by playing the window sound
 * and running the window's animation clip in reverse. It then hands control back to whatever
 * opened the window.
 */
using UnityEngine;

public class CloseWindowButton : BaseButton {

  public AudioClip windowSound;

  private GameMaster gameMaster;
  private GameObject mainMenu;

	// Use this for initialization
	protected override void Start() {
    base.Start();
    GameObject gameMasterObj = GameObject.Find("GameMaster");
    if(gameMasterObj != null){
      gameMaster = gameMasterObj.GetComponent<GameMaster>();
    }else{
      gameMaster = null;
    }
    // The main menu or market controller, found by the object name "AllAnimator"; used only when
    // there is neither a paused GameMaster nor a MenuController.
    mainMenu = GameObject.Find("AllAnimator");
	}

	// Update is called once per frame
	void Update () {
	
	}

  public void playWindowSound(){
   if(windowSound != null){
     if(Time.timeScale == 0){ // play sound even if game is paused
       Time.timeScale = 1f;
       if(windowSound != null){
         AudioSource.PlayClipAtPoint(windowSound, Camera.main.transform.position);
       }
       Time.timeScale = 0f;
     }else{
       AudioSource.PlayClipAtPoint(windowSound, Camera.main.transform.position);
     }
  }
  }

  public override void clickAction(){
    GameObject window = transform.parent.parent.gameObject;
    Animation anim = window.GetComponent<Animation>();
    playWindowSound();
    // unpauseAndDie is passed as the callback, so the window is destroyed only through it.
    StartCoroutine(anim.ReverseNonTimeScale(anim.clip, unpauseAndDie));
  }

  public void unpauseAndDie(){
    // Checked in order: a paused game is resumed through GameMaster, then a MenuController closes
    // the window, and otherwise the MainMenu or, failing that, the Market re-enables its buttons.
    if(gameMaster != null && GameMaster.pausedGame){
      gameMaster.closeWindow();
    } else if(menuController != null){
      menuController.GetComponent<MenuController>().closeWindow();
    } else if(mainMenu != null){
      MainMenu mm = mainMenu.GetComponent<MainMenu>();
      if(mm != null){
        mm.enableButtons();
      }else{
        Market m = mainMenu.GetComponent<Market>();
        if(m != null){
          m.enableButtons();
        }
      }
    }
    Destroy(transform.parent.parent.gameObject);
  }
}
