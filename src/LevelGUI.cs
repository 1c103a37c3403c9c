using UnityEngine;

/// <summary>
/// The level's on-screen display.
/// </summary>
public class LevelGUI : MonoBehaviour
{
    public void OnEndShowScore(ScoreFont scoreFont)
    {
        scoreFont.gameObject.SetActive(false);
    }
}
