using UnityEngine;

public class MoveEnmey : MonoBehaviour {

	iTweenPath Path1;

	void Start () {
		// Looks up the path by its name; speed is units per second.
		iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPath("Path1"), "speed", 1.0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
