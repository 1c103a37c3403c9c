using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as one process would, from a clean start: every static of the game and the engine
/// stand-in back to its first value, PlayerPrefs cleared, the output captured.
/// </summary>
public static class Scene
{
    static StringWriter output;
    static Dictionary<FieldInfo, object> first;

    public static void Reset(bool clearPrefs = true)
    {
        if (first == null)
            first = typeof(MainMenu).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
                .Where(t => !t.IsGenericTypeDefinition)
                .Concat(new[] { typeof(MonoSingleton<SoundManager>), typeof(MonoSingleton<LocalizationManager>) })
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (KeyValuePair<FieldInfo, object> field in first)
        {
            (field.Value as IList)?.Clear();
            (field.Value as IDictionary)?.Clear();
            field.Key.SetValue(null, field.Value);
        }
        if (clearPrefs)
            PlayerPrefs.DeleteAll();
        output = new StringWriter();
        System.Console.SetOut(output);
    }

    /// <summary>
    /// Starts the main menu from the start's scene, as `dotnet run --project example` does, and lets
    /// the games service answer the sign-in.
    /// </summary>
    public static MainMenu StartMenu(bool clearPrefs = true)
    {
        Reset(clearPrefs);
        Host.Build(Program.BuildMainMenu);
        Host.Frame(0.05f);
        Host.Frame(0.05f);
        return (MainMenu)Object.FindObjectOfType(typeof(MainMenu));
    }

    /// <summary>
    /// Runs the start's typed commands and returns what they printed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (string command in commands)
            Program.Run(command);
        return output.ToString().Substring(from);
    }

    public static string Printed { get { return output.ToString(); } }

    public static string Frame(string name)
    {
        exSprite sprite = GameObject.Find(name).GetComponent<exSprite>();
        return sprite.atlas.elementNames[sprite.index];
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A button with its sprite, as the level's dialog prefabs hold them.
    /// </summary>
    public static SimpleButton Button(string name, exAtlas atlas, Transform parent, float x)
    {
        exSprite sprite = Add<exSprite>(name, parent);
        sprite.transform.localPosition = new Vector3(x, 0, 0);
        sprite.atlas = atlas;
        sprite.width = sprite.height = 50;
        return sprite.gameObject.AddComponent<SimpleButton>();
    }

    public static void Click(Component target)
    {
        Host.Mouse(target.transform.position, true);
        Host.Frame(0.05f);
        Host.Mouse(target.transform.position, false);
        Host.Frame(0.05f);
    }
}
