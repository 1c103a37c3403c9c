using UnityEngine;

/// <summary>
/// Loads resources from the folder of the system language.
/// </summary>
public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    public Object LoadResource(string name)
    {
        return Resources.Load(Application.systemLanguage + "/" + name);
    }
}
