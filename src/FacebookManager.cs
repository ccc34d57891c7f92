using UnityEngine;

public class FacebookManager : MonoBehaviour {
  
  //used to check if we are doing Init, so that in case user
  //clicked more than once, or when already logged in we won't go through init again
  public static bool doingInit=false;
  
  
  
  //defines if the system is initialized
    public static bool           isInit = false;
  
    // Awake function from Unity's MonoBehavior
    void Awake() {
        // isInit is static, so it persists across instances and scene loads. Only the first Awake
        // before init completes calls startFB.
        if (!isInit)
            startFB();
    }

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}
  
  //called to init facebook SDK
    public static void startFB() {
      //signal that we are initiating sdk
      doingInit=true;
      
        // doingInit stays true until OnInitComplete runs.
        FB.Init(OnInitComplete);
    }
  
  //called when sdk is initialized
    static void OnInitComplete()
    {
        
        //set flag setting isInit to true
        isInit = true;
        
        //get global animator, and if found
        //enable FB button in main menu
        GameObject allAnimator=GameObject.Find("AllAnimator");
       
        // If the menu object or its MainMenu component is absent from the current scene, the
        // button is not enabled, but isInit is still set.
        if(allAnimator!=null){
          MainMenu mainMenu=allAnimator.GetComponent<MainMenu>();
          
          if(mainMenu!=null){
            
              mainMenu.buttonFacebook.GetComponent<BaseButton>().enable();
            
          }
        }
        
        
        //signal that we are done with init
        doingInit=false;
    }
    
}
