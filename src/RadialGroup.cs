using UnityEngine;

/// <summary>
/// Keeps at most one of its buttons selected.
/// </summary>
public class RadialGroup : MonoBehaviour {

	
	public GameObject[] buttons;
	public GameObject selectedButton;
	
	// Use this for initialization
	void Start () {
		selectedButton = null;
		for(int i = 0; i < buttons.Length; i++) {
			// Ids equal array positions, and select(n) relies on that.
			buttons[i].GetComponent<RadialButton>().setId(i);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void unselectAll() {
		selectedButton = null;
		for(int i = 0; i < buttons.Length; i++) {
			buttons[i].GetComponent<RadialButton>().unselect();
		}
	}

	public void unselect() {
		selectedButton = null;
	}
	
	/// <summary>
	/// n must be a valid index. The other buttons are unselected, and button n itself is left
	/// untouched.
	/// </summary>
	public void select(int n) {
		for(int i = 0; i < buttons.Length; i++) {
			if(i != n) {
				buttons[i].GetComponent<RadialButton>().unselect();
			}
		}
		// Set after the others are unselected, as their unselect clears it.
		selectedButton = buttons[n];
	}
}
