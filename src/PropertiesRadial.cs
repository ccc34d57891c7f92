using UnityEngine;

public class PropertiesRadial : RadialButton {
	
	public int propertyNum;
	
	protected override void Awake() {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		// The sprite is cleared at start, so a property button draws nothing until pressed.
		spriterenderer.sprite = null;
	}

	
	// Update is called once per frame
	void Update () {
	}
	
	protected override void actionWhenSelected() {
		menuController.GetComponent<MenuController>().selectProperty(propertyNum);
	}
	
	/// <summary>
	/// Unlike the base, a click on a selected property deselects it. The sound and selectProperty
	/// run on every click, keeping MenuController's toggle in step.
	/// </summary>
	public override void select() {
		//hacemos la funcion del padre, pero al acabar:
		if(!isSelected) {
			isSelected = true;
			transform.parent.gameObject.GetComponent<RadialGroup>().select(idNum);
			spriterenderer.sprite = pressedButtonSprite;
		} else {
			unselect();
		}
		playClickSound();
		actionWhenSelected();
	}
}
