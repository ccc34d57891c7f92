/*
 * Closes the grandparent popup window with its animation run in reverse, then resumes a paused
 * game and asks the MenuController to go to the market.
 */
using UnityEngine;

public class CloseWindowgoMarket : BaseButton {

  public AudioClip windowSound;

  private GameMaster gameMaster;

  // Use this for initialization
	protected override void Start() {
    base.Start();
    GameObject gameMasterObj = GameObject.Find("GameMaster");
    if(gameMasterObj != null){
      gameMaster = gameMasterObj.GetComponent<GameMaster>();
    }else{
      gameMaster = null;
    }
	}

	// Update is called once per frame
	void Update () {
	
	}

  public override void clickAction(){
    GameObject window = transform.parent.parent.gameObject;
    Animation anim = window.GetComponent<Animation>();
    AudioSource.PlayClipAtPoint(windowSound, Camera.main.transform.position);
    StartCoroutine(anim.ReverseNonTimeScale(anim.clip, goToMarket));
  }

  public void goToMarket(){
    // The game is unpaused only while GameMaster reports it as paused.
    if(gameMaster != null && GameMaster.pausedGame){
      gameMaster.unpauseGame();
    }
    if(menuController != null){
      menuController.GetComponent<MenuController>().goToMarket();
    }
    // The window is destroyed whether or not a MenuController was found.
    Destroy(transform.parent.parent.gameObject);
  }
}
