/*
 * Toggles a radial group of language choices open and shut, and shows the icon for
 * GameData.languageNum, so icons must be ordered by language number.
 */
using UnityEngine;

public class LanguageButton : BaseButton {
	
	public bool languagesOpen;
	public GameObject radialGroup, iconDrawing;
	public Sprite[] icons;
	
	protected override void Start() {
		base.Start();
		radialGroup.SetActive(false);
		languagesOpen = false;
		isSelected = false;
		updateIcon();
	}
	
	void Update() {
		
	}
	
    override public void clickAction() {
        if(languagesOpen) {
            radialGroup.SetActive(false);
        }	else {
            radialGroup.SetActive(true);
        }
        languagesOpen = !languagesOpen;
    }
    
    public void updateIcon() {
        iconDrawing.GetComponent<SpriteRenderer>().sprite = icons[GameData.languageNum];
    }
}
