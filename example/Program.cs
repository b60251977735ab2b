/*
 * Reads text commands from standard input, one per line, and drives the game through Engine. Main
 * registers the scenes, loads the login scene, then passes each line to Run and prints what Run
 * returns. Run splits the line on spaces and dispatches on the first word: the input commands call
 * Engine.Click, Hold or Key and then Engine.Frame, while wait hands a duration to Engine.Run. Show
 * builds a text report of Global fields, the live UI labels and buttons, and tag counts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The program's start: registers the scenes, loads "Login", then runs one typed command a line
/// until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Register adds the scene builders that LoadScene looks up by name, so it has to run
        // first.
        Scenes.Register();
        Engine.LoadScene(Global.game_login);
        string line;
        // Quit is tested before each read, so a command that sets it ends the loop without waiting
        // for another line; a null line means input has ended.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    // click NAME | click | hold X Y | key NAME | wait S | show
    public static string Run(string line)
    {
        // RemoveEmptyEntries collapses repeated spaces, so a blank or space-only line gives zero
        // words and an empty result.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "click":
                // GameObject.Find returns only active objects, so a named but inactive or missing
                // object gives the message and no click. Without a name, the click goes to the
                // screen centre, e.g. (400, 300, 0) on an 800x600 screen.
                GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
                if (words.Length > 1 && target == null) return "no active object " + words[1] + "\n";
                Vector3 point = target != null ? Camera.main.WorldToScreenPoint(target.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                Engine.Click(target, point);
                Engine.Frame();
                return "";
            case "hold":
                // X and Y are world coordinates, projected to screen points through the main
                // camera; both words must be present.
                Engine.Hold(Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0f)));
                Engine.Frame();
                return "";
            case "key":
                // Enum.Parse takes a KeyCode member name exactly as spelled, such as Escape; an
                // unknown name throws ArgumentException.
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                return "";
            case "wait":
                // Unlike the input commands, wait calls no separate Frame and passes its seconds
                // straight to Engine.Run.
                Engine.Run(Number(words[1]));
                return "";
            case "show":
                return Show();
        }
        // Every matched case returns on its own, so only an unknown first word reaches this line.
        return "unknown command " + words[0] + "\n";
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse the same whatever the system's decimal separator
        // is.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        // Unity's bool test on Instance also treats a destroyed manager as absent; the first
        // AudioSource is the one reported as music.
        AudioSource music = MusicManager.Instance ? MusicManager.Instance.GetComponents<AudioSource>()[0] : null;
        // Names and values alternate, so the loop below steps by two and the array must keep an
        // even length.
        object[] values = { "scene", Engine.Scene, "Class", Global.Class, "ChallengeType", Global.ChallengeType, "Score", Global.Score,
            "HighScore", Global.HighScore, "PlaneNum", Global.PlaneNum, "PlaneLevel", Global.PlaneLevel, "Skill", Global.Skill,
            "Heroindex", Global.Heroindex, "PlaneName", Global.PlaneName, "Music", Global.Music, "Soundefft", Global.Soundefft,
            "NeedDiamond", Global.NeedDiamond, "BlueGlod", Global.BlueGlod, "GreenGlod", Global.GreenGlod, "PurpleGlod", Global.PurpleGlod,
            "RandomClass", string.Join(",", Global.RandomClass), "timeScale", Time.timeScale, "isGamePause", GameDataManager.gameInfo.isGamePause,
            "music", music != null && music.isPlaying ? music.clip.name : "off" };
        for (int i = 0; i < values.Length; i += 2)
        {
            // Invariant formatting prints floats such as timeScale with a dot; RandomClass is
            // joined first so it prints its elements.
            sb.Append(values[i]).Append(": ").Append(Convert.ToString(values[i + 1], CultureInfo.InvariantCulture)).Append('\n');
        }
        GameObject[] live = Engine.Live.ToArray();
        // Only labels on active objects are listed, while the buttons below include inactive
        // objects as well.
        foreach (UILabel label in live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UILabel>()))
        {
            sb.Append("label ").Append(label.name).Append(": ").Append(label.text).Append('\n');
        }
        foreach (UIButton button in live.SelectMany(g => g.GetComponents<UIButton>()))
        {
            sb.Append("button ").Append(button.name).Append(": ").Append(button.isEnabled ? "enabled" : "disabled").Append('\n');
        }
        foreach (string tag in new[] { "Enemy", "EnemyBullet", "Bullet", "Hero" })
        {
            // FindGameObjectsWithTag counts active objects only.
            sb.Append("count ").Append(tag).Append(": ").Append(GameObject.FindGameObjectsWithTag(tag).Length).Append('\n');
        }
        return sb.ToString();
    }
}
