using UnityEngine;

public class MusicButton : BaseButton {
	
	public GameObject crossSprite;
		
	// Use this for initialization
	protected override void Start () {
		base.Start();
		updateCross();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void clickAction() {
		GameData.toggleMusicEnabled();
		updateCross();
	}
	
	/// <summary>
	/// The cross is visible when music is off. It is refreshed on Start and after every toggle.
	/// </summary>
	void updateCross() {
		if(GameData.musicEnabled) {
			crossSprite.SetActive(false);
		} else {
			crossSprite.SetActive(true);
		}
	}
	
}
