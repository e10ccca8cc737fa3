/*
 * Runs one play session of a level. Start reads the current level from GameManager, picks the
 * active level object, sets the time limit and per-piece values, finds scene objects by name and
 * starts the countdown. Update does several jobs: it counts down in selectedMode 2 and ends the
 * game at zero, passes a pending win to gameWin, slows the player while stopped, and turns the
 * three-part arm chosen by setExControls while the plus or minus button is held. UI callbacks set
 * flags here and in GameManager, and isGamePaused (paused or game over) gates most of them. Game
 * over, win and pause all open showDialog, which grows the dialog and then freezes time through
 * stopEnvironment; resume, replay, menu and next restore the time scale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controlls: MonoBehaviour
{
    private int val;
    public bool isAccelEnabled;
    public bool isBreakEnabled;
    public bool isDriveEnabled;
    private GameObject setDialog;
    public GameObject[] cameraArray;
    private int randomPatch = 0;    
    private int showSettings;
    private GameObject dialogBox;
    private GameObject gameOverText;
    private GameObject winText;
    private GameObject pauseText;
    private GameObject nextLevelBtn;
    private GameObject resumeBtnObj;
    private GameObject gameStop;
    private GameObject frontWheel;
    private GameObject rareWheel;
    private GameObject helpDialog1;
    private GameObject helpScreen;
    private GameObject level;
    private GameObject Car1onTrailer;
    private GameObject Car2onTrailer;
    private GameObject timerObject;
    private GameObject ManaulControlls;
    public GameObject parentObject;
    public GameObject[] LevelsArry;
    /// <summary>
    /// While true, Update multiplies the player's velocity by 0.9 every frame; gameOver and
    /// pauseButton set it and resumeBtn clears it.
    /// </summary>
    private bool speedZero;
    private float initialTime;
    private float saveInitialTime;
    private float lapTime;
    private float seconds;
    private float fraction;
    /// <summary>
    /// Makes the low-time FuelSound start only once per session.
    /// </summary>
    private bool isFuelReserve;
    /// <summary>
    /// Holds "gameover", "win" or "pause"; showDialog reads it to choose which texts and buttons to
    /// hide, and replayBtn reads it to undo the level advance after a win.
    /// </summary>
    private string gameStatus;
    private GameObject mainCamera;
    private GameObject animCamera;
    private GameObject PlayerObj;
    private GameObject IceBlock;
    private GameObject IceBlockOnVeh;
    private int isFirstTime;
    private GameObject Forward;
    private GameObject Reverse;
    /// <summary>
    /// Piece count for the level, always two more than the level number for levels 1 to 10; Start
    /// divides life and vanMove by it.
    /// </summary>
    private float childs;

    GameObject ExControl;
    GameObject ExLoader;
    GameObject ExHolder;
    /// <summary>
    /// The Pos and Neg flags record whether the plus or minus button is down; BExRoom, BExLoader
    /// and BExHolder say which part those buttons move, and setExControls keeps at most one of the
    /// three true.
    /// </summary>
    bool BExControlPos = false;
    bool BExControlNeg = false;
    bool BExRoom = false;
    bool BExLoader = false;
    bool BExHolder = false;
    public GameObject Arrow;
    bool gameNext;
    private GameObject click1;
    private GameObject click2;
    private GameObject click3;
    public GameObject ex_all_Controls;
    public GameObject truckControls;
    bool cameraFirst;

    /// <summary>
    /// Set by gameOver so that a later win flag is ignored.
    /// </summary>
    bool boolGameOver;
    GameObject one;
    GameObject two;
    GameObject three;

    public GameObject[] adObj;

    public virtual void Start()
    {

        // GameObject.Find returns only active objects, so each object is looked up before it is
        // hidden; the gear, settings, click and manual objects below follow the same order. These
        // three stay hidden until the level 1 tutorial zone is reached.
        one = GameObject.Find("1");
        two = GameObject.Find("20");
        three = GameObject.Find("3");

        one.SetActive(false);
        two.SetActive(false);
        three.SetActive(false);

        boolGameOver = false;

        // levelActiveInfo must run before enableLevels, which reads the noOfLevelTobeActive value
        // it sets.
        levelActiveInfo();
        cameraFirst = true;
        toturialActive();
        speedZero = false;
        gameNext = false;

        BExControlPos = false;
        BExControlNeg = false;
        BExRoom = false;
        BExLoader = false;
        BExHolder = false;

        ExControl = GameObject.Find("Base");
        ExLoader = GameObject.Find("Arm");
        ExHolder = GameObject.Find("Basket1");

        GameManager.Instance.pauseG = false;
        GameManager.Instance.winG = false;
        GameManager.Instance.overG = false;


        Forward = GameObject.Find("GearD");
        Reverse = GameObject.Find("GearR");
        Reverse.SetActive(false);

        if (GameManager.Instance.currentLevel == 1)
            childs = 3;
        else if (GameManager.Instance.currentLevel == 2)
            childs = 4;
        else if (GameManager.Instance.currentLevel == 3)
            childs = 5;
        else if (GameManager.Instance.currentLevel == 4)
            childs = 6;
        else if (GameManager.Instance.currentLevel == 5)
            childs = 7;
        else if (GameManager.Instance.currentLevel == 6)
            childs = 8;
        else if (GameManager.Instance.currentLevel == 7)
            childs = 9;
        else if (GameManager.Instance.currentLevel == 8)
            childs = 10;
        else if (GameManager.Instance.currentLevel == 9)
            childs = 11;
        else if (GameManager.Instance.currentLevel == 10)
            childs = 12;

        // Example: at level 1 childs is 3, so life is 230 / 3 ≈ 76.67 and vanMove is 2 / 3 ≈ 0.67.
        // The division is done in float because childs is a float.
        GameManager.Instance.life = 230 / childs;
        GameManager.Instance.vanMove = 2 / childs;

        setDialog = GameObject.Find("SettingDialog");
        setDialog.SetActive(false);
        showSettings = 1;
        // GetInt returns 0 when the key is absent, so the first run stores 2 and later runs read
        // 2.
        isFirstTime = PlayerPrefs.GetInt("FirstTime");

        if (isFirstTime == 0)
            PlayerPrefs.SetInt("FirstTime", 2);

        enableLevels();

        click1 = GameObject.Find("click1");
        click2 = GameObject.Find("click2");
        click3 = GameObject.Find("click3");
        click1.SetActive(false);
        click2.SetActive(false);
        click3.SetActive(false);
        GameManager.Instance.sulphateCounter = 0;
        Time.timeScale = 1.0f;
        isAccelEnabled = false;
        isBreakEnabled = false;
        isDriveEnabled = true;
        AudioListener.pause = false;
        // SetCurrentCamera increments before it chooses, so starting from 0 it enables the first
        // camera.
        GameManager.Instance.currentCamera = 0;
        SetCurrentCamera();
        GameManager.Instance.numBoxes = 0;
        dialogBox = GameObject.Find("DialogBox");
        gameOverText = GameObject.Find("GameOverText");
        resumeBtnObj = GameObject.Find("ResumeBtn");
        winText = GameObject.Find("WinText");
        pauseText = GameObject.Find("PauseText");
        frontWheel = GameObject.Find("WheelFR");

        ManaulControlls = GameObject.Find("Manual");
        rareWheel = GameObject.Find("WheelRR");
        helpDialog1 = GameObject.Find("HelpDialog1");
        nextLevelBtn = GameObject.Find("NextButton");
        helpScreen = GameObject.Find("HelpScreen");
        timerObject = GameObject.Find("TimerTxt");
        level = GameObject.Find("Level");
        mainCamera = GameObject.Find("Main_Camera");
        PlayerObj = GameObject.Find("Player");
        ManaulControlls.SetActive(false);

        // Seconds allowed for each level, counted down in Update: 160 at level 1, rising by 20 per
        // level to 300 at level 8, then 350 and 450.
        if (GameManager.Instance.currentLevel == 1)
            lapTime = 160;
        else if (GameManager.Instance.currentLevel == 2)
            lapTime = 180;
        else if (GameManager.Instance.currentLevel == 3)
            lapTime = 200;
        else if (GameManager.Instance.currentLevel == 4)
            lapTime = 220;
        else if (GameManager.Instance.currentLevel == 5)
            lapTime = 240;
        else if (GameManager.Instance.currentLevel == 6)
            lapTime = 260;
        else if (GameManager.Instance.currentLevel == 7)
            lapTime = 280;
        else if (GameManager.Instance.currentLevel == 8)
            lapTime = 300;
        else if (GameManager.Instance.currentLevel == 9)
            lapTime = 350;
        else if (GameManager.Instance.currentLevel == 10)
            lapTime = 450;
        


        // This is the starting display value. Outside selectedMode 2, Update does not recalculate
        // it, so nothing in this class brings it below 1.
        GameManager.Instance.timerTime = 220;
        isFuelReserve = false;
        GameManager.Instance.countingStatus = false;
        GameManager.Instance.pauseStatus = false;
        GameManager.Instance.gameoverStatus = false;
        GameManager.Instance.startTimer = false;
        GameManager.Instance.isTheifCaught = false;

        // helpEnable only decides whether saveInitialTime is recorded and NotificationEnabler
        // runs. The lines after this block start the countdown either way, timed from this point.
        if (GameManager.Instance.helpEnable)
        {

        }
        else
        {
            initialTime = Time.timeSinceLevelLoad;
            saveInitialTime = Time.timeSinceLevelLoad;
            GameManager.Instance.countingStatus = true;
            GameManager.Instance.pauseStatus = false;
            GameManager.Instance.gameoverStatus = false;
            GameManager.Instance.startTimer = true;
            NotificationEnabler();
        }
        GameManager.Instance.countingStatus = true;
        GameManager.Instance.pauseStatus = false;
        GameManager.Instance.gameoverStatus = false;
        GameManager.Instance.startTimer = true;
        initialTime = Time.timeSinceLevelLoad;
    }

    public virtual void toturialActive()
    {
    }


    public virtual void NotificationEnabler()
    {


    }


    // Update is called once per frame
    public virtual void Update()
    {
        
        // gameOver clears countingStatus, which keeps this branch from repeating on the next
        // frame.
        if (GameManager.Instance.timerTime < 1 && GameManager.Instance.countingStatus)
        {
            speedZero = true;
            gameOver();
            GameObject.Find("FuelSound").audio.Stop();
        }
        else if (GameManager.Instance.startTimer && GameManager.Instance.pauseStatus == false&& GameManager.Instance.selectedMode == 2)
        {
            
            // Remaining seconds = lapTime minus the elapsed time, truncated. Example: lapTime 160
            // at 35.7 s elapsed gives 124. The countdown only runs in selectedMode 2. Time past the
            // limit gives zero or less, which ends the game.
            GameManager.Instance.timerTime = (int)(lapTime - (Time.timeSinceLevelLoad - initialTime));
            // The reserve warning sound starts once, when fewer than 30 seconds remain.
            if (GameManager.Instance.timerTime < 30 && isFuelReserve == false)
            {
                isFuelReserve = true;
                GameObject.Find("FuelSound").audio.Play();
            }

        }

        // The win flag is cleared before gameWin runs so the win is handled only once; after a
        // game over the flag stays set and is ignored.
        if (GameManager.Instance.isGameWin == true && !boolGameOver)
        {
            GameManager.Instance.isGameWin = false;
            GameManager.Instance.winG = true;

            gameWin();
        }

        // Slows the player step by step: 10 m/s becomes 9, then 8.1 and so on each frame, rather
        // than stopping the body at once.
        if (speedZero == true)
            PlayerObj.rigidbody.velocity = PlayerObj.rigidbody.velocity * 0.9f;

        // Only one branch runs per frame. With both buttons held the plus branch wins because it
        // is tested first. Each step is one degree per frame, so turning speed follows the frame
        // rate.
        if (BExControlPos == true && BExRoom == true)
        {

            // The Base turns on its local Z axis with no limit.
            ExControl.transform.localEulerAngles = ExControl.transform.localEulerAngles + new Vector3(0, 0, 1);

        }
        else if (BExControlNeg == true && BExRoom == true)
        {

            ExControl.transform.localEulerAngles = ExControl.transform.localEulerAngles - new Vector3(0, 0, 1);

        }
        else if (BExControlPos == true && BExLoader == true)
        {
            // Euler angles come back in the range 0 to 360, so values over 180 are shifted down to
            // give -180 to 180; for example 350 becomes -10. The arm is kept between -40 and 0
            // degrees.
            float x = ExLoader.transform.localEulerAngles.x;
            x = (x <= 180 ? x : x - 360);

            if (x > -40)
            {

                // The basket turns the opposite way by the same one-degree step as the arm.
                ExLoader.transform.localEulerAngles = ExLoader.transform.localEulerAngles - new Vector3(1, 0, 0);

                ExHolder.transform.localEulerAngles = ExHolder.transform.localEulerAngles + new Vector3(1, 0, 0);
            }

        }
        else if (BExControlNeg == true && BExLoader == true)
        {
            float x = ExLoader.transform.localEulerAngles.x;
            x = (x <= 180 ? x : x - 360);

            // The minus button turns x back toward 0 and stops there.
            if (x < 0)
            {

                ExLoader.transform.localEulerAngles = ExLoader.transform.localEulerAngles + new Vector3(1, 0, 0);

                ExHolder.transform.localEulerAngles = ExHolder.transform.localEulerAngles - new Vector3(1, 0, 0);
            }



        }
        else if (BExControlPos == true && BExHolder == true)
        {
            Debug.Log("Enter in");
            // Only the basket turns here, on its local Z axis, with no limit.
            ExHolder.transform.localEulerAngles = ExHolder.transform.localEulerAngles - new Vector3(0, 0, 1);

        }
        else if (BExControlNeg == true && BExHolder == true)
        {
            ExHolder.transform.localEulerAngles = ExHolder.transform.localEulerAngles + new Vector3(0, 0, 1);

        }

        if (Arrow.activeSelf == true)
            Arrow.transform.LookAt(GameObject.Find("TargetArrow1").transform);
  
        activeLevelTutorial();



    }


    /// <summary>
    /// Runs each frame. Once both the front and rear wheel positions lie inside the bounds of the
    /// LevelTutorial collider while counting is on, it tags that object "complete" so the block
    /// runs once. On level 1 it also reveals the three hidden objects and hides the arrow, and it
    /// then switches to the second camera. currentCamera is set to 0 so the next SetCurrentCamera
    /// press returns to the first camera.
    /// </summary>
    public virtual void activeLevelTutorial()
    {
        Vector3 frontWheelV = new Vector3(frontWheel.transform.position.x, frontWheel.transform.position.y, frontWheel.transform.position.z);
        Vector3 rareWheelV = new Vector3(rareWheel.transform.position.x, rareWheel.transform.position.y, rareWheel.transform.position.z);

        if (GameManager.Instance.countingStatus == true && GameObject.Find("LevelTutorial") != null)
            if (GameObject.Find("LevelTutorial").collider.bounds.Contains(frontWheelV))
                if (GameObject.Find("LevelTutorial").collider.bounds.Contains(rareWheelV))
                    if (GameObject.Find("LevelTutorial").tag != "complete")
                    {
                        GameObject.Find("LevelTutorial").tag = "complete";
                        if (GameManager.Instance.currentLevel == 1)
                        {
                            one.SetActive(true);
                            two.SetActive(true);
                            three.SetActive(true);
                            Arrow.SetActive(false);
                        }

                        Debug.Log("EnterCamera");
                        cameraArray[0].camera.enabled = false;
                        cameraArray[1].camera.enabled = true;
                        GameManager.Instance.currentCamera = 0;
                    }


    }

    public virtual void pauseButton()
    {
        // This point is reached only when the game is neither paused nor over, so the toggle
        // always sets pauseStatus to true; pauseGame then sets it true again.
        if (!isGamePaused())
        {
            GameManager.Instance.pauseG = true;
            GameManager.Instance.pauseStatus = !GameManager.Instance.pauseStatus;
            speedZero = true;
            pauseGame();

        }

    }

    public virtual void AccelDown()
    {
        // Presses and releases are ignored while paused, so a release during a pause leaves the
        // flag as it was.
        if (!isGamePaused())
            isAccelEnabled = true;
    }

    public virtual void AccelUp()
    {
        if (!isGamePaused())
            isAccelEnabled = false;
    }

    public virtual void BreakDown()
    {
        if (!isGamePaused())
            isBreakEnabled = true;
    }

    public virtual void BreakUp()
    {
        if (!isGamePaused())
            isBreakEnabled = false;
    }

    public virtual void DriveForward()
    {
        if (!isGamePaused())
        {
            // Each press toggles the gear, and the GearD and GearR indicators show the current
            // one.
            isDriveEnabled = !isDriveEnabled;

            if (isDriveEnabled)
            {
                Reverse.SetActive(false);
                Forward.SetActive(true);
            }
            else
            {
                Forward.SetActive(false);
                Reverse.SetActive(true);
            }
        }
    }

    public virtual void SetCurrentCamera()
    {
        if (!isGamePaused())
        {
            // The counter takes the values 1 and 2 in turn: 1 shows camera 0, and 2 shows camera 1
            // and wraps the counter back to 0.
            GameManager.Instance.currentCamera = GameManager.Instance.currentCamera + 1;

            if (GameManager.Instance.currentCamera == 1)
            {
                cameraArray[0].camera.enabled = true;
                cameraArray[1].camera.enabled = false;

            }
            else if (GameManager.Instance.currentCamera == 2)
            {
                cameraArray[0].camera.enabled = false;
                cameraArray[1].camera.enabled = true;
                GameManager.Instance.currentCamera = 0;
            }
        }
    }

    public virtual void DriveBack()
    {
        // Sets reverse without touching the gear indicators that DriveForward updates.
        isDriveEnabled = false;
    }

    public virtual void gameOver()
    {
        // Marks the end both here and in GameManager, plays the sound, opens the dialog in its
        // game-over form, and shows adObj[1] unless the remove-ads preference is set.
        boolGameOver = true;

        GameManager.Instance.overG = true;

        GameManager.Instance.isTheifCaught = false;
        GameManager.Instance.startTimer = false;
        GameManager.Instance.gameoverStatus = true;
        GameManager.Instance.countingStatus = false;
        gameStatus = "gameover";
        GameObject.Find("GameOverSound").audio.Play();
        showDialog();

        if (!PlayerPrefsX.GetBool("sandexcavator_unlock_remove_ads"))
            adObj[1].SetActive(true);
       
    }

    public virtual void gameWin()
    {
        // CountRateUs counts wins across sessions.
        PlayerPrefs.SetInt("CountRateUs", PlayerPrefs.GetInt("CountRateUs") + 1);
        GameManager.Instance.winG = true;

        gameStatus = "win";
        GameManager.Instance.pauseStatus = true;
        showDialog();
        // The level advances after showDialog, so showDialog's level-10 check sees the level just
        // won. replayBtn steps it back, and NextBtn reloads the scene to play the new level.
        GameManager.Instance.currentLevel = GameManager.Instance.currentLevel + 1;

        // trackcounter holds the highest level reached, capped at 10, and grows by one only when
        // the new level is above it. Example: with a counter of 3, winning level 3 makes the level
        // 4, so the counter becomes 4; winning level 2 afterwards makes the level 3 and leaves the
        // counter at 4.
        int counter = PlayerPrefs.GetInt("trackcounter",0);
        GameObject.Find("WinSound").audio.Play();
        if(counter < 10)
        {
            if(GameManager.Instance.currentLevel >  counter)
            {
                counter++;
                PlayerPrefs.SetInt("trackcounter",counter);
            }
            
        }

        if (!PlayerPrefsX.GetBool("sandexcavator_unlock_remove_ads"))
            adObj[2].SetActive(true);
    }

    public virtual void pauseGame()
    {
        // Unlike pauseButton, this sets pauseStatus directly.
        GameManager.Instance.pauseStatus = true;
        gameStatus = "pause";
        showDialog();

        if (!PlayerPrefsX.GetBool("sandexcavator_unlock_remove_ads"))
            adObj[0].SetActive(true);

    }

    public virtual void showDialog()
    {
        // Each status hides the texts and buttons that belong to the other two; resetFinalDialog
        // turns them back on after a resume.
        if (gameStatus == "gameover")
        {
            winText.SetActive(false);
            pauseText.SetActive(false);
            resumeBtnObj.SetActive(false);
            nextLevelBtn.SetActive(false);

        }
        else if (gameStatus == "win")
        {
            gameOverText.SetActive(false);
            pauseText.SetActive(false);
            resumeBtnObj.SetActive(false);

            // gameWin advances currentLevel only after this call, so this check is true after
            // winning level 10, the last one.
            if (GameManager.Instance.currentLevel == 10)
            {
              
               nextLevelBtn.SetActive(false);
            }

        }
        else if (gameStatus == "pause")
        {
            winText.SetActive(false);
            gameOverText.SetActive(false);
            nextLevelBtn.SetActive(false);
        }
        // The dialog is placed in front and grown to full scale over 0.1 s. stopEnvironment
        // freezes time only when that tween completes, because a tween using scaled time cannot
        // finish at a time scale of 0.
        dialogBox.transform.localPosition = new Vector3(-0.004f, 0.004f, 6);
        iTween.ScaleTo(dialogBox, iTween.Hash("x", 1, "y", 1, "easeType", iTween.EaseType.linear, "islocal", true, "time", 0.1f, "onComplete", "stopEnvironment", "oncompletetarget", gameObject));

        // resumeBtn destroys this component again.
        GameObject.Find("ResettingObject").AddComponent("FinalSceneAds");
    }

    public virtual void resumeBtn()
    {
        // All dialog buttons do nothing while rateUsTrue is set.
        if (!GameManager.Instance.rateUsTrue)
        {
            Debug.Log("Resume button clicked !");
            speedZero = false;
            GameManager.Instance.pauseStatus = false;
            // The time scale is restored before the shrink tween starts, because that tween uses
            // scaled time; resetFinalDialog runs when it finishes.
            Time.timeScale = 1.0f;
            AudioListener.pause = false;
            iTween.ScaleTo(dialogBox, iTween.Hash("x", 0, "y", 0, "easeType", iTween.EaseType.linear, "islocal", true, "time", 0.2f, "onComplete", "resetFinalDialog", "oncompletetarget", gameObject));
            Destroy(GameObject.Find("ResettingObject").GetComponent("FinalSceneAds"));

            adObj[0].SetActive(false);
        }
    }

    public virtual void mainMenuBtn()
    {
        if (!GameManager.Instance.rateUsTrue)
        {
            Time.timeScale = 1.0f;

            // Loads scene index 1 with the time scale reset to 1, since stopEnvironment left it at
            // 0.
            Application.LoadLevel(1);
        }
    }

    public virtual void replayBtn()
    {
        // gameWin has already advanced the level, so replaying after a win steps it back to the
        // level just played.
        if (gameStatus == "win" && !GameManager.Instance.rateUsTrue)
            GameManager.Instance.currentLevel = GameManager.Instance.currentLevel - 1;

        if (!GameManager.Instance.rateUsTrue)
        {
            Time.timeScale = 1.0f;

            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public virtual IEnumerator NextBtn()
    {
        if (!GameManager.Instance.rateUsTrue)
        {
            // The time scale must be 1 again for the 2.5 s button slides and the 5 s wait, both of
            // which run on scaled time. The same scene is then reloaded, and it picks up the level
            // that gameWin advanced.
            Time.timeScale = 1.0f;
            GameManager.Instance.nextlevel = true;
            iTween.MoveTo(GameObject.Find("RestartBtn"), iTween.Hash("position", new Vector3(7, GameObject.Find("RestartBtn").transform.position.y, GameObject.Find("RestartBtn").transform.position.z), "time", 2.5f, "islocal", true));
            iTween.MoveTo(GameObject.Find("MainMenuBtn"), iTween.Hash("position", new Vector3(-7, GameObject.Find("MainMenuBtn").transform.position.y, GameObject.Find("MainMenuBtn").transform.position.z), "time", 2.5f, "islocal", true));
            iTween.MoveTo(GameObject.Find("NextButton"), iTween.Hash("position", new Vector3(7, GameObject.Find("NextButton").transform.position.y, GameObject.Find("NextButton").transform.position.z), "time", 2.5f, "islocal", true));

            (PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = false;

            yield return new WaitForSeconds(5.0f);

            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public virtual void resetFinalDialog()
    {
        winText.SetActive(true);
        gameOverText.SetActive(true);
        pauseText.SetActive(true);
        nextLevelBtn.SetActive(true);
    }

    /// <summary>
    /// True while paused or after game over; most input handlers check it first.
    /// </summary>
    public virtual bool isGamePaused()
    {
        return GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus;
    }

    public virtual void loadCars(int num)
    {
        // Hides Luguage, clears numBoxes, shows the Loaded notice and plays BoxSound.
        Debug.Log("LoadCar");
        GameObject.Find("Luguage").SetActive(false);
        GameManager.Instance.numBoxes = 0;

        StartCoroutine(showNotification(GameObject.Find("Loaded")));

        GameObject.Find("BoxSound").audio.Play();
    }

    public virtual IEnumerator showNotification(GameObject gameObj)
    {
        // pauseStatus stays true for the whole three seconds (slide in, 2 s shown, slide out, 1
        // s), which blocks driving and arm input through isGamePaused.
        GameManager.Instance.pauseStatus = true;
        animateDialog(gameObj, new Vector3(0, 0, 6));

        yield return new WaitForSeconds(2.0f);

        animateDialog(gameObj, new Vector3(-8, 0, 6));

        yield return new WaitForSeconds(1.0f);

        GameManager.Instance.pauseStatus = false;
    }

    public virtual void animateDialog(GameObject gameObj,Vector3 points)
    {
        // ignoretimescale lets the slide run even while stopEnvironment holds time at 0.
        iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "ignoretimescale", true));
    }

    public virtual void showHelpScreen()
    {
        if (!GameManager.Instance.pauseStatus)
        {
            // Does nothing while paused; opening the help screen clears helpEnable and pauses
            // until hideHelpScreen.
            GameManager.Instance.helpEnable = false;
            GameManager.Instance.pauseStatus = true;
            animateDialog(GameObject.Find("HelpScreen"), new Vector3(0, 0, 6));
        }
    }

    public virtual void hideHelpScreen()
    {
        animateDialog(GameObject.Find("HelpScreen"), new Vector3(-8, 0, 6));
        // Closing the help screen restarts counting and clears both the pause and game-over
        // status.
        GameManager.Instance.countingStatus = true;
        GameManager.Instance.pauseStatus = false;
        GameManager.Instance.gameoverStatus = false;
        NotificationEnabler();
    }

    public virtual IEnumerator stopEnvironment()
    {
        Debug.Log("Stop Environment called!");
        // Called by iTween when the dialog finishes growing; pauses all audio and freezes scaled
        // time.
        AudioListener.pause = true;
        Time.timeScale= 0;

        yield return new WaitForSeconds(1.0f);
    }

    public virtual void resumeEnvironment()
    {
        // Reverses stopEnvironment.
        Time.timeScale= 1.0f;
        AudioListener.pause = false;
    }

    public virtual void enableLevels()
    {
        // Keeps only LevelsArry[noOfLevelTobeActive - 1] active among the first 16 entries.
        // Example: level 3 maps to 4, so index 3 stays on.
        for (int i = 0; i < 16; i++)
            if (i != GameManager.Instance.noOfLevelTobeActive - 1)
                LevelsArry[i].SetActive(false);

        GameManager.Instance.isGameActive = true;
      
    }

    public virtual void left()
    {
        // Each steering flag is true only while its button is held.
        GameManager.Instance.left = true;
    }

    public virtual void leftup()
    {
        GameManager.Instance.left = false;
    }

    public virtual void right()
    {
        GameManager.Instance.right = true;
    }

    public virtual void rightup()
    {
        GameManager.Instance.right = false;
    }

    public virtual void Switchuser()
    {
        // Alternates by parity: an even count hides the manual controls and enables WheelRotate,
        // an odd count does the reverse, and then the count advances. Starting from 0, the first
        // press gives WheelRotate and the second gives the manual controls.
        if (GameManager.Instance.controlls % 2 == 0)
        {
            ManaulControlls.SetActive(false);
            (PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = true;
        }
        else
        {
            (PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = false;
            ManaulControlls.SetActive(true);
        }
        GameManager.Instance.controlls++;

    }

    public virtual void settingDialog()
    {
        if (!GameManager.Instance.pauseStatus)
        {
            // showSettings alternates between 1 (hidden) and 2 (shown); nothing changes while
            // paused.
            if (showSettings == 2)
            {
                setDialog.SetActive(false);
                showSettings = 1;
            }
            else if (showSettings == 1)
            {
                setDialog.SetActive(true);
                showSettings++;
            }
        }
    }

    public virtual void setExControls(int i)
    {
        if (!isGamePaused())
        {
            // 1 selects Base, 2 selects Arm and 3 selects Basket1 for the plus and minus buttons,
            // lighting the matching click marker; any other value changes nothing.
            if (i == 1)
            {
                BExRoom = true;
                BExLoader = false;
                BExHolder = false;
                click1.SetActive(true);
                click2.SetActive(false);
                click3.SetActive(false);
            }
            else if (i == 2)
            {
                BExRoom = false;
                BExLoader = true;
                BExHolder = false;
                click1.SetActive(false);
                click2.SetActive(true);
                click3.SetActive(false);

            }
            else if (i == 3)
            {
                BExRoom = false;
                BExLoader = false;
                BExHolder = true;
                click1.SetActive(false);
                click2.SetActive(false);
                click3.SetActive(true);

            }
        }

    }

    public virtual void positiveDown()
    {
        if (!isGamePaused())
        {
            // MachineSound plays while a button is held and stops on release.
            if (!GameObject.Find("MachineSound").audio.isPlaying)
                GameObject.Find("MachineSound").audio.Play();

            BExControlPos = true;
        }

    }

    public virtual void positiveUp()
    {
        if (!isGamePaused())
        {
            if (GameObject.Find("MachineSound").audio.isPlaying)
                GameObject.Find("MachineSound").audio.Stop();

            BExControlPos = false;
        }

    }

    public virtual void negativeDown()
    {
        if (!isGamePaused())
        {
            if (!GameObject.Find("MachineSound").audio.isPlaying)
                GameObject.Find("MachineSound").audio.Play();

            BExControlNeg = true;
        }

    }

    public virtual void negativeUp()
    {
        if (!isGamePaused())
        {
            if (GameObject.Find("MachineSound").audio.isPlaying)
                GameObject.Find("MachineSound").audio.Stop();

            BExControlNeg = false;
        }

    }

    public virtual void levelActiveInfo()
    {
        int level = GameManager.Instance.currentLevel;

        // Maps each level from 1 to 10 to a 1-based LevelsArry slot; any other level leaves the
        // earlier value.
        if (level == 1) 
            GameManager.Instance.noOfLevelTobeActive = 1;
        else if (level == 2)
            GameManager.Instance.noOfLevelTobeActive = 2;
        else if (level == 3)
            GameManager.Instance.noOfLevelTobeActive = 4;
        else if (level == 4)
            GameManager.Instance.noOfLevelTobeActive = 5;
        else if (level == 5)
            GameManager.Instance.noOfLevelTobeActive = 6;
        else if (level == 6)
            GameManager.Instance.noOfLevelTobeActive = 12;
        else if (level == 7)
            GameManager.Instance.noOfLevelTobeActive = 10;
        else if (level == 8)
            GameManager.Instance.noOfLevelTobeActive = 11;
        else if (level == 9)
            GameManager.Instance.noOfLevelTobeActive = 7;
        else if (level == 10)
            GameManager.Instance.noOfLevelTobeActive = 13;
    }

    public virtual void Hide_TruckControls_Methods()
    {
        // Swaps the truck control panel for the arm panel; Hide_CraneControls_Methods swaps them
        // back.
        truckControls.SetActive(false);
        ex_all_Controls.SetActive(true);
    }

    public virtual void Hide_CraneControls_Methods()
    {
        ex_all_Controls.SetActive(false);
        truckControls.SetActive(true);

    }

    public virtual void Main()
    {
        // Resets only the cached field; the stored FirstTime preference is left as it is.
        isFirstTime = 0;
    }

}
