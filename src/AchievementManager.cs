/*
 * Keeps one progress state per scene achievement, at the same position as that achievement in the
 * array, and stores the obtained ones in the profile as a comma-separated list of ids. Awake
 * builds the states from achievements, so that array must be set before Awake runs. SaveToProfile
 * writes the format RestoreFromString reads: with ids 1 and 3 obtained, the stored string is
 * "1,3".
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the scene's achievements and one state each; the obtained ones are saved to the profile as
/// their ids joined by commas.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;

    public Achievement[] achievements;
    public AchieveState[] states;

    void Awake()
    {
        instance = this;
        states = new AchieveState[achievements.Length];
        for (int i = 0; i < states.Length; ++i)
            states[i] = new AchieveState();
    }

    public void RestoreFromString(string achieves)
    {
        foreach (string id in achieves.Split(','))
        {
            // An empty string splits into one empty piece, which is skipped. An id that isn't in
            // the scene gets a null state and is ignored, and a non-numeric piece makes int.Parse
            // throw.
            AchieveState state = id.Length > 0 ? GetState(int.Parse(id)) : null;
            if (state != null)
                state.obtained = true;
        }
    }

    public Achievement GetAchievement(int id)
    {
        return System.Array.Find(achievements, ach => ach.id == id);
    }

    public AchieveState GetState(int id)
    {
        int i = System.Array.FindIndex(achievements, ach => ach.id == id);
        return i < 0 ? null : states[i];
    }

    public void SaveToProfile()
    {
        List<string> obtained = new List<string>();
        for (int i = 0; i < achievements.Length; ++i)
            if (states[i].obtained)
                obtained.Add(achievements[i].id.ToString());
        Profile profile = Profile.LoadProfile();
        profile.achieves = string.Join(",", obtained);
        Profile.SaveProfile(profile);
    }
}
