/*
 * Wires the options button to open the options window through PopWindowMgr, and asks PopWindowMgr
 * for the exit window on each Escape press.
 */
using UnityEngine;

public class OptionWindow : MonoBehaviour {

    public GameObject OptionBtn;//选项按钮

	// Use this for initialization
	void Start () {
        UIEventListener.Get(OptionBtn).onClick = AddOptionWindow;//添加事件
	}
	
    //添加选项窗口
	void AddOptionWindow(GameObject OptionBtn)
    {
        MusicManager.Instance.PlaySound(5);
        PopWindowMgr.instance.AddOptionWindow();
    }

    //按Esc键打开终止游戏窗窗口
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // AddExitWindow returns early when GameStartUI's TkCamera depth is -1, so Escape does
            // nothing then.
            PopWindowMgr.instance.AddExitWindow();
        }
    }
}
