/*
 * Runs the pause window. Continue sets Time.timeScale back to 1 and only hides the window, so it
 * can be shown again. Return to menu resets the run's state in Global and GameDataManager and
 * loads the start scene.
 */
using UnityEngine;

public class StopWindow : MonoBehaviour {

    public GameObject GoonGameBtn;
    public GameObject ReturnBtn;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(GoonGameBtn).onClick = ContinueGame;
        UIEventListener.Get(ReturnBtn).onClick = ReturnMenu;
	}

    //继续游戏
    void ContinueGame(GameObject GoonGameBtn)
    {
        MusicManager.Instance.PlaySound(5);
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
    //返回菜单
    void ReturnMenu(GameObject GoonGameBtn)
    {
        MusicManager.Instance.PlaySound(5);
        
        // Same reset as SuccessWindow.InitInfo, but no score is saved.
        Global.Class = 0;
        Global.PlaneLevel = 0;
        Global.PlaneNum = 3;
        Global.Score = 0;
        GameDataManager.gameInfo.isHeroAction = true;
        Global.Bullets = true;
        GameDataManager.gameInfo.isGamePause = false;
        // load_scene is updated, although the load here goes straight to the start scene rather
        // than through the loading scene.
        Loading.load_scene = Global.game_start;
        Application.LoadLevel(Global.game_start);
        Time.timeScale = 1f;
        
    }
}
