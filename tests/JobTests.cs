/*
 * Each fact boots the game through Play, drives it with typed command lines such as click, wait,
 * key and hold, and then checks the scene, Global fields, live objects and the status text that
 * the show command prints. Boot, ToStart, ToBattle and Quiet build on one another, so every test
 * begins from a fresh engine and freshly set Global values. Waits advance game time, so the
 * assertions rest on frame timing and on the config data loaded from Resources. Because Global,
 * Engine and PlayerPrefs are shared statics, the tests run one at a time.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, from the example's start.
public class JobTests
{
    [Fact]
    public void Title_ShowsTheBannerAndAClickReachesTheStartScreen()
    {
        // Printed captures the console output of the boot and the first short wait, which is where
        // the ad start-up and banner messages appear.
        string printed = Play.Printed(() => { Play.Boot(); Play.Do("wait 0.1"); });
        Assert.Contains("[ads] InMobi init", printed);
        Assert.Contains("[ads] banner shown", printed);
        // A bare click with no target leaves the title for Loading, and Loading hands over to
        // Plane within two seconds.
        Play.Do("click", "wait 0.1");
        Assert.Equal("Loading", Engine.Scene);
        Play.Do("wait 2");
        Assert.Equal("Plane", Engine.Scene);
    }

    [Fact]
    public void Loading_RunsTheBarShowsAStillBackgroundAndCountsTheLevel()
    {
        Play.Boot();
        Play.Do("click", "wait 0.5");
        // Half a second in, the bar label reads a value such as "37%"; trimming the percent sign
        // and parsing gives 37, which must lie strictly between an empty and a full bar.
        int percent = int.Parse(Play.Value("label ScheduleLabel").TrimEnd('%'));
        Assert.InRange(percent, 1, 99);
        // The first live object carrying ScrollTexture is the loading background; its name starts
        // with BG in any letter case, and its scroll component is disabled, so it stays still.
        GameObject bg = Engine.Live.First(g => g.GetComponent<ScrollTexture>() != null);
        Assert.StartsWith("BG", bg.name, System.StringComparison.OrdinalIgnoreCase);
        Assert.False(bg.GetComponent<ScrollTexture>().enabled);
        string last = null;
        // Polling every 0.02 s keeps the last label seen before the scene changes, and that label
        // must read 99 or 100, so the bar is full when the switch happens.
        while (Engine.Scene == "Loading")
        {
            last = Play.Value("label ScheduleLabel");
            Play.Do("wait 0.02");
        }
        Assert.InRange(int.Parse(last.TrimEnd('%')), 99, 100);
        Assert.Equal("Plane", Engine.Scene);
        Play.Do("click StartBtn", "wait 0.1");
        // Starting play sets the level to 1 and shuffles the first four RandomClass entries into
        // some order of 1 to 4; sorting before the compare ignores the shuffle.
        Assert.Equal(1, Global.Class);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Global.RandomClass.Take(4).OrderBy(i => i));
        // The battle background is picked by RandomClass[0], so a first entry of 3 gives a live
        // clone named Bg3(Clone).
        Assert.Equal("Bg" + Global.RandomClass[0] + "(Clone)", Engine.Live.First(g => g.GetComponent<ScrollTexture>() != null).name);
    }

    [Fact]
    public void PlaneChoice_SwitchesPlaneUnlessAWindowIsOpen()
    {
        Play.ToStart();
        // Choosing F5U sets index 1 and the plane name, swaps the icon sprite, moves the border
        // onto the button and animates only the chosen entry and its clone.
        Play.Do("click F5U");
        Assert.Equal(1, Global.Heroindex);
        Assert.Equal("F5U", Global.PlaneName);
        Assert.Equal("F5U-Hero", Play.Get("PlaneIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal(Play.Get("F5U").transform.position, Play.Get("Border").transform.position);
        Assert.True(Play.Get("F5U").GetComponent<tk2dSpriteAnimator>().enabled);
        Assert.False(Play.Get("P38").GetComponent<tk2dSpriteAnimator>().enabled);
        Assert.True(Play.Get("F5U(Clone)").GetComponent<tk2dSpriteAnimator>().enabled);
        // While the options window is open a click on Meteor is ignored, so the name stays F5U.
        Play.Do("click OptionBtn", "click Meteor");
        Assert.Equal("F5U", Global.PlaneName);
    }

    [Fact]
    public void Options_SwitchMusicAndSoundThenClose()
    {
        Play.ToStart();
        // Turning music off makes the music line read off; turning it on again brings back the
        // start screen track.
        Play.Do("click OptionBtn", "click MusicBtn");
        Assert.False(Global.Music);
        Assert.Equal("off", Play.Value("music"));
        Play.Do("click MusicBtn", "click SoundBtn");
        Assert.Equal("StartMusic", Play.Value("music"));
        Assert.False(Global.Soundefft);
        // Sound is switched back on before closing; after close the option buttons are gone and
        // the tk2d camera depth is back at 1.
        Play.Do("click SoundBtn", "click CloseOptionBtn", "wait 0.1");
        Assert.True(Global.Soundefft);
        Assert.Null(Play.Get("MusicBtn"));
        Assert.Equal(1f, GameStartUI.instance.TkCamera.depth);
    }

    [Fact]
    public void Exit_EscapeOpensOnceReturnClosesAndExitQuits()
    {
        Play.ToStart();
        // Two Escape presses still leave a single ExitWindow, so a second press does not stack
        // another one.
        Play.Do("key Escape", "key Escape");
        Assert.Single(Engine.Live, g => g.GetComponent<ExitWindow>() != null);
        Play.Do("click ExitReturnBtn", "wait 0.1");
        Assert.Null(Play.Get("ExitBtn"));
        // Escape while the options window is open does not open the exit window.
        Play.Do("click OptionBtn", "key Escape");
        Assert.Null(Play.Get("ExitBtn"));
        Play.Do("click CloseOptionBtn", "key Escape");
        // Clicking ExitBtn prints a quit marker and sets Engine.Quit.
        Assert.Contains("[quit]", Play.Printed(() => Play.Do("click ExitBtn")));
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void BattleStart_TheStartButtonLeadsToLevelOne()
    {
        // ToBattle runs title, start screen, StartBtn and a two second wait; the mission label
        // then shows level 1 and exactly one object carries the Hero tag.
        Play.ToBattle();
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Equal("1", Play.Value("label MissionLabel"));
        Assert.Equal(1, Play.Count("Hero"));
    }

    [Fact]
    public void GameData_LoadsTheSixFiles()
    {
        Play.ToBattle();
        // Each assertion reads one row from a different config table loaded at battle start: hero
        // types, monster info, drop rules, move paths, wave generators and boss generators.
        Assert.Equal("Meteor", HeroTypeData.GetData(6).HeroName);
        Assert.Equal("Enemy/Boss2", MosterinfoData.GetTypeData(5002).Monsterprefab);
        Assert.Equal(5, DropRulesData.GetData(3).dropItems.Count);
        Assert.Equal(1, MovePathsData.GetMovePath(3).bloopindex);
        Assert.Equal(3, GeneratorsData.getWaveCount(5001));
        Assert.Equal(2, GeneratorsData.BossGeneratorsList.Count);
        // 小数点是逗号的地区也按点读数据
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is swapped and restored in finally, so a failing assertion cannot leave the
        // comma-decimal culture in place for the tests that run after.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            XMLParser xml = new XMLParser();
            MovePath path = new MovePath();
            // The selector takes the first path node under the first child of movepaths; Init on
            // that node must still give a speed of 0.04.
            path.Init(xml.Parse(((TextAsset)Resources.Load("Config/movepaths")).text).GetNodeList("roots>0>child>0>path")[0]);
            Assert.Equal(0.04f, path.moveSpeed);
            PassmonstermoveData boss = new PassmonstermoveData();
            // The first boss generator entry must give a spawn height of 6.5 under the same
            // culture.
            boss.Init(xml.Parse(((TextAsset)Resources.Load("Config/bgenerators")).text).GetNodeList("roots>0>child")[0]);
            Assert.Equal(6.5f, boss.genposY);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Waves_ComeFromTheDataThenTheBossWithItsMusic()
    {
        Play.ToBattle();
        // Ninety-nine lives keep the hero alive through up to twenty seconds of waves, so the boss
        // has time to arrive.
        Global.PlaneNum = 99;
        // Just after battle start every live enemy is an Enemy1 clone.
        Assert.Equal(new[] { "Enemy1(Clone)" }, GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.name).Distinct());
        // Waits in half-second steps at most 40 times, giving the boss twenty seconds to appear;
        // its arrival also switches the music to BossMusic.
        for (int i = 0; i < 40 && Play.Get("Boss1(Clone)") == null; i++) Play.Do("wait 0.5");
        Assert.NotNull(Play.Get("Boss1(Clone)"));
        Assert.Equal("BossMusic", Play.Value("music"));
    }

    [Fact]
    public void Movement_FollowsPathsAndLeavingTheScreenRemoves()
    {
        Play.Quiet();
        // Spawn takes a monster id, a start point and a move path id; 1001 on path 1 moves in a
        // straight line, 1002 on path 4 follows a formula, and 2020 follows a path that carries it
        // to the right.
        Enemy line = Play.Spawn(1001, 0f, 4f, 1);
        Enemy math = Play.Spawn(1002, -3f, 6f, 4);
        Enemy path = Play.Spawn(2020, -3f, 6f, 4);
        Play.Do("wait 1");
        // The straight mover falls 0.04 per frame, so one second at 60 frames gives 4 - 2.4 = 1.6,
        // checked to one decimal place.
        Assert.Equal(4f - 60 * 0.04f, line.transform.position.y, 1);
        // Path 4 lowers the second enemy by 2.8 in one second, from 6 to 3.2.
        Assert.Equal(6f - 2.8f, math.transform.position.y, 1);
        Assert.True(path.transform.position.x > -3f);
        Play.Do("wait 4");
        // A destroyed Unity object converts to false, so after five seconds the straight mover has
        // left the screen and been removed while the slower one remains.
        Assert.False(line);
        Assert.True(math);
        GameObject spin = Play.Shoot("Bullet/MeteorSkillShot", 0f, -4f);
        // Four Bounce bullets start at x = 3.2 and must stay inside the -3.4 to 3.34 band after a
        // second, so they turn back at the screen edges.
        GameObject[] bounces = Enumerable.Range(0, 4).Select(i => Play.Shoot("Bullet/Bounce", 3.2f, 0f)).ToArray();
        Play.Do("wait 0.3");
        // After 0.3 s the spinning skill shot must have turned to between 60 and 150 degrees about
        // z.
        Assert.InRange(spin.transform.localEulerAngles.z, 60f, 150f);
        Play.Do("wait 0.7");
        Assert.All(bounces, b => Assert.InRange(b.transform.position.x, -3.4f, 3.34f));
    }

    [Fact]
    public void EnemyFire_GunsShootWhileTheEnemyIsOnItsPath()
    {
        Play.Quiet();
        // Enemy 4002 on path 4 carries guns; after 1.4 s a Fan pattern holding an ElementContainer
        // is live and exactly three enemy bullets exist.
        Play.Spawn(4002, 0f, 3f, 4);
        Play.Do("wait 1.4");
        Assert.Contains(Engine.Live, g => g.name == "Fan(Clone)" && g.GetComponent<ElementContainer>() != null);
        Assert.Equal(3, Play.Count("EnemyBullet"));
        Play.Do("wait 1");
        // A second later an object with the yidong component is live as well.
        Assert.Contains(Engine.Live, g => g.GetComponent<yidong>() != null);
        // Starttime is set to 1 before the Burst bullet's first frame; 2.2 s later six Down clones
        // are live.
        Play.Shoot("Bullet/Burst", 2f, 3f).GetComponent<TextBulle>().Starttime = 1f;
        Play.Do("wait 2.2");
        Assert.Equal(6, Engine.Live.Count(g => g.name == "Down(Clone)"));
    }

    [Fact]
    public void Hero_FollowsThePointerAndFiresItsTypesDamage()
    {
        Play.ToStart();
        // hold 2 -2 puts the pointer at (2, -2); the hero moves there and keeps z = -5, and
        // comparing as text ignores float noise below the printed precision.
        Play.Do("click F5U", "click StartBtn", "wait 2", "hold 2 -2");
        Assert.Equal(new Vector3(2f, -2f, -5f).ToString(), Hero.Instance.transform.position.ToString());
        Play.Do("wait 0.2");
        HeroBulletBase[] shots = Engine.Live.SelectMany(g => g.GetComponents<HeroBulletBase>()).ToArray();
        // After 0.2 s at least five hero bullets are live, and every one carries 6 damage, the
        // value for the chosen F5U type.
        Assert.True(shots.Length >= 5);
        Assert.All(shots, b => Assert.Equal(6f, b.damage));
    }

    [Fact]
    public void HitsOnEnemies_KillGivesScoreEffectAndDrops()
    {
        Play.Quiet();
        // Enemy 3005 with drop rule 3 starts with 30 life; the Hero2 shot hits three times for 5
        // each, leaving 15.
        Enemy enemy = Play.Spawn(3005, 0f, 0f, 4, 3);
        Play.Do("wait 0.1");
        Play.Shoot("Bullet/Hero2", 0f, -0.5f);
        Play.Do("wait 0.1");
        Assert.Equal(30f - 3 * 5f, enemy.life);
        // A hit tints the sprite red and activates a Hit effect.
        Assert.Equal(Color.red, enemy.GetComponent<tk2dSprite>().color);
        Assert.Contains(Engine.Live, g => g.name == "Hit(Clone)" && g.activeInHierarchy);
        // 100 damage kills it: the enemy is destroyed, 300 score is added, a Dead effect appears
        // and drop rule 3 yields five pickups.
        enemy.HitByHeroBullet(100f);
        Play.Do("wait 0.05");
        Assert.False(enemy);
        Assert.Equal(300, Global.Score);
        Assert.Contains(Engine.Live, g => g.name == "Dead(Clone)");
        Assert.Equal(5, Engine.Live.Count(g => g.GetComponent<DropItem>() != null));
    }

    [Fact]
    public void HitsOnTheHero_CostALifeThenInvulnerableThenRevivalWindow()
    {
        Play.Quiet();
        GameDataManager.gameInfo.isEnemyCanButtle = false;
        Vector3 at = Hero.Instance.transform.position;
        // An enemy bullet on the hero costs one of three lives; PlaneNum becomes 2, the lives
        // label shows 1 and bWudiState turns on.
        Play.Shoot("Bullet/Down", at.x, at.y);
        Play.Do("wait 0.05");
        Assert.Equal(2, Global.PlaneNum);
        Assert.Equal("1", Play.Value("label LivesLabel"));
        Assert.True(Hero.Instance.bWudiState);
        // While bWudiState is on, touching an enemy costs nothing; that enemy is removed after the
        // two second window so a fresh one can be placed.
        Enemy enemy = Play.Spawn(1001, at.x, at.y, 4);
        Play.Do("wait 0.1");
        Assert.Equal(2, Global.PlaneNum);
        Play.Do("wait 2");
        Object.Destroy(enemy.gameObject);
        Play.Do("wait 0.05");
        Play.Spawn(1001, at.x, at.y, 4);
        Play.Do("wait 0.05");
        // The second touch, now without protection, drops lives to 1 and plane level from 3 to 2.
        Assert.Equal(1, Global.PlaneNum);
        Assert.Equal(2, Global.PlaneLevel);
        Play.Do("wait 2.1");
        // Once protection has ended again, a hit on the last life pauses the game and opens the
        // revival window with its PayBtn.
        Play.Shoot("Bullet/Down", at.x, at.y);
        Play.Do("wait 0.05");
        Assert.True(GameDataManager.gameInfo.isGamePause);
        Assert.NotNull(Play.Get("PayBtn"));
    }

    [Fact]
    public void Drops_EachPickupHasItsEffectAndFliesToTheHero()
    {
        Play.Quiet();
        // Plane level starts at 1 so the power-up pickup can be seen raising it to 2.
        Global.PlaneLevel = 1;
        Vector3 at = Hero.Instance.transform.position;
        // Drop rule 3 places five pickups two units above the hero; within three seconds all fly
        // to it and are collected, none left active.
        DropItemManager.Instance.DropItem(3, new Vector3(at.x, at.y + 2f, 0f));
        Play.Do("wait 3");
        // Score equals the three gem bonuses, each gem count becomes 1, one plane level and one
        // skill charge are gained, and the skill button turns enabled.
        Assert.Equal(Global.BlueAddScore + Global.GreenAddScore + Global.PurpleAddScore, Global.Score);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Global.BlueGlod, Global.GreenGlod, Global.PurpleGlod });
        Assert.Equal(2, Global.PlaneLevel);
        Assert.Equal(1, Global.Skill);
        Assert.Equal("button SkillBtn: enabled", Play.Do("show").Split('\n').First(l => l.StartsWith("button SkillBtn")));
        Assert.DoesNotContain(Engine.Live, g => g.GetComponent<DropItem>() != null && g.activeInHierarchy);
    }

    [Fact]
    public void Skill_SpendsAChargeLaunchesThePlaneAndHidesTheButton()
    {
        Play.ToStart();
        // One charge is granted before the battle so SkillBtn can be used.
        Global.Skill = 1;
        Play.Do("click StartBtn", "wait 2");
        // Waves are stopped so the only enemy bullet is the one the test places.
        Enemygenerate.Instance.enabled = false;
        Play.Do("click SkillBtn");
        Assert.Equal(0, Global.Skill);
        Assert.Null(GameObject.Find("SkillBtn"));
        GameObject plane = Play.Get("P38Skill(Clone)");
        Play.Do("wait 1.1");
        // An enemy bullet placed on the skill plane 1.1 s in is removed, while the plane stays
        // above y = -3 and fires several shots.
        GameObject enemyShot = Play.Shoot("Bullet/Down", plane.transform.position.x, plane.transform.position.y);
        Play.Do("wait 0.05");
        Assert.False(enemyShot);
        Assert.Contains(Engine.Live, g => g.name == "P38Skill(Clone)" && g.transform.position.y > -3f);
        Assert.True(Engine.Live.Count(g => g.name == "P38SkillShot(Clone)") > 1);
        Play.Do("wait 1");
        // While the skill runs the button is hidden; once it ends the button reads disabled and
        // the count shows 0.
        Assert.Equal("disabled", Play.Value("button SkillBtn"));
        Assert.Equal("0", Play.Value("label SkillCountLabel"));
    }

    [Fact]
    public void Pause_StopsTimeContinuesAndReturnsToTheStartScreen()
    {
        Play.ToBattle();
        Play.Do("click StopBtn");
        // StopBtn sets timeScale to 0, so half a second of waiting leaves the first enemy exactly
        // where it was.
        Assert.Equal(0f, Time.timeScale);
        Vector3 before = Engine.Live.First(g => g.tag == "Enemy").transform.position;
        Play.Do("wait 0.5");
        Assert.Equal(before, Engine.Live.First(g => g.tag == "Enemy").transform.position);
        Play.Do("click ContinueBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ContinueBtn"));
        // Returning to the menu from the pause resets the level to 0 and puts timeScale back to 1.
        Play.Do("click StopBtn", "click ReturnMenuBtn", "wait 0.1");
        Assert.Equal("Plane", Engine.Scene);
        Assert.Equal(0, Global.Class);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Revival_PayingBringsTheHeroBackAndRaisesThePrice()
    {
        Play.Quiet();
        // Three diamonds and one life: Injured on the last life opens revival at price 2.
        PlayerPrefs.SetInt("Diamond", 3);
        Global.PlaneNum = 1;
        Hero.Instance.Injured();
        Play.Do("wait 0.05");
        Assert.Equal("2", Play.Value("label PriceLabel"));
        // Paying restores three lives, grants two skill charges, raises the price to 10, leaves
        // one diamond, and brings back an active, protected hero with the game unpaused.
        Play.Do("click PayBtn");
        Assert.Equal(3, Global.PlaneNum);
        Assert.Equal(2, Global.Skill);
        Assert.Equal(10, Global.NeedDiamond);
        Assert.Equal(1, PlayerPrefs.GetInt("Diamond"));
        Assert.True(Hero.Instance.gameObject.activeInHierarchy && Hero.Instance.bWudiState);
        Assert.False(GameDataManager.gameInfo.isGamePause);
        Global.PlaneNum = 1;
        Hero.Instance.Injured();
        Play.Do("wait 0.05");
        // One diamond against a price of 10 disables PayBtn, and a click on it leaves PlaneNum at
        // 0.
        Assert.Equal("disabled", Play.Value("button PayBtn"));
        Play.Do("click PayBtn");
        Assert.Equal(0, Global.PlaneNum);
        // Closing revival shows an interstitial and opens SuccessWindow, after which PayBtn is
        // gone.
        string printed = Play.Printed(() => Play.Do("click CloseReviveBtn", "wait 0.1"));
        Assert.Contains("interstitial shown", printed, System.StringComparison.OrdinalIgnoreCase);
        Assert.NotNull(Play.Find<SuccessWindow>());
        Assert.Null(Play.Get("PayBtn"));
        // 续命窗口开着时，飞行中的子弹打不死 Boss
        Play.Quiet();
        Enemy boss = Play.Spawn(5001, 0f, 3f, 4);
        Play.Do("wait 0.1");
        Global.PlaneNum = 1;
        Hero.Instance.Injured();
        // HitByHeroBullet answers false for the boss here, and a tenth of a second later the
        // battle scene and PayBtn are both still present.
        Assert.False(boss.HitByHeroBullet(10000f));
        Play.Do("wait 0.1");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.NotNull(Play.Get("PayBtn"));
    }

    [Fact]
    public void LevelClear_TheBossDeathLeadsToTheNextLevel()
    {
        Play.Quiet();
        Enemy boss = Play.Spawn(5001, 0f, 3f, 4);
        Play.Do("wait 0.1");
        // Killing boss 5001 goes to Loading at once and, two seconds later, back to GameScene at
        // level 2.
        boss.HitByHeroBullet(10000f);
        Play.Do("wait 0.1");
        Assert.Equal("Loading", Engine.Scene);
        Play.Do("wait 2");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Equal(2, Global.Class);
        Assert.Equal("2", Play.Value("label MissionLabel"));
    }

    [Fact]
    public void Results_CountUpAClickCompletesAndConfirmSaves()
    {
        Play.Quiet();
        Global.Score = 1000;
        Global.PurpleGlod = 3;
        PopWindowMgr.instance.AddFailWindow();
        Play.Do("wait 0.1");
        // The expected sum is 1000 score plus, for three purple gems, three times the purple bonus
        // and three times 100.
        int total = 3 * Global.PurpleAddScore + 3 * 100 + 1000;
        Assert.Equal("3", Play.Value("label PurpleCount"));
        // The total counts up, so 0.1 s in it is still below the final sum.
        Assert.True(int.Parse(Play.Value("label TotalScore")) < total);
        // The first Confirm click completes the count at once; the second saves the high score,
        // zeroes Score and returns to Plane.
        Play.Do("click ConfirmBtn");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Equal(total.ToString(), Play.Value("label TotalScore"));
        Play.Do("click ConfirmBtn", "wait 0.1");
        Assert.Equal("Plane", Engine.Scene);
        Assert.Equal(total, Global.HighScore);
        Assert.Equal(total, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, Global.Score);
        // 不满 100 分的一行也数得完，不点也能确认
        Play.Quiet();
        Global.BlueGlod = 1;
        PopWindowMgr.instance.AddFailWindow();
        // Four seconds lets the count run out unaided, so one Confirm click is enough to leave.
        Play.Do("wait 4", "click ConfirmBtn", "wait 0.1");
        Assert.Equal("Plane", Engine.Scene);
    }

    [Fact]
    public void Rank_APromotionShowsTheBannerForFourSeconds()
    {
        Play.ToBattle();
        Play.Do("click StopBtn", "click ReturnMenuBtn", "wait 0.1");
        // No rank banner shows after a normal return; SaveGameResult(5000) crosses a rank
        // threshold, so the next return shows the promotion, which clears after four seconds.
        Assert.Null(Play.Get("LevelName"));
        GameDataManager.SaveGameResult(5000);
        Play.Do("click StartBtn", "wait 2", "click StopBtn", "click ReturnMenuBtn", "wait 0.1");
        Assert.Equal("Congratulations,promoted to First Lieutenant", Play.Value("label LevelName"));
        Play.Do("wait 4");
        Assert.Null(Play.Get("LevelName"));
    }

    [Fact]
    public void MusicAndSound_EachScreenItsMusicAndTheSwitchesHold()
    {
        Play.Boot();
        Assert.Equal("LoginMusic", Play.Value("music"));
        Play.Do("click", "wait 2");
        Assert.Equal("StartMusic", Play.Value("music"));
        Play.Do("click StartBtn");
        // The second AudioSource on MusicManager plays one-shot effects, and lastOneShot records
        // the click sound.
        AudioSource effects = MusicManager.Instance.GetComponents<AudioSource>()[1];
        Assert.Equal("ClickSound", effects.lastOneShot.name);
        Play.Do("wait 2");
        Assert.Equal("BattleMusic", Play.Value("music"));
        // Spawning a boss switches the music to BossMusic at once.
        Play.Spawn(5001, 0f, 6f, 4);
        Assert.Equal("BossMusic", Play.Value("music"));
        // Both switches are turned off, so the next battle reports music off and no new one-shot
        // replaces the last one recorded.
        Play.Do("click StopBtn", "click ReturnMenuBtn", "wait 0.1", "click OptionBtn", "click MusicBtn", "click SoundBtn");
        AudioClip last = effects.lastOneShot;
        Play.Do("click CloseOptionBtn", "click StartBtn", "wait 2");
        Assert.Equal("GameScene", Engine.Scene);
        Assert.Equal("off", Play.Value("music"));
        Assert.Same(last, effects.lastOneShot);
    }

    [Fact]
    public void Ads_ShowThroughTheStandInsUnlessNoAds()
    {
        Play.Quiet();
        // With ads allowed, the fail window and the direct calls print an interstitial, a banner
        // removal and the second provider's interstitial.
        string printed = Play.Printed(() => { PopWindowMgr.instance.AddFailWindow(); AdShow.showAdMobAd(); AdShow.showInMobiAd(); AdShow.showAdMobBanner(); Play.Do("wait 0.05"); });
        Assert.Contains("[ads] interstitial shown", printed);
        Assert.Contains("[ads] banner destroyed", printed);
        Assert.Contains("[ads] InMobi interstitial shown", printed);
        // bNoAds silences every ad message, while pingFen still prints a url line.
        AdShow.bNoAds = true;
        printed = Play.Printed(() => { PopWindowMgr.instance.AddFailWindow(); AdShow.showAdMobBanner(); Play.Do("wait 0.05"); });
        Assert.DoesNotContain("[ads]", printed);
        Assert.Contains("[url] https://", Play.Printed(AdShow.pingFen));
    }
}
