using UnityEngine;

/// <summary>
/// The level scene's controller, as far as the menu and the level's dialogs use it.
/// </summary>
public class Level : MonoBehaviour
{
    public static Level instance;

    /// <summary>
    /// -1 while the bought power-up gives infinite pooks.
    /// </summary>
    public static int infPookIndex;

    public GameObject loaderPrefab;
    public LevelGUI gui;

    void Awake()
    {
        instance = this;
    }
}
