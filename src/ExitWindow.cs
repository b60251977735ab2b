using UnityEngine;

public class ExitWindow : MonoBehaviour {

    public GameObject ExitWindowBtn;//退出游戏按钮
    public GameObject ReturnBtn;//返回按钮
    
	// Use this for initialization
	void Start () {
        UIEventListener.Get(ExitWindowBtn).onClick = Exit;//添加事件
        UIEventListener.Get(ReturnBtn).onClick = Return;//添加事件
	}

    //退出游戏
    void Exit(GameObject ExitWindowBtn)
    {

        Application.Quit();//退出

    }

    //回到游戏
    void Return(GameObject ReturnBtn)
    {
        // Matches the SetCarema call made when the exit window opened.
        GameStartUI.instance.SetCarema();
        Object.Destroy(gameObject);//删除此窗口
    }
}
