using UnityEngine;

/// <summary>
/// Offers a paid revival. Closing without paying opens the fail window.
/// </summary>
public class ResurgenceWindow : MonoBehaviour {

    public GameObject ClosedBtn;//关闭窗口按钮
    public GameObject ReturnMenuBtn;//返回菜单按钮
    GameControll gameControll;  //游戏控制器
    public GameObject NeedDiamondCount;

	// Use this for initialization
	void Start () {
        Init();
        UIEventListener.Get(ClosedBtn).onClick = OnClosedBtn;//关闭窗口按钮事件
        UIEventListener.Get(ReturnMenuBtn).onClick = OnReturnMenuBtn;//返回按钮事件
        GameObject go = GameObject.Find("GameControll");
        if (go)
            gameControll = go.GetComponent<GameControll>();
        GameObject UI = GameObject.Find("UI Root");
        FightUI Get = UI.GetComponent<FightUI>();
	}

    //关闭窗口按钮事件
    void OnClosedBtn(GameObject Btn)
    {
        MusicManager.Instance.PlaySound(5);
        PopWindowMgr.instance.AddFailWindow();
        Object.Destroy(gameObject);//摧毁此物体
    }

    //返回菜单按钮事件
    void OnReturnMenuBtn(GameObject Btn)
    {
        MusicManager.Instance.PlaySound(5);
        // The price rises fivefold only after Reborn succeeds. A failed payment changes nothing
        // and keeps the window open.
        if (GameDataManager.Reborn(Global.NeedDiamond))
        {
            Global.NeedDiamond *= 5;
            GameDataManager.gameInfo.isGamePause = false;
            // A revival adds 3 lives and resets skill charges to 2.
            Global.PlaneNum += 3;
            GameObject UI = GameObject.Find("UI Root");
            FightUI Get = UI.GetComponent<FightUI>();
            Get.PlaneText();
            // gameControll is set in Start only if a "GameControll" object exists.
            gameControll.Reborn();    //重生
            Global.Skill = 2;
            Get.SetSkill();
            Object.Destroy(gameObject);//摧毁此物体
        }
    }

    void Init()
    {
        UILabel getText = NeedDiamondCount.GetComponent<UILabel>();
        getText.text = Global.NeedDiamond.ToString();

        // The pay button is disabled when SetGold returns false for the current price.
        if (!GameDataManager.SetGold(Global.NeedDiamond))
        {
            UIButton getIsEnabled = ReturnMenuBtn.GetComponent<UIButton>();
            getIsEnabled.isEnabled = false;
        }
    }
}
