using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// The levels, played through the example's scenes. Goblins come in at the right
// and stand still once they reach their targets by the house (x -5.5), about 14 s in.
public class LevelTests
{
    /// <summary>
    /// Only active goblins count, and the one named "Goblin11" is always left out. Every count and
    /// index in these tests refers to this list, in Engine.Components order.
    /// </summary>
    static List<GoblinControler> Enemies() =>
        Engine.Components.OfType<GoblinControler>().Where(g => g.gameObject.activeInHierarchy && g.name != "Goblin11").ToList();

    /// <summary>
    /// The fourth child's position is used as the body centre for every aim and distance check, so
    /// reordering the prefab's children moves all aim points.
    /// </summary>
    static Vector3 Centre(GoblinControler g) => g.transform.GetChild(3).position;

    /// <summary>
    /// A tap is a touch, a release, then a wait so the shot resolves before the caller asserts.
    /// Invariant keeps a comma-decimal culture from breaking the coordinates in the command.
    /// </summary>
    static string Shoot(Session game, Vector3 at, float wait = 0.5f) =>
        game.Run(Invariant($"touch {at.x} {at.y}"), "release", Invariant($"wait {wait}"));

    // Shoots the flying UFO a little ahead of it.
    static string ShootUfo(Session game, FlyUFO ufo)
    {
        var at = ufo.transform.position;
        // Aims 0.32 s of travel ahead along the UFO's heading. For example, speed 5 puts the touch
        // 1.6 units in front of it.
        return Shoot(game, at + (ufo.target.position - at).normalized * ufo.speed * 0.32f);
    }

    /// <summary>
    /// Presses the item slot, drags to the point and lets go, then waits 0.7 s for the throw to
    /// land.
    /// </summary>
    static void Throw(Session game, int item, Vector3 at) =>
        game.Run("call Shot.Clickdown " + item, Invariant($"move {at.x} {at.y}"), "call Shot.Clickup " + item, "wait 0.7");

    // Holds the Uzi on each goblin in turn until the level ends.
    static void Clear(Session game)
    {
        game.Run("call Shot.Gun2");
        // The cap of 200 passes makes a level that never ends fail the test instead of hanging it.
        for (int i = 0; i < 200 && !ManagerEmnemy.Instance.isEndGame; i++)
        {
            var e = Enemies();
            // The list is empty between waves, so wait for the next spawn instead of indexing into
            // nothing.
            if (e.Count == 0) { game.Run("wait 0.5"); continue; }
            var at = Centre(e[0]);
            // Holds 0.4 s at 0.3 units left of the centre, on the side the goblins walk toward.
            game.Run(Invariant($"touch {at.x - 0.3f} {at.y}"), "wait 0.4", "release");
        }
    }

    [Fact]
    public void TheShotgunSpendsAShellAndItsBlastHurtsByDistanceThenReloads()
    {
        var game = new Session("openlevel=5");
        // After 14 s the goblins stand still, so their centres stay fixed during the distance
        // checks.
        game.Run("load level2", "wait 14");
        var shot = Shot.instance;
        Assert.Equal(6, shot.IgShot.Count(s => s.activeInHierarchy));
        var goblins = Enemies();
        var health = goblins.Select(g => g.dameGoblin).ToList();
        // The aim is raised 0.7 above the first goblin, so nearby goblins land in different damage
        // bands.
        var at = Centre(goblins[0]) + new Vector3(0, 0.7f, 0);
        Shoot(game, at);
        // A shot spends the last of the six shells, at slot 5.
        Assert.False(shot.IgShot[5].activeInHierarchy);
        for (int i = 0; i < goblins.Count; i++)
        {
            var c = Centre(goblins[i]);
            float d = Vector3.Distance(at, new Vector3(c.x, c.y, 0));
            // Each goblin loses 50 when closer than 0.5, 30 when closer than 1, and nothing
            // farther out. For example, d 0.7 loses 30. The goblin's centre z is dropped and `at`
            // keeps goblin 0's z.
            Assert.Equal(health[i] - (d < 0.5f ? 50 : d < 1 ? 30 : 0), goblins[i].dameGoblin, 3);
        }
        // The trailing space keeps names like "Goblin11" from matching.
        var plain = goblins.First(g => g.name.StartsWith("Goblin1 "));
        while (plain.gameObject.activeSelf) Shoot(game, Centre(plain));
        // The score equals the coin values of every goblin now below 1 health, including any that
        // the blast alone finished.
        Assert.Equal(goblins.Where(g => g.dameGoblin < 1).Sum(g => g.CoinIndex), ManagerScore.Instance.scoreTarget);
        Assert.Contains(ExplosionEmnemy.Instance.ExTrasExEmnemy1, e => e.activeSelf);
        // Five seconds covers the reload, and nothing printed in that time may contain "Error".
        Assert.DoesNotContain("Error", game.Run("wait 5"));
        Assert.Equal(6, shot.IgShot.Count(s => s.activeInHierarchy));
    }

    [Fact]
    public void UpgradesAndTheBigClipSetTheShotgunsDamageAndShells()
    {
        // With these prefs the shotgun deals 65 and loads 12 shells instead of 6.
        var game = new Session("openlevel=5 upgradeshotgun=1 countbigclip=6");
        game.Run("load level2", "wait 14");
        Assert.Equal(65, ManagerItem.Instance.dameShotgun);
        Assert.Equal(12, Shot.instance.IgShot.Count(s => s.activeInHierarchy));
        var target = Enemies()[0];
        float before = target.dameGoblin;
        Shoot(game, Centre(target));
        // A hit at the centre takes the full 65 with no falloff.
        Assert.Equal(before - 65, target.dameGoblin);
        Assert.DoesNotContain("Error", game.Run("wait 10"));
        Assert.Equal(12, Shot.instance.IgShot.Count(s => s.activeInHierarchy));
    }

    [Fact]
    public void TheUziAndM16FireFromTheirStockReloadAndAskToBuyWhenEmpty()
    {
        var game = new Session("openlevel=5 gun2=1 countgun2=40 gun3=1 countgun3=5");
        game.Run("load level2", "wait 14", "call Shot.Gun2");
        // The Uzi clip shows 32 rounds even though the stock is 40.
        Assert.Equal(32, Shot.instance.IgShot2.Count(s => s.activeSelf));
        var target = Enemies()[0];
        float health = target.dameGoblin;
        game.Run(Invariant($"touch {Centre(target).x} {Centre(target).y}"), "wait 0.5");
        Assert.InRange(Session.Pref("countgun2"), 30, 38);
        Assert.Equal(Session.Pref("countgun2").ToString(), ManagerItem.Instance.countGun2.text);
        // Each Uzi hit takes 40, so the loss is a whole multiple of 40.
        Assert.True(target.dameGoblin < health && (health - target.dameGoblin) % 40 == 0);
        // Holding fire off target empties the 32-round clip. The stock left is 40 − 32 = 8, and
        // after 1.6 s the clip reloads with exactly those 8.
        game.Run("move 0 -8", "wait 3.5", "release");
        Assert.Equal(8, Session.Pref("countgun2"));
        Assert.False(Shot.instance.IgShot2[0].activeSelf);
        game.Run("wait 1.6");
        Assert.Equal(8, Shot.instance.IgShot2.Count(s => s.activeSelf));

        game.Run("call Shot.Gun3", "touch 0 -8", "wait 0.5");
        Assert.InRange(Session.Pref("countgun3"), 1, 4);
        Assert.Equal(Session.Pref("countgun3").ToString(), ManagerItem.Instance.countGun3.text);
        // The buy offer stays hidden while any M16 rounds remain. It opens only when the stock
        // reaches 0.
        Assert.False(UIManaer.Instance.BuyAmmoObj.activeSelf);
        game.Run("wait 1", "release");
        Assert.Equal(0, Session.Pref("countgun3"));
        Assert.True(UIManaer.Instance.BuyAmmoObj.activeSelf);

        // Starts a fresh session with one round for each gun.
        game = new Session("openlevel=5 gun2=1 countgun2=1 gun3=1 countgun3=1");
        game.Run("load level2", "wait 1");
        foreach (var (gun, bullets) in new[] { ("Gun2", Shot.instance.Bullet2), ("Gun3", Shot.instance.Bullet3) })
        {
            game.Run("call Shot." + gun, "touch 0 -8", "wait 0.25");
            // A quarter second after firing, each gun's bullet list holds 9.
            Assert.Equal(9, bullets.Count);
            game.Run("release", "wait 0.5");
        }
    }

    [Fact]
    public void ItemsAreThrownAtThePointerFreezeBombAndBurnThenWearOff()
    {
        var game = new Session("openlevel=5 boom=1 countboom=2 fire=1 countfire=1 tulanh=1 counttulanh=1");
        // At 3 s the goblins are still walking, so the throws below lead them.
        game.Run("load level2", "wait 3");
        var goblins = Enemies();
        var first = goblins.OrderBy(g => g.transform.position.x).First();
        // Item 3 is thrown speed × 0.7 ahead, matching Throw's 0.7 s wait. For example, speed 2
        // aims 1.4 units to the left.
        Throw(game, 3, Centre(first) - new Vector3(first.speed * 0.7f, 0, 0));
        Assert.Equal(0, Session.Pref("counttulanh"));
        Assert.True(first.SnowPartical.activeSelf);
        var frozen = first.transform.position;
        // A frozen goblin is pushed below z −0.5.
        Assert.True(frozen.z < -0.5f);
        game.Run("wait 2");
        // Exact equality: a frozen goblin does not drift at all.
        Assert.Equal(frozen, first.transform.position);

        float health = first.dameGoblin;
        // Item 1 takes exactly 80.
        Throw(game, 1, Centre(first));
        Assert.Equal(health - 80, first.dameGoblin);
        // Health is reset to 1000 so the second hit cannot kill and the difference stays exact.
        first.dameGoblin = health = 1000;
        Throw(game, 1, Centre(first));
        Assert.Equal(health - 80, first.dameGoblin);
        Assert.Equal("0", ManagerItem.Instance.countBoom.text);

        first.dameGoblin = health = 1000;
        Throw(game, 2, Centre(first));
        Assert.True(first.FireSprite.activeSelf);
        game.Run("wait 2");
        // Item 2 burns in steps of 3.
        Assert.True(first.dameGoblin < health && (health - first.dameGoblin) % 3 == 0);
        game.Run("wait 10");
        // By 12 s the burn has stopped, so health is unchanged over the next second.
        health = first.dameGoblin;
        game.Run("wait 1");
        Assert.Equal(health, first.dameGoblin);
        Assert.False(first.FireSprite.activeSelf);
        Assert.False(first.SnowPartical.activeSelf);
        Assert.NotEqual(frozen, first.transform.position);
        health = first.dameGoblin;
        // Throwing item 1 with none left changes nothing and shows no blast.
        game.Run("wait 1", "call Shot.Clickdown 1", "move 0 0", "call Shot.Clickup 1", "wait 1");
        Assert.Equal(health, first.dameGoblin);
        Assert.False(ThrowSimulation.Instance.ExBoom.activeSelf);

        game = new Session("openlevel=5 fire=1 countfire=1");
        game.Run("load level2", "wait 14");
        var burning = Enemies()[0];
        // Shooting a burning goblin at 10 health kills it, and the score becomes exactly its coin
        // value.
        burning.dameGoblin = 10;
        Throw(game, 2, Centre(burning));
        Shoot(game, Centre(burning), 1);
        Assert.False(burning.gameObject.activeSelf);
        Assert.Equal(burning.CoinIndex, ManagerScore.Instance.scoreTarget);
    }

    [Fact]
    public void WavesWalkToTheHouseAttackItAndBringTheNextWhenCleared()
    {
        // 480 Uzi rounds are enough for Clear to finish both waves.
        var game = new Session("openlevel=5 gun2=1 countgun2=480");
        game.Run("load level2", "wait 1");
        Assert.All(Enemies(), g => Assert.True(g.transform.position.x > 6));
        game.Run("wait 13");
        // Goblins stop exactly at x −5.5.
        Assert.All(Enemies(), g => Assert.Equal(-5.5f, g.transform.position.x));
        var house = ManagerHeath.instance.HouseHeath;
        float before = house.fillAmount;
        game.Run("wait 1");
        // Three goblins each take 0.03 a second from the house: 3 × 0.03 = 0.09.
        Assert.Equal(before - 3 * 0.03f, house.fillAmount, 3);
        var marker = ManagerHeath.instance.HeathEmnemy;
        // The wave marker sits at −10/3 in the first wave and −20/3 in the second, a step of −10/3
        // per wave.
        Assert.Equal(-10f / 3, marker.localPosition.x, 3);
        var first = Enemies();
        game.Run("call Shot.Gun2");
        foreach (var g in first)
            for (int i = 0; i < 20 && g.gameObject.activeSelf; i++) game.Run(Invariant($"touch {Centre(g).x} {Centre(g).y}"), "wait 0.3", "release");
        game.Run("wait 3");
        Assert.Equal(3, Enemies().Count);
        // The next wave is three new goblins, none from the first wave.
        Assert.Empty(Enemies().Intersect(first));
        Assert.Equal(-20f / 3, marker.localPosition.x, 3);
        Clear(game);
        game.Run("wait 3");
        Assert.Equal("win", ManagerScore.Instance.animCanvas.state);

        game = new Session("openlevel=5 fire=1");
        game.Run("load level3", "wait 1");
        // Level 3 shows indexcountspawn 1 after one second.
        Assert.Equal(1, ManagerEmnemy.Instance.indexcountspawn);
    }

    [Fact]
    public void Level1WaitsForTheTutorialTargetsAndTheBossComesAt40s()
    {
        var game = new Session("openlevel=25");
        game.Run("load level1", "wait 5");
        // Level 1 spawns nothing until every tutorial target is shot.
        Assert.Empty(Enemies());
        Assert.True(ManagerEmnemy.Instance.Iglv1Tap.activeSelf);
        foreach (var target in Engine.Components.OfType<IntroLv1>().ToList()) Shoot(game, target.transform.position, 1.5f);
        Assert.False(ManagerEmnemy.Instance.Iglv1Tap.activeSelf);
        Assert.Equal(3, Enemies().Count);

        // The boss is hidden at 39.9 s and shown by 40.1 s.
        game.Run("load level20", "wait 39.9");
        Assert.False(ManagerEmnemy.Instance.boss.activeSelf);
        game.Run("wait 0.2");
        Assert.True(ManagerEmnemy.Instance.boss.activeSelf);
    }

    [Fact]
    public void Level18IsWonOnlyWithTheBossDead()
    {
        var game = new Session("openlevel=25");
        game.Run("load level18", "wait 1");
        var manager = ManagerEmnemy.Instance;
        while (manager.indexcountspawn > 0 || manager.SumEmnemyAttack.Count > 0)
            foreach (var g in Enemies()) g.PhuThuy();
        game.Run("wait 3");
        // With the waves gone but the boss alive, the level has not ended.
        Assert.False(manager.isEndGame);
        game.Run("wait 50");
        var boss = manager.boss.GetComponent<GoblinControler>();
        // 40 health is below the 50 a close shotgun hit takes, so one shot ends it.
        boss.dameGoblin = 40;
        Shoot(game, Centre(boss), 3);
        Assert.True(manager.isdieboss && manager.isEndGame);
        Assert.Equal("win", ManagerScore.Instance.animCanvas.state);
    }

    [Fact]
    public void TheShieldStopsShotsWhileRaisedAndGunnersShootTheHouse()
    {
        var game = new Session("openlevel=25");
        game.Run("load level3", "wait 5.5");
        var shield = Enemies().Single(g => g.tag == "khien");
        // While the animator is in "bat khien", a hit leaves health at 100.
        Assert.True(shield.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("bat khien"));
        Shoot(game, Centre(shield));
        Assert.Equal(100, shield.dameGoblin);
        game.Run("wait 2.5");
        // 2.5 s later the same shot, led 0.3 s ahead of its walk, takes 50.
        Shoot(game, Centre(shield) - new Vector3(shield.speed * 0.3f, 0, 0));
        Assert.Equal(50, shield.dameGoblin);

        game.Run("load level12", "wait 12");
        // The second child holds groups of spots. Each "sung" goblin's target must match one spot
        // in x and y.
        var spots = ManagerEmnemy.Instance.BanSungObj.transform.parent.GetChild(1);
        foreach (var gunner in Enemies().Where(g => g.tag == "sung"))
            Assert.Contains(spots.Cast<Transform>().SelectMany(group => group.Cast<Transform>()), s => s.position.x == gunner.target.x && s.position.y == gunner.target.y);
        // The house loses 0.02 per hit, so the total loss is a whole count of at least 1. For
        // example, a fill of 0.96 means 2 hits, with 0.01 tolerance.
        float drop = (1 - ManagerHeath.instance.HouseHeath.fillAmount) / 0.02f;
        Assert.True(drop >= 1 && Math.Abs(drop - Math.Round(drop)) < 0.01);

        game = new Session("openlevel=25 tulanh=1 counttulanh=1");
        game.Run("load level3", "wait 5.5");
        shield = Enemies().Single(g => g.tag == "khien");
        Throw(game, 3, Centre(shield));
        var frozen = shield.transform.position;
        game.Run("wait 3");
        // Item 3 also holds the "khien" goblin in place.
        Assert.Equal(frozen, shield.transform.position);
    }

    [Fact]
    public void HatsFlyOffAtTheFirstHitAndTheWitchExplodesAtTheHouse()
    {
        var game = new Session("openlevel=25");
        game.Run("load level6", "wait 14");
        var hatted = Enemies().Single(g => g.tag == "emnemy4");
        float speed = hatted.speed;
        Shoot(game, Centre(hatted));
        // The first hit sets speed to 0.8, and SetSpeedStart restores the starting speed.
        Assert.Equal(0.8f, hatted.speed);
        hatted.SetSpeedStart();
        Assert.Equal(speed, hatted.speed);
        Assert.NotNull(hatted.MuObj.GetComponent<Rigidbody2D>());
        var fallen = hatted.MuObj.transform.position;
        game.Run("wait 0.2");
        // The hat gets a Rigidbody2D, rises at first, and is hidden 1.2 s after the hit.
        Assert.True(hatted.MuObj.transform.position.y > fallen.y);
        game.Run("wait 1");
        Assert.False(hatted.MuObj.activeSelf);

        game.Run("load level8", "wait 6");
        var witch = Enemies().Single(g => g.name.StartsWith("Goblin9"));
        // Waits up to 20 s for the witch to reach the house and vanish.
        for (int i = 0; i < 200 && witch.gameObject.activeSelf; i++) game.Run("wait 0.1");
        Assert.Equal(-5.5f, witch.transform.position.x);
        // An explosion at the house pays no score.
        Assert.Equal(0, ManagerScore.Instance.scoreTarget);
        Assert.Contains(ExplosionEmnemy.Instance.ExTrasExPhuThuy, e => e.activeSelf);
    }

    [Fact]
    public void KillsDropCoinsAndHeartsOnlyForAWeakHouseAndAHeartRestoresIt()
    {
        var game = new Session("openlevel=5");
        game.Run("load level2");
        var items = ManagerItem.Instance;
        // At full house health, kills drop coins but never hearts.
        for (int i = 0; i < 60; i++) items.CoinFlyEmnemy(Vector3.zero);
        Assert.Contains(items.coinFly, c => c.activeSelf);
        Assert.DoesNotContain(items.heathFly, h => h.activeSelf);
        var house = ManagerHeath.instance.HouseHeath;
        // With the house at 0.3, hearts can drop. Up to 60 more kills are tried.
        house.fillAmount = 0.3f;
        for (int i = 0; i < 60 && !items.heathFly.Any(h => h.activeSelf); i++) items.CoinFlyEmnemy(Vector3.zero);
        game.Run("wait 1");
        // A heart raises 0.3 to about 0.5.
        Assert.InRange(house.fillAmount, 0.49f, 0.52f);
    }

    // Level 2 until the house falls and the continue offer opens.
    static void Lose(Session game)
    {
        game.Run("load level2");
        // Waits up to 2000 × 0.02 = 40 s for the house to fall.
        for (int i = 0; i < 2000 && ManagerScore.Instance.animCanvas.state != "continue"; i++) game.Run("wait 0.02");
    }

    [Fact]
    public void TheContinueOfferRefillsForCoinsOrEndsTheGame()
    {
        var game = new Session("openlevel=5 coinsum=900");
        Lose(game);
        var score = ManagerScore.Instance;
        Assert.Equal("4", score.TextContinue.text);
        Assert.Equal("continue", score.animCanvas.state);
        var counts = new List<string>();
        // Reads the countdown 1.5 s in and then every second after: 3, 2, 1, 0.
        for (int i = 0; i < 4; i++) counts.Add(game.Run(i == 0 ? "wait 1.5" : "wait 1", "print ManagerScore.TextContinue.text"));
        Assert.Equal(new[] { "3", "2", "1", "0" }.Select(c => "ManagerScore.TextContinue.text = " + c + Environment.NewLine), counts);
        game.Run("wait 1");
        Assert.Equal("gameover", score.animCanvas.state);
        // Letting the count run out ends the game and leaves the coins untouched.
        Assert.Equal(900, Session.Pref("coinsum"));

        Lose(game);
        var attackers = Enemies();
        game.Run("call ManagerScore.OkContinue", "wait 2.5");
        // Continuing costs 800 coins: 900 → 100.
        Assert.Equal(100, Session.Pref("coinsum"));
        Assert.True(ManagerHeath.instance.HouseHeath.fillAmount >= 0.99f);
        // Continuing removes the attackers and brings a fresh three.
        Assert.Empty(Enemies().Intersect(attackers));
        Assert.Equal(3, Enemies().Count);
        game.Run("wait 5");
        Assert.NotEqual("gameover", ManagerScore.Instance.animCanvas.state);

        Lose(game);
        // With 100 coins left, continuing cannot be paid and goes to "rip".
        ManagerScore.Instance.scoreTarget = 30;
        game.Run("call ManagerScore.OkContinue", "wait 1.2");
        Assert.Equal("rip", ManagerScore.Instance.animCanvas.state);
        game.Run("call ManagerScore.OKRip", "wait 1.2");
        Assert.Equal("gameover", ManagerScore.Instance.animCanvas.state);
        // The loss still pays the score twice: 100 + 2 × 30 = 160.
        Assert.Equal(160, Session.Pref("coinsum"));
        // openlevel stays at 5.
        Assert.Equal(5, Session.Pref("openlevel"));
    }

    [Fact]
    public void WinningPaysTheScoreTwiceWithABonusForANewLevelAndTheVideoDoublesIt()
    {
        var game = new Session("openlevel=3 gun2=1 countgun2=480 coinsum=100");
        game.Run("load level4");
        Clear(game);
        var score = ManagerScore.Instance;
        int earned = score.scoreTarget * 2;
        game.Run("wait 2.1");
        // 100 starting coins + twice the score + 100 bonus for opening level 4.
        Assert.Equal(100 + earned + 100, Session.Pref("coinsum"));
        Assert.Equal(4, Session.Pref("openlevel"));
        // scoreMax records the doubled score, without the bonus.
        Assert.Equal(earned, Session.Pref("scoreMax"));
        Assert.True(UIManaer.Instance.buttonWatchAds.activeSelf);
        Assert.Contains("GoogleMobileAds: interstitial", game.Run("wait 1"));
        game.Run("wait 8");
        Assert.Equal((earned + 100).ToString(), score.Total.text);
        Assert.Contains("rewarded video", game.Run("call UIManaer.ButtonWatchAdsDis"));
        Assert.True(UIManaer.Instance.rewardWatchAds.activeSelf);
        game.Run("call UIManaer.DoubleCoin", "wait 10");
        // DoubleCoin adds the doubled score once more but not the bonus.
        Assert.Equal(100 + 2 * earned + 100, Session.Pref("coinsum"));
        Assert.Equal((2 * earned + 100).ToString(), score.Total.text);

        int coins = Session.Pref("coinsum");
        game.Run("load level4");
        Clear(game);
        earned = ManagerScore.Instance.scoreTarget * 2;
        game.Run("wait 12");
        // Replaying level 4 pays no bonus and leaves openlevel at 4.
        Assert.Equal(coins + earned, Session.Pref("coinsum"));
        Assert.Equal(4, Session.Pref("openlevel"));
        Assert.Equal(earned.ToString(), ManagerScore.Instance.Total.text);
    }

    [Fact]
    public void TheLevelMenuPausesResumesAndLeaves()
    {
        var game = new Session("openlevel=5");
        game.Run("load level2", "wait 1");
        var goblin = Enemies()[0];
        var at = goblin.transform.position;
        game.Run("call UIManaer.PauseGamePlay", "wait 2");
        // Pausing freezes movement exactly.
        Assert.Equal(at, goblin.transform.position);
        game.Run("call ManagerScore.ContinueGamePlay", "wait 1");
        Assert.NotEqual(at, goblin.transform.position);
        game.Run("call UIManaer.Setting");
        Assert.True(MusicManager.Instance.canvasSetting.activeSelf);
        // Reloading from pause brings back a time scale of 1.
        game.Run("call UIManaer.PauseGamePlay", "call UIManaer.ReloadSence", "wait 1.5");
        Assert.NotSame(goblin, Enemies()[0]);
        Assert.Equal(1, Time.timeScale);
        game.Run("call UIManaer.NextSence", "wait 1.5");
        Assert.Equal("level3", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (var (back, panel) in new[] { ("BackStartGame", 0), ("BackShopGame", 2), ("BackMenuGame", 1) })
        {
            game.Run("load level2", "call UIManaer." + back, "wait 1.5");
            var ui = UIStartGame.ins;
            // Panel 0 is start, 1 is menu, 2 is shop.
            Assert.Equal(new[] { panel == 0, panel == 1, panel == 2 }, new[] { ui.StartGameObj, ui.MenuGameObj, ui.ShopGameObj }.Select(p => p.activeSelf));
        }
    }

    [Fact]
    public void UfoLevelsTakeTheItemsGiveWhatIsShotAndReturnThemAtTheEnd()
    {
        var game = new Session("openlevel=5 boom=1 countboom=3");
        game.Run("load level5", "wait 1.5");
        // At 1.5 s touch is blocked and no goblins have come yet.
        Assert.True(Shot.instance.isstoptouche);
        Assert.Empty(Enemies());
        game.Run("wait 1");
        // By 2.5 s the level has taken all bombs and touch works again.
        Assert.Equal(0, Session.Pref("countboom"));
        Assert.False(Shot.instance.isstoptouche);
        Assert.Equal(3, Enemies().Count);

        var coin = Engine.Components.OfType<FlyflowSin>().Single();
        // Leads the coin by 0.3 s of its speed. A hit scores 10.
        Shoot(game, coin.transform.position + new Vector3(coin.MoveSpeed * 0.3f, 0, 0));
        Assert.Equal(10, ManagerScore.Instance.scoreTarget);

        game.Run("wait 7.5");
        var ufo = Engine.Components.OfType<FlyUFO>().Single();
        Assert.True(ufo.gameObject.activeSelf);
        ShootUfo(game, ufo);
        Assert.False(ufo.gameObject.activeSelf);
        // Shooting the UFO gives one bomb back and shows an "itemboom" item.
        Assert.Equal(1, Session.Pref("countboom"));
        Assert.Contains(ufo.Sum, i => i.activeSelf && i.tag == "itemboom");

        var manager = ManagerEmnemy.Instance;
        while (manager.indexcountspawn > 0 || manager.SumEmnemyAttack.Count > 0)
            foreach (var g in Enemies()) g.PhuThuy();
        game.Run("wait 1");
        // At the end the 3 taken bombs come back, plus the 1 won: 4.
        Assert.Equal(4, Session.Pref("countboom"));
        Assert.Equal("4", ManagerItem.Instance.countBoom.text);

        game = new Session("openlevel=5");
        game.Run("load level5", "wait 10.5");
        ufo = Engine.Components.OfType<FlyUFO>().Single();
        // Shooting the UFO with no items held must print no error.
        Assert.DoesNotContain("Error", ShootUfo(game, ufo));
        Assert.False(ufo.gameObject.activeSelf);
    }
}
