/*
 * Runs the options window. The visibility of the two Pitchon objects is both the on/off indicator
 * and the state each toggle tests, and the toggles mirror it into Global.Music and
 * Global.Soundefft and into MusicManager. Start first hides the indicators whose Global flag is
 * off, so the window opens matching the saved settings.
 */
using UnityEngine;

public class Option : MonoBehaviour {

    public GameObject MusicBtn;         //背景音乐按钮
    public GameObject SoundeffectBtn;   //游戏音效按钮
    public GameObject CloseWindowBtn;   //关闭窗口按钮

    public GameObject MusicPitchon;     //背景音乐声音大小滑动条
    public GameObject SoundeffectPitchon;//游戏音效声音大小滑动条

	// Use this for initialization
	void Start () {
        UIEventListener.Get(MusicBtn).onClick = SetMusic;//背景音乐按钮事件
        UIEventListener.Get(SoundeffectBtn).onClick = SetSoundeffect;//游戏音效按钮事件
        UIEventListener.Get(CloseWindowBtn).onClick = SetCloseWindow;//关闭窗口按钮事件
        SetSound();//初始化声音生效情况
	}

    //背景音乐按钮事件
    void SetMusic(GameObject MusicBtn)
    {
        // Turning music on also plays sound 5, which is silent if effects are off.
        if (MusicPitchon.activeInHierarchy) { Global.Music = false; MusicManager.Instance.CloseMusic(); MusicPitchon.SetActive(false); }
        else { Global.Music = true; MusicManager.Instance.OpenMusic(); MusicManager.Instance.PlaySound(5); MusicPitchon.SetActive(true); }//更改背景音乐可用的状态
      
    }

    //游戏音效按钮事件
    void SetSoundeffect(GameObject SoundeffectBtn)
    {
        // The confirmation sound plays after Soundefft is set, so it is heard when effects are
        // switched on.
        if (SoundeffectPitchon.activeInHierarchy) { SoundeffectPitchon.SetActive(false); Global.Soundefft = false; }
        else { SoundeffectPitchon.SetActive(true); Global.Soundefft = true; MusicManager.Instance.PlaySound(5); }//更改游戏音效可用的状态
        
    }

    //关闭窗口按钮事件
    void SetCloseWindow(GameObject CloseWindowBtn)
    {
        MusicManager.Instance.PlaySound(5);
        // SetCarema is also called by PopWindowMgr.AddOptionWindow when this window opens.
        GameStartUI.instance.SetCarema();
        Object.Destroy(gameObject);//删除选项窗口
    }

    //初始化声音生效情况
    void SetSound()
    {
        if (!Global.Music) { MusicPitchon.SetActive(false); }
        if (!Global.Soundefft) { SoundeffectPitchon.SetActive(false); }
    }
}
