/*
 * Applies the chosen excavator paint at start, then reports the gameplay screen to the ads service
 * and hides its banner.
 */
using UnityEngine;

public class Main_Object : MonoBehaviour {
	private GameObject setPlayerPos;
	private int randomPos;
	
	public GameObject ExcavatorBody;
	public GameObject ExcavatorArm;

	public Texture[] ExcavatorTextures;
	void Start()
	{
		
		setPlayerPos=GameObject.Find("Player");
		
		
		// carColorNumber 1, 2 or 3 picks texture pairs 0-1, 2-3 or 4-5 for body materials 1 and 2,
		// the arm taking the first of the pair; any other value keeps the default textures.
		if(GameManager.Instance.carColorNumber==1)
		{
			Debug.Log("ChangeTexture");
			ExcavatorBody.renderer.materials[1].SetTexture("_MainTex",ExcavatorTextures[0]);
			ExcavatorBody.renderer.materials[2].SetTexture("_MainTex",ExcavatorTextures[1]);
			ExcavatorArm.renderer.material.SetTexture("_MainTex",ExcavatorTextures[0]);
			GameManager.Instance.carColorNumber=1;
		}
		
		else if(GameManager.Instance.carColorNumber==2)
		{
			Debug.Log("ChangeTexture1");
			ExcavatorBody.renderer.materials[1].SetTexture("_MainTex",ExcavatorTextures[2]);
			ExcavatorBody.renderer.materials[2].SetTexture("_MainTex",ExcavatorTextures[3]);
			ExcavatorArm.renderer.material.SetTexture("_MainTex",ExcavatorTextures[2]);
			GameManager.Instance.carColorNumber=2;
		}
		
		else if(GameManager.Instance.carColorNumber==3)
		{
			Debug.Log("ChangeTexture2");
			ExcavatorBody.renderer.materials[1].SetTexture("_MainTex",ExcavatorTextures[4]);
			ExcavatorBody.renderer.materials[2].SetTexture("_MainTex",ExcavatorTextures[5]);
			ExcavatorArm.renderer.material.SetTexture("_MainTex",ExcavatorTextures[4]);
			GameManager.Instance.carColorNumber=3;
		}
		ConsoliAds.Instance.LogScreen("FinalScene/GamePlay");
		ConsoliAds.Instance.HideBanner ();
	}
	
}
