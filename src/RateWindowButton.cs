using UnityEngine;

public class RateWindowButton : BaseButton {

	public AudioClip windowSound;
	
	public bool goRate;
	public bool remember;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void clickAction() {
		// The window root is two levels up from this button.
		GameObject parent = transform.parent.parent.gameObject;
		Animation anim = parent.GetComponent<Animation>();
		AudioSource.PlayClipAtPoint(windowSound, Camera.main.transform.position);
		// closeWindow is the callback passed to the reverse animation, so it runs when the
		// reversed clip ends.
		StartCoroutine(anim.ReverseNonTimeScale(anim.clip, new System.Action(closeWindow)));
	}
	
	public void closeWindow() {
		// Saving at once keeps the choice not to be asked again even if the game quits.
		if(remember) {
			//si la ventana se cierra y se recuerda, indicamos que no queremos ver mas la ventana
			GameData.willRate = false;
			GameData.saveAllData();
		}
		if(goRate) {
			Application.OpenURL("market://details?id=com.TorraVik.ZombieAttack");
		}
		Destroy(transform.parent.parent.gameObject);
	}
	
}
