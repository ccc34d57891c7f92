using System;
using UnityEngine;
using GoogleMobileAds.Api;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
  public MonoPInvokeCallbackAttribute(Type type) {}
}

public static class AdsManager  {

  public static BannerView bannerView;
  public static InterstitialAd interstitial;

	public static bool requestingBanner=false;
	public static bool requestingInterstitial=false;
  
	public static bool showingInterstitial=false;
  public static bool willExit=false;

  /// <summary>
  /// Cooldown of 240 seconds (180 + 60) between interstitials.
  /// </summary>
  public static float interstitialTime=180+60;// 3 minutes + 1 minute
  /// <summary>
  /// Starting at -180 means the first ad becomes eligible once Time.time passes 60 seconds (-180 +
  /// 240).
  /// </summary>
  public static float lastInterstitialTime=-180; //-3 minutes
  
  
  
	public static void removeAds(){
		if(bannerView!=null)
			bannerView.Destroy();
		if(interstitial!=null)
			interstitial.Destroy();
	}

  
	public static void requestBanner (){
		string adId="YOUR_BANNER_AD_UNIT_ID";
		
    // Cleared by HandleAdLoaded or HandleAdFailedToLoad.
    requestingBanner=true;
    
    //create & instantiate the view
    bannerView=new BannerView(adId,AdSize.SmartBanner,AdPosition.Bottom);
    
    // Called when an ad request has successfully loaded.
    bannerView.AdLoaded += HandleAdLoaded;
    // Called when an ad request failed to load.
    bannerView.AdFailedToLoad += HandleAdFailedToLoad;
    // Called when an ad is clicked.
    bannerView.AdOpened += HandleAdOpened;
    // Called when the user is about to return to the application after clicking on an ad.
    bannerView.AdClosing += HandleAdClosing;
    // Called when the user returned from the app after an ad click.
    bannerView.AdClosed += HandleAdClosed;
    // Called when the ad click caused the user to leave the application.
    bannerView.AdLeftApplication += HandleAdLeftApplication;
    
    // Handlers are attached before LoadAd so that load results reach them.
    bannerView.LoadAd(createAdRequest());
	}
  
	public static void requestInterstitial (){
    string adId="YOUR_INTERSTITIAL_AD_UNIT_ID";
    requestingInterstitial=true;
    
    //create & instantiate the view
    interstitial=new InterstitialAd(adId);
    // Called when an ad request has successfully loaded.
    interstitial.AdLoaded += HandleInterstitialLoaded;
    // Called when an ad request failed to load.
    interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
    // Called when an ad is shown.
    interstitial.AdOpened += HandleInterstitialOpened;
    // Called when the ad is closing.
    interstitial.AdClosing += HandleInterstitialClosing;
    // Called when the ad is closed.
    interstitial.AdClosed += HandleInterstitialClosed;
    // Called when the ad click caused the user to leave the application.
    interstitial.AdLeftApplication+= HandleInterstitialLeftApplication;
    
		interstitial.LoadAd(createAdRequest());
	}
   
  public static AdRequest createAdRequest() {
		return new AdRequest.Builder()
      .AddTestDevice("SIMULATOR")
      .AddTestDevice("YOUR_TEST_DEVICE_ID")
      .AddKeyword("game")
      .TagForChildDirectedTreatment(false)
      .Build();
	}
  
  /// <summary>
  /// Every path that shows no ad quits at once when willExit is set. When an ad is shown, the quit
  /// happens later in HandleInterstitialClosed.
  /// </summary>
  public static void tryShowInterstitial(){
    if(!GameData.noAds){
      if(interstitial==null){
        if(willExit)
          Application.Quit();
        // Prevents duplicate loads while one is pending. The loaded and failed handlers clear the
        // flag.
        if(!requestingInterstitial)
          requestInterstitial();
      }
      // if at least some time passed since last ad, try to show ad
      else if(lastInterstitialTime+interstitialTime<Time.time){
				// The first eligible call on a first play shows nothing. It only clears and saves
				// the flag. lastInterstitialTime is left unchanged, so the next call can show an
				// ad right away.
				if(GameData.firstPlay){
          if(willExit)
            Application.Quit();
          GameData.firstPlay=false;
          GameData.saveFirstPlay();
        }
        else if(!showingInterstitial && interstitial.IsLoaded()){
          // showingInterstitial blocks a second Show until HandleInterstitialClosed clears it.
          showingInterstitial=true;
          interstitial.Show();
          // The cooldown counts from when Show is called, not from when the ad closes.
          lastInterstitialTime=Time.time;
        }
        else if(willExit){
          Application.Quit();
        }
      }
      else if(willExit){
        Application.Quit();
      }
    }
    else if(willExit){
      Application.Quit();
    }
  }

  
  
  public static void HandleAdLoaded(object sender, EventArgs args){
		Debug.Log("HandleAdLoaded event received.");
    requestingBanner=false;
  }

  public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("HandleFailedToReceiveAd event received with message: "
          + args.Message);
      requestingBanner=false;
  }

  public static void HandleAdOpened(object sender, EventArgs args){
		Debug.Log("HandleAdOpened event received");
  }

  public static void HandleAdClosing(object sender, EventArgs args) {
		Debug.Log("HandleAdClosing event received");
  }

  public static void HandleAdClosed(object sender, EventArgs args){
		Debug.Log("HandleAdClosed event received");

  }
  public static void HandleAdLeftApplication(object sender, EventArgs args){
		Debug.Log("HandleAdLeftApplication event received");
  }
  
  
  public static void HandleInterstitialLoaded(object sender, EventArgs args){
		Debug.Log("HandleInterstitialLoaded event received.");
    requestingInterstitial=false;
  }

  public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
          + args.Message);
      requestingInterstitial=false;
      // Dropped, so the next tryShowInterstitial or menu start requests a new one.
      interstitial.Destroy();
      interstitial=null;
  }

  public static void HandleInterstitialOpened(object sender, EventArgs args){
		Debug.Log("HandleInterstitialOpened event received");
  }

  public static void HandleInterstitialClosing(object sender, System.EventArgs args) {
		Debug.Log("HandleInterstitialClosing event received");
  }

  public static void HandleInterstitialClosed(object sender, EventArgs args){
		Debug.Log("HandleInterstitialClosed event received");
    showingInterstitial=false;
    // The closed ad is destroyed, and requestInterstitial then replaces the field with a new
    // instance.
    interstitial.Destroy();
    
    //reload another ad after first closes, exiting app for interstitial exit ad
    if(!willExit)
      requestInterstitial();
    else
      Application.Quit();
    
  }
  public static void HandleInterstitialLeftApplication(object sender, EventArgs args){
		Debug.Log("HandleInterstitialLeftApplication event received");
  }
}
