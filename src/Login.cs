using UnityEngine;

public class Login : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdShow.initAd ();
		AdShow.showAdMobBanner ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Store the destination scene before switching to the loading scene.
			Loading.load_scene = Global.game_start;
			Application.LoadLevel (Global.game_loading);
		}
	}
}
