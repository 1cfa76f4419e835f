using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Resets the tuning value each time this object starts.
		Config.test = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		if (GUI.Button(new Rect(10,10,100,50),Config.test.ToString())){
			// Repeated 0.1 steps collect float rounding error.
			Config.test += 0.1f;
		}
		if (GUI.Button(new Rect(10,70,100,50),Config.test.ToString())){
			Config.test -= 0.1f;
		}

	}
}
