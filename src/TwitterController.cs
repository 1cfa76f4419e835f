/*
 * On Android, Awake creates a Java plugin object and postFeed forwards the message to it; other
 * platforms only log when Config.DEBUG is set.
 */
using UnityEngine;

public class TwitterController : MonoBehaviour {
	
	private AndroidJavaObject jo;
	
	void Awake(){
		if(Application.platform == RuntimePlatform.Android){
			jo = new AndroidJavaObject("com.teldelin.twitterunity.twitterunity");
		}
		
		if(Config.DEBUG)
			Debug.Log("initTwitter");
	}
	
	public void postFeed (string msg) {
		
		if(Application.platform == RuntimePlatform.Android){
			jo.Call("postFeed", msg);
		}
		
		if(Config.DEBUG)
			Debug.Log("postTwitter");
	}
	
}
