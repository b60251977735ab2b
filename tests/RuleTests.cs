/*
 * Checks the rules the job tests rely on: enemy life and score per level and challenge, gun
 * timetables, path ends and loops, table lookups, drop placement, background order, level
 * wrapping, rank and diamonds, and bullet behaviours. Each fact starts from Play's chained
 * helpers, sets Global values or component fields directly, and reads the results after timed
 * waits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GAME;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests
{
    [Fact]
    public void EnemyLifeFollowsEachKindsFormulaAndScoreTheCoefficient()
    {
        Play.Quiet();
        Global.Class = 5;
        Global.ChallengeType = 3;
        float[] lives = new uint[] { 1001, 2010, 3005, 4002, 5001 }.Select(id => Play.Spawn(id, 0f, 20f, 4).life).ToArray();
        // At level 5 and challenge 3 each kind follows its own formula; kind 4 gives 4 * (4 * 6 +
        // 18) = 168 and the boss 600 + 10 * 40 = 1000.
        Assert.Equal(new[] { 1f * (0 + 1 + 1), 2f * (3 + 1 + 1), 3f * (5 + 2 + 3 + 4), 4f * (4 * (2 + 2 + 2) + 18), 600f + (5 + 2 + 3) * 40 }, lives);
        Global.Class = 1;
        Global.ChallengeType = 0;
        Assert.Equal(1f, Play.Spawn(1001, 0f, 20f, 4).life);
        Global.ChallengeType = 2;
        Enemy enemy = Play.Spawn(2010, 0f, 0f, 4);
        Play.Do("wait 0.05");
        enemy.HitByHeroBullet(1000f);
        // At challenge 2 killing 2010 scores 150 * 1.5 = 225 after the int cast, and a further hit
        // on the dead enemy returns false.
        Assert.Equal((int)(150 * 1.5f), Global.Score);
        Assert.False(enemy.HitByHeroBullet(1f));
    }

    /// <summary>
    /// Counts distinct enemy bullets within 0.1 of x, sampling every 0.1 s; the HashSet keeps a
    /// bullet seen on several samples from counting twice.
    /// </summary>
    static int Shots(float x, float seconds)
    {
        HashSet<GameObject> seen = new HashSet<GameObject>();
        for (float t = 0f; t < seconds; t += 0.1f)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("EnemyBullet")) if (Math.Abs(go.transform.position.x - x) < 0.1f) seen.Add(go);
            Play.Do("wait 0.1");
        }
        return seen.Count;
    }

    [Fact]
    public void EnemyGunPlaysItsTimetableLoopPlusOneTimesWithinItsLevelRange()
    {
        Play.Quiet();
        EnemyGun looped = Play.Spawn(1001, 2f, 3f, 4).GetComponentInChildren<EnemyGun>();
        // One time of 0.2 with loop 2 plays the timetable three times, 0.3 apart, so three shots
        // appear near x = 2.
        looped.bulletTimes = new List<float> { 0.2f };
        looped.loop = 2;
        looped.loopInterval = 0.3f;
        // minlevel 2 keeps this gun silent at challenge 0, while the same setting fires more than
        // once at challenge 1.
        Play.Spawn(1001, -2f, 3f, 4).GetComponentInChildren<EnemyGun>().minlevel = 2;
        Assert.Equal(3, Shots(2f, 4f));
        Assert.Equal(0, Shots(-2f, 0.2f));
        Global.ChallengeType = 1;
        Play.Spawn(1001, 0.5f, 3f, 4).GetComponentInChildren<EnemyGun>().minlevel = 2;
        Assert.True(Shots(0.5f, 3f) > 1);
    }

    [Fact]
    public void MoveBaseStopsAtThePathsEndOrLoopsBackToBloop()
    {
        Play.Quiet();
        // A Hit effect instance is used only to carry MoveBase; path 2 ends, and path 3 loops back
        // to its bloop index 1.
        MoveBase ends = Play.Shoot("Effect/Hit", 0f, 6f).AddComponent<MoveBase>();
        ends.InitMovePathById(2);
        MoveBase loops = Play.Shoot("Effect/Hit", 0f, 6.5f).AddComponent<MoveBase>();
        loops.InitMovePathById(3);
        List<int> indexes = new List<int>();
        for (int i = 0; i < 120; i++)
        {
            Play.Do("wait 0.1");
            // PathIndex is recorded only when it changes, so the list reads 0, 1, 2, 3 and then
            // repeats 1, 2, 3.
            if (indexes.Count == 0 || indexes.Last() != loops.PathIndex) indexes.Add(loops.PathIndex);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 1, 2, 3, 1 }, indexes.Take(8));
        Assert.Equal(0f, ends.transform.position.x, 2);
        // The ending mover halts at x = 0 and y = 2 minus three steps of moveFrameRate * 0.06,
        // with its index left at 2.
        Assert.Equal(2f - 3 * Global.moveFrameRate * 0.06f, ends.transform.position.y, 1);
        Assert.Equal(2, ends.PathIndex);
    }

    [Fact]
    public void TablesAnswerNullOrThrowForAnUnknownIdAndStopAtADuplicate()
    {
        Play.ToBattle();
        // Three tables answer null for an unknown id, while move paths and wave counts throw
        // KeyNotFoundException.
        Assert.Null(HeroTypeData.GetData(99));
        Assert.Null(MosterinfoData.GetTypeData(9999));
        Assert.Null(DropRulesData.GetData(99));
        Assert.Throws<KeyNotFoundException>(() => MovePathsData.GetMovePath(99));
        Assert.Throws<KeyNotFoundException>(() => GeneratorsData.getWaveCount(1));
        // Reflection clears the private rows and init flag so Init runs again on a tiny document
        // that repeats id 1.
        FieldInfo inited = typeof(HeroTypeData).GetField("bInited", BindingFlags.NonPublic | BindingFlags.Static);
        IDictionary rows = (IDictionary)typeof(HeroTypeData).GetField("_datas", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        try
        {
            inited.SetValue(null, false);
            rows.Clear();
            XMLNode doc = new XMLParser().Parse("<roots><child id=\"1\" HeroName=\"A\"/><child id=\"1\" HeroName=\"B\"/></roots>");
            // The repeated id throws ArgumentException after the first row is stored, so A
            // survives with the default Damage of 0.
            Assert.Throws<ArgumentException>(() => HeroTypeData.Init(doc));
            Assert.Equal("A", HeroTypeData.GetData(1).HeroName);
            Assert.Equal(0, HeroTypeData.GetData(1).Damage);
        }
        finally
        {
            // Clearing and reloading the real hero table makes later lookups see P38 as id 1
            // again.
            rows.Clear();
            ConfigManager.InitHeroType();
        }
        Assert.Equal("P38", HeroTypeData.GetData(1).HeroName);
    }

    [Fact]
    public void DropsRollEachItemAndFanTheRestAroundTheFirst()
    {
        Play.Quiet();
        Vector3 at = new Vector3(1f, 1f, 0f);
        // Drop rule 3 puts item 3 on the point and fans items 1, 2, 4 and 5 around it at radius
        // 0.4, each a quarter of the constant apart in angle.
        DropItemManager.Instance.DropItem(3, at);
        Dictionary<int, Vector3> placed = Engine.Live.SelectMany(g => g.GetComponents<DropItem>()).ToDictionary(d => d.typeid, d => d.transform.position);
        float step = 3.76991188f / 4;
        Assert.Equal(at, placed[3]);
        int[] rest = { 1, 2, 4, 5 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(at.x + Mathf.Cos(step * i) * 0.4f, placed[rest[i]].x, 4);
            Assert.Equal(at.y + Mathf.Sin(step * i) * 0.4f, placed[rest[i]].y, 4);
        }
        // Unknown rule 99 adds nothing; over 100 rolls of rule 2, item 5 appears sometimes but not
        // every time.
        DropItemManager.Instance.DropItem(99, at);
        Assert.Equal(5, Engine.Live.Count(g => g.GetComponent<DropItem>() != null));
        for (int i = 0; i < 100; i++) DropItemManager.Instance.DropItem(2, new Vector3(20f, 20f, 0f));
        int skills = Engine.Live.Count(g => g.GetComponent<DropItem>() != null && g.GetComponent<DropItem>().typeid == 5);
        Assert.InRange(skills, 1, 99);
    }

    [Fact]
    public void LoadingOrdersTheFirstFourBackgroundsOnLevelOneOnly()
    {
        Play.ToStart();
        // Thirty loads from level 0 make it unlikely that a fixed order passes; only the first
        // four entries are shuffled each time.
        for (int i = 0; i < 30; i++)
        {
            Global.Class = 0;
            Loading.load_scene = Global.game_scene;
            Engine.LoadScene(Global.game_loading);
            Play.Do("wait 0.02");
            Assert.Equal(new[] { 1, 2, 3, 4 }, Global.RandomClass.Take(4).OrderBy(n => n));
            Assert.Equal(new[] { 5, 6, 7, 8 }, Global.RandomClass.Skip(4));
        }
        // Loading from level 1 keeps the given order and moves to level 2, whose background is
        // RandomClass[1], so Bg3 appears.
        Global.RandomClass = new[] { 4, 3, 2, 1, 5, 6, 7, 8 };
        Engine.LoadScene(Global.game_loading);
        Play.Do("wait 0.02");
        Assert.Equal(2, Global.Class);
        Assert.Equal(new[] { 4, 3, 2, 1, 5, 6, 7, 8 }, Global.RandomClass);
        Assert.Contains(Engine.Live, g => g.name == "Bg3(Clone)");
    }

    [Fact]
    public void AfterLevelEightTheRoundStartsAgainHarderUpToThree()
    {
        Play.Quiet();
        // Clearing level 8 wraps to level 1 and raises challenge 0 to 1; at challenge 3 PassMove
        // wraps the level but the challenge stays at 3.
        Global.Class = 8;
        Play.Spawn(5001, 0f, 3f, 4);
        Play.Do("wait 0.1");
        Play.Find<Enemy>().HitByHeroBullet(10000f);
        Play.Do("wait 2");
        Assert.Equal(1, Global.Class);
        Assert.Equal(1, Global.ChallengeType);
        Global.Class = 8;
        Global.ChallengeType = 3;
        Play.Find<GameControll>().PassMove();
        Play.Do("wait 2");
        Assert.Equal(1, Global.Class);
        Assert.Equal(3, Global.ChallengeType);
    }

    [Fact]
    public void BalanceTakesTheGemsAndRankComesFromCareerPoints()
    {
        Play.Boot();
        Global.BlueGlod = 2;
        Global.GreenGlod = 1;
        Global.PurpleGlod = 1;
        // Saving a result empties all three gem counts.
        GameDataManager.SaveGameResult(4000);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Global.BlueGlod, Global.GreenGlod, Global.PurpleGlod });
        Assert.True(GameDataManager.SetGold(4));
        Assert.False(GameDataManager.SetGold(5));
        Assert.False(GameDataManager.Reborn(5));
        // 4000 career points give Second Lieutenant with no level-up; another 1000 reaches First
        // Lieutenant and sets bLevelUp, while HighScore keeps the best single result, 4000.
        Assert.Equal("Second Lieutenant", GameDataManager.GetMilitaryrank());
        Assert.False(GameDataManager.bLevelUp);
        GameDataManager.SaveGameResult(1000);
        Assert.Equal(4000, Global.HighScore);
        Assert.Equal("First Lieutenant", GameDataManager.GetMilitaryrank());
        Assert.True(GameDataManager.bLevelUp);
        Assert.True(GameDataManager.Reborn(4));
        Assert.False(GameDataManager.SetGold(1));
        // A million points reaches the top rank.
        GameDataManager.SaveGameResult(1000000);
        Assert.Equal("General of the Army", GameDataManager.GetMilitaryrank());
    }

    [Fact]
    public void HeroBulletsPierceSlowDownAndHomeAndEnemyShotsAim()
    {
        Play.Quiet();
        Enemy enemy = Play.Spawn(4002, 0f, 0f, 4);
        Play.Do("wait 0.05");
        // A plain Hero0 shot is destroyed on hitting 4002 and takes 5 life, leaving 115.
        GameObject plain = Play.Shoot("Bullet/Hero0", 0f, -1f);
        Play.Do("wait 0.1");
        Assert.False(plain);
        Assert.Equal(115f, enemy.life);
        // The A6M skill shot passes through: it survives at 0.01 speed, deals 10 at once and 5
        // more over a second, then speeds up to 0.2 once the enemy dies.
        HeroBulletBase slow = Play.Shoot("Bullet/A6MSkillShot", 0f, -1f).GetComponent<HeroBulletBase>();
        Play.Do("wait 0.1");
        Assert.True(slow);
        Assert.Equal(0.01f, slow.moveSpeed);
        Assert.Equal(105f, enemy.life);
        Play.Do("wait 1");
        Assert.Equal(100f, enemy.life);
        enemy.HitByHeroBullet(1000f);
        Play.Do("wait 0.05");
        Assert.Equal(0.2f, slow.moveSpeed);

        Play.Spawn(1001, 2f, 3f, 4);
        Play.Do("wait 0.05");
        // The first HeroBulletBase inside Hero3 homes on the enemy at x = 2, moving more than 0.5
        // to the right in half a second.
        Transform homing = Play.Shoot("Bullet/Hero3", 0f, -3f).GetComponentsInChildren<HeroBulletBase>()[0].transform;
        Vector3 start = homing.position;
        Play.Do("wait 0.5");
        Assert.True(homing.position.x > start.x + 0.5f);
        // The Aim bullet fired from (2, 3) heads down and to the left, toward the hero.
        GameObject aimed = Play.Shoot("Bullet/Aim", 2f, 3f);
        Play.Do("wait 0.3");
        Assert.True(aimed.transform.position.x < 2f && aimed.transform.position.y < 3f);
    }
}
