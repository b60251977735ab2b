/*
 * Runs the loading screen for the scene named in the static load_scene, which callers must set
 * before this scene starts. When the target is the battle scene, Start advances Global.Class and
 * draws a level order on the first level. It then shows a background and starts an asynchronous
 * load whose activation is held back. Update moves a displayed progress value up by 0.01 per frame
 * and activates the new scene only when that value reaches 100%.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
    public UILabel ScheduleLabel;//场景加载进度
    public GameObject Bg;//背景图
    public static string load_scene;        //获得当前场景
    AsyncOperation async;                   //异步操作
    public UISlider Slider;
    int Num;
    float displayProgress;
    // Use this for initialization
    void Start()
    {
        if (load_scene == Global.game_scene)
        {
            Global.Class++;
            // The order is drawn only for level 1, so it stays fixed for the rest of the run until
            // Class is reset to 0.
            if (Global.Class == 1)
            {
                Randomlevel();
            }
        }
        ChangeBg();
        StartCoroutine("loadScene");       //加载场景 
    }

    void Update()
    {
        if (async == null)
        {
            return;
        }
        if (displayProgress < 1.0f)
        {
            // With activation disallowed, Unity stops async.progress at 0.9, so the 0.9 test lets
            // the display keep climbing to 1.0; the bar needs at least 100 frames to fill.
            if (displayProgress < async.progress || async.progress >= 0.9f)
            {
                ScheduleLabel.text = System.Convert.ToInt32(displayProgress * 100).ToString() + "%";
                Slider.value = displayProgress;
                displayProgress += 0.01f;
            }
            if (displayProgress >= 1.0f)
                async.allowSceneActivation = true;
        }

    }


	IEnumerator loadScene()
	{
        async = Application.LoadLevelAsync(load_scene);
        // Activation stays off until Update sees displayProgress reach 1.0.
        async.allowSceneActivation = false;
        yield return async;
	}

    //换背景
    void ChangeBg()
    {
        Object getBg;
        if (load_scene == Global.game_scene)
        {
            // Class was already incremented in Start, so level 1 reads slot 0; if it holds 3, the
            // path is "BgScene/Bg3".
            getBg = Resources.Load("BgScene/Bg" + Global.RandomClass[Global.Class - 1]);
        }
        else
        {
            // The integer Random.Range excludes 9, so the path ends in BG1 to BG8.
            int RandomBg = Random.Range(1, 9);
            getBg = Resources.Load("BgScene/BG" + RandomBg);
        }
        Bg = Instantiate(getBg) as GameObject;
        Bg.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        // Layer 5 is Unity's built-in UI layer.
        Bg.layer = 5;
        ScrollTexture getScrollTexture = Bg.GetComponent<ScrollTexture>();
        getScrollTexture.enabled = false;
    }

    //随机排列场景顺序
    void Randomlevel()
    {
        // Slots 0 to 3 take draws of 1 to 4 from Detection, and slots 4 to 7 get the fixed values
        // 5 to 8.
        for (int i = 0; i < 8; i++)
        {
            if (i < 4)
            {
                Global.RandomClass[i] = Detection(i);
            }
            else
            {

                Global.RandomClass[i] = i + 1;
            }
        }
    }

    //检查随机数是否重复
    int Detection(int a)
    {
        // Draws into the Num field, which any recursive call also writes, and the method returns
        // its value.
        Num = Random.Range(1, 5);
        for (int i = 0; i < a; i++)
        {
            if (Num == Global.RandomClass[i])
            {
                Detection(a);
            }
        }
        return Num;
    }
}
