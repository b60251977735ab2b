using UnityEngine;

public class LevelUp : MonoBehaviour {

	public GameObject LevelName;
	private UILabel GetObj;
	// Use this for initialization
	void Start () {
		
		string NewLevelName=GameDataManager.GetMilitaryrank();
		GetObj = LevelName.GetComponent<UILabel>();
		GetObj.text="Congratulations,promoted to "+NewLevelName;
		// The banner removes itself after 4 seconds.
		Object.Destroy(gameObject,4);
	}

}
