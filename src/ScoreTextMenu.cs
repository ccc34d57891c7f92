using UnityEngine;

public class ScoreTextMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so it follows money changes without any explicit call.
		guiText.text = GameData.gameMoney + "$";
	}
		
}
