/*
 * Holds game state shared across scenes in static fields: scene names, audio switches, the current
 * run's level, lives, score and skill count, and the pickup scoring values. StopWindow.ReturnMenu
 * and SuccessWindow.InitInfo reset the run fields (Class, PlaneLevel, PlaneNum, Score, Bullets)
 * when a run ends.
 */
using UnityEngine;

public class Global
{
    public static string game_start = "Plane";          //游戏开始场景名
    public static string game_scene = "GameScene";      //游戏战斗场景
    public static string game_login = "Login";          //游戏登陆场景
    public static string game_loading = "Loading";      //场景加载画面

    public static bool First = true;                    //每次进入游戏后第一关  子弹加速
    public static string PlaneName = "P38";
    public static string[] Militaryrank = { "Second Lieutenant", "First Lieutenant", "Captain", "Major",
                                           "Lieutenant Colonel", "Colonel", "Major General ", "Lieutenant General",
                                           "General", "General of the Army" };//军衔名称
    public static int moveFrameRate = 70;//移动频率
    public static int gameFrameRate = 40;//攻击频率

    public static int ChallengeType = 0; //挑战模式类型
    //Stream
    public static bool IsHeroinUI = true;//角色是否在UI界面中

    //Logic
    public static bool isHeroCanButtle = true;//角色是否可以战斗

    public static int Heroindex = 0;//角色编号
    public static int PlaneLevel = 3;//飞机等级
    /// <summary>
    /// Loading increments this each time the game scene loads, so the first level is 1 and 0 means
    /// no level has started.
    /// </summary>
    public static int Class = 0;//第几关
    public static int PlaneNum = 3;//飞机命
    public static float waveStartTime = 2.0f;//怪物开始生成时间间隔
    public static int BlueGlod = 0;//蓝钻击杀数量
    public static int GreenGlod = 0;//绿钻击杀数量
    public static int PurpleGlod = 0;//紫钻击杀数量
    public static bool Soundefft = true;//游戏声音音量
    public static bool Music = true;//游戏背景音乐音量
    public static float autoflySpeed = 0.2f;//自动返回场景速度
    public static int BlueAddScore = 15;//蓝钻分数
    public static int GreenAddScore = 25;//绿钻分数
    public static int PurpleAddScore = 35;//紫钻分数
    /// <summary>
    /// ResurgenceWindow multiplies this by 5 after each paid revive: 2, then 10, then 50.
    /// </summary>
    public static int NeedDiamond = 2;//续命所需钻石

    /// <summary>
    /// Loading.Randomlevel fills all eight slots when Class reaches 1, and Loading.ChangeBg reads
    /// slot Class - 1 to pick the level background.
    /// </summary>
    public static int[] RandomClass = new int [8];//记录当前关卡各场景顺序

    public static int Score = 0; //得分
    public static int HighScore = 0; //最高分

    /// <summary>
    /// Remaining skill uses: SkillManager.AddSkill spends one, and a paid revive sets it to 2.
    /// </summary>
    public static int Skill = 0;

    public static float[] ScoreCoefficent = new float[4] { 1.0f, 1.2f, 1.5f, 2.0f };

    public static bool Bullets = true;
}
