/*
 * Shows the wave number as a row of digit prefabs. Awake splits currentWave+1 into decimal digits
 * and instantiates them left to right under numbers, 0.65 units apart. playLevelSound plays the
 * level clip at the camera, and finishAnim destroys the tag.
 */
using UnityEngine;

public class LevelTag : MonoBehaviour {
    public GameObject[] numberPrefabs;
    public GameObject numbers;
    public AudioClip levelSound;
    public float levelVolume = 1.0f;

	// Use this for initialization
	void Awake () {
        int number = GameData.currentWave + 1;        
        string valors = string.Empty;
        //ideally this should never be higher than 99, but even so, we will guarantee it.
        for (; number > 0; number /= 10)
        {
            // Digits are appended lowest first. Wave 12 gives number 13 and the string "31", hence
            // the reverse loop below.
            valors += (number % 10).ToString();
        }               
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        pos.x += 1.2f;
        for(int i = valors.Length-1	; i >= 0; i--)
        {                        
            // Subtracting '0' turns the digit character into an index, so numberPrefabs must hold
            // the ten digits in order from 0 to 9.
            GameObject currentNumber = Instantiate(numberPrefabs[valors[i] - '0'], pos, Quaternion.identity) as GameObject;
            currentNumber.transform.parent = numbers.transform;
            pos.x += 0.65f;
        }
	}
    public void playLevelSound()
    {
        if (levelSound != null)
        {
            AudioSource.PlayClipAtPoint(levelSound, Camera.main.transform.position, levelVolume);
        }
    }
    public void finishAnim ()
    {
        Destroy(this.gameObject);
    }
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
