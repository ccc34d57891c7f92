using UnityEngine;

public class HelpPageButton : BaseButton {

  public GameObject window;
  public bool isNext;

	// Use this for initialization
	protected override void Start () {
    base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  public override void clickAction(){
    // isNext picks the direction. window must carry a HelpWindow.
    if(isNext){
      window.GetComponent<HelpWindow>().nextPage();
    }else{
      window.GetComponent<HelpWindow>().previousPage();
    }
  }
}
