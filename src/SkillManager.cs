/*
 * Starts the current plane's skill. AddSkill spends one of Global.Skill and loads the prefab
 * "Skill/" + PlaneName + "Skill", e.g. "Skill/P38Skill". It hides the given button and counter and
 * shows them again two seconds later through Appear.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {
    public static SkillManager instance;

    public GameObject SkillPlane;
    public GameObject SkillButton;
    public GameObject SkillCount;

    void Awake()
    {
        instance = this;
    }
    public void AddSkill(GameObject SkillButton1, GameObject SkillCount1)
    {
        // With zero or fewer uses left, nothing is spawned and the UI is untouched.
        if (Global.Skill <= 0)
        {
            return;
        }
        //读取技能飞机
        Object Skill = Resources.Load("Skill/" + Global.PlaneName + "Skill");
        SkillPlane = Instantiate(Skill) as GameObject;
        Global.Skill--;
        GameObject UI = GameObject.Find("UI Root");
        FightUI fightUI = UI.GetComponent<FightUI>();
        fightUI.SetSkill();
        SkillButton = SkillButton1;
        // The objects are kept in fields so Appear can show them again; a second call within two
        // seconds replaces them.
        SkillCount = SkillCount1;
        SkillButton.SetActive(false);
        SkillCount.SetActive(false);
        Invoke("Appear", 2f);
    }

    //技能结束管理UI
    void Appear()
    {
        SkillButton.SetActive(true);
        SkillCount.SetActive(true);
    }
}
