using UnityEngine;

/// <summary>
/// The start screen: its start button leads to the battle through the loading screen, and a due
/// promotion opens the LevelUp banner.
/// </summary>
public class GameStartUI : MonoBehaviour
{
    public static GameStartUI instance;
    public Camera TkCamera;
    public GameObject StartBtn;//开始游戏按钮
    float tkDepth;//没有窗口时的深度

    void Awake()
    {
        instance = this;
        tkDepth = TkCamera.depth;
    }

    void Start()
    {
        UIEventListener.Get(StartBtn).onClick = StartGame;
        MusicManager.Instance.PlayBgm(1);
        if (GameDataManager.bLevelUp)
        {
            GameDataManager.bLevelUp = false;
            PopWindowMgr.instance.AddLevelUpWindow();
        }
    }

    //打开窗口时深度设为 -1，关闭时恢复
    public void SetCarema()
    {
        TkCamera.depth = TkCamera.depth == -1 ? tkDepth : -1;
    }

    void StartGame(GameObject btn)
    {
        MusicManager.Instance.PlaySound(5);
        Loading.load_scene = Global.game_scene;
        Application.LoadLevel(Global.game_loading);
    }
}
