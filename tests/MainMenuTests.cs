using System.Collections.Generic;
using HeroCraftSDK.Extern.DataTypes;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void StartUpRunsTheServicesOnceAndCountsTheStart()
    {
        Scene.StartMenu();
        string printed = Scene.Printed;
        // Each start-up service line must appear in the first start's output; only a first start
        // also reports AppFirstStart.
        foreach (string line in new[] { "HCSDK core init fin", "Analytics: AppFirstStart", "Analytics: AppStart", "BannersManager.Init",
            "MAT.MeasureSession", "Profile.Create: TestProfile", "SocialNetwork.Login", "SocialNetwork.SyncAchievements" })
            Assert.Contains(line, printed);
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("achievesBtn").GetComponent<SimpleButton>().enabled);
        // The power-up button is not present until something has been bought.
        Assert.False(GameObject.Find("superBugBtn"));

        // Keeping PlayerPrefs makes this the second start: no AppFirstStart and a start counter of
        // 2.
        Scene.StartMenu(false);
        Assert.DoesNotContain("AppFirstStart", Scene.Printed);
        Assert.Equal(2, Profile.LoadProfile().startCounter);
    }

    [Fact]
    public void StartUpRestoresTheProfile()
    {
        Scene.Reset();
        // Prefs are written before the menu starts, so start-up has to read them back.
        PlayerPrefs.SetInt("superBug", 1);
        PlayerPrefs.SetInt("superBugEnable", 1);
        PlayerPrefs.SetString("achieves", "2");
        PlayerPrefs.SetInt("showCredits", 1);
        PlayerPrefs.Save();
        Scene.StartMenu(false);
        // With superBug and superBugEnable set, the button shows the superBug frame and
        // infPookIndex is -1.
        Assert.Equal("superBug", Scene.Frame("superBugBtn"));
        Assert.Equal(-1, Level.infPookIndex);
        Assert.True(AchievementManager.instance.GetState(2).obtained);
        // The showCredits flag opens the credits at start and is cleared once used.
        Assert.NotNull(GameObject.Find("credits"));
        Assert.False(Profile.IsShowCredits());
    }

    [Fact]
    public void LaterVisitOnlyShowsTheBanner()
    {
        Scene.StartMenu();
        Scene.Run("click playBtn");
        // Rebuilding the menu without Scene.Reset stands for coming back to it in the same run:
        // only the banner is shown, AppStart is not counted again and the start counter stays 1.
        Host.Build(Program.BuildMainMenu);
        string printed = Scene.Run("wait 0.1");
        Assert.Contains("BannersManager.ShowBanner", printed);
        Assert.DoesNotContain("AppStart", printed);
        Assert.Equal(1, Profile.LoadProfile().startCounter);
    }

    [Fact]
    public void PlayLoadsComicsFirstThenSelectLevel()
    {
        Scene.StartMenu();
        // With no lastOpenLevel saved, Play goes to Comics, turns SDKDraw off and leaves no
        // particles object.
        Assert.Contains("Application.LoadLevel Comics", Scene.Run("click playBtn"));
        Assert.Equal("Comics", Application.loadedLevelName);
        Assert.False(HeroCraftSDK.API.Core.SDKDraw);
        Assert.Null(GameObject.Find("particles"));

        // Once a level has been opened, a later start sends Play straight to SelectLevel.
        PlayerPrefs.SetInt("lastOpenLevel", 3);
        PlayerPrefs.Save();
        Scene.StartMenu(false);
        Assert.Contains("Application.LoadLevel SelectLevel", Scene.Run("click playBtn"));
    }

    [Fact]
    public void SoundMuteIsSavedAndShownAtTheNextStart()
    {
        Scene.StartMenu();
        // Muting switches the frame to Sound_Off and mutes the SoundManager's source; the next
        // start restores the frame from the saved setting, and a second click turns it back to
        // Sound.
        Scene.Run("click muteSoundBtn");
        Assert.Equal("Sound_Off", Scene.Frame("muteSoundBtn"));
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().mute);
        Scene.StartMenu(false);
        Assert.Equal("Sound_Off", Scene.Frame("muteSoundBtn"));
        Scene.Run("click muteSoundBtn");
        Assert.Equal("Sound", Scene.Frame("muteSoundBtn"));
    }

    [Fact]
    public void CreditsFadeInAndATapClosesThem()
    {
        Scene.StartMenu();
        // Half a second into the fade the play button's alpha lies between 0.1 and 0.9; 1.1
        // seconds after the click the credits have replaced the menu.
        Scene.Run("click heroBtn", "wait 0.5");
        Assert.InRange(GameObject.Find("playBtn").GetComponent<exSprite>().color.a, 0.1f, 0.9f);
        Scene.Run("wait 0.6");
        Assert.NotNull(GameObject.Find("credits"));
        Assert.Null(GameObject.Find("playBtn"));
        // Tapping the logo closes the credits within 1.1 seconds and brings the menu back fully
        // opaque and working.
        Scene.Run("click logo", "wait 1.1");
        Assert.Null(GameObject.Find("credits"));
        Assert.Equal(1, GameObject.Find("playBtn").GetComponent<exSprite>().color.a);
        Assert.Contains("Application.LoadLevel Comics", Scene.Run("click playBtn"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Scene.StartMenu();
        string printed = Scene.Run("click moreGamesBtn");
        Assert.Contains("Application.OpenURL " + GamePrefs.instance.URL_MORE_GAMES_GPLAY, printed);
        // More Games opens the URL_MORE_GAMES_GPLAY address from GamePrefs and reports a MoreGames
        // event.
        Assert.Contains("Analytics: MoreGames", printed);
    }

    [Fact]
    public void AchievementsAndRecordsShowWhenOnline()
    {
        Scene.StartMenu();
        Assert.Contains("SocialNetwork.ShowAchievements", Scene.Run("click achievesBtn"));
        Assert.Contains("SocialNetwork.GetScores: 0 of 5", Scene.Run("click recordsBtn"));
    }

    [Fact]
    public void NotSignedInSignsInFirstThenShows()
    {
        Scene.StartMenu();
        // Clears the private logined flag so the achievements click has to sign in before showing.
        typeof(HeroCraftSDK.API.SocialNetwork).GetField("logined", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
        string printed = Scene.Run("click achievesBtn", "wait 0.05");
        Assert.True(printed.IndexOf("SocialNetwork.Login") < printed.IndexOf("SocialNetwork.ShowAchievements"));
        Assert.Contains("-16-", printed);
    }

    [Fact]
    public void OfflineVisitTestsTheConnectionAgain()
    {
        Scene.StartMenu();
        Scene.Run("click playBtn");
        // The connection is tested while unreachable and the menu rebuilt, so records do nothing;
        // restoring reach without a new test still shows no achievements, though inetExist reads
        // true afterwards.
        Host.SetReachable(false);
        Internet.TestConnection();
        Host.Build(Program.BuildMainMenu);
        Host.Frame(0.05f);
        Assert.DoesNotContain("GetScores", Scene.Run("click recordsBtn"));
        Host.SetReachable(true);
        Assert.DoesNotContain("ShowAchievements", Scene.Run("click achievesBtn"));
        Assert.True(Internet.inetExist);
    }

    [Fact]
    public void PurchaseShowsThePowerUpAndItsToggleFlipsInfinitePooks()
    {
        MainMenu menu = Scene.StartMenu();
        // A cancelled purchase changes nothing; a completed one saves superBug and shows the
        // button on its superBug_Off frame.
        menu.PurchaseCallback(1, PurchaseStates.STATE_CANCELED, null);
        Assert.False(Profile.LoadProfile().superBug);
        Assert.Null(GameObject.Find("superBugBtn"));

        menu.PurchaseCallback(1, PurchaseStates.STATE_PURCHASED, new Dictionary<string, string>());
        Assert.True(Profile.LoadProfile().superBug);
        Assert.Equal("superBug_Off", Scene.Frame("superBugBtn"));
        // Each click toggles: first to infinite pooks (infPookIndex -1, frame superBug), then back
        // to 0 with superBugEnable saved as false.
        Scene.Run("click superBugBtn");
        Assert.Equal(-1, Level.infPookIndex);
        Assert.Equal("superBug", Scene.Frame("superBugBtn"));
        Scene.Run("click superBugBtn");
        Assert.Equal(0, Level.infPookIndex);
        Assert.False(Profile.LoadProfile().superBugEnable);
    }

    [Fact]
    public void FacebookPostsToTheWall()
    {
        Scene.StartMenu();
        Assert.Contains("FBManager.PostMessageToWall", Scene.Run("click fbBtn"));
    }

    [Fact]
    public void QuitDialogHoldsTheMenuUntilClosedAndOkQuits()
    {
        Scene.StartMenu();
        // Escape opens the quit dialog with the localized quit text; while it is open, menu clicks
        // print nothing and a second Escape opens no second dialog.
        Scene.Run("key Escape");
        Assert.Equal("English/quitText", GameObject.Find("textImg").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("", Scene.Run("click fbBtn", "key Escape"));
        Assert.Single(Host.objects, go => go.name == "quitDialog");
        // Closing it gives the menu back, and OK in a new dialog asks the host to quit.
        Scene.Run("click closeBtn");
        Assert.Null(GameObject.Find("quitDialog"));
        Assert.Contains("PostMessageToWall", Scene.Run("click fbBtn"));
        Scene.Run("key Escape", "click okBtn");
        Assert.True(Host.quitAsked);
    }

    [Fact]
    public void ConnectivityEnablesAndDisablesTheServiceButtons()
    {
        Scene.StartMenu();
        SimpleButton achieves = GameObject.Find("achievesBtn").GetComponent<SimpleButton>();
        // Losing reach and retesting disables the achievements and records buttons within a frame;
        // regaining reach and retesting enables them again.
        Host.SetReachable(false);
        Internet.TestConnection();
        Scene.Run("wait 0.05");
        Assert.False(achieves.enabled);
        Assert.False(GameObject.Find("recordsBtn").GetComponent<SimpleButton>().enabled);
        Host.SetReachable(true);
        Internet.TestConnection();
        Scene.Run("wait 0.05");
        Assert.True(achieves.enabled);
    }

    [Fact]
    public void AchievementSyncSavesCompletedOnesAndMarksErrors()
    {
        Scene.StartMenu();
        // A value of 100 marks achievement 3 obtained and saves it, 50 leaves 1 unobtained, and
        // the unknown id 99 is not saved.
        MainMenu.AchCB(ErrorCodes.NONE, new Dictionary<int, int> { { 3, 100 }, { 1, 50 }, { 99, 100 } }, null);
        Assert.True(AchievementManager.instance.GetState(3).obtained);
        Assert.False(AchievementManager.instance.GetState(1).obtained);
        Assert.Equal("3", Profile.LoadProfile().achieves);

        // An error callback sets noGpgs in the profile, yet the buttons still reach
        // ShowAchievements and, after a second error, GetScores.
        MainMenu.AchCB(ErrorCodes.ERROR, null, null);
        Assert.True(Profile.LoadProfile().noGpgs);
        Assert.Contains("ShowAchievements", Scene.Run("click achievesBtn", "wait 0.05"));
        MainMenu.AchCB(ErrorCodes.ERROR, null, null);
        Assert.Contains("GetScores", Scene.Run("click recordsBtn", "wait 0.05"));
    }
}
