using UnityEngine;

public class Bulletmanage : MonoBehaviour {

    public static Bulletmanage instance;

    [HideInInspector]
    public int LimitNum;
	// Use this for initialization
	void Awake () {

        // Each Awake overwrites instance, so the last one to wake is the one referenced.
        instance = this;
	}

	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
       
	}
}
