using UnityEngine;

/// <summary>
/// The state every screen shares. Made on first use and kept across scene loads, so the colour and
/// the level chosen on one screen reach the next.
/// </summary>
public class GameManager {
	static GameManager instance;

	public static GameManager Instance {
		get {
			if(instance==null)
				instance=new GameManager();
			return instance;
		}
	}

	public int carColorNumber;
	public int currentCamera;
	public int numBoxes;
	public int selectedMode;
	// Every level table starts at 1.
	public int currentLevel=1;
	public int curretPoints;
	public int totalPoints;
	public int noOfLevelTobeActive;
	public int controlls;
	public int sulphateCounter;
	// Whole seconds left, shown by UpdateText.
	public int timerTime;
	public float life;
	public float vanMove;
	public bool countingStatus;
	public bool pauseStatus;
	public bool gameoverStatus;
	public bool startTimer;
	public bool isTheifCaught;
	public bool levelActive;
	public bool isGameWin;
	public bool pauseG;
	public bool winG;
	public bool overG;
	public bool helpEnable;
	public bool nextlevel;
	public bool rateUsTrue;
	public bool isGameActive;
	public bool left;
	public bool right;

	/// <summary>
	/// Draws the eye to obj with one pulse: it zooms in by zoomInPercent of its scale over
	/// zoomInTime seconds, then out by zoomOutPercent over zoomOutTime.
	/// </summary>
	public void ZoomInOutModifier(GameObject obj,float zoomInTime,float zoomInPercent,float zoomOutTime,float zoomOutPercent) {
		Vector3 scale=obj.transform.localScale;
		float zoomedIn=1+zoomInPercent/100;
		float zoomedOut=zoomedIn-zoomOutPercent/100;
		iTween.ScaleTo(obj,iTween.Hash("x",scale.x*zoomedIn,"y",scale.y*zoomedIn,"time",zoomInTime));
		iTween.ScaleTo(obj,iTween.Hash("x",scale.x*zoomedOut,"y",scale.y*zoomedOut,"time",zoomOutTime,"delay",zoomInTime));
	}
}
