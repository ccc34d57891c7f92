/*
 * Base for buttons in a RadialGroup, where one member is pressed at a time. A click on an enabled
 * button selects it, swaps to the pressed sprite, plays the click sound and runs
 * actionWhenSelected, which subclasses override. Selecting notifies the parent RadialGroup, which
 * unselects the other buttons; unselect reverts the sprite and clears the group's selected button.
 * enable and disable change only isEnabled and alpha.
 */
using UnityEngine;

public class RadialButton : MonoBehaviour {

	public Sprite normalButtonSprite;
	public Sprite pressedButtonSprite;
	
	public int idNum;
	public bool isSelected;
	public bool isEnabled;
	
	public AudioClip clickSound;
	
	protected GameObject menuController;
	
	protected SpriteRenderer spriterenderer;
		
	// Use this for initialization
	protected virtual void Awake () {
		spriterenderer = GetComponent<SpriteRenderer>();
		isSelected = false;
		isEnabled = true;
	}
	
	protected virtual void Start() {
		// Found by name in Start, so menuController is null until Start has run.
		menuController = GameObject.Find("MenuController");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public virtual void setId (int n) {
		idNum = n;
	}
	
	public virtual void unselect() {
		// The guard makes unselect a no-op on an unselected button, so RadialGroup.select can call
		// it on every other member.
		if(isSelected) {
			isSelected = false;
			gameObject.transform.parent.gameObject.GetComponent<RadialGroup>().unselect();
			spriterenderer.sprite = normalButtonSprite;
		}	
	}

	public virtual void enable() {
		isEnabled = true;
		Color color = spriterenderer.color;
		spriterenderer.color = new Color(color.r, color.g, color.b, 1f);
		// GetComponentsInChildren also returns this object's own renderer, and each child takes
		// this button's RGB rather than keeping its own color.
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < renderers.Length; i++) {
			renderers[i].color = new Color(color.r, color.g, color.b, 1f);
		}
	}
	
	public virtual void disable() {
		isEnabled = false;
		Color color = spriterenderer.color;
		spriterenderer.color = new Color(color.r, color.g, color.b, 0.4f);
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < renderers.Length; i++) {
			renderers[i].color = new Color(color.r, color.g, color.b, 0.4f);
		}
	}

	protected virtual void actionWhenSelected () { }
	
	public void playClickSound() {
		if(clickSound != null) {
			AudioSource.PlayClipAtPoint(clickSound, Camera.main.transform.position);
		}
	}
	
	public virtual void select() {
		// Clicking an already selected button does nothing here, so this base version can't toggle
		// a choice off.
		if(!isSelected) {
			isSelected = true;
			gameObject.transform.parent.gameObject.GetComponent<RadialGroup>().select(idNum);
			spriterenderer.sprite = pressedButtonSprite;
			playClickSound();
			actionWhenSelected ();
		}
	}
	
	protected virtual void OnMouseDown() {
		if(isEnabled)
			select();
	}
	
}
