/*
 * Runs one round of the driving level. Start resets the shared GameManager flags, finds the scene
 * objects by name and starts a countdown. Update ticks the timer and starts CheckTaskCompletion
 * every frame, while the button handlers set the accelerate, brake and drive flags. Both wheels
 * inside CurrentLevel mark the target caught, and both wheels then inside Police win the round;
 * the timer running out loses it. gameOver, gameWin and pauseGame set gameStatus and call
 * showDialog, whose tween freezes time and audio until resumeBtn undoes that.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour {
	public bool isAccelEnabled;
	public bool isBreakEnabled;
	public bool isDriveEnabled;
	public GameObject[] cameraArray;
	public GameObject dashBoard;
	private GameObject dialogBox;
	private GameObject gameOverText;
	private GameObject winText;
	private GameObject pauseText;
	private GameObject nextLevelBtn;
	private GameObject resumeBtnObj;
	private GameObject gameStop;
	public GameObject frontWheel;
	public GameObject rareWheel;
	private GameObject helpDialog1;
	private GameObject helpScreen;
	private GameObject level;
	private float initialTime;
	private float timerTime;
	private float lapTime;
	private float seconds;
	private float fraction;

	private bool isFuelReserve;
	private string gameStatus;
	
	void Start () {
		// Time.timeScale and AudioListener.pause are global, so a round that ended with the
		// dialog's freeze would otherwise start frozen.
		Time.timeScale=1;

		isAccelEnabled=false;
		isBreakEnabled=false;
		isDriveEnabled=true;

		AudioListener.pause=false;
		
		// Starts at 1 so the SetCurrentCamera call below bumps it to 2, an even value, which
		// enables the first camera and puts the dashboard at x = -8.
		GameManager.Instance.currentCamera=1;

		// These flags must be cleared before SetCurrentCamera, because it does nothing while
		// isGamePaused reports a pause or game over.
		GameManager.Instance.countingStatus=false;
		GameManager.Instance.pauseStatus=false;
		GameManager.Instance.gameoverStatus=false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.isTheifCaught=false;

		SetCurrentCamera();

		GameManager.Instance.numBoxes = 0;
	
		dashBoard = GameObject.Find("DashBoard");
		dialogBox = GameObject.Find("DialogBox");
		gameOverText = GameObject.Find("GameOverText");
		resumeBtnObj = GameObject.Find("ResumeBtn");
		winText = GameObject.Find("WinText");
		pauseText = GameObject.Find("PauseText");
		frontWheel = GameObject.Find("WheelFR");
		rareWheel = GameObject.Find("WheelRL");
		helpDialog1 = GameObject.Find("HelpDialog1");
		nextLevelBtn = GameObject.Find("NextButton");
		helpScreen = GameObject.Find("HelpScreen");
		level = GameObject.Find("Level");

		dashBoard.transform.localPosition = new Vector3(-8,0,6);
		dialogBox.transform.localPosition = new Vector3(-8,0,6);
		level.SetActive(false);

		// timerTime starts at 30, so the under-1 game-over check in Update cannot fire before a
		// real countdown value exists.
		lapTime=180;
		timerTime=30;
		isFuelReserve=false;

		levelMapIndicator();

		// Mode 1 hides the current level's object outright; any other mode briefly shows its
		// LevelPre notification, and below level 4 the Hurdles object is removed.
		if(GameManager.Instance.selectedMode==1) {
			Debug.Log("If condition");
			GameObject.Find("Level"+GameManager.Instance.currentLevel).SetActive(false);
		}else {
			StartCoroutine(showNotification(GameObject.Find("LevelPre"+GameManager.Instance.currentLevel)));

			if(GameManager.Instance.currentLevel<4) {
				GameObject.Find("Hurdles").SetActive(false);
			}
		}
		GameManager.Instance.startTimer=true;
		
		initialTime =  Time.timeSinceLevelLoad;
		GameManager.Instance.countingStatus=true;
	}

	void Update() {
		
		// gameOver clears countingStatus, so this branch runs only once.
		if(timerTime<1 && GameManager.Instance.countingStatus) {
			gameOver();	
			GameObject.Find("FuelSound").audio.Stop();
		}
		else if(GameManager.Instance.startTimer && !GameManager.Instance.pauseStatus && GameManager.Instance.selectedMode==2){
			// Remaining time is lapTime minus the time since initialTime: 150 s after start it is
			// |150 - 180| = 30, and at 151 s it is 29, which trips the fuel warning below;
			// isFuelReserve keeps that sound from restarting every frame.
			timerTime = Mathf.Abs(Time.timeSinceLevelLoad - initialTime - lapTime);
			
			fraction = (timerTime*1000) % 100;
			seconds = timerTime % 600;
			string timeString = string.Format("{0:00}:{1:00}",seconds,fraction);
			
			if(timerTime < 30 && !isFuelReserve) {
				isFuelReserve=true;
				GameObject.Find("FuelSound").audio.Play();
			}
		}
		// A new check coroutine starts every frame; the winning one clears countingStatus before
		// it waits, so checks started on later frames do nothing.
		StartCoroutine(CheckTaskCompletion());
	}

	/// <summary>
	/// Slides the help screen away and unpauses; mode 1 starts the timer and hides Boxes, other
	/// modes show HelpDialog1 for two seconds after a one-second delay.
	/// </summary>
	IEnumerator hideHelpScreen() {
		animateDialog (helpScreen, new Vector3 (-8.7f,0f,2f));
		GameManager.Instance.pauseStatus=false;
		if(GameManager.Instance.selectedMode==1) {
			GameManager.Instance.startTimer=true;
			GameObject.Find("Boxes").SetActive(false);
		}else {

			yield return new WaitForSeconds (1);
			animateDialog (helpDialog1, new Vector3 (0,0.93f,6));

			yield return new WaitForSeconds (2);
			animateDialog (helpDialog1, new Vector3 (0,2.6f,6));
		}
	}

	void pauseButton() {
		if (!isGamePaused() ) {
			// This runs only when not paused, so the toggle gives true; pauseGame then sets it
			// true again and opens the dialog.
			GameManager.Instance.pauseStatus=!GameManager.Instance.pauseStatus;
			pauseGame();
		}
	}

	void AccelDown() {
		if (!isGamePaused() ) {
			isAccelEnabled=true;
		}	
	}

	void AccelUp() {
		if (!isGamePaused() ) {
			isAccelEnabled=false;
		}
	}

	void BreakDown() {
		if (!isGamePaused() ) {
			isBreakEnabled=true;
		}
	}

	void BreakUp() {
		if (!isGamePaused() ) {
			isBreakEnabled=false;
		}
	}

	void DriveForward() {
		if (!isGamePaused() ) {
			// Each call toggles drive, and the Nob is tweened to the upper position for drive or
			// the lower one otherwise.
			isDriveEnabled=!isDriveEnabled;

			if (isDriveEnabled) {
				iTween.MoveTo (GameObject.Find("Nob"), iTween.Hash ("position", new Vector3 (3.38f, 0.28f, 6.916002f), "islocal", true,"easeType",iTween.EaseType.easeOutBounce ,"time",0.5f));
			}
			else {
				iTween.MoveTo (GameObject.Find("Nob"), iTween.Hash ("position", new Vector3 (3.38f, -0.53f, 6.916002f), "islocal", true,"easeType",iTween.EaseType.easeOutBounce ,"time",0.5f));
			}	
		}
	}
	
	/// <summary>
	/// Alternates cameras by the parity of the shared counter: even enables cameraArray[0] with the
	/// dashboard at x = -8, odd enables cameraArray[1] with it at x = 0.
	/// </summary>
	void SetCurrentCamera() {
		if (!isGamePaused() ) {
			GameManager.Instance.currentCamera+=1;
			if (GameManager.Instance.currentCamera % 2 == 0) {
				cameraArray [0].camera.enabled = true;
				cameraArray [1].camera.enabled = false;
				dashBoard.transform.localPosition = new Vector3(-8,0,6);

			} else if (GameManager.Instance.currentCamera % 2 == 1) {
				cameraArray [0].camera.enabled = false;
				cameraArray [1].camera.enabled = true;			
				dashBoard.transform.localPosition = new Vector3(0,0,6);
			}	
		}
	}

	void DriveBack() {
		isDriveEnabled=false;
	}

	void gameOver() {
		GameManager.Instance.startTimer=false;
		GameManager.Instance.gameoverStatus = true;
		GameManager.Instance.countingStatus=false;
		gameStatus="gameover";

		GameObject.Find("GameOverSound").audio.Play();

		GameObject.Find("Main_Object").AddComponent("FinalSceneAds");
		showDialog();
	}

	void gameWin() {
		Debug.Log("GameWin");
		gameStatus="win";
		GameObject.Find("WinSound").audio.Play();
		// The level advances before progress is saved, so trackcounter holds the highest level
		// reached, capped at 6: winning level 2 with a stored 2 makes currentLevel 3 and stores 3.
		GameManager.Instance.currentLevel++;
		int counter = PlayerPrefs.GetInt("trackcounter", 0);
		
		if (counter < 6) {
			if (GameManager.Instance.currentLevel > counter) {
				counter++;				
				PlayerPrefs.SetInt("trackcounter", counter);				
			}	
		}
		GameObject.Find("Main_Object").AddComponent("FinalSceneAds");
		showDialog();
	}

	void pauseGame() {
		GameManager.Instance.pauseStatus=true;
		gameStatus="pause";
		showDialog();
	}

	/// <summary>
	/// Hides the dialog parts that do not match gameStatus, then slides it to x = 0; the tween's
	/// completion calls stopEnvironment.
	/// </summary>
	void showDialog() {
		
		if(gameStatus=="gameover") {
			winText.SetActive(false);
			pauseText.SetActive(false);
			
			resumeBtnObj.SetActive(false);
			nextLevelBtn.SetActive(false);
			
		}else if(gameStatus=="win") {
			gameOverText.SetActive(false);
			pauseText.SetActive(false);
			
			resumeBtnObj.SetActive(false);

			// After the increment in gameWin, 6 means the last level was cleared, so the next
			// button stays hidden.
			if(GameManager.Instance.currentLevel==6) {
				nextLevelBtn.SetActive(false);
			}

			
		}else if(gameStatus=="pause") {
			winText.SetActive(false);
			gameOverText.SetActive(false);
			nextLevelBtn.SetActive(false);
		}
		
		iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (0, dialogBox.transform.position.y, dialogBox.transform.position.z), "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f,"onComplete","stopEnvironment","oncompletetarget",this.gameObject));
	}

	void resumeBtn() {
		GameManager.Instance.pauseStatus=false;

		Time.timeScale=1;
		AudioListener.pause=false;
		// Sliding back out calls resetFinalDialog, which reactivates the texts and next button so
		// the next showDialog starts with them shown.
		iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (-8, dialogBox.transform.position.y, dialogBox.transform.position.z), "easeType",iTween.EaseType.easeOutBounce,"islocal",true,"time", 0.5f,"onComplete","resetFinalDialog","oncompletetarget",this.gameObject));
	}

	void mainMenuBtn() {
		Application.LoadLevel(1);
	}

	void replayBtn() {
		if(gameStatus=="win") {
			// gameWin has already advanced currentLevel, so replaying a win steps back to the
			// level just played; NextBtn's reload keeps the advance.
			GameManager.Instance.currentLevel--;
		}
		Application.LoadLevel (Application.loadedLevel);
	}

	void NextBtn() {
		Application.LoadLevel (Application.loadedLevel);
	}

	void resetFinalDialog() {
		winText.SetActive(true);
		gameOverText.SetActive(true);
		pauseText.SetActive(true);
		nextLevelBtn.SetActive(true);
	}

	IEnumerator CheckTaskCompletion() {
		Vector3 frontWheelV = new Vector3(frontWheel.transform.position.x,frontWheel.transform.position.y,frontWheel.transform.position.z);
		Vector3 rareWheelV = new Vector3(rareWheel.transform.position.x,rareWheel.transform.position.y,rareWheel.transform.position.z);
		 
			// Stage one: both wheel positions inside the CurrentLevel collider's bounds mark the
			// target caught, swap the level markers and refresh the map pin.
			if(!GameManager.Instance.isTheifCaught && GameManager.Instance.countingStatus) {
			if(GameObject.Find("CurrentLevel").collider.bounds.Contains (frontWheelV)) {
				if(GameObject.Find("CurrentLevel").collider.bounds.Contains (rareWheelV)){
					StartCoroutine(showNotification(GameObject.Find("Busted")));
					GameManager.Instance.isTheifCaught=true;
					level.SetActive(true);
					GameObject.Find("Level"+GameManager.Instance.currentLevel).SetActive(false);
					levelMapIndicator();
				}
			}
		}else if(GameManager.Instance.isTheifCaught && GameManager.Instance.countingStatus) {
			// Stage two: both wheels inside the Police bounds end the round, with the flags
			// cleared before the waits so no later check repeats this.
			if(GameObject.Find("Police").collider.bounds.Contains (frontWheelV)) {
				if(GameObject.Find("Police").collider.bounds.Contains (rareWheelV)){
					GameManager.Instance.isTheifCaught=false;
					GameManager.Instance.startTimer=false;
					GameManager.Instance.gameoverStatus=true;
					GameManager.Instance.countingStatus=false;
					
					iTween.MoveTo(GameObject.Find("Complete"),iTween.Hash("position",new Vector3 (0,0,6),"islocal",true,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));
					yield return new WaitForSeconds(2);

					iTween.MoveTo(GameObject.Find("Complete"),iTween.Hash("position",new Vector3 (-10,0,6),"islocal",true,"easeType",iTween.EaseType.linear,"time",0.1f,"onComplete","gameWin123","oncompletetarget",this.gameObject));
					yield return new WaitForSeconds(1);
					gameWin();
				}
			}
		}

	}

	public bool isGamePaused() {
		if (GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus) {
			return true;
		}
		else {
			return false;
		}
	}

	IEnumerator loadBoxes(int num) {
		Debug.Log("Box number "+num);
		GameObject.Find("Box"+num).SetActive(false);
		GameManager.Instance.numBoxes++;

		GameObject.Find("BoxSound").audio.Play();
		// Every third box resets the count, shows HelpDialog2 for two seconds and then restarts
		// the countdown from now.
		if(GameManager.Instance.numBoxes==3) {
			GameManager.Instance.numBoxes=0;
		
			animateDialog (GameObject.Find("HelpDialog2"), new Vector3 (0,0.93f,6));
			yield return new WaitForSeconds (2);
			animateDialog (GameObject.Find("HelpDialog2"), new Vector3 (0,2.6f,6));
			GameManager.Instance.startTimer=true;
			initialTime =  Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus=true;
		}
	}

	IEnumerator showNotification(GameObject gameObj) {
		animateDialog (gameObj, new Vector3 (0,0,6));
		yield return new WaitForSeconds (2);
		animateDialog (gameObj, new Vector3 (-8,0,6));
	}

	void animateDialog(GameObject gameObj,Vector3 points){
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
	}

	/// <summary>
	/// Freezes play behind the dialog; resumeBtn restores timeScale and audio.
	/// </summary>
	IEnumerator stopEnvironment() {
		Debug.Log("Stop Environment called!");
		AudioListener.pause=true;
		Time.timeScale=0;
		yield return new WaitForSeconds(1);
	}

	void resumeEnvironment() {
		Time.timeScale=1;
	}

	void levelMapIndicator() {
		GameObject indicatorObj = GameObject.Find("Pin");
		
		GameManager.Instance.ZoomInOutModifier(indicatorObj,0.5f,40,1f,40);
	}
}
