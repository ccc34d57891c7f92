using UnityEngine;

public class RushTimeAnim: MonoBehaviour {    
    public AudioClip rushSound;
    private float rushVolume = 1.0f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void playAttackSound()
    {
        if (rushSound != null)
        {
            AudioSource.PlayClipAtPoint(rushSound, Camera.main.transform.position, rushVolume);
        }
    }

    public void finishAnim ()
    {
        Destroy(this.gameObject);
    }
}
