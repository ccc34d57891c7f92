using UnityEngine;

public class takeScreenshot : MonoBehaviour {

	private int taken;
	public string filename = "screenshot";
	public int numScreenshots = 10;

	// Use this for initialization
	void Start () 
	{
	
	}
}
