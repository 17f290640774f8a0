/*
 * Checks the StartGame scene through Session calls to UIStartGame, MusicManager and UIManaer. It
 * covers panels, the level map, the shop, the settings toggles, the leaderboard and the Facebook
 * buttons. Results are read back from PlayerPrefs and from UI objects. Prefs snapshots every
 * stored key, so equal snapshots before and after a call show it changed nothing. Buy checks coins
 * and one key across a single purchase. Tests that start a second Session read UIStartGame.ins
 * again, since Session restarts the host.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start screen, played through the example's scenes.
public class StartScreenTests
{
    /// <summary>
    /// Copies every key and value so a later snapshot can be compared by value.
    /// </summary>
    static Dictionary<string, int> Prefs() => PlayerPrefs.All.ToDictionary(p => p.Key, p => p.Value);

    [Fact]
    public void FirstStartWritesProgressAndShowsTheIntroUntilItIsPlayed()
    {
        var game = new Session();
        // Assert.Contains hands back the stored value, so each progress key must exist and be 0 on
        // a first start.
        foreach (var key in new[] { "intro", "coinsum", "openlevel", "countbigclip", "uziunlock", "tulanhunlock", "countboom", "counttulanh", "upgradeshotgun", "upgradetulanh" })
            Assert.Equal(0, Assert.Contains(key, Prefs()));
        Assert.True(UIStartGame.ins.objIntro.activeSelf);
        // Intro stores intro=1 and reaches level1 within 3 s. A later StartGame load then keeps
        // the intro hidden.
        Assert.Contains("scene level1", game.Run("call UIStartGame.Intro", "wait 3", "show"));
        Assert.Equal(1, Session.Pref("intro"));
        game.Run("load StartGame");
        Assert.False(UIStartGame.ins.objIntro.activeSelf);
    }

    [Fact]
    public void EachPanelShowsAloneWithItsInterstitialAndTheMapOpensAtTheProgress()
    {
        var game = new Session("openlevel=12");
        var ui = UIStartGame.ins;
        var panels = new[] { ui.StartGameObj, ui.MenuGameObj, ui.ShopGameObj };
        // The menu prints interstitial 1000, while the shop and settings buttons both print 1001.
        Assert.Contains("interstitial 1000", game.Run("call UIStartGame.MenuGame"));
        Assert.Equal(new[] { false, true, false }, panels.Select(p => p.activeSelf));
        // The map scrolls to 0.033 per level plus 0.053, which for openlevel=12 is 0.396 + 0.053 =
        // 0.449.
        Assert.Equal(0.033f * 12 + 0.053f, ui.myScrollRect.horizontalNormalizedPosition);
        Assert.Contains("interstitial 1001", game.Run("call UIStartGame.ShopGame"));
        Assert.Equal(new[] { false, false, true }, panels.Select(p => p.activeSelf));
        Assert.Contains("interstitial 1001", game.Run("call UIStartGame.SettingGame"));
        Assert.True(MusicManager.Instance.canvasSetting.activeSelf);
        game.Run("call UIStartGame.StartGame");
        // StartGame brings back only the start panel and also closes the settings canvas opened
        // above.
        Assert.Equal(new[] { true, false, false }, panels.Select(p => p.activeSelf));
        Assert.False(MusicManager.Instance.canvasSetting.activeSelf);
    }

    [Fact]
    public void BackFromALevelReopensTheShopOrTheMapAtTheProgress()
    {
        var game = new Session("openlevel=12");
        // BackShopGame is back in StartGame within 2 s, with the shop open in place of the start
        // panel. BackMenuGame instead opens the map at the progress position.
        game.Run("load level2", "call UIManaer.BackShopGame", "wait 2");
        Assert.Equal("StartGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(UIStartGame.ins.ShopGameObj.activeSelf);
        Assert.False(UIStartGame.ins.StartGameObj.activeSelf);
        game.Run("load level3", "wait 1", "call UIManaer.BackMenuGame", "wait 3");
        Assert.True(UIStartGame.ins.MenuGameObj.activeSelf && !UIStartGame.ins.ShopGameObj.activeSelf);
        Assert.Equal(0.033f * 12 + 0.053f, UIStartGame.ins.myScrollRect.horizontalNormalizedPosition);
    }

    [Fact]
    public void TheLevelMapGlidesToTheNextStopAndBack()
    {
        var game = new Session();
        var map = UIStartGame.ins.myScrollRect;
        game.Run("call UIStartGame.MenuGame", "call UIStartGame.UpMenu", "wait 0.1");
        // The map is still gliding 0.1 s after UpMenu, between 0.01 and 0.08.
        Assert.InRange(map.horizontalNormalizedPosition, 0.01f, 0.08f);
        game.Run("wait 1");
        Assert.Equal(0.09f, map.horizontalNormalizedPosition);
        game.Run("call UIStartGame.UpFasterMenu", "wait 3");
        // This trace moves 0.09 for a step and 0.25 for a fast step: 0 to 0.09, then 0.34, then
        // 0.25, then 0.
        Assert.Equal(0.34f, map.horizontalNormalizedPosition);
        game.Run("call UIStartGame.DownMenu", "wait 3");
        Assert.Equal(0.25f, map.horizontalNormalizedPosition);
        game.Run("call UIStartGame.DownFasterMenu", "wait 3");
        Assert.Equal(0f, map.horizontalNormalizedPosition);
    }

    [Fact]
    public void AnUnlockedLevelLoadsBehindTheLoaderAndALockedOneDoesNothing()
    {
        var game = new Session();
        // With no progress saved, level 3 is locked, so no loader shows and the scene stays
        // StartGame. Level 1 shows the loader, is mid-fill at 1.1 s, and is active by 2.1 s.
        game.Run("call UIStartGame.OpenLevel 3", "wait 3");
        Assert.False(UIStartGame.ins.PanelLoader.activeSelf);
        Assert.Contains("scene StartGame", game.Run("show"));
        var ui = UIStartGame.ins;
        game.Run("call UIStartGame.OpenLevel 1", "wait 1.1");
        Assert.True(ui.PanelLoader.activeSelf);
        Assert.InRange(ui.Igslider.fillAmount, 0.1f, 0.9f);
        Assert.Contains("scene level1", game.Run("wait 1", "show"));
    }

    [Fact]
    public void LevelButtonsOpenUpToTheProgressAndMarkTheCurrentOne()
    {
        new Session("openlevel=4");
        var buttons = UIStartGame.ins.SumButtonLevel;
        Assert.Equal(30, buttons.Count);
        // With openlevel=4, child 2 is hidden on buttons 0 to 4 and shown on the other 25. Child 0
        // is on only for button 4, whose child 3 text reads 5.
        Assert.All(buttons.Take(5), b => Assert.False(b.transform.GetChild(2).gameObject.activeSelf));
        Assert.All(buttons.Skip(5), b => Assert.True(b.transform.GetChild(2).gameObject.activeSelf));
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 30).Where(i => buttons[i].transform.GetChild(0).gameObject.activeSelf));
        Assert.Equal("5", buttons[4].transform.GetChild(3).GetComponent<Text>().text);
    }

    /// <summary>
    /// Takes the price from the label before the call. It then checks four things: coins fell by
    /// exactly that price, the key rose by step, the coin label matches, and an active fly text
    /// reads minus the price. step is the amount one purchase adds, which is 32 for countgun2 and
    /// 28 for countgun3.
    /// </summary>
    static void Buy(Session game, string method, string key, Text price, int step)
    {
        int coins = Session.Pref("coinsum"), before = Session.Pref(key), cost = int.Parse(price.text);
        game.Run("call UIStartGame." + method);
        Assert.Equal(coins - cost, Session.Pref("coinsum"));
        Assert.Equal(before + step, Session.Pref(key));
        Assert.Equal((coins - cost).ToString(), UIStartGame.ins.CoinSum.text);
        Assert.Contains(UIStartGame.ins.SumFlyText, t => t.activeSelf && t.GetComponent<Text>().text == "-" + cost);
    }

    [Fact]
    public void WeaponPurchasesTakeTheirPriceRaiseTheirKeysAndShowTheNextPrice()
    {
        var game = new Session("coinsum=30000");
        var ui = UIStartGame.ins;
        Assert.True(ui.XanhShotGunClip.activeSelf);
        Buy(game, "BigClip", "countbigclip", ui.BigClipCoin, 1);
        Buy(game, "UpgradeDame", "upgradeshotgun", ui.ShotUpgradeCoin, 1);
        Buy(game, "BuyAmmoUzi", "countgun2", ui.uziAmmoCoin, 32);
        Buy(game, "UziUpgrade", "upgradeuzi", ui.uziUpgrade, 1);
        Buy(game, "BuyAmmoM16", "countgun3", ui.m16AmmoCoin, 28);
        Buy(game, "M16Upgrade", "upgradem16", ui.m16Upgrade, 1);
        // These are the labels after one purchase of each: the next prices and the new stock
        // counts.
        Assert.Equal(new[] { "800", "7", "1200", "32", "5000", "28", "5500" },
            new[] { ui.BigClipCoin, ui.BigClipText, ui.ShotUpgradeCoin, ui.uziAmmoText, ui.uziUpgrade, ui.m16AmmoText, ui.m16Upgrade }.Select(t => t.text));
        Assert.Equal(new[] { true, false }, ui.IgShotgun.Take(2).Select(p => p.activeSelf));
        Assert.True(ui.IgUzi[0].activeSelf && ui.IgM16[0].activeSelf);
        game.Run("call UIStartGame.StoreExplosion");
        Assert.True(ui.ExplosionObj.activeSelf && ui.XanhExplosion.activeSelf && !ui.WeaponsObj.activeSelf);

        // A fresh start with exactly 800 coins shows XanhShotGunUpgrade rather than
        // XamShotGunUpgrade.
        game = new Session("coinsum=800");
        ui = UIStartGame.ins;
        Assert.True(ui.XanhShotGunUpgrade.activeSelf && !ui.XamShotGunUpgrade.activeSelf);
    }

    [Fact]
    public void ExplosivePurchasesTakeTheirPriceRaiseTheirKeysAndShowTheNextPrice()
    {
        var game = new Session("coinsum=10000");
        var ui = UIStartGame.ins;
        Buy(game, "BuyAmmoBoom", "countboom", ui.boomAmmoCoin, 1);
        Buy(game, "BoomUpgrade", "upgradeboom", ui.boomUpgrade, 1);
        Buy(game, "BuyAmmoFire", "countfire", ui.fireAmmoCoin, 1);
        Buy(game, "FireUpgrade", "upgradefire", ui.fireUpgrade, 1);
        Buy(game, "BuyAmmoTulanh", "counttulanh", ui.tulanhAmmoCoin, 1);
        Buy(game, "TulanhUpgrade", "upgradetulanh", ui.tulanhUpgrade, 1);
        Assert.Equal(new[] { "1", "1500", "1", "2000", "1", "3000" },
            new[] { ui.boomAmmoText, ui.boomUpgrade, ui.fireAmmoText, ui.fireUpgrade, ui.tulanhAmmoText, ui.tulanhUpgrade }.Select(t => t.text));
        Assert.True(ui.IgBoom[0].activeSelf && ui.IgFire[0].activeSelf && ui.IgTulanh[0].activeSelf && !ui.IgTulanh[1].activeSelf);
    }

    /// <summary>
    /// The first 12 entries buy ammo or upgrades and the last 5 are unlocks. Tests split them with
    /// Take(12) and Skip(12).
    /// </summary>
    static readonly string[] Purchases = { "BigClip", "UpgradeDame", "BuyAmmoUzi", "UziUpgrade", "BuyAmmoM16", "M16Upgrade", "BuyAmmoBoom",
        "BoomUpgrade", "BuyAmmoFire", "FireUpgrade", "BuyAmmoTulanh", "TulanhUpgrade", "UziUnlock", "M16Unlock", "BoomUnlock", "FireUnlock", "TulanhUnlock" };

    [Fact]
    public void TheShopChangesNothingWithTooFewCoinsAtTheCapsOrAtMax()
    {
        // 90 coins buys nothing here, so calling every purchase must leave all keys as they were.
        var game = new Session("coinsum=90");
        var before = Prefs();
        game.Run(Purchases.Select(p => "call UIStartGame." + p).ToArray());
        Assert.Equal(before, Prefs());
        // Too few coins shows XamUziAmmo instead of XanhUziAmmom.
        Assert.True(UIStartGame.ins.XamUziAmmo.activeSelf && !UIStartGame.ins.XanhUziAmmom.activeSelf);

        // Every count and upgrade key starts at its cap. Even with 90000 coins, none of the first
        // 12 purchases may change a key, and the uzi upgrade label reads MAX.
        game = new Session("coinsum=90000 countgun2=470 countgun3=400 countboom=20 countfire=20 counttulanh=20 countbigclip=6 " +
            "upgradeshotgun=5 upgradeuzi=5 upgradem16=5 upgradeboom=4 upgradefire=4 upgradetulanh=4");
        before = Prefs();
        game.Run(Purchases.Take(12).Select(p => "call UIStartGame." + p).ToArray());
        Assert.Equal(before, Prefs());
        Assert.Equal("MAX", UIStartGame.ins.uziUpgrade.text);
        Assert.True(UIStartGame.ins.XamUziUpgrade.activeSelf);
    }

    [Fact]
    public void UnlocksTakeTheirPriceHideTheLockAndBecomeItemsInTheNextLevel()
    {
        var game = new Session("coinsum=7300 openlevel=3");
        var ui = UIStartGame.ins;
        game.Run(Purchases.Skip(12).Select(p => "call UIStartGame." + p).ToArray());
        // Coins end at exactly 0, so 7300 is the sum of the five unlock prices.
        Assert.Equal(0, Session.Pref("coinsum"));
        Assert.All(new[] { ui.UziUnlocknow, ui.M16Unlocknow, ui.BoomUnlocknow, ui.FireUnlocknow, ui.TulanhUnlocknow }, l => Assert.False(l.activeSelf));
        game.Run("call UIStartGame.OpenLevel 2", "wait 2.5");
        // Opening level 2 turns each unlock into a key of 1, and ManagerItem shows every weapon
        // image.
        Assert.All(new[] { "gun2", "gun3", "boom", "fire", "tulanh" }, k => Assert.Equal(1, Session.Pref(k)));
        var items = ManagerItem.Instance;
        Assert.All(new[] { items.imageGun1, items.imageGun2, items.imageGun3, items.imageBoom, items.imageFire, items.imageTulanh }, i => Assert.True(i.activeSelf));
    }

    [Fact]
    public void SettingsToggleTheirKeysAndCrossesStayAfterALoadAndSilenceTheGame()
    {
        var game = new Session();
        Assert.True(MusicManager.Instance.background.isPlaying);
        // Each setting toggled once stores 1. Its cross stays after StartGame reloads, the
        // background stops, and no vibration is printed.
        var output = game.Run("call MusicManager.MusicSetting", "call MusicManager.SoundSetting", "call MusicManager.VibrateSetting", "load StartGame");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "musicsetting", "soundsetting", "vibratesetting" }.Select(Session.Pref));
        var music = MusicManager.Instance;
        Assert.True(music.xMusic.activeSelf && music.xSound.activeSelf && music.xVibrate.activeSelf);
        Assert.False(music.background.isPlaying);
        game.Run("call MusicManager.StartLevel");
        Assert.False(music.startLevel.isPlaying);
        Assert.DoesNotContain("vibrate", output);
        // Toggling all three back stores 0 again. StartLevel then vibrates and plays the start
        // sound.
        Assert.Contains("Handheld: vibrate", game.Run("call MusicManager.VibrateSetting", "call MusicManager.MusicSetting", "call MusicManager.SoundSetting", "call MusicManager.StartLevel"));
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "musicsetting", "soundsetting", "vibratesetting" }.Select(Session.Pref));
        Assert.True(music.background.isPlaying && music.startLevel.isPlaying && !music.xMusic.activeSelf);
    }

    [Fact]
    public void ShareAndRateReachFacebook()
    {
        // Both buttons reach FBAPI, whose lines appear in the output.
        var output = new Session().Run("call UIStartGame.ShareFacebook", "call UIStartGame.RateApp");
        Assert.Contains("FBAPI: share", output);
        Assert.Contains("FBAPI: rate app", output);
    }

    [Fact]
    public void TheLeaderboardSignsInFirstThenTakesTheBestScore()
    {
        var game = new Session("scoreMax=340");
        // Starting a Session signs in to Google Play before any leaderboard call.
        Assert.Contains("GooglePlay: signed in", game.Run());
        var output = game.Run("call UIStartGame.LeaderBroad");
        // LeaderBroad submits scoreMax, here 340, to CgkI_best_score and then opens the board.
        Assert.Contains("GooglePlay: score 340 submitted to CgkI_best_score", output);
        Assert.Contains("leaderboards CgkI_best_score 340", output);
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        // Once disconnected, LeaderBroad only signs in again and submits nothing in that call.
        output = game.Run("call UIStartGame.LeaderBroad");
        Assert.Contains("signed in", output);
        Assert.DoesNotContain("submitted", output);
    }
}
