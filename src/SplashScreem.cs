using UnityEngine;

/// <summary>
/// Empty. The splash fade and scene load run from SkyChanger.
/// </summary>
public class SplashScreem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
