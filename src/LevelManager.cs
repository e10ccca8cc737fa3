/*
 * Runs the checkpoint sequence of a level. Start sets how many checkpoints the level needs and
 * which levelsArray entry shows first, and entering a TargetArrow1 trigger tagged progress parks
 * the player, hides the UI and plays that checkpoint's animation. After five seconds postAnimation
 * scores the point, then either flags the win or sets levelActive so the next Update shows the
 * following entry.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	public GameObject player;
	public GameObject Ui;
	public GameObject[] camerArray;
	public GameObject[] levelsArray;
	private GameObject dumyObject;
	private Vector3 dummyPlayerPos;
	private bool isCollided;

	void Start () {
	
		levelMangaerInfo ();
		GameManager.Instance.curretPoints=0;
	}
	
	void Update () {
		if(isCollided)
		{
			// While a checkpoint plays and the body is not kinematic, velocity is cut by 10% per
			// frame, so 10 becomes 9, then 8.1.
			if(!player.GetComponent<Rigidbody>().isKinematic)
			{
				player.rigidbody.velocity=player.rigidbody.velocity*0.90f;
			}
		}
		if (GameManager.Instance.levelActive) {
			GameManager.Instance.levelActive=false;
			activeLevel();			
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("name is "+collision.gameObject.transform.name);
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.transform.name=="TargetArrow1" && other.tag=="progress")
		{
			isCollided=true;
			
			// Retagging stops the same trigger from starting the sequence again.
			other.tag="reached";
			camerArray[0].camera.enabled=false;
			camerArray[1].camera.enabled=false;
			Ui.SetActive(false);
			other.gameObject.transform.parent.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			dumyObject=other.gameObject.transform.parent.gameObject.transform.GetChild(0).gameObject;
			dummyPlayerPos=player.transform.position;
			if(other.gameObject.transform.parent.gameObject.tag=="fire")
			{	
				iTween.MoveTo(dumyObject,iTween.Hash("y",dumyObject.transform.localPosition.y-3.0f,"easeType",iTween.EaseType.linear,"time",6.0f,"islocal",true));
			}
			// The position saved above lets postAnimation put the player back after the
			// five-second animation at playDummyPos.
			player.transform.position=GameObject.Find("playDummyPos").transform.position;
		   	player.GetComponent<Rigidbody>().isKinematic=true;
			StartCoroutine(postAnimation(other.gameObject));		
		}
	}


	IEnumerator postAnimation(GameObject level)
	{
		Debug.Log("complete huaa");
		yield return new WaitForSeconds(5.0f);
		GameManager.Instance.curretPoints++;
		level.tag="complete";
		level.transform.parent.gameObject.SetActive(false);
		camerArray[0].camera.enabled=true;
		if(GameManager.Instance.curretPoints==GameManager.Instance.totalPoints)
		{
			Time.timeScale=1.0f;
			player.GetComponent<Rigidbody>().isKinematic=false;
			GameManager.Instance.isGameWin=true;
			player.transform.position=dummyPlayerPos;
			Ui.SetActive(true);
		}
		else
		{
			// Update reads levelActive on a later frame, after the increment below, so activeLevel
			// shows the next entry: in level 2 the first point raises noOfLevelTobeActive from 2
			// to 3 and activates levelsArray[2].
			GameManager.Instance.levelActive=true;
			Time.timeScale=1.0f;
			player.GetComponent<Rigidbody>().isKinematic=false;
			camerArray[0].camera.enabled=true;
			player.transform.position=dummyPlayerPos;
			Ui.SetActive(true);
			isCollided=false;
			GameManager.Instance.noOfLevelTobeActive++;
		}
	}
	
	void levelMangaerInfo()
	{
		// Each level gets a 1-based levelsArray index to show first and the checkpoint count
		// needed to win; levels outside 1 to 10 leave both unchanged.
		switch(GameManager.Instance.currentLevel)
		{
		case 1:
		{
			GameManager.Instance.totalPoints=1;
			GameManager.Instance.noOfLevelTobeActive=1;
			break;

		}
		case 2:
		{
			GameManager.Instance.noOfLevelTobeActive=2;
			GameManager.Instance.totalPoints=2;
			break;

		}
		case 3:
		{
			GameManager.Instance.noOfLevelTobeActive=4;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 4:
		{
			GameManager.Instance.noOfLevelTobeActive=5;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 5:
		{
			GameManager.Instance.noOfLevelTobeActive=6;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 6:
		{
			GameManager.Instance.noOfLevelTobeActive=12;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 7:
		{
			GameManager.Instance.noOfLevelTobeActive=10;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 8:
		{
			GameManager.Instance.noOfLevelTobeActive=11;
			GameManager.Instance.totalPoints=1;
			break;
		}
		case 9:
		{
			GameManager.Instance.noOfLevelTobeActive=7;
			GameManager.Instance.totalPoints=3;
			break;
		}
		case 10:
		{
			GameManager.Instance.noOfLevelTobeActive=13;
			GameManager.Instance.totalPoints=4;
			break;
		}

	}
	
}
void activeLevel()
{
	levelsArray[GameManager.Instance.noOfLevelTobeActive-1].SetActive(true);
}

}
