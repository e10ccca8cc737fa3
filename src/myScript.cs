using UnityEngine;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;


public class myScript : MonoBehaviour
{
	public int adNum;

	/// <summary>
	/// Runs on every activation, so each re-enable shows another ad.
	/// </summary>
	private void OnEnable()
	{
		ConsoliAds.Instance.ShowInterstitial(adNum);
	}

	

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
