/*
 * Runs the revive offer. Init shows the current diamond cost from Global.NeedDiamond and disables
 * the pay button when GameDataManager.SetGold returns false for that cost. Closing opens the
 * failure window instead. Paying goes through GameDataManager.Reborn, and only on success does the
 * game resume with three more lives and two skill uses. The cost then goes up for the next revive.
 */
using UnityEngine;

public class ResurgenceWindow : MonoBehaviour {

    public GameObject ClosedBtn;//关闭窗口按钮
    public GameObject ReturnMenuBtn;//付费复活按钮
    GameControll gameControll;  //游戏控制器
    public GameObject NeedDiamondCount;

	// Use this for initialization
	void Start () {
        Init();
        UIEventListener.Get(ClosedBtn).onClick = OnClosedBtn;//关闭窗口按钮事件
        UIEventListener.Get(ReturnMenuBtn).onClick = OnPayBtn;//复活按钮事件
        // GameControll is found by object name and is assigned only when that object exists.
        GameObject go = GameObject.Find("GameControll");
        if (go)
            gameControll = go.GetComponent<GameControll>();
        GameObject UI = GameObject.Find("UI Root");
        FightUI fightUI = UI.GetComponent<FightUI>();
	}

    //关闭窗口按钮事件
    void OnClosedBtn(GameObject Btn)
    {
        MusicManager.Instance.PlaySound(5);
        PopWindowMgr.instance.AddFailWindow();
        // The failure window is opened before this window is destroyed.
        Object.Destroy(gameObject);//摧毁此物体
    }

    //复活按钮事件
    void OnPayBtn(GameObject Btn)
    {
        MusicManager.Instance.PlaySound(5);
        if (GameDataManager.Reborn(Global.NeedDiamond))
        {
            // The cost grows fivefold per successful revive, and Global keeps it across scenes: 2,
            // then 10, then 50.
            Global.NeedDiamond *= 5;
            GameDataManager.gameInfo.isGamePause = false;
            Global.PlaneNum += 3;
            GameObject UI = GameObject.Find("UI Root");
            FightUI fightUI = UI.GetComponent<FightUI>();
            fightUI.PlaneText();
            gameControll.Reborn();    //重生
            // Skill is set to 2, not added to, before FightUI refreshes its skill display.
            Global.Skill = 2;
            fightUI.SetSkill();
            Object.Destroy(gameObject);//摧毁此物体
        }
    }

    void Init()
    {
        UILabel getText = NeedDiamondCount.GetComponent<UILabel>();
        getText.text = Global.NeedDiamond.ToString();

        // SetGold's result here only decides whether the pay button is enabled; the charge itself
        // is requested by GameDataManager.Reborn in OnPayBtn.
        if (!GameDataManager.SetGold(Global.NeedDiamond))
        {
            UIButton payButton = ReturnMenuBtn.GetComponent<UIButton>();
            payButton.isEnabled = false;
        }
    }
}
