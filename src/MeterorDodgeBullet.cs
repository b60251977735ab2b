/*
 * Purely visual: spins the object one full turn around z every second, looping for as long as it
 * exists.
 */
using UnityEngine;
using PathologicalGames;

public class MeterorDodgeBullet : MonoBehaviour {
	
	void Start () 
	{
		iTween.RotateAdd(gameObject, iTween.Hash("z", 360, "time", 1, "LoopType", "loop", "EaseType", "linear"));
	}
}
