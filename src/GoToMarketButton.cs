using UnityEngine;

public class GoToMarketButton : BaseButton {

	// Use this for initialization
	protected override void Start () {
    base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	}

  /// <summary>
  /// Asks MenuController for the go-market window. Without one, nothing happens.
  /// </summary>
  public override void clickAction(){
    if(menuController != null){
      menuController.GetComponent<MenuController>().makeGoMarketWindow();
    }
  }

}
