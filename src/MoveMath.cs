using UnityEngine;

public class MoveMath : MonoBehaviour {

    public Vector3[] MovePath;//移动路径

	// Use this for initialization
	void Start () {
        // With "speed" set, iTween moves at 2.8 units per second along the whole path, with no
        // easing.
        iTween.MoveTo(gameObject, iTween.Hash("path", MovePath, "speed", 2.8f, "easeType", iTween.EaseType.linear));
	}
}
