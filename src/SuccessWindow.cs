/*
 * Shows the end-of-level tally. Start copies the purple, blue and green pickup counts and the
 * remaining lives into Count and the level score into FightScore. Statistics then runs every 0.01
 * s, counting each row up toward OneScore[i] * Count[i] and the level score up by 5. CountEnd
 * writes the exact totals and sums them into PTS, either when the counting ends or at once on a
 * mouse press. The confirm button is wired only after that, and then saves PTS, resets the run and
 * loads the start scene. OneScore and CountLabel need four entries and ScoreLabel six.
 */
using UnityEngine;

public class SuccessWindow : MonoBehaviour {

    public UILabel[] CountLabel;//击杀数数字
    public UILabel[] ScoreLabel;//击杀数分数
    public int[] OneScore;//击杀单个得分
    bool Finish;//统计完成
    int FightScore;//关卡得分
    public int CountFightScore;//当前飞关的得分
    public int PTS;//总得分
    public  int PTSCount;//当前总得分
    public GameObject ConfirmButton;//确定按钮

    int[] Count = new int [4];//击杀数
    int[] Score= new int [4];//击杀单个得分


    bool FirstClick = true;     //第一次点击

    // Use this for initialization
    void Start()
    {
        Count[0] = Global.PurpleGlod;
        Count[1] = Global.BlueGlod;
        Count[2] = Global.GreenGlod;
        Count[3] = Global.PlaneNum;
        FightScore = Global.Score;
        InvokeRepeating("Statistics", 0.0f, 0.01f);//开始统计
        ChangeLabel();
    }

    //点击确认按钮
    void OnConfirmButton(GameObject Btn)
    {
        if(FirstClick)
        {
            return;
        }
        // InitInfo saves PTS before resetting the run state.
        InitInfo();
        Loading.load_scene = Global.game_start;
        GameDataManager.gameInfo.isGamePause = false;
        
        Application.LoadLevel(Global.game_start);
    }

    //改变击杀数显示
    void ChangeLabel()
    {
        for (int i = 0; i < 4; i++)
        {
            CountLabel[i].text = Count[i].ToString();
        }
    }

    //统计显示
    void Statistics()
    {
        Finish = true;
        for (int i = 0; i < 4; i++)
        {
            if (Score[i] < OneScore[i] * Count[i])
            {
                Finish = false;
                // Each tick adds a hundredth of the row total, at least 1. For example, 35 × 3 = 105
                // adds 1 per tick, and so does 15 × 1.
                Score[i] += Mathf.Max(1, OneScore[i] * Count[i] / 100);
                // A row can pass its target, e.g. 350 climbs in steps of 3 and shows 351; CountEnd
                // later writes the exact value.
                PTSCount += Mathf.Max(1, OneScore[i] * Count[i] / 100);
                ScoreLabel[i].text = Score[i].ToString();
            }
        }
        // The level score also moves in fixed steps of 5, so 12 displays 5, 10 and then 15 before
        // CountEnd corrects it.
        if (CountFightScore < FightScore)
        {
            CountFightScore += 5;//每次自加5
            PTSCount += 5;
            ScoreLabel[4].text = CountFightScore.ToString();
            ScoreLabel[5].text = PTSCount.ToString();
        }
        else
        {
            // The tally ends only when the level score counter has caught up and every row is
            // finished.
            if (Finish)
            {
                CountEnd();
                FirstClick = false;
                UIEventListener.Get(ConfirmButton).onClick = OnConfirmButton;
            }
        }

    }

    //统计结束
    void CountEnd()
    {
        CancelInvoke("Statistics");
        int j;
        for (int i = 0; i < 4; i++)
        {
            // Example: counts 2, 1, 0 and 3 lives with OneScore 35, 15, 25, 100 give 70 + 15 + 0 +
            // 300 = 385, and FightScore is added to that.
            j = OneScore[i] * Count[i];
            ScoreLabel[i].text = j.ToString();
            PTS += j;
        }
        ScoreLabel[4].text = FightScore.ToString();
        PTS += FightScore;
        ScoreLabel[5].text = PTS.ToString();
    }

    //保存信息
    void InitInfo()
    {
        GameDataManager.SaveGameResult(PTS);
        Global.Class = 0;
        Global.PlaneLevel = 0;
        Global.PlaneNum = 3;
        Global.Score = 0;
        GameDataManager.gameInfo.isHeroAction = true;
        Global.Bullets = true;
        Time.timeScale = 1f;
    }

    //鼠标点下后立刻统计完成
    void Update()
    {
        // FirstClick becomes false in either path, so CountEnd runs only once, and its
        // CancelInvoke stops further ticks.
        if (Input.GetMouseButtonDown(0) && FirstClick)
        {
            CountEnd();
            FirstClick = false;
            UIEventListener.Get(ConfirmButton).onClick = OnConfirmButton;
        }
    }
}
