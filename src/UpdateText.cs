/*
 * Each frame, writes the attached rigidbody's speed and GameManager's timer value into two tk2d
 * text meshes found by name at Start.
 */
using UnityEngine;
using System.Timers;

public class UpdateText : MonoBehaviour {

	 GameObject speedTextObj ;
	 GameObject timerTextObj ;
	
	tk2dTextMesh speedText ;
	tk2dTextMesh timerText;
	
	GameObject leftSilencer;
	GameObject rightSilencer;
	bool firstTime;
	
	void Start () {
		firstTime = true;
	 	// GameObject.Find returns null when no object has that name, and the GetComponent calls
	 	// below would then throw.
	 	speedTextObj = GameObject.Find ("SpeedText");
		timerTextObj = GameObject.Find ("TimerText");
		
		speedText =  speedTextObj.GetComponent<tk2dTextMesh> ();
		timerText =  timerTextObj.GetComponent<tk2dTextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The speed is scaled by 3 and rounded up, so a magnitude of 4.2 gives 12.6, which shows
		// as "13".
		speedText.text = Mathf.Ceil (rigidbody.velocity.magnitude * 3f).ToString ();
		timerText.text = "" + GameManager.Instance.timerTime;
	}
}
