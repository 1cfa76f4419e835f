/*
 * Bridges game code to an ad object on the Android side. Awake creates one Java object, and each
 * public method forwards a call to it, then logs when Config.DEBUG is set. On other platforms the
 * Java object is never created, every call is skipped, and the two bool queries return false.
 * Awake must run before the forwarding methods, because they use the field it fills.
 */
using UnityEngine;


public class AdmobController : MonoBehaviour {

	/// <summary>
	/// Handle to the Java-side object. It stays null off Android, which is why every use sits
	/// behind the same platform check.
	/// </summary>
	AndroidJavaObject jo;

	void Awake(){
		if (Application.platform == RuntimePlatform.Android) {
			jo = new AndroidJavaObject("com.teldelin.admobhover.admobhover" );
		}
		if (Config.DEBUG)
			Debug.Log ("initAdmob");
	}

	public void reloadAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("reloadAd" );
		}
		if (Config.DEBUG)
			Debug.Log ("reloadAdmob");
	}

	public void killAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("killAd" );
		}
		if (Config.DEBUG)
			Debug.Log ("killAd");
	}

	public void showAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("showAd" );
		}
		if (Config.DEBUG)
			Debug.Log ("showAdmob");
	}


	public void hideAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("hideAd" );
			// A reload is requested right after hiding, so in debug this writes the reloadAdmob
			// log line before hideAdmob.
			reloadAd();
		}
		if (Config.DEBUG)
			Debug.Log ("hideAdmob");
	}

	public void pauseAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("pauseAd" );
		}
		if (Config.DEBUG)
			Debug.Log ("pauseAdmob");
	}

	public void resumeAd(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("resumeAd" );
		}
		if (Config.DEBUG)
			Debug.Log ("resumeAdmob");
	}

	public void initInterstitial(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("initInterstitial" );
		}
		if (Config.DEBUG)
			Debug.Log ("initInterstitial");
	}

	public bool isInterstitielLoaded(){
		bool isIt=false;
		if (Application.platform == RuntimePlatform.Android) {
			isIt= jo.Call<bool>("isInterstitialLoaded" );
		}
		if (Config.DEBUG)
			Debug.Log ("isInterstitielLoaded - "+isIt);
		return isIt;
	}
	
	public bool isAdMini(){
		bool isIt=false;
		if (Application.platform == RuntimePlatform.Android) {
			isIt= jo.Call<bool>("isAdMini" );
		}
		if (Config.DEBUG)
			Debug.Log ("isAdMini - "+isIt);
		
		return isIt;
	}	

	public void showInterstitial(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("showInterstitial" );
		}
		if (Config.DEBUG)
			Debug.Log ("showInterstitial");
	}

	public void loadInterstitial(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.Call("loadInterstitial" );
		}
		if (Config.DEBUG)
			Debug.Log ("loadInterstitial");
	}
}
