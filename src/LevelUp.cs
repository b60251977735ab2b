/*
 * Shows a promotion message built from GameDataManager.GetMilitaryrank, then destroys its own
 * object four seconds later.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour {

	public GameObject LevelName;
	private UILabel label;
	// Use this for initialization
	void Start () {
		
		string NewLevelName=GameDataManager.GetMilitaryrank();
		label = LevelName.GetComponent<UILabel>();
		label.text="Congratulations,promoted to "+NewLevelName;
		Object.Destroy(gameObject,4);
	}

}
