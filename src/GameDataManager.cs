using UnityEngine;

/// <summary>
/// State of the running battle. The lives are Global.PlaneNum and the plane level is
/// Global.PlaneLevel; nothing here keeps a second copy.
/// </summary>
public class GameInfo
{
    public bool isGamePause = false;//游戏暂停
    public bool isHeroAction = true;//角色可以射击
    public bool isEnemyCanButtle = true;//敌人可以攻击

    public int life
    {
        get { return Global.PlaneNum; }
    }

    //火力提升的英雄部分：新等级的子弹立刻发射
    public void changeBulletLev(int lev)
    {
        Hero.Instance.ChangeBullet();
    }
}

/// <summary>
/// Saved results (PlayerPrefs): diamonds, best score and career points, which set the rank.
/// </summary>
public static class GameDataManager
{
    public static GameInfo gameInfo = new GameInfo();
    public static bool bLevelUp = false;//晋升待提示
    const int RankPoints = 5000;//每级军衔所需积分

    //钻石是否足够
    public static bool SetGold(int price)
    {
        return PlayerPrefs.GetInt("Diamond") >= price;
    }

    //花钻石复活
    public static bool Reborn(int price)
    {
        if (!SetGold(price))
        {
            return false;
        }
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - price);
        return true;
    }

    //保存本局结果
    public static void SaveGameResult(int points)
    {
        int rank = Rank();
        Global.HighScore = Mathf.Max(PlayerPrefs.GetInt("HighScore"), points);
        PlayerPrefs.SetInt("HighScore", Global.HighScore);
        // 本局拾取的钻石存入余额
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + Global.BlueGlod + Global.GreenGlod + Global.PurpleGlod);
        Global.BlueGlod = 0;
        Global.GreenGlod = 0;
        Global.PurpleGlod = 0;
        PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + points);
        if (Rank() > rank)
        {
            bLevelUp = true;
        }
    }

    static int Rank()
    {
        return Mathf.Min(PlayerPrefs.GetInt("Points") / RankPoints, Global.Militaryrank.Length - 1);
    }

    public static string GetMilitaryrank()
    {
        return Global.Militaryrank[Rank()];
    }
}
