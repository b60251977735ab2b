/*
 * Builds in code every object the game's scripts expect. Register creates the window, bullet,
 * enemy, hero, skill, effect and drop prefabs through Engine.Prefab, fills their component fields,
 * and registers one builder per scene with Engine.AddScene. The builders Login, Loading, Start and
 * Game run when their scene loads and populate it with cameras, UI nodes and managers. Those
 * builders read prefabs kept in static fields, so Register must finish before any scene loads. The
 * helpers Node, Add, Button, Label and Box create objects, attach components and apply an optional
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: the four scenes and the prefabs the code loads or the scenes hold, built from
/// the game's own components. No art: nothing is drawn.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order counts: Start lays these planes out at x = -2.5 + index and animates only the
    /// first. Each name also forms the Plane/, Hero/ and Skill/ prefab paths.
    /// </summary>
    static readonly string[] Planes = { "P38", "F5U", "ME110", "P40", "A6M", "Meteor" };
    /// <summary>
    /// These are filled by Windows and Battle during Register and read later by the Start and Game
    /// builders.
    /// </summary>
    static GameObject optionWindow, exitWindow, levelUpWindow, failWindow, resurgenceWindow, hitFx, deadFx;
    /// <summary>
    /// Five drop roots; the entry at index n is Drop/Item(n+1).
    /// </summary>
    static GameObject[] drops;

    public static void Register()
    {
        // Both must run before the builders are registered, so the static prefab fields are set by
        // the time a scene is built.
        Windows();
        Battle();
        foreach (string name in Planes)
        {
            // The plane prefabs carry only an animator, and it is disabled.
            Add<tk2dSpriteAnimator>(Engine.Prefab("Plane/" + name), a => a.enabled = false);
        }
        // Bg1 through Bg8, each carrying a ScrollTexture.
        for (int i = 1; i <= 8; i++)
        {
            Add<ScrollTexture>(Engine.Prefab("BgScene/Bg" + i));
        }
        Engine.AddScene(Global.game_login, Login);
        Engine.AddScene(Global.game_loading, Loading);
        Engine.AddScene(Global.game_start, Start);
        Engine.AddScene(Global.game_scene, Game);
    }

    static GameObject Node(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null)
    {
        GameObject go = new GameObject(name);
        // The parent is attached before localPosition is set, so x and y are relative to the
        // parent; with no parent they are world coordinates.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        if (tag != null) go.tag = tag;
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        // The setter runs right after the component is attached and can fill its fields; the
        // component is returned so calls can nest.
        if (set != null) set(c);
        return c;
    }

    static GameObject Button(GameObject parent, string name, float x, float y)
    {
        GameObject go = Node(name, parent, x, y);
        Add<UIButton>(go);
        return go;
    }

    static UILabel Label(GameObject parent, string name, float x = 0f, float y = 0f)
    {
        return Add<UILabel>(Node(name, parent, x, y));
    }

    static void Box(GameObject go, float w, float h)
    {
        // The 2D collider is w by h, centred on the object.
        Add<BoxCollider2D>(go, b => b.size = new Vector2(w, h));
    }

    static Camera MainCamera()
    {
        GameObject go = Node("Main Camera", null, 0f, 0f, "MainCamera");
        // At z = -10 the camera sees the z = 0 plane. The MainCamera tag is what Camera.main finds
        // for Program and VisibleUtil.
        go.transform.position = new Vector3(0f, 0f, -10f);
        return Add<Camera>(go);
    }

    static List<AudioClip> Clips(params string[] names)
    {
        // The clips carry only a name, which is what Show prints for the playing music.
        return names.Select(n => new AudioClip { name = n }).ToList();
    }

    static void Windows()
    {
        // Each window prefab gets its controller, and its button and label fields point at
        // children created under that same prefab.
        optionWindow = Engine.Prefab("UI/OptionWindow");
        Add<Option>(optionWindow, o =>
        {
            o.MusicBtn = Button(optionWindow, "MusicBtn", -1f, 1f);
            o.SoundeffectBtn = Button(optionWindow, "SoundBtn", 1f, 1f);
            o.CloseWindowBtn = Button(optionWindow, "CloseOptionBtn", 0f, -1f);
            o.MusicPitchon = Node("MusicPitchon", optionWindow);
            o.SoundeffectPitchon = Node("SoundPitchon", optionWindow);
        });
        exitWindow = Engine.Prefab("UI/ExitWindow");
        Add<ExitWindow>(exitWindow, e =>
        {
            e.ExitWindowBtn = Button(exitWindow, "ExitBtn", -1f, 0f);
            e.ReturnBtn = Button(exitWindow, "ExitReturnBtn", 1f, 0f);
        });
        levelUpWindow = Engine.Prefab("UI/LevelUp");
        // LevelName receives the label's GameObject, not the UILabel.
        Add<LevelUp>(levelUpWindow, l => l.LevelName = Label(levelUpWindow, "LevelName").gameObject);
        resurgenceWindow = Engine.Prefab("UI/ResurgenceWindow");
        Add<ResurgenceWindow>(resurgenceWindow, r =>
        {
            r.ClosedBtn = Button(resurgenceWindow, "CloseReviveBtn", -1f, -1f);
            r.ReturnMenuBtn = Button(resurgenceWindow, "PayBtn", 1f, -1f);
            r.NeedDiamondCount = Label(resurgenceWindow, "PriceLabel").gameObject;
        });
        // 失败窗口即结算窗口
        failWindow = Engine.Prefab("UI/FailWindow");
        // The row order matches OneScore below: Purple, Blue and Green pair with their Global add
        // scores, and Lives pairs with 100.
        string[] rows = { "Purple", "Blue", "Green", "Lives" };
        Add<SuccessWindow>(failWindow, s =>
        {
            s.CountLabel = rows.Select(r => Label(failWindow, r + "Count")).ToArray();
            // ScoreLabel has six labels (the four rows, then Level and Total), while CountLabel
            // has only the four rows.
            s.ScoreLabel = rows.Concat(new[] { "Level", "Total" }).Select(r => Label(failWindow, r + "Score")).ToArray();
            s.OneScore = new[] { Global.PurpleAddScore, Global.BlueAddScore, Global.GreenAddScore, 100 };
            s.ConfirmButton = Button(failWindow, "ConfirmBtn", 0f, -3f);
        });
    }

    static GameObject Bullet(string name, GameObject parent, float x, string tag, Action<BulletBase> set, bool hero)
    {
        // With no parent, the bullet is a standalone prefab at that path. With a parent, it
        // becomes a child offset by x on an existing root.
        GameObject go = parent == null ? Engine.Prefab(name) : Node(name, parent, x, 0f);
        go.tag = tag;
        // The hero flag picks the component type. Damage starts at 5 before the setter runs, and
        // Hero.Update overwrites it on every hero bullet it fires.
        BulletBase b = hero ? (BulletBase)go.AddComponent<HeroBulletBase>() : go.AddComponent<EnemyBulletBase>();
        b.damage = 5f;
        set(b);
        Add<tk2dSprite>(go);
        Box(go, 0.2f, 0.3f);
        return go;
    }

    static GameObject HeroBullets(string name, params Action<BulletBase>[] shots)
    {
        GameObject root = Engine.Prefab(name);
        Add<ElementContainer>(root);
        for (int i = 0; i < shots.Length; i++)
        {
            // The offsets are centred on the root. Three shots get (i - 1) * 0.3, giving -0.3, 0
            // and 0.3; two shots get (i - 0.5) * 0.3, giving -0.15 and 0.15.
            Bullet("Shot" + i, root, (i - (shots.Length - 1) / 2f) * 0.3f, "Bullet", shots[i], true);
        }
        return root;
    }

    static GameObject Enemy(string path, float w, float h, params Action<EnemyGun>[] guns)
    {
        GameObject go = Engine.Prefab(path);
        go.tag = "Enemy";
        // SizeY is minus half the height, e.g. -0.3 for a 0.6-tall enemy.
        Add<Enemy>(go, e => e.SizeY = -h / 2f);
        Add<MoveBase>(go);
        Add<tk2dSprite>(go);
        Box(go, w, h);
        foreach (Action<EnemyGun> gun in guns)
        {
            // Each gun gets its own child node named "Gun".
            Add<EnemyGun>(Node("Gun", go), gun);
        }
        return go;
    }

    static Action<EnemyGun> Gun(GameObject bullet, float[] times, int loop = 0, float loopInterval = 0f, int minlevel = 1)
    {
        // Gun returns a setter rather than a component, so Enemy can attach the EnemyGun to each
        // child node. Every gun starts at 0.3, and loop, loopInterval and minlevel default to 0, 0
        // and 1.
        return g => { g.bullet = bullet; g.bulletTimes = times.ToList(); g.loop = loop; g.loopInterval = loopInterval; g.minlevel = minlevel; g.startTime = 0.3f; };
    }

    static void Battle()
    {
        Action<BulletBase> up = b => { b.moveDir = Vector3.up; b.moveSpeed = 0.3f; };
        Action<BulletBase> pierce = b => { up(b); b.Penetrate = true; };
        Action<BulletBase> homing = b => { up(b); b.moveType = 2; b.ChaneTime = 0.2f; b.bulletOwner = 1; };
        // Hero.Update indexes this array with Global.PlaneLevel, so levels 0 to 3 fire 1, 2, 3 and
        // 5 shots. All six heroes share the same array.
        GameObject[] levels = { HeroBullets("Bullet/Hero0", up), HeroBullets("Bullet/Hero1", up, up),
            HeroBullets("Bullet/Hero2", up, pierce, up), HeroBullets("Bullet/Hero3", homing, up, pierce, up, homing) };
        foreach (string name in Planes)
        {
            GameObject hero = Engine.Prefab("Hero/" + name);
            hero.tag = "Hero";
            Add<Hero>(hero, h => h.Bullets = levels);
            Box(hero, 0.6f, 0.6f);
            // 技能飞机：从下往上飞过，边飞边射击
            GameObject skill = Engine.Prefab("Skill/" + name + "Skill");
            // The skill plane starts below the screen at y = -6, and its MoveMath path runs from y
            // = -3 up to y = 7.
            skill.transform.position = new Vector3(0f, -6f, 0f);
            Add<Skill>(skill);
            Add<MoveMath>(skill, m => m.MovePath = new[] { new Vector3(0f, -3f, 0f), new Vector3(0f, 7f, 0f) });
            Box(skill, 1.5f, 1.5f);
            // Only A6M's skill shot pierces and slows; the other planes use the plain upward shot.
            Action<BulletBase> shot = name == "A6M" ? b => { up(b); b.Penetrate = true; b.SlowDown = true; } : up;
            // One skill bullet prefab is built per plane and handed to that plane's skill gun.
            GameObject skillBullet = Bullet("Bullet/" + name + "SkillShot", null, 0f, "Bullet", shot, true);
            // Only Meteor's skill bullet also gets MeterorDodgeBullet.
            if (name == "Meteor") Add<MeterorDodgeBullet>(skillBullet);
            Add<SkillGun>(Node("Gun", skill), g => { g.bullet = skillBullet; g.StartTime = 0.2f; g.Frequency = 0.15f; });
        }

        Action<BulletBase> down = b => { b.moveDir = Vector3.down; b.moveSpeed = 0.1f; };
        // The enemy bullet prefabs differ mainly in moveType: unset here, then 1 for Aim up to 4
        // for Limit. Straight is built first because the burst bullet refers to it.
        GameObject straight = Bullet("Bullet/Down", null, 0f, "EnemyBullet", down, false);
        GameObject aimed = Bullet("Bullet/Aim", null, 0f, "EnemyBullet", b => { b.moveType = 1; b.moveSpeed = 0.1f; }, false);
        GameObject homed = Bullet("Bullet/Home", null, 0f, "EnemyBullet", b => { down(b); b.moveType = 2; b.ChaneTime = 0.5f; }, false);
        GameObject rise = Bullet("Bullet/Rise", null, 0f, "EnemyBullet", b => b.moveType = 3, false);
        GameObject limited = Bullet("Bullet/Limit", null, 0f, "EnemyBullet", b => { down(b); b.moveType = 4; }, false);
        GameObject burst = Bullet("Bullet/Burst", null, 0f, "EnemyBullet", b => { down(b); b.moveSpeed = 0.06f; b.BommBllettype = 1; }, false);
        Add<TextBulle>(burst, t => { t.TextTime = 0.8f; t.Chaneangle = 60; t.Startspeed = 0.05f; t.bullet = straight; t.Num = 6; t.Chanetime = 0.05f; });
        // Its moveSpeed is zero; the bullet's motion comes from the yidong component instead.
        GameObject bounce = Bullet("Bullet/Bounce", null, 0f, "EnemyBullet", b => b.moveSpeed = 0f, false);
        Add<yidong>(bounce, y => y.Speed = 1f);
        GameObject fan = Engine.Prefab("Bullet/Fan");
        Add<ElementContainer>(fan);
        // The three children point down and out along x by -0.4, 0 and 0.4. The foreach variable
        // is fresh on each pass, so each lambda keeps its own dx.
        foreach (float dx in new[] { -0.4f, 0f, 0.4f })
        {
            Bullet("Shot", fan, 0f, "EnemyBullet", b => b.moveDir = new Vector3(dx, -1f, 0f), false);
        }

        Enemy("Enemy/Enemy1", 0.6f, 0.6f, Gun(straight, new[] { 1.2f }));
        // The MoveMath component is added after Enemy returns. Its path points sit at z = -5.
        Add<MoveMath>(Enemy("Enemy/EnemyMath", 0.6f, 0.6f), m => m.MovePath = new[] { new Vector3(-3f, 3f, -5f), new Vector3(3f, 1f, -5f), new Vector3(-3f, -1f, -5f), new Vector3(3f, -8f, -5f) });
        Enemy("Enemy/Enemy2", 0.8f, 0.8f, Gun(aimed, new[] { 1f, 0.8f }, 1, 1f), Gun(homed, new[] { 1.5f }));
        // Only EnemyPath gets a MoveEnmey component.
        Add<MoveEnmey>(Enemy("Enemy/EnemyPath", 0.8f, 0.8f, Gun(straight, new[] { 1f })));
        Enemy("Enemy/Enemy3", 1f, 1f, Gun(burst, new[] { 1f }, 2, 1.5f));
        Enemy("Enemy/Enemy4", 1.2f, 1f, Gun(fan, new[] { 1f, 0.5f }, 0, 1f), Gun(bounce, new[] { 2f }));
        foreach (string boss in new[] { "Enemy/Boss1", "Enemy/Boss2" })
        {
            // Both bosses share the same four guns; only the aimed gun has minlevel 2.
            Enemy(boss, 2f, 1.5f, Gun(fan, new[] { 1f, 0.4f, 0.4f }, 0, 1.5f), Gun(rise, new[] { 2f }), Gun(limited, new[] { 1.5f }), Gun(aimed, new[] { 0.8f }, 0, 0f, 2));
        }

        hitFx = Engine.Prefab("Effect/Hit");
        // Hit effects are removed after 0.3 s and death effects after 0.6 s.
        Add<RemoveEffect>(hitFx, r => r.PlayTime = 0.3f);
        deadFx = Engine.Prefab("Effect/Dead");
        Add<RemoveEffect>(deadFx, r => r.PlayTime = 0.6f);

        // 1-3 钻石（容器 Diffuse 下挂 DropItem），4 火力，5 技能
        drops = new GameObject[5];
        for (int i = 1; i <= 5; i++)
        {
            int typeid = i;
            GameObject root = Engine.Prefab("Drop/Item" + i);
            GameObject item = root;
            // For items 1 to 3, the root gets a Diffuse and the DropItem goes on a child named
            // Gem. For items 4 and 5, the DropItem sits on the root itself.
            if (i <= 3)
            {
                Add<Diffuse>(root, d => d.isBoom = true);
                item = Node("Gem", root);
            }
            // isrotation is true only for type 4.
            Add<DropItem>(item, d => { d.typeid = typeid; d.isrotation = typeid == 4; });
            Box(item, 0.4f, 0.4f);
            // The root is always what gets stored, even when the DropItem sits on its child.
            drops[i - 1] = root;
        }
    }

    static void Login()
    {
        MainCamera();
        // The manager object holds two AudioSources, and Show reports the first one as music.
        GameObject music = Node("MusicManager");
        Add<AudioSource>(music);
        Add<AudioSource>(music);
        Add<MusicManager>(music, m =>
        {
            // Each clip's place in these lists fixes the index it is played by.
            m.BGMusics = Clips("LoginMusic", "StartMusic", "BattleMusic", "BossMusic", "ResultMusic");
            m.SoundMusic = Clips("FireSound", "HitSound", "GemSound", "PowerUpSound", "DeadSound", "ClickSound");
        });
        Add<Login>(Node("Login"));
    }

    static void Loading()
    {
        MainCamera();
        GameObject ui = Node("UI Root");
        Add<Loading>(ui, l =>
        {
            l.ScheduleLabel = Label(ui, "ScheduleLabel", 0f, -3f);
            l.Slider = Add<UISlider>(Node("Slider", ui, 0f, -3.5f));
        });
    }

    static void Start()
    {
        MainCamera();
        // With depth 1 this camera draws after the main camera. GameStartUI saves this depth and
        // toggles it with -1 while windows are open.
        Camera tk = Add<Camera>(Node("Tk2d Camera"), c => c.depth = 1f);
        GameObject ui = Node("UI Root");
        GameObject start = Button(ui, "StartBtn", 0f, 4f);
        GameObject option = Button(ui, "OptionBtn", -2f, 4f);
        Add<GameStartUI>(ui, g => { g.TkCamera = tk; g.StartBtn = start; });
        Add<OptionWindow>(ui, o => o.OptionBtn = option);
        Add<PopWindowMgr>(ui, p => { p.OptionPrefab = optionWindow; p.ExitPrefab = exitWindow; p.LevelUpPrefab = levelUpWindow; });
        GameObject[] planes = Planes.Select((name, i) =>
        {
            // The six planes stand at x = -2.5 to 2.5 in steps of 1, at y = -2. They are tagged
            // Plane and have 3D colliders; only index 0 animates.
            GameObject p = Node(name, null, -2.5f + i, -2f, "Plane");
            Add<BoxCollider>(p, b => b.size = new Vector3(0.8f, 0.8f, 1f));
            Add<tk2dSpriteAnimator>(p, a => a.enabled = i == 0);
            return p;
        }).ToArray();
        Add<PlaneChoose>(Node("PlaneChoose"), c =>
        {
            c.PlaneShow = Add<UISprite>(Node("PlaneShow", ui), s => s.spriteName = "P38").gameObject;
            c.PlaneIcon = Add<UISprite>(Node("PlaneIcon", ui), s => s.spriteName = "P38-Hero").gameObject;
            // Border starts on the first plane's spot, (-2.5, -2).
            c.Border = Node("Border", null, -2.5f, -2f);
            // The planes have no parent, so these local positions are also their world positions.
            c.Coord = planes.Select(p => p.transform.localPosition).ToArray();
            c.LastPlane = planes[0];
            // The name follows Unity's "(Clone)" suffix for an instantiated P38.
            c.ShowPlane = Add<tk2dSpriteAnimator>(Node("P38(Clone)")).gameObject;
            c.Tk2d = tk;
        });
    }

    static void Game()
    {
        MainCamera();
        GameObject ui = Node("UI Root");
        GameObject stop = Node("StopWindow", ui);
        Add<StopWindow>(stop, s => { s.GoonGameBtn = Button(stop, "ContinueBtn", 0f, 1f); s.ReturnBtn = Button(stop, "ReturnMenuBtn", 0f, -1f); });
        // The stop window is fully set up first and then deactivated, so GameObject.Find cannot
        // see it until it is shown.
        stop.SetActive(false);
        GameObject skill = Button(ui, "SkillBtn", 2.8f, -4.5f);
        // The same button and label fill both the plain and the "1" skill fields of FightUI.
        UILabel skillCount = Label(ui, "SkillCountLabel", 2.8f, -4f);
        Add<FightUI>(ui, f =>
        {
            f.StopBtn = Button(ui, "StopBtn", 2.8f, 4.5f);
            f.StopWindow = stop;
            f.SkillBtn = skill;
            f.MissionLabel = Label(ui, "MissionLabel", -2.5f, 4.5f);
            f.NowScore = Label(ui, "ScoreLabel", 0f, 4.5f);
            f.PlaneLiftNum = Label(ui, "LivesLabel", -2.5f, -4.5f);
            f.SkillCount = skillCount;
            f.SkillButton1 = skill;
            f.SkillCount1 = skillCount.gameObject;
        });
        // This battle UI's PopWindowMgr gets only the fail and resurgence windows; the start
        // screen's gets option, exit and level-up.
        Add<PopWindowMgr>(ui, p => { p.FailPrefab = failWindow; p.ResurgencePrefab = resurgenceWindow; });
        Add<SkillManager>(ui);
        Add<GameControll>(Node("GameControll"));
        Add<Enemygenerate>(Node("Enemygenerate"), e => { e.hitFx = hitFx.transform; e.MonsterDeads = deadFx.transform; });
        // The DropItemInfo entries follow the order of drops.
        Add<DropItemManager>(Node("DropItemManager"), d => d.dropList = drops.Select(p => new DropItemInfo { dropItem = p.transform }).ToList());
        Add<Bulletmanage>(Node("Bulletmanage"));
        Add<iTweenPath>(Node("Path1"), p =>
        {
            // 与出生点同在 z = -5
            p.pathName = "Path1";
            // Path1 runs from the upper left down past the bottom of the screen.
            p.nodes = new List<Vector3> { new Vector3(-2f, 3f, -5f), new Vector3(2f, 2f, -5f), new Vector3(2f, -1f, -5f), new Vector3(-3f, -8f, -5f) };
        });
    }
}
