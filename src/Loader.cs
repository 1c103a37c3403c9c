using UnityEngine;

/// <summary>
/// Shows the loading screen and loads a scene behind it.
/// </summary>
public class Loader
{
    public static void LoadScene(GameObject loaderPrefab, string scene)
    {
        Object.Instantiate(loaderPrefab);
        Application.LoadLevel(scene);
    }
}
