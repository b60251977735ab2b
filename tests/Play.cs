/*
 * Static helpers reset the engine and every Global field, load the login scene, and run typed
 * command lines through Program.Run, joining what each returns. ToStart and ToBattle chain on
 * Boot, and Quiet on ToBattle, so every helper starts from the same state. Parallel tests are
 * turned off because Engine, Global and PlayerPrefs are shared statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the example does: its scenes, its typed commands.
static class Play
{
    public static void Boot()
    {
        // The engine is reset before the fields, and every Global value below is the starting
        // state the tests assume, such as three lives, plane level 3 and price 2.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Global.Class = 0; Global.ChallengeType = 0; Global.PlaneLevel = 3; Global.PlaneNum = 3; Global.Score = 0;
        Global.HighScore = 0; Global.Skill = 0; Global.NeedDiamond = 2; Global.BlueGlod = 0; Global.GreenGlod = 0; Global.PurpleGlod = 0;
        Global.Music = true; Global.Soundefft = true; Global.Heroindex = 0; Global.PlaneName = "P38"; Global.RandomClass = new int[8];
        GameDataManager.gameInfo = new GameInfo();
        GameDataManager.bLevelUp = false;
        AdShow.bNoAds = false;
        // Scenes must be registered before the login scene can be loaded.
        Scenes.Register();
        Engine.LoadScene(Global.game_login);
    }

    /// <summary>
    /// Outputs are joined in command order; show returns the status text that Value searches.
    /// </summary>
    public static string Do(params string[] lines) { return string.Concat(lines.Select(Program.Run)); }

    public static void ToStart() { Boot(); Do("click", "wait 2"); }

    public static void ToBattle() { ToStart(); Do("click StartBtn", "wait 2"); }

    // The battle with no waves and no hero fire, for a test that places its own enemies.
    public static void Quiet()
    {
        ToBattle();
        // Disabling the generator and hero action and destroying every enemy and bullet leaves an
        // empty field; the short wait lets the destroys take effect.
        Enemygenerate.Instance.enabled = false;
        GameDataManager.gameInfo.isHeroAction = false;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) UnityEngine.Object.Destroy(go);
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Bullet")) UnityEngine.Object.Destroy(go);
        Do("wait 0.05");
    }

    public static string Value(string key)
    {
        // Takes the first line starting with the key and ": " and returns the rest, so "label
        // MissionLabel: 1" yields "1"; First throws when no line matches.
        string line = Do("show").Split('\n').First(l => l.StartsWith(key + ": "));
        return line.Substring(key.Length + 2);
    }

    /// <summary>
    /// The first live object with the name wins; null means none is live.
    /// </summary>
    public static GameObject Get(string name) { return Engine.Live.FirstOrDefault(g => g.name == name); }

    public static T Find<T>() where T : Component { return Engine.Live.SelectMany(g => g.GetComponents<T>()).FirstOrDefault(); }

    public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    // As Enemygenerate places an entry.
    public static Enemy Spawn(uint id, float x, float y, int path, int drop = 0)
    {
        MosterinfoData row = MosterinfoData.GetTypeData(id);
        // The row's prefab is placed at z = -5, then given its drop rule and move path, in the
        // order the generator uses.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(row.Monsterprefab), new Vector3(x, y, -5f), Quaternion.identity);
        Enemy enemy = go.GetComponent<Enemy>();
        enemy.InitAttrib(row, drop, 0);
        go.GetComponent<MoveBase>().InitMovePathById(path);
        return enemy;
    }

    public static GameObject Shoot(string prefab, float x, float y)
    {
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0f), Quaternion.identity);
    }

    // What the stand-ins print while the action runs.
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        // The old writer is restored in finally, so a throwing action cannot leave the console
        // redirected.
        try { action(); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }
}
