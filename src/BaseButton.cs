/*
 * Turns mouse input into button presses that subclasses act on. A press on an enabled, unselected
 * button whose canClick allows it calls select, which swaps in the pressed sprite and plays the
 * click sound. Releasing over the same collider calls unselect and then clickAction, which
 * subclasses override. Leaving the collider while pressed only unselects, so dragging off cancels
 * the press.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour {

  public Sprite normalButtonSprite;
  public Sprite pressedButtonSprite;
  public int weaponNum;
  public bool isSelected;
  public bool isEnabled;

  public AudioClip clickSound;

  protected GameObject menuController;
  protected SpriteRenderer spriterenderer;
  protected GameObject shine;


	// Use this for initialization
	protected virtual void Awake() {
    spriterenderer = GetComponent<SpriteRenderer>();
    isSelected = false;
    isEnabled = true;
	}

  protected virtual void Start(){
    // Looked up by name in Start, so menuController stays null in scenes without an object called
    // "MenuController"; subclasses check it before use.
    menuController = GameObject.Find("MenuController");
    // The shine effect is optional; doShine does nothing when there is no child named "Shine".
    Transform trans = transform.Find("Shine");
    if(trans != null){
      shine = trans.gameObject;
    }
  }
	
	// Update is called once per frame
	void Update () {
	}

  public void doShine(){
    if(shine != null){
      shine.GetComponent<Animator>().SetTrigger("doShine");
    }
  }

  public virtual void clickAction(){
  }

  public virtual void select(){
    isSelected = true;
    playClickSound();
    if(pressedButtonSprite != null){
      spriterenderer.sprite = pressedButtonSprite;
    }
  }

  public virtual void unselect(){
    isSelected = false;
    if(normalButtonSprite != null){
      spriterenderer.sprite = normalButtonSprite;
    }
  }

  public virtual void enable(){
    doShine();
    isEnabled = true;
    // Children get this sprite's RGB with full alpha, not their own colors.
    Color spriteColor = spriterenderer.color;
    spriterenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 1);

    SpriteRenderer[] array = gameObject.GetComponentsInChildren<SpriteRenderer>();
    for(int i = 0; i < array.Length; i++){
      array[i].color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 1);
    }
  }

  public virtual void disable(){
    isEnabled = false;
    Color spriteColor = spriterenderer.color;
    // A disabled button is drawn at 0.4 alpha, and so are its child sprites, which also take this
    // sprite's RGB.
    spriterenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 0.4f);
    SpriteRenderer[] array = gameObject.GetComponentsInChildren<SpriteRenderer>();
    for(int i = 0; i < array.Length; i++){
      array[i].color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 0.4f);
    }
  }

  protected virtual void OnMouseDown() {
    if( isEnabled == true && isSelected == false && canClick()){
      select();
    }
  }

  public void playClickSound(){
    if(clickSound != null){
      // A clip started at time scale 0 would not be heard, so the scale is set to 1 for the call
      // and then set back to 0.
      if(Time.timeScale == 0){ // play sound even if game is paused
         Time.timeScale = 1f;
         AudioSource.PlayClipAtPoint(clickSound, Camera.main.transform.position);
         Time.timeScale = 0f;
      }else{
         AudioSource.PlayClipAtPoint(clickSound, Camera.main.transform.position);
      }
    }
  }

  protected virtual void OnMouseUpAsButton(){
    if(isSelected){
      unselect();
      clickAction();
    }
  }

  /// <summary>
  /// Subclasses override this to refuse a press; here every press is allowed.
  /// </summary>
  protected virtual bool canClick(){ return true; }

  protected virtual void OnMouseExit(){
    if(isSelected){
      unselect();
    }
  }
}
