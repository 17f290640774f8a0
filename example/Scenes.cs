// The game's scenes, which the engine would load from scene files: their objects built in
// code from the scripts' own fields (no art: every object is blank), with the numbers the
// Inspector holds and the clip events that the animations send. Build order: StartGame,
// Loading, LoadLevel, level1 … level30.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("StartGame", StartScreen);
        Engine.AddScene("Loading", LoadingScreen);
        Engine.AddScene("LoadLevel", LoadLevelScreen);
        for (int n = 1; n <= 30; n++)
        {
            // Copying n gives each lambda its own number. A for loop's variable is shared, so
            // without the copy every scene would build level 31.
            int level = n;
            Engine.AddScene("level" + n, () => Level(level));
        }
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps x, y and z as the local position. The engine
    /// sends no enable calls while a scene is being built, so the active flag only sets the
    /// starting state.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static readonly Type[] Blank = { typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Slider), typeof(ScrollRect), typeof(Animator), typeof(AudioSource) };

    // Each public field of those types left empty gets a blank child object holding that component.
    static T Fill<T>(T c) where T : Component
    {
        // Only public instance fields that are still null are filled, so a field assigned before
        // Fill keeps its value. The component type is known only at run time, so AddComponent is
        // reached through reflection. Each child is named after its field.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null || !Blank.Contains(f.FieldType)) continue;
            var go = Obj(f.Name, c.transform);
            f.SetValue(c, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
        }
        return c;
    }

    /// <summary>
    /// A name that is not a public field makes GetField return null, and SetValue then throws.
    /// </summary>
    static void Set(object c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);

    // A holder with its pooled children, made by make(child, index).
    static Transform Pool(Transform parent, string name, int count, Action<GameObject, int> make, bool active = false)
    {
        var holder = Obj(name, parent).transform;
        // Children are named name plus index: Bullet2 with count 10 gives Bullet20 to Bullet29.
        // They start inactive unless active is set.
        for (int i = 0; i < count; i++) make(Obj(name + i, holder, active: active), i);
        return holder;
    }

    static GameObject Effect(GameObject go)
    {
        go.AddComponent<SetDis>();
        return go;
    }

    static void FlyText(GameObject go, int i)
    {
        go.AddComponent<Text>();
        go.AddComponent<FlyTextCoin>();
    }

    /// <summary>
    /// Each scene builds its own MusicManager tagged musicmanager and hides the blank canvasSetting
    /// that Fill makes for it.
    /// </summary>
    static void Music() => Fill(Obj("MusicManager", tag: "musicmanager").AddComponent<MusicManager>()).canvasSetting.SetActive(false);

    static void StartScreen()
    {
        Music();
        var canvas = Obj("Canvas").transform;
        var ui = canvas.gameObject.AddComponent<UIStartGame>();
        ui.animCanvas = canvas.gameObject.AddComponent<Animator>();
        // Five pages of six buttons give thirty, one for each level scene. Each button's children
        // are, in order, Current (hidden), Frame, Lock and Number.
        for (int k = 1; k <= 5; k++)
            Set(ui, "TrasIGLevel" + k, Pool(canvas, "TrasIGLevel" + k, 6, (button, i) =>
            {
                Obj("Current", button.transform, active: false);
                Obj("Frame", button.transform);
                Obj("Lock", button.transform);
                Obj("Number", button.transform).AddComponent<Text>();
            }, true));
        foreach (var (row, pips) in new[] { ("TrasIGShotgun", 5), ("TrasIgUzi", 5), ("TrasIgM16", 5), ("TrasIgBoom", 4), ("TrasIgFire", 4), ("TrasIgTulanh", 4) })
        {
            // Each upgrade row has one pip more than its count, and only the first is shown:
            // TrasIGShotgun gets six children with only child 0 active.
            Set(ui, row, Pool(canvas, row, pips + 1, (pip, i) => pip.SetActive(i == 0)));
        }
        ui.FlyTextButton = Pool(canvas, "FlyTextButton", 3, FlyText);
        ui.WeaponsObj = Obj("WeaponsObj", canvas, active: false);
        ui.ExplosionObj = Obj("ExplosionObj", canvas, active: false);
        // Fill runs after the pools and objects above are set, so it fills only what is still
        // empty. The objects it makes are hidden below.
        Fill(ui);
        ui.PanelLoader.SetActive(false);
        ui.objIntro.SetActive(false);
        ui.MenuGameObj.SetActive(false);
        ui.ShopGameObj.SetActive(false);
        foreach (var xam in typeof(UIStartGame).GetFields().Where(x => x.Name.StartsWith("Xam"))) ((GameObject)xam.GetValue(ui)).SetActive(false);
        ui.Igslider.fillAmount = 0;
        // Each name must be a public Text field of UIStartGame. Fill has already given these a
        // Text, which is why this step comes after it.
        foreach (var (text, value) in new[] { ("BigClipText", "6"), ("BigClipCoin", "500"), ("ShotUpgradeCoin", "800"), ("uziAmmoCoin", "300"), ("uziUpgrade", "3000"),
            ("m16AmmoCoin", "350"), ("m16Upgrade", "3500"), ("boomAmmoCoin", "100"), ("boomUpgrade", "1000"), ("fireAmmoCoin", "120"), ("fireUpgrade", "1500"),
            ("tulanhAmmoCoin", "150"), ("tulanhUpgrade", "2000"), ("UziUnlocText", "2000"), ("M16UnlocText", "3000"), ("BoomUnlocText", "500"),
            ("FireUnlocText", "800"), ("TulanhUnlocText", "1000") })
            ((Text)typeof(UIStartGame).GetField(text).GetValue(ui)).text = value;
        var board = Obj("LeaderboardAndroid").AddComponent<LeaderboardAndroid>();
        board.idLeaderboard = "CgkI_best_score";
        Obj("LeaderboardController").AddComponent<LeaderboardController>().leaderboardAndroid = board;
    }

    static void LoadingScreen()
    {
        Music();
        var loading = Fill(Obj("LoadingScene").AddComponent<LoadingScene>());
        loading.loadSceneMode = LoadSceneMode.Single;
        loading.loadThreadPriority = ThreadPriority.Low;
    }

    static void LoadLevelScreen()
    {
        Music();
        Fill(Obj("Loading").AddComponent<Loading>());
    }

    // Each kind of enemy: its tag, a hat, health, coins for a kill, walking speed.
    static readonly Dictionary<int, (string tag, bool hat, float health, int coin, float speed)> Kinds = new Dictionary<int, (string, bool, float, int, float)>
    {
        // Keys are kind numbers with gaps. Goblin looks a kind up by key, so a number missing
        // here, such as 6, throws KeyNotFoundException.
        [1] = ("emnemy", false, 100, 10, 1.5f),
        [2] = ("emnemy", false, 150, 15, 1.2f),
        [3] = ("khien", false, 100, 20, 1.2f),
        [4] = ("emnemy4", true, 100, 20, 0.5f),
        [5] = ("emnemy", true, 150, 20, 1.2f),
        [9] = ("emnemy", false, 100, 25, 1.5f),
        [11] = ("emnemy", false, 1000, 100, 0.8f),
        [12] = ("sung", false, 100, 25, 1.5f),
        [13] = ("sung", false, 150, 30, 1.5f),
        [14] = ("sung", false, 100, 30, 1.2f),
        [16] = ("sung", false, 150, 35, 1.2f),
        [18] = ("sung", false, 200, 40, 1.2f),
    };

    // The kinds a level holds, from the level each first comes in: plain, shield, hat, emnemy4, witch (9), gunners.
    static List<int> KindsOf(int level) =>
        new[] { (1, 1), (2, 2), (3, 3), (4, 5), (6, 4), (8, 9), (12, 12), (12, 13), (16, 14), (16, 16), (16, 18) }
            .Where(k => level >= k.Item1).Select(k => k.Item2).ToList();

    static GameObject Goblin(Transform parent, int kind, int index, float x = 0, float y = 0, float z = 0)
    {
        var k = Kinds[kind];
        // The name is Goblin plus the kind, with " (index)" when the index is above 0, such as
        // Goblin3 (4). The object is created inactive and tagged with the kind's tag.
        var g = Obj("Goblin" + kind + (index > 0 ? " (" + index + ")" : ""), parent, x, y, z, false, k.tag);
        g.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.6f);
        var c = g.AddComponent<GoblinControler>();
        c.dameGoblin = k.health;
        c.CoinIndex = k.coin;
        c.speed = k.speed;
        // Body holds the Animator and SetP, so the clip events below, sent to Body, reach SetP.
        var body = Obj("Body", g.transform);
        var anim = body.AddComponent<Animator>();
        anim.defaultState = "move";
        anim.Map("khien", "bat khien");
        var setp = Fill(body.AddComponent<SetP>());
        setp.dameAttackHouse = 0.03f;
        setp.EXCoin.SetActive(false);
        // The attack event depends on the kind: kind 9 sends ExPhuThuy, a sung-tagged kind sends
        // SetMoveSungBan, and any other kind sends Attack and then AttackSound.
        if (kind == 9) anim.AddEvent("attack", 0.5f, () => body.SendMessage("ExPhuThuy"));
        else if (k.tag == "sung") anim.AddEvent("attack", 0.5f, () => body.SendMessage("SetMoveSungBan"));
        else anim.AddEvent("attack", 1f, () => { body.SendMessage("Attack"); body.SendMessage("AttackSound"); }, true);
        anim.AddEvent("move", 0.5f, () => body.SendMessage("MoveSound"), true);
        // The goblin's children, in order, are Body, Bar, FireSprite, HitCentre, SnowPartical,
        // Water, Muzzle and, for a hatted kind, Hat. Bar sits one unit up.
        var bar = Obj("Bar", g.transform, 0, 1);
        bar.AddComponent<Animator>();
        Obj("Frame", bar.transform);
        Obj("Coin", bar.transform).AddComponent<Text>();
        c.HouseHeath = Obj("Health", bar.transform).AddComponent<Image>();
        c.FireSprite = Obj("FireSprite", g.transform, active: false);
        Obj("HitCentre", g.transform);
        c.SnowPartical = Obj("SnowPartical", g.transform, active: false);
        c.Water = Obj("Water", g.transform);
        Obj("Muzzle", g.transform, -0.5f, 0.3f);
        // Only kinds 4 and 5 have a hat. Its mu clip sends SetDis to the hat one second in.
        if (k.hat)
        {
            c.MuObj = Obj("Hat", g.transform, 0, 0.9f);
            c.MuObj.AddComponent<Mu>();
            c.MuObj.AddComponent<Animator>().AddEvent("mu", 1f, () => c.MuObj.SendMessage("SetDis"));
        }
        return g;
    }

    static void Level(int n)
    {
        Music();
        // Levels 5, 10, 15, 23 and 28 have the UFO and start the canvas in its intro clip.
        bool ufo = new[] { 5, 10, 15, 23, 28 }.Contains(n);
        // The heart clip events read heath only when they fire. It is assigned further down,
        // before any frame runs.
        ManagerHeath heath = null;

        // The canvas: score, menus, items and ads, with its clips.
        var canvas = Obj("Canvas");
        var anim = canvas.AddComponent<Animator>();
        var score = canvas.AddComponent<ManagerScore>();
        var ui = canvas.AddComponent<UIManaer>();
        var items = canvas.AddComponent<ManagerItem>();
        var ads = canvas.AddComponent<AdmodADS>();
        ads.idFullBaner = "ca-app-pub-full-banner";
        ads.idRewardVideo = "ca-app-pub-reward-video";
        score.animCanvas = anim;
        // Both delays equal one 0.02 s frame of Engine.Run.
        score.timerdelay = score.timerdelayEndgame = 0.02f;
        // igLoader, with an Image at zero fill, is set before Fill(score), which leaves set fields
        // alone.
        score.igLoader = Obj("igLoader", canvas.transform);
        score.igLoader.AddComponent<Image>().fillAmount = 0;
        Fill(score);
        score.canvasLoader.SetActive(false);
        score.PanelWinGame.SetActive(false);
        score.PanelContinue.SetActive(false);
        score.TextContinue.text = "4";
        ui.flyText = Pool(canvas.transform, "flyText", 3, FlyText);
        Fill(ui);
        ui.BuyAmmoObj.SetActive(false);
        ui.buttonWatchAds.SetActive(false);
        ui.rewardWatchAds.SetActive(false);
        Fill(items).Bantay.SetActive(false);
        // Three coins and three hearts go to ManagerItem. A heart's fly clip sends HeathItem to
        // ManagerHeath's object half a second in.
        for (int i = 0; i < 3; i++)
        {
            items.coinFly.Add(Effect(Obj("Coin", canvas.transform, active: false)));
            var heart = Effect(Obj("Heart", canvas.transform, active: false));
            var clip = heart.AddComponent<Animator>();
            clip.defaultState = "fly";
            clip.AddEvent("fly", 0.5f, () => heath.gameObject.SendMessage("HeathItem"));
            items.heathFly.Add(heart);
        }
        anim.AddEvent("win", 1f, () => canvas.SendMessage("SetStartCount"));
        anim.Map("complete=2", "complete2");
        anim.AddEvent("complete2", 0.5f, () => canvas.SendMessage("SetNewCompleteLevel"));
        if (ufo)
        {
            anim.defaultState = "intro";
            anim.AddEvent("intro", 1f, () => canvas.SendMessage("SetCountDownUFO"));
            // Two seconds into the intro, Shot accepts touches, ManagerEmnemy spawns and the
            // health marker starts moving.
            anim.AddEvent("intro", 2f, () =>
            {
                Shot.instance.isstoptouche = false;
                ManagerEmnemy.Instance.SpawnEmnemy();
                ManagerHeath.instance.ismove = true;
            });
        }
        Fill(Obj("MusicManagerGamePlay").AddComponent<MusicManagerGamePlay>());
        Fill(Obj("FPS").AddComponent<FPS>());
        Pool(null, "Eye", 6, (eye, i) => { }).gameObject.AddComponent<Eye>();
        Obj("Light", null, -8, 3).AddComponent<Light>();

        // The field: Shot, in front of the enemies, and the guns on the object tagged "canontype".
        var field = Obj("Field", null, 0, 0, -9);
        // The box is 40 by 20 at z -9. Engine's pointer takes the hit box with the lowest z, so a
        // touch on the field reaches Shot before any box behind it.
        field.AddComponent<BoxCollider2D>().size = new Vector2(40, 20);
        var shot = field.AddComponent<Shot>();
        shot.msBetweenShots = 0.2f;
        shot.timerdelaygun2 = 0.1f;
        shot.timerdelaygun3 = 0.15f;
        var canon = Obj("Canon", null, -7, 0, -8, tag: "canontype");
        Obj("Base", canon.transform);
        // Each gun is laid out as name → Pivot → Body, Muzzle, with Head beside Pivot. GetChild(1)
        // of a pivot is therefore its Muzzle, where Bullet starts.
        var pivots = new[] { "M16", "Uzi", "ShotGun" }.Select(name =>
        {
            var pivot = Obj("Pivot", Obj(name, canon.transform).transform);
            Obj("Body", pivot.transform).AddComponent<Animator>();
            Obj("Muzzle", pivot.transform, 1.2f);
            Obj("Head", pivot.transform.parent).AddComponent<Animator>();
            return pivot.transform;
        }).ToArray();
        (shot.SetDirObjM16, shot.SetDirObjUzi, shot.SetDirObjShotGun) = (pivots[0], pivots[1], pivots[2]);
        (shot.PoM16Ex, shot.PoUziEx, shot.PoShotGunEx) = (pivots[0].GetChild(1), pivots[1].GetChild(1), pivots[2].GetChild(1));
        (shot.ObjM16, shot.ObjUzi, shot.ObjShotGun) = (pivots[0].parent.gameObject, pivots[1].parent.gameObject, pivots[2].parent.gameObject);
        var f = field.transform;
        // Gun 1 fills the Tras fields with no suffix, and guns 2 and 3 fill the Trans fields
        // ending in their number: gun 2 gets TransBullet2, TransExPlosionCanon2, TransExDameCanon2
        // and TransIgShot2.
        foreach (var (gun, tail, blast, shells) in new[] { (1, "", 2f, 12), (2, "2", 0.6f, 32), (3, "3", 0.6f, 28) })
        {
            string s = gun == 1 ? "Tras" : "Trans";
            Set(shot, s + "Bullet" + tail, Pool(f, "Bullet" + tail, 10, (b, i) => b.AddComponent<Bullet>()));
            Set(shot, s + "ExPlosionCanon" + tail, Pool(f, "ExPlosionCanon" + tail, 5, (e, i) =>
            {
                // Explosion tags are ex1, ex2 and ex3. Damage boxes are tagged bum, bum2 and bum3
                // and sized 2 for gun 1 and 0.6 otherwise. Their Rigidbody2D makes the engine test
                // them against the goblins' boxes.
                e.tag = "ex" + gun;
                e.AddComponent<ExCanon>();
            }));
            Set(shot, s + "ExDameCanon" + tail, Pool(f, "ExDameCanon" + tail, 10, (e, i) =>
            {
                e.tag = "bum" + tail;
                e.AddComponent<ExCanon>();
                e.AddComponent<BoxCollider2D>().size = new Vector2(blast, blast);
                e.AddComponent<Rigidbody2D>();
            }));
            // Shell counts are 12, 32 and 28, each shown with one Shell child.
            Set(shot, s + "IgShot" + tail, Pool(f, "IgShot" + tail, shells, (holder, i) => Obj("Shell", holder.transform), true));
        }
        // Fourteen points sit on a circle of radius 0.4, 0.45 rad apart. Since sin(a + 1.57) is
        // about cos a, point 0 is (0, 0.4), and the fourteen cover about 6.3 rad, one turn. One
        // holder serves both fields.
        shot.PointMoveGun2 = shot.TransPointSumtGun2 = Pool(f, "PointMoveGun2", 14, (p, i) =>
            p.transform.localPosition = new Vector3(0.4f * Mathf.Sin(i * 0.45f), 0.4f * Mathf.Sin(i * 0.45f + 1.57f)), true);
        // Eight points of radius 0.3 sit about a quarter of π apart, one full turn.
        shot.PointMoveGun3 = shot.TransPointSumtGun3 = Pool(f, "PointMoveGun3", 8, (p, i) =>
            p.transform.localPosition = new Vector3(0.3f * Mathf.Sin(i * 0.785f), 0.3f * Mathf.Sin(i * 0.785f + 1.57f)), true);
        Fill(shot);
        foreach (var go in new[] { shot.XanhGun1, shot.XanhGun2, shot.XanhGun3, shot.IgBoomMove, shot.IgFireMove, shot.IgTulanhMove }) go.SetActive(false);

        // Thrown items: the projectiles and the effects tagged as GoblinControler reads them.
        var thrower = Obj("ThrowSimulation").AddComponent<ThrowSimulation>();
        thrower.PointThrow = canon.transform;
        thrower.Boom = Obj("Boom", thrower.transform, active: false).transform;
        thrower.Boom.gameObject.AddComponent<RotaBoom>();
        thrower.Fire = Obj("Fire", thrower.transform, active: false).transform;
        thrower.Tulanh = Obj("Tulanh", thrower.transform, active: false).transform;
        // ThrowSimulation shows ExBoom, ExFire and ExTulanh for items 1, 2 and 3. Each is a 3 by 3
        // box with a Rigidbody2D so the engine reports its overlaps.
        foreach (var (field2, tag) in new[] { ("ExBoom", "bumboom"), ("ExFire", "bumfire"), ("ExTulanh", "itemtulanh") })
        {
            var ex = Obj(field2, thrower.transform, active: false, tag: tag);
            ex.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            ex.AddComponent<Rigidbody2D>();
            Fill(ex.AddComponent<SetDis>());
            Set(thrower, field2, ex);
        }

        // The house's health and the wave marker between its two end points.
        heath = Obj("ManagerHeath", null, 0, 6).AddComponent<ManagerHeath>();
        heath.speed = 2;
        // PointEmnemy starts ten units left of ManagerHeath, which sits at y 6.
        Fill(heath).PointEmnemy.localPosition = new Vector3(-10, 0, 0);

        var explosions = Fill(Obj("ExplosionEmnemy").AddComponent<ExplosionEmnemy>());
        // Every Transform field of ExplosionEmnemy gets three hidden Ex children. Only the
        // TrasExPhuThuy pool is tagged phuthuy.
        foreach (var pool in typeof(ExplosionEmnemy).GetFields().Where(p => p.FieldType == typeof(Transform)))
            for (int i = 0; i < 3; i++)
                Fill(Obj("Ex", (Transform)pool.GetValue(explosions), active: false, tag: pool.Name == "TrasExPhuThuy" ? "phuthuy" : "Untagged").AddComponent<SetDisEm>());

        // The enemies: waves, spawn points "P<row><order>" at the right, targets by the house at the left.
        var enemies = Obj("ManagerEmnemy");
        var manager = enemies.AddComponent<ManagerEmnemy>();
        var kinds = KindsOf(n);
        // Integer division gives 3 + n/8 goblins per wave and 3 + n/10 waves: level 1 has three
        // waves of three, and level 30 has six of six.
        int size = 3 + n / 8;
        manager.TrasSumEmnemy = Pool(enemies.transform, "Wave", 3 + n / 10, (wave, w) =>
        {
            // Goblins are numbered across waves and take kinds newest first, cycling. At level 7
            // (kinds 1, 2, 3, 5, 4), wave 0 gets kinds 4, 5 and 3, and wave 1 starts with 2.
            for (int i = 0; i < size; i++) Goblin(wave.transform, kinds[kinds.Count - 1 - (w * size + i) % kinds.Count], w * size + i);
        }, true);
        // The first wave of levels 1, 3, 6, 7 and 13 shows the item they bring in; ManagerEmnemy drops it once the item is owned.
        if (new[] { 1, 3, 6, 7, 13 }.Contains(n)) manager.SumDemoItem.Add(manager.TrasSumEmnemy.GetChild(0).gameObject);
        // Five rows run from y 2 down to -2, each with a target at x -5.5 and spawn points P<row>1
        // to P<row>3 at x 8, 9 and 10.
        for (int row = 1; row <= 5; row++)
        {
            manager.PointTarget.Add(Obj("Target" + row, enemies.transform, -5.5f, 3 - row));
            for (int order = 1; order <= 3; order++) manager.PointRandom.Add(Obj("P" + row + order, enemies.transform, 7 + order, 3 - row));
        }
        var gunners = Obj("Gunners", enemies.transform).transform;
        manager.BanSungObj = Obj("BanSungObj", gunners);
        // There are eleven groups. Groups 0–4 and 6–10 are rows of five from y 2 down to -2,
        // starting at x 1.5 and 4.5 with 0.8 steps. Group 5 has three spots at x -6, y -1, 0 and
        // 1.
        Pool(gunners, "Spots", 11, (group, g) =>
        {
            for (int i = 0; i < (g == 5 ? 3 : 5); i++)
                Obj("Spot", group.transform, g == 5 ? -6 : (g < 5 ? 1.5f : 4.5f) + 0.8f * i, g == 5 ? i - 1 : 2 - (g < 5 ? g : g - 6));
        }, true);
        // The six gun bullets share the four GunBlasts effects.
        var blasts = Pool(gunners, "GunBlasts", 4, (b, i) => Effect(b));
        Pool(gunners, "GunBullets", 6, (b, i) =>
        {
            var bullet = b.AddComponent<GunSung>();
            bullet.TrasGunSung = blasts;
            bullet.speed = 6;
        });
        // The assignment follows Fill, so the field holds a kind 11 goblin named Goblin11 at (10,
        // -1, -4.2) on levels 18, 20, 25 and 30, and null on all other levels.
        Fill(manager).boss = n == 18 || n == 20 || n == 25 || n == 30 ? Goblin(enemies.transform, 11, 0, 10, -1, -4.2f) : null;
        if (n == 1)
            foreach (var (x, y) in new[] { (2f, 1f), (4f, -1f), (0f, -2f) })
            {
                var target = Obj("IntroLv1", null, x, y);
                target.AddComponent<BoxCollider2D>();
                target.AddComponent<IntroLv1>();
            }
        if (ufo) Ufo();
    }

    // The UFO with its flight points and item pickups, and the flying coin.
    static void Ufo()
    {
        var holder = Obj("SetUFO", null, 0, 0, -1);
        var fly = Obj("FlyUFO", holder.transform, active: false);
        // The UFO starts from PoStart at (-10, 4).
        holder.AddComponent<SetUFO>().PoStart = Obj("PoStart", holder.transform, -10, 4).transform;
        fly.AddComponent<SpriteRenderer>();
        fly.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.8f);
        var ufo = fly.AddComponent<FlyUFO>();
        ufo.speed = 3;
        ufo.target = Obj("Target", holder.transform).transform;
        // Ten points run from x -6 to 6.6, 1.4 apart, at heights 2.5, 3.1 and 3.7 in turn, and an
        // eleventh sits at (12, 5).
        for (int i = 0; i < 11; i++) ufo.SumPointUFO.Add(Obj("PointUFO", holder.transform, i == 10 ? 12 : -6 + 1.4f * i, i == 10 ? 5 : 2.5f + i % 3 * 0.6f));
        // Each kind gets two pickups, tagged itemboom, itemfire, itemgun2, itemtulanh or itemgun3.
        foreach (var (field, tag) in new[] { ("BoomTrsSum", "itemboom"), ("FireTrsSum", "itemfire"), ("Gun2TrsSum", "itemgun2"), ("TulanhTrsSum", "itemtulanh"), ("Gun3TrsSum", "itemgun3") })
            Set(ufo, field, Pool(holder.transform, tag, 2, (item, i) => Effect(item).tag = tag));
        var coin = Obj("FlyflowSin", null, -9, 3, -1);
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<BoxCollider2D>();
        Obj("Shine", coin.transform).AddComponent<SpriteRenderer>();
        Obj("Bar", coin.transform).AddComponent<Animator>();
        var sin = coin.AddComponent<FlyflowSin>();
        sin.MoveSpeed = 1.5f;
        sin.frequency = 2;
        sin.magnitude = 0.3f;
        // target and Poend are one Transform, at (10, 3).
        sin.target = sin.Poend = Obj("Poend", null, 10, 3).transform;
        for (int i = 0; i < 2; i++) sin.Sum.Add(Effect(Obj("Coin", null, active: false)));
    }
}
