/*
 * In-game HUD that binds the pause and skill buttons, shows the level, score and remaining planes,
 * and refreshes the score label every frame from Global.Score. Pausing sets Time.timeScale to 0
 * and shows StopWindow. SetSkill is public so that pickups can refresh the skill count and button.
 */
using UnityEngine;

public class FightUI : MonoBehaviour {

    private UIButton Skill;
    public GameObject StopBtn;
    public GameObject StopWindow;
    public GameObject SkillBtn;
    public UILabel MissionLabel;
    public UILabel NowScore;
    public UILabel PlaneLiftNum;
    public UILabel SkillCount;
    public GameObject SkillButton1;
    public GameObject SkillCount1;
	void Awake() {
        Application.targetFrameRate = 60;
    }
	
    void Start() {
        Skill = SkillBtn.GetComponent<UIButton>();
        SetSkill();
        MusicManager.Instance.PlayBgm(2);
        UIEventListener.Get(StopBtn).onClick = GameStop;
        UIEventListener.Get(SkillBtn).onClick = AddSkill;
        // Shows the planes left beyond the current one, floored at 0: PlaneNum 3 shows 2, and
        // PlaneNum 0 shows 0.
        if (Global.PlaneNum - 1 < 0)
        {
            PlaneLiftNum.text = "0";
        }
        else
        {
            PlaneLiftNum.text = (Global.PlaneNum - 1).ToString();
        }
        
        MissionLabel.text = Global.Class.ToString();
        NowScore.text = Global.Score.ToString();
    }
    private void GameStop(GameObject StopBtn)
    {
        MusicManager.Instance.PlaySound(5);
        Time.timeScale = 0;
        StopWindow.SetActive(true);
    }
    void Update()
    {
        NowScore.text = Global.Score.ToString();
        
    }
    private void ReturnMenu(GameObject ReturnMenuBtn)
    {
        Application.LoadLevel(Global.game_start);
    }
    public void PlaneText()
    {
        int PlaneNum = Global.PlaneNum-1;
        if (PlaneNum < 0)
        {
            PlaneNum = 0;
        }
        PlaneLiftNum.text = PlaneNum.ToString();
    }
    private void AddSkill(GameObject SkillBtn)
    {
        // Acts only while SetSkill has enabled the button, meaning Global.Skill is above 0, and
        // while Global.Bullets is true.
        if (this.Skill.isEnabled && Global.Bullets)
        {
            SkillManager.instance.AddSkill(SkillButton1, SkillCount1);
        } 
    }
    public void SetSkill()
    {
        SkillCount.text = Global.Skill.ToString();
        if (Global.Skill > 0)
        {
            this.Skill.isEnabled = true;
        }
        else
        {
            this.Skill.isEnabled = false;
        }
    }
}
