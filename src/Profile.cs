using UnityEngine;

/// <summary>
/// The player's saved state, kept in PlayerPrefs so it outlives the app. Loaded once: every caller
/// shares the one profile.
/// </summary>
public class Profile
{
    private static Profile profile;


    public bool superBug;
    public bool superBugEnable;
    public bool noGpgs;
    public string achieves;
    public int startCounter;
    public int lastOpenLevel;

    public static Profile LoadProfile()
    {
        if (profile != null)
            return profile;
        profile = new Profile();
        profile.superBug = PlayerPrefs.GetInt("superBug", 0) == 1;
        profile.superBugEnable = PlayerPrefs.GetInt("superBugEnable", 0) == 1;
        profile.noGpgs = PlayerPrefs.GetInt("noGpgs", 0) == 1;
        profile.achieves = PlayerPrefs.GetString("achieves", "");
        profile.startCounter = PlayerPrefs.GetInt("startCounter", 0);
        profile.lastOpenLevel = PlayerPrefs.GetInt("lastOpenLevel", 1);
        return profile;
    }

    public static void SaveProfile(Profile profile)
    {
        PlayerPrefs.SetInt("superBug", profile.superBug ? 1 : 0);
        PlayerPrefs.SetInt("superBugEnable", profile.superBugEnable ? 1 : 0);
        PlayerPrefs.SetInt("noGpgs", profile.noGpgs ? 1 : 0);
        PlayerPrefs.SetString("achieves", profile.achieves);
        PlayerPrefs.SetInt("startCounter", profile.startCounter);
        PlayerPrefs.SetInt("lastOpenLevel", profile.lastOpenLevel);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Written by SoundManager.mute.
    /// </summary>
    public static bool LoadSoundMute()
    {
        return PlayerPrefs.GetInt("soundMute", 0) == 1;
    }

    /// <summary>
    /// Set by the level that asks for the credits on the way back to the menu; read once.
    /// </summary>
    public static bool IsShowCredits()
    {
        bool show = PlayerPrefs.GetInt("showCredits", 0) == 1;
        PlayerPrefs.DeleteKey("showCredits");
        PlayerPrefs.Save();
        return show;
    }

    public static bool IsAppFirstRun()
    {
        if (PlayerPrefs.HasKey("appRun"))
            return false;
        PlayerPrefs.SetInt("appRun", 1);
        PlayerPrefs.Save();
        return true;
    }
}
