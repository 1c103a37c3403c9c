/*
 * Drives the level-side components one at a time inside a freshly reset scene, checking what they
 * print, which sprite frames they pick and how they move over simulated frames. Each test starts
 * from Scene.Reset, builds objects inside Host.Build, then advances time with Host.Frame or Settle
 * and reads back component fields, found objects and the captured console text. The Dialog helper
 * assembles a dialog prefab by filling its button fields through reflection, so the dialog tests
 * share one setup path and differ only in the button names they pass.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Frame names that sprite indexes resolve against: index 1 is Sound_on, 2 Sound_on_over, 3
    /// Sound_off and 4 Sound_off_over, which the pause dialog test relies on.
    /// </summary>
    static exAtlas atlas = new exAtlas { elementNames = new[] { "play", "Sound_on", "Sound_on_over", "Sound_off", "Sound_off_over" } };

    /// <summary>
    /// Builds a scene with a camera, a level holding a loader prefab and a dialog of type T, and
    /// returns the dialog for CommonDialog.ShowDialog. Each name in buttons must match a field of
    /// T, because GetField returns null for an unknown name and SetValue then throws.
    /// </summary>
    static T Dialog<T>(string[] buttons, bool textImg = false) where T : CommonDialog
    {
        T prefab = null;
        Scene.Reset();
        Host.Build(() =>
        {
            Scene.Add<Camera>("camera");
            Level level = Scene.Add<Level>("level");
            level.loaderPrefab = Host.Prefab(new GameObject("loader"));
            prefab = Scene.Add<T>("dialog");
            // Buttons are 50 wide and spaced 100 apart on x, so a click at one button's position
            // never lands on a neighbour; the third button sits at x = 200.
            for (int i = 0; i < buttons.Length; i++)
                typeof(T).GetField(buttons[i]).SetValue(prefab, Scene.Button(buttons[i], atlas, prefab.transform, i * 100));
            // The text image starts with a texture named noInet so the test can see the dialog
            // swap it for the localized English/noInet one.
            if (textImg)
            {
                exSprite text = Scene.Add<exSprite>("textImg", prefab.transform);
                text.gameObject.AddComponent<Renderer>().material.mainTexture = new Texture { name = "noInet" };
                typeof(T).GetField("textImg").SetValue(prefab, text);
            }
            Host.Prefab(prefab);
        });
        return prefab;
    }

    static void Settle()
    {
        // 24 frames of 0.05 seconds advance 1.2 simulated seconds, long enough for the pulses and
        // rises checked below to finish.
        for (int i = 0; i < 24; i++)
            Host.Frame(0.05f);
    }

    [Fact]
    public void AnalyticsSendsLevelEventsWithTheirBuckets()
    {
        // Reset clears the captured output, so the expected log below must match everything these
        // calls print, in order.
        Scene.Reset();
        Internet.inetExist = true;
        // A zero second argument reports the level under Level; a nonzero one, as the 2 in the
        // next call, moves it into Level_replay and Level_replay_silver and leaves Level at 0, per
        // the expected lines.
        AnalyticManager.LevelStartAnalytics(7, 0);
        AnalyticManager.LevelStartAnalytics(12, 2);
        // In the expected log a third argument of 3 comes out as Bronze and 1 as Gold; the fifth
        // picks the time bucket (4 lands in Level_5min, -1 in none) and the fourth the try bucket
        // (5 in Level_try7, 15 in Level_try20).
        AnalyticManager.LevelWinAnalytics("07", true, 3, 5, 4);
        AnalyticManager.LevelWinAnalytics("07", true, 1, 15, -1);
        // False in the second argument gives Level_Win_Replay instead of Level_Win, and the level
        // goes under Level_replay.
        AnalyticManager.LevelWinAnalytics("12", false, 2, 0, 31);
        AnalyticManager.LevelFailAnalytics("12", false);
        // The free purchase prints nothing; only the priced one produces the MAT lines, with the
        // price read as 0.99 USD.
        AnalyticManager.MatPurchaseEvent("superbug", "free");
        AnalyticManager.MatPurchaseEvent("superbug", "$0.99");
        Assert.Equal(string.Join("\n", new[] {
            "Analytics: Level_Start (InetExist=1,Level=07,Level_replay=0,Level_replay_gold=0,Level_replay_silver=0,Level_replay_bronze=0)",
            "Analytics: Level_Start (InetExist=1,Level=0,Level_replay=12,Level_replay_gold=0,Level_replay_silver=12,Level_replay_bronze=0)",
            "Analytics: Level_Win (Level=07)",
            "Analytics: Level_Result_Bronze (InetExist=1,Level=07,Level_replay=0)",
            "Analytics: Level_Win_Time (Level_1min=0,Level_2min=0,Level_3min=0,Level_5min=07,Level_7min=0,Level_10min=0,Level_15min=0,Level_20min=0,Level_30min=0,Level_more30min=0)",
            "Analytics: Level_Win_Try (Level_try1=0,Level_try2=0,Level_try3=0,Level_try4=0,Level_try5=0,Level_try7=07,Level_try10=0,Level_try15=0,Level_try20=0,Level_try20more=0)",
            "Analytics: Level_Win (Level=07)",
            "Analytics: Level_Result_Gold (InetExist=1,Level=07,Level_replay=0)",
            "Analytics: Level_Win_Time (Level_1min=0,Level_2min=0,Level_3min=0,Level_5min=0,Level_7min=0,Level_10min=0,Level_15min=0,Level_20min=0,Level_30min=0,Level_more30min=0)",
            "Analytics: Level_Win_Try (Level_try1=0,Level_try2=0,Level_try3=0,Level_try4=0,Level_try5=0,Level_try7=0,Level_try10=0,Level_try15=0,Level_try20=07,Level_try20more=0)",
            "Analytics: Level_Win_Replay (Level_replay=12)",
            "Analytics: Level_Result_Silver (InetExist=1,Level=0,Level_replay=12)",
            "Analytics: Level_Lose_Replay (Level_replay=12,InetExist=1)",
            "MAT event Purchase: 0.99 USD x1", "  item superbug: unitPrice 0.99 revenue 0.99 x1", "" }), Scene.Printed);
        // A two-digit level is formatted without the leading zero that 7 gets above.
        Assert.Equal("12", AnalyticManager.GetLevelStr(12));
    }

    [Fact]
    public void AspectKeeperFitsTheCameraToEitherOrientation()
    {
        Scene.Reset();
        // Portrait first: 1080 by 1920 should give an orthographic size of 682; the landscape 1024
        // by 768 refit, started by calling AdjustCameraAspect on the instance, should give 512.
        Host.SetScreen(1080, 1920);
        Host.Build(() => Scene.Add<Camera>("camera").gameObject.AddComponent<AspectKeeper>());
        Assert.Equal(682, Camera.main.orthographicSize);
        Host.SetScreen(1024, 768);
        AspectKeeper.instance.AdjustCameraAspect();
        Assert.Equal(512, Camera.main.orthographicSize);
    }

    [Fact]
    public void NotInetDialogShowsLocalizedTextAndCallsBackOnClose()
    {
        NotInetDialog prefab = Dialog<NotInetDialog>(new[] { "closeBtn" }, true);
        bool closed = false;
        CommonDialog.ShowDialog(prefab, () => closed = true);
        // The dialog must replace the text image's texture with the localized one as soon as it is
        // shown, before any click.
        Assert.Equal("English/noInet", GameObject.Find("textImg").GetComponent<Renderer>().material.mainTexture.name);
        Scene.Click(GameObject.Find("closeBtn").transform);
        // Closing runs the callback passed to ShowDialog and removes the dialog object.
        Assert.True(closed);
        Assert.Null(GameObject.Find("dialog"));
    }

    [Fact]
    public void PookIntroDialogClosesOnItsButton()
    {
        CommonDialog.ShowDialog(Dialog<PookIntroDialog>(new[] { "exitBtn" }), null);
        Scene.Click(GameObject.Find("exitBtn").transform);
        Assert.Null(GameObject.Find("dialog"));
    }

    [Fact]
    public void PauseDialogTogglesSoundResumesAndLeavesForSelectLevel()
    {
        QuitLevelDialog prefab = Dialog<QuitLevelDialog>(new[] { "playBtn", "selectLevelBtn", "soundBtn" });
        CommonDialog.ShowDialog(prefab, null);
        SimpleButton sound = GameObject.Find("soundBtn").GetComponent<SimpleButton>();
        // The sound button starts on frame 1, Sound_on, because Scene.Reset cleared any saved
        // mute.
        Assert.Equal(1, sound.index);
        // Pressing shows the over frame 2 and releasing flips to the muted frame 3, with overIndex
        // moved to 4 so the next press shows Sound_off_over.
        Host.Mouse(sound.transform.position, true);
        Host.Frame(0.05f);
        Assert.Equal(2, sound.sprite.index);
        Host.Mouse(sound.transform.position, false);
        Host.Frame(0.05f);
        Assert.Equal(3, sound.sprite.index);
        Assert.Equal(4, sound.overIndex);
        Assert.True(Profile.LoadSoundMute());
        Scene.Click(GameObject.Find("playBtn").transform);
        Assert.Null(GameObject.Find("dialog"));

        // Showing the same prefab again must read the saved mute and open on frame 3.
        CommonDialog.ShowDialog(prefab, null);
        Assert.Equal(3, GameObject.Find("soundBtn").GetComponent<exSprite>().index);
        Scene.Click(GameObject.Find("selectLevelBtn").transform);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.Null(GameObject.Find("dialog"));
    }

    [Fact]
    public void PookCounterPulsesHidesAndShowsInfinity()
    {
        PookCounter counter = null;
        Scene.Reset();
        Host.Build(() =>
        {
            counter = Scene.Add<PookCounter>("counter");
            counter.icon = Scene.Add<exSprite>("icon");
            counter.number = Scene.Add<exSpriteFont>("number");
            counter.infinitySign = Scene.Add<exSprite>("infinity");
        });
        Host.Frame(0.05f);
        // Before any Set the counter keeps its icon hidden.
        Assert.False(counter.icon.enabled);
        // Set(3) writes x3 and starts a pulse at scale 1.5 that has shrunk back to 1 after Settle;
        // the same count again starts no pulse, while a change to 1 leaves the icon at 0.5.
        counter.Set(3);
        Assert.Equal("x3", counter.number.text);
        Assert.Equal(1.5f, counter.number.scale.x);
        Settle();
        Assert.Equal(1f, counter.icon.scale.x);
        counter.Set(3);
        Assert.Equal(1f, counter.icon.scale.x);
        counter.Set(1);
        Assert.Equal(0.5f, counter.icon.scale.x);
        // -1 swaps the number for the infinity sign, which takes the pulse instead, and 0 hides
        // all three sprites.
        counter.Set(-1);
        Assert.True(counter.infinitySign.enabled);
        Assert.False(counter.number.enabled);
        Assert.Equal(1.5f, counter.infinitySign.scale.y);
        counter.Set(0);
        Assert.False(counter.icon.enabled || counter.number.enabled || counter.infinitySign.enabled);
    }

    [Fact]
    public void ScoreFontRisesTellsTheGuiAndReplays()
    {
        ScoreFont score = null;
        Scene.Reset();
        Host.Build(() =>
        {
            Scene.Add<Level>("level").gui = Scene.Add<LevelGUI>("gui");
            score = Scene.Add<ScoreFont>("score");
            score.font = Scene.Add<exSpriteFont>("font", score.transform);
            // With an offset of 100 the assertions fit a rise of 100 units per second: 50 after
            // 0.5 seconds and 100 at the end, when the object deactivates itself.
            score.showScoreOffset = 100;
        });
        Settle();
        score.StartEffect();
        Host.Frame(0.5f);
        Assert.Equal(50, score.font.transform.localPosition.y, 1);
        Settle();
        Assert.Equal(100, score.font.transform.localPosition.y, 1);
        Assert.False(score.gameObject.activeSelf);
        // Starting again on the deactivated object restarts the rise from 0, so 0.25 seconds gives
        // 25.
        score.StartEffect();
        Host.Frame(0.25f);
        Assert.Equal(25, score.font.transform.localPosition.y, 1);
    }

    [Fact]
    public void SingletonIsFoundOrKeptAndGoneOnceDestroyed()
    {
        LocalizationManager inScene = null;
        Scene.Reset();
        Host.Build(() => inScene = Scene.Add<LocalizationManager>("localization"));
        // An instance already in the scene is returned rather than a new one.
        Assert.Same(inScene, LocalizationManager.Instance);

        Scene.Reset();
        // With the scene emptied, the first access creates an instance, and that same instance
        // must survive the level load.
        LocalizationManager created = LocalizationManager.Instance;
        Application.LoadLevel("Level");
        Host.Frame(0.05f);
        Assert.Same(created, LocalizationManager.Instance);
        Object.Destroy(created.gameObject);
        // After Destroy it reads null, and the second read checks that the access did not create a
        // fresh one.
        Assert.Null(LocalizationManager.Instance);
        Assert.Null(LocalizationManager.Instance);
    }
}
