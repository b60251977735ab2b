/*
 * Opens popup windows by instantiating prefabs set in the inspector, through the static instance
 * assigned in Awake. The options and exit windows call GameStartUI's SetCarema first. The window
 * scripts call it again on close. The failure window also shows an ad.
 */
using UnityEngine;

public class PopWindowMgr : MonoBehaviour {
    public static PopWindowMgr instance;

    Object OptionWindow;
    Object FailWindow;
    Object ResurgenceWindow;

    //窗口预设体
    public Object OptionPrefab;
    public Object FailPrefab;
    public Object ResurgencePrefab;
    public Object ExitPrefab;
    Object ExitWindow;
    public Object LevelUpPrefab;	 //升级提示
	Object LevelUpWindow;


    void Awake()
    {
        instance = this;
    }

   
    //添加选项窗口
	public void AddOptionWindow()
    {
        GameStartUI.instance.SetCarema();
        OptionWindow = GameObject.Instantiate(OptionPrefab);
    }
    //添加失败窗口
    public void AddFailWindow()
    {
       FailWindow = GameObject.Instantiate(FailPrefab);
       // The integer Random.Range gives 0 to 4, so showInMobiAd runs on one draw in five and
       // showAdMobAd on the other four.
       int num = Random.Range(0, 5);
       if (num == 0)
       {
           AdShow.showInMobiAd();
       }
       else
       {
           AdShow.showAdMobAd();
       }
    }
    //添加续命窗口
    public void AddResurgenceWindow()
    {
        ResurgenceWindow = GameObject.Instantiate(ResurgencePrefab);
    }
    //添加退出窗口
    public void AddExitWindow()
    {
        // Exit is refused while TkCamera's depth is -1, which also covers Escape presses from
        // OptionWindow.
        if (GameStartUI.instance.TkCamera.depth == -1)
        {
            return;
        }
        GameStartUI.instance.SetCarema();
        ExitWindow = GameObject.Instantiate(ExitPrefab);
    }
    //添加关卡升级窗口
	public void AddLevelUpWindow()
	{
		LevelUpWindow = GameObject.Instantiate(LevelUpPrefab);
	}
}
