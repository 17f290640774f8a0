/*
 * Drives the example host through Session commands such as call, set, load, touch, move, release
 * and wait. After each step the tests read scene names, slider values and pooled objects. Each
 * test starts a fresh Session whose PlayerPrefs keys give the unlocked level and explosive stock
 * the scenario needs. The wait lengths are picked to land just before and just after timed steps
 * in the game scripts. Changing those delays moves the asserted values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The loading screens, the FPS counter and the effects.
public class ScreenTests
{
    /// <summary>
    /// Read after each wait to tell whether a scene load has finished yet.
    /// </summary>
    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void TheLoadingScreenShowsATipAndTheSliderThenWaitsBeforeLettingTheSceneIn()
    {
        var game = new Session();
        game.Run("call LoadingScene.LoadScene level2");
        // LoadScene goes through the Loading scene first, with background loading set to low
        // priority.
        Assert.Equal("Loading", Scene());
        var loading = Engine.Components.OfType<LoadingScene>().Single();
        Assert.NotEmpty(loading.loadingText.text);
        Assert.Equal(ThreadPriority.Low, Application.backgroundLoadingPriority);
        game.Run("wait 0.1");
        Assert.InRange(loading.IgSlider.value, 0.1f, 0.8f);
        // The total is now 0.22 s, so the slider must have reached 0.9 and the tip text must be
        // cleared. The scene stays Loading through 0.66 s (plus 0.44) and is level2 by 0.76 s
        // (plus 0.1).
        game.Run("wait 0.12");
        Assert.Equal(0.9f, loading.IgSlider.value);
        Assert.Empty(loading.loadingText.text);
        game.Run("wait 0.44");
        Assert.Equal("Loading", Scene());
        game.Run("wait 0.1");
        Assert.Equal("level2", Scene());
    }

    [Fact]
    public void LoadLevelOpensOnlyAnUnlockedLevelOrTheNamedScene()
    {
        var game = new Session("openlevel=1");
        // With openlevel=1, level 3 is past the progress, so the scene stays LoadLevel, and the
        // output names interstitial 1002. indexTypeLoad 0 reads levelLoading as a level number.
        Assert.Contains("interstitial 1002", game.Run("set Loading.levelLoading 3", "set Loading.indexTypeLoad 0", "load LoadLevel", "wait 1"));
        Assert.Equal("LoadLevel", Scene());
        game.Run("set Loading.levelLoading 2", "load LoadLevel", "wait 0.1");
        // A fill between 0.1 and 0.9 after 0.1 s shows that the unlocked level 2 is mid-load.
        Assert.InRange(Engine.Components.OfType<Loading>().Single().Igslider.value, 0.1f, 0.9f);
        game.Run("wait 1");
        Assert.Equal("level2", Scene());
        // indexTypeLoad 1 takes levelLoading as a scene name, so StartGame opens although it is
        // not a level number.
        game.Run("set Loading.levelLoading StartGame", "set Loading.indexTypeLoad 1", "load LoadLevel", "wait 1");
        Assert.Equal("StartGame", Scene());
    }

    [Fact]
    public void TheFpsTextShowsTheSmoothedRateAndReloadPlayRestartsTheLevel()
    {
        var game = new Session("openlevel=5");
        game.Run("load level2", "wait 0.48");
        var fps = Engine.Components.OfType<FPS>().Single().SHOW;
        // Nothing is written in the first 0.48 s. By 0.52 s the text reads 54, and 0.5 s later it
        // reads 50.
        Assert.Empty(fps.text);
        game.Run("wait 0.04");
        Assert.Equal("FPS : 54", fps.text);
        game.Run("wait 0.5");
        Assert.Equal("FPS : 50", fps.text);
        // A goblin taken before the restart is absent from Engine.Components after ReLoadPlay, so
        // level2 was loaded anew. The pause is also undone, with timeScale back at 1.
        var goblin = Engine.Components.OfType<GoblinControler>().First(g => g.gameObject.activeSelf);
        game.Run("call UIManaer.PauseGamePlay", "call FPS.ReLoadPlay");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("level2", Scene());
        Assert.DoesNotContain(goblin, Engine.Components);
    }

    [Fact]
    public void PooledEffectsHideAndReturnToTheirPoolsPlayingSoundOnlyWithSoundOn()
    {
        var game = new Session("openlevel=5 boom=1 countboom=1");
        // Touching at (0, -8) and releasing fires one shot. At 0.3 s one explosion and one damage
        // effect are out of their pools (4 of 5 and 9 of 10 remain). By 1.2 s both are back and
        // every pooled effect is hidden.
        game.Run("load level2", "touch 0 -8", "release", "wait 0.3");
        var shot = Shot.instance;
        Assert.Equal(4, shot.ExPlosionCanon.Count);
        Assert.Equal(9, shot.ExDameCanon.Count);
        game.Run("wait 0.9");
        Assert.Equal(5, shot.ExPlosionCanon.Count);
        Assert.Equal(10, shot.ExDameCanon.Count);
        Assert.All(shot.ExPlosionCanon.Concat(shot.ExDameCanon), e => Assert.False(e.activeSelf));

        // With boom=1, Clickdown and Clickup with argument 1 throw the bomb. At 0.7 s its blast is
        // showing with sound. One second later it is hidden.
        game.Run("call Shot.Clickdown 1", "move 0 -8", "call Shot.Clickup 1", "wait 0.7");
        var blast = ThrowSimulation.Instance.ExBoom;
        Assert.True(blast.activeSelf && blast.GetComponent<SetDis>().ExMusic.isPlaying);
        game.Run("wait 1");
        Assert.False(blast.activeSelf);

        var explosions = ExplosionEmnemy.Instance;
        explosions.SetEx(1, Vector3.zero);
        explosions.SetPhuThuy(Vector3.zero);
        // At 2.1 s the effect from SetEx(1) is already hidden, while the one from SetPhuThuy still
        // shows and plays. That one is hidden 2 s later.
        game.Run("wait 2.1");
        Assert.False(explosions.ExTrasExEmnemy1[0].activeSelf);
        Assert.True(explosions.ExTrasExPhuThuy[0].activeSelf && explosions.ExTrasExPhuThuy[0].GetComponent<SetDisEm>().ExMusic.isPlaying);
        game.Run("wait 2");
        Assert.False(explosions.ExTrasExPhuThuy[0].activeSelf);

        // SoundSetting turns sound off here. The next effect and the button click are then silent
        // until it is called a second time.
        game.Run("call MusicManager.SoundSetting");
        explosions.SetEx(2, Vector3.zero);
        Assert.False(explosions.ExTrasExEmnemy2[0].GetComponent<SetDisEm>().ExMusic.isPlaying);
        game.Run("call MusicManagerGamePlay.Button");
        Assert.False(Engine.Components.OfType<MusicManagerGamePlay>().Single().button0.isPlaying);
        game.Run("call MusicManager.SoundSetting", "call MusicManagerGamePlay.Button");
        Assert.True(Engine.Components.OfType<MusicManagerGamePlay>().Single().button0.isPlaying);
    }

    [Fact]
    public void FlyTextsRiseAndHideAndTheLightTheBombAndTheEyesMove()
    {
        var game = new Session("openlevel=5 boom=1 countboom=1");
        game.Run("load level2");
        UIManaer.Instance.FlyTextGamePlay(Vector3.zero, 40);
        var text = UIManaer.Instance.FlyText[0];
        // The fly text shows the number passed in. It is above y 0.5 at 0.2 s and hidden by 0.6 s.
        Assert.Equal("40", text.GetComponent<UnityEngine.UI.Text>().text);
        game.Run("wait 0.2");
        Assert.True(text.activeSelf && text.transform.position.y > 0.5f);
        game.Run("wait 0.4");
        Assert.False(text.activeSelf);

        var light = Engine.Components.OfType<Light>().Single().transform;
        var bomb = ThrowSimulation.Instance.Boom;
        game.Run("call Shot.Clickdown 1", "move 0 -8", "call Shot.Clickup 1", "wait 0.3");
        // A throw leaves both the bomb and the light turned away from zero on z.
        Assert.NotEqual(0, bomb.eulerAngles.z);
        Assert.NotEqual(0, light.eulerAngles.z);

        var eyes = Engine.Components.OfType<Eye>().Single().EyeSum;
        var seen = new List<string>();
        game.Run("wait 1");
        // Each pass samples the pattern of active eyes and checks it is the same 4 s later. It
        // then waits another 4 s. The six samples, taken 8 s apart, must not all match.
        for (int i = 0; i < 6; i++)
        {
            string now = string.Concat(eyes.Select(e => e.activeSelf ? "1" : "0"));
            game.Run("wait 4");
            Assert.Equal(now, string.Concat(eyes.Select(e => e.activeSelf ? "1" : "0")));
            game.Run("wait 4");
            seen.Add(now);
        }
        Assert.True(seen.Distinct().Count() > 1);
    }
}
