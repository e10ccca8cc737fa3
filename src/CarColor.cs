/*
 * Runs the excavator paint selection screen. It logs the screen on start and applies one of three
 * texture sets to the body and arm materials. The choice is saved in GameManager.carColorNumber.
 * Escape or the back button loads scene 1, and the play button loads scene 2.
 */
using UnityEngine;

public class CarColor: MonoBehaviour 
{
	void Start()
	{
		ConsoliAds.Instance.LogScreen("ExcavatorSelection");
	}
	
	private bool Loadinglevel;
	public GameObject ExcavatorBody;
	public GameObject ExcavatorArm;
	public Texture[] ExcavatorTextures;
	
	
	void Update()
	{
		 // GetKey stays true for every frame the key is held, so LoadLevel can be called on
		 // several frames before the scene changes.
		 if (Input.GetKey(KeyCode.Escape))
        {
			Application.LoadLevel (1);
        }
	}
	
	/// <summary>
	/// Choices 1, 2 and 3 use texture pairs (0,1), (2,3) and (4,5). Body material slots 1 and 2 get
	/// the pair, and the arm gets the first texture of it. Any other value changes nothing. Choice
	/// 3 needs at least six textures in the array.
	/// </summary>
	public void CarPaint (int paintNo)
	{
		if (!Loadinglevel)
		{
			if (paintNo == 1)
			{
				Debug.Log ("ChangeTexture");
				ExcavatorBody.renderer.materials [1].SetTexture ("_MainTex", ExcavatorTextures [0]);
				ExcavatorBody.renderer.materials [2].SetTexture ("_MainTex", ExcavatorTextures [1]);
				ExcavatorArm.renderer.material.SetTexture ("_MainTex", ExcavatorTextures [0]);
				GameManager.Instance.carColorNumber = 1;
			}
			else if(paintNo == 2)
			{
				Debug.Log ("ChangeTexture1");
				ExcavatorBody.renderer.materials [1].SetTexture ("_MainTex", ExcavatorTextures [2]);
				ExcavatorBody.renderer.materials [2].SetTexture ("_MainTex", ExcavatorTextures [3]);
				ExcavatorArm.renderer.material.SetTexture ("_MainTex", ExcavatorTextures [2]);
				GameManager.Instance.carColorNumber = 2;
			}
			else if (paintNo == 3)
			{
				Debug.Log ("ChangeTexture2");
				ExcavatorBody.renderer.materials [1].SetTexture ("_MainTex", ExcavatorTextures [4]);
				ExcavatorBody.renderer.materials [2].SetTexture ("_MainTex", ExcavatorTextures [5]);
				ExcavatorArm.renderer.material.SetTexture ("_MainTex", ExcavatorTextures [4]);
				GameManager.Instance.carColorNumber = 3;
			}
		}
	}
	
	public void PlayBtn()
	{
		if (!Loadinglevel)
		{
			Application.LoadLevel (2);	
		}
	}
	public void BackButton()
	{
		
		if (!Loadinglevel)
		{
		Application.LoadLevel (1);
		}
	}
}
