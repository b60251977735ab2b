using UnityEngine;
using GAME;

/// <summary>
/// The battle's controller (object "GameControll"): loads the game data, puts the chosen hero in,
/// moves on after the boss and brings the hero back after a paid revival.
/// </summary>
public class GameControll : MonoBehaviour
{
    public Vector3 HeroPos = new Vector3(0f, -3.5f, -5f);//英雄出生位置
    GameObject hero;

    void Awake()
    {
        ConfigManager.InitAllData();
        ConfigManager.InitEnemy();
    }

    void Start()
    {
        HeroTypeData heroType = HeroTypeData.GetData(Global.Heroindex + 1);
        hero = (GameObject)Instantiate(Resources.Load(heroType.HeroPrefab), HeroPos, Quaternion.identity);
    }

    //Boss 死亡后经加载画面进入下一关
    public void PassMove()
    {
        // RandomClass 只有 8 关：之后从第 1 关重来，难度提升
        if (Global.Class >= Global.RandomClass.Length)
        {
            Global.Class = 0;
            Global.ChallengeType = Mathf.Min(Global.ChallengeType + 1, 3);
        }
        Loading.load_scene = Global.game_scene;
        Application.LoadLevel(Global.game_loading);
    }

    //付费复活后英雄回到场上
    public void Reborn()
    {
        hero.transform.position = HeroPos;
        hero.SetActive(true);
        Hero.Instance.StartWudi();
        GameDataManager.gameInfo.isGamePause = false;
    }
}
