using UnityEngine;

/// <summary>
/// The end-of-level ad of the gameplay scene ("FinalScene"): the banner shows while this component
/// is on an object and is hidden again when it is destroyed.
/// </summary>
public class FinalSceneAds : MonoBehaviour {

	void Start () {
		ConsoliAds.Instance.ShowBanner();
	}

	void OnDestroy () {
		ConsoliAds.Instance.HideBanner();
	}
}
