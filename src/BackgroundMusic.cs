using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
    static AudioSource audioSource;

    public static float volume = 1f;
    public static float volumeGoal = 1f;
    private static BackgroundMusic instance = null;
    public static BackgroundMusic Instance { get { return instance; } }

    void Awake() {
        // Only the first instance lives on across scene loads. Later copies destroy themselves, so
        // the music is not doubled.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
            audioSource = GetComponent<AudioSource>();
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start () {
      playMusic();
    }
	
	// Update is called once per frame
	void Update () {
      if(BackgroundMusic.audioSource != null){
        // Volume eases towards volumeGoal. Within 0.05 of it, the volume is left alone.
        if(volumeGoal - audioSource.volume > .05 || volumeGoal - audioSource.volume < -0.05){
          audioSource.volume = Mathf.Lerp(audioSource.volume, volumeGoal, Time.deltaTime * 10);
          // A fade-out stops the source once the volume is at or below 0.05.
          if(audioSource.volume <= .05 && volumeGoal == 0){
            audioSource.Stop();
          }
        }
      }
	}

  static public void playMusic(){
    // Does nothing while music is already playing, so calling it on every menu load does not
    // restart the track, nor while the music setting has it off.
    if(audioSource != null && !audioSource.isPlaying && volume > 0){
      volumeGoal = volume;
      audioSource.Play();
    }
  }

  static public void stopMusic(){
    if(audioSource != null && audioSource.isPlaying == true){
      // Only sets the goal; Update fades the volume out and stops the source.
      volumeGoal = 0f;
    }
  }
}
