// The start: builds the main menu scene as its scene file would hold it, with blank placeholder art, and
// runs its frames on the engine stand-in, one typed command a line. The host's part only: no game logic.
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Simulated seconds per frame; every command advances time in steps of this size.
    /// </summary>
    const float FRAME = 0.05f;

    /// <summary>
    /// Describe turns a sprite's frame back into a name as elementNames[index], so every frame name
    /// given to Sprite or Button must be one of these.
    /// </summary>
    static exAtlas atlas = new exAtlas { elementNames = new[] { "play", "Sound", "Sound_Off", "hero", "moreGames",
        "achieves", "records", "superBug", "superBug_Off", "fb", "ok", "close", "text", "twister", "logo", "loading" } };

    /// <summary>
    /// Every sprite gets the same 120 by 80 size, and ButtonManager uses that size times the
    /// sprite's scale as the button's hit rectangle, centred on its world position.
    /// </summary>
    static exSprite Sprite(string name, string frame, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the local position because the stub's world position is the
        // parent's position plus localPosition, so the quit dialog's children sit relative to the
        // dialog.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        exSprite sprite = go.AddComponent<exSprite>();
        sprite.SetSprite(atlas, atlas.GetIndexByName(frame));
        sprite.width = 120;
        sprite.height = 80;
        return sprite;
    }

    /// <summary>
    /// Setting btn.sprite here means SimpleButton.init keeps this sprite instead of looking one up.
    /// </summary>
    static SimpleButton Button(string name, string frame, float x, float y, Transform parent = null)
    {
        exSprite sprite = Sprite(name, frame, x, y, parent);
        SimpleButton btn = sprite.gameObject.AddComponent<SimpleButton>();
        btn.sprite = sprite;
        return btn;
    }

    /// <summary>
    /// Runs inside Host.Build, so no Awake fires while objects are added; fields can be filled
    /// after AddComponent and are in place when the objects wake.
    /// </summary>
    public static void BuildMainMenu()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AspectKeeper>();

        AchievementManager achievements = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        // AchievementManager.Awake sizes its states from this array, so the array must be set
        // before Host.Build wakes the object, as it is here.
        achievements.achievements = new[] { new Achievement { id = 1 }, new Achievement { id = 2 }, new Achievement { id = 3 } };

        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.music = new AudioClip { name = "menuMusic" };
        menu.playBtn = Button("playBtn", "play", 0, 0);
        menu.muteSoundBtn = Button("muteSoundBtn", "Sound", -300, -400);
        menu.heroBtn = Button("heroBtn", "hero", -150, -400);
        menu.moreGamesBtn = Button("moreGamesBtn", "moreGames", 0, -400);
        menu.achievesBtn = Button("achievesBtn", "achieves", 150, -400);
        menu.recordsBtn = Button("recordsBtn", "records", 300, -400);
        menu.superBugBtn = Button("superBugBtn", "superBug", 300, -250);
        // Inactive objects are skipped by GameObject.Find, the show command and ButtonManager's
        // hit test, so the button can't be clicked until the menu activates it.
        menu.superBugBtn.gameObject.SetActive(false);
        menu.fbBtn = Button("fbBtn", "fb", -300, -250);
        menu.twister = Sprite("twister", "twister", 0, 250);
        menu.particles = new GameObject("particles");
        menu.logo = Sprite("logo", "logo", 0, 400);
        menu.logo2 = new GameObject("logo2");
        menu.herocraft = new GameObject("herocraft").AddComponent<exSpriteFont>();
        menu.herocraft.text = "herocraft";

        QuitDialog quit = new GameObject("quitDialog").AddComponent<QuitDialog>();
        quit.okBtn = Button("okBtn", "ok", -100, -100, quit.transform);
        quit.closeBtn = Button("closeBtn", "close", 100, -100, quit.transform);
        quit.textImg = Sprite("textImg", "text", 0, 100, quit.transform);
        // With a Renderer present, Describe prints texture=quitText for this object instead of its
        // frame name.
        quit.textImg.gameObject.AddComponent<Renderer>().material.mainTexture = new Texture { name = "quitText" };
        // Host.Prefab takes the dialog and its children out of the scene, so they never wake or
        // update and Find can't reach them; only the copies made by Instantiate act.
        menu.quitDialog = Host.Prefab(quit);
        menu.creditsPf = Host.Prefab(new GameObject("credits").AddComponent<Credits>());
        menu.loaderPrefab = Host.Prefab(Sprite("loader", "loading", 0, 0).gameObject);
    }

    public static void Run(string command)
    {
        // Split on single spaces means doubled spaces produce empty words: "click  playBtn" gets
        // an empty argument and falls through to the unknown-command message.
        string[] words = command.Trim().Split(' ');
        string arg = words.Length > 1 ? words[1] : "";
        // Looks up the last created active object with that name, so a freshly instantiated
        // dialog's button is the one found.
        GameObject target = GameObject.Find(arg);
        KeyCode key;
        float seconds;
        // Press and release each get their own frame because the stub clears the mouse flags after
        // every frame, and a click is only counted when a press frame is followed by a release
        // frame over the same button.
        if (words[0] == "click" && target != null)
        {
            // Host.Mouse converts the world point to screen pixels through Camera.main, so
            // ScreenToWorldPoint in the scripts maps it back to this same point.
            Host.Mouse(target.transform.position, true);
            Host.Frame(FRAME);
            Host.Mouse(target.transform.position, false);
            Host.Frame(FRAME);
        }
        else if (words[0] == "key" && System.Enum.TryParse(arg, out key))
        {
            Host.Key(key);
            Host.Frame(FRAME);
        }
        else if (words[0] == "wait" && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            // Runs frames until the simulated time reaches the given seconds, or until the game
            // asks to quit; "wait 0.12" runs frames at t = 0, 0.05 and 0.1, which is three frames.
            for (float t = 0; t < seconds && !Host.quitAsked; t += FRAME)
                Host.Frame(FRAME);
        }
        else if (words[0] == "net" && (arg == "on" || arg == "off"))
            Host.SetReachable(arg == "on");
        else if (words[0] == "show")
        {
            // Prints the active objects in creation order.
            foreach (GameObject go in Host.objects.Where(go => go.activeInHierarchy))
                System.Console.WriteLine(Describe(go));
        }
        else
            System.Console.WriteLine("unknown command or name: " + command);
    }

    /// <summary>
    /// Gives one line per object, for example the quit dialog's textImg shows texture=quitText
    /// rather than frame=text, because a Renderer is checked before the frame; a frame index below
    /// zero prints none.
    /// </summary>
    static string Describe(GameObject go)
    {
        string line = "  " + go.name + " " + go.transform.position + " rot=" + go.transform.eulerAngles.z.ToString("0.#");
        exSpriteBase sprite = go.GetComponent<exSpriteBase>();
        exSprite frame = sprite as exSprite;
        exSpriteFont font = sprite as exSpriteFont;
        Renderer renderer = go.GetComponent<Renderer>();
        if (sprite != null)
            line += " alpha=" + sprite.color.a.ToString("0.##");
        if (renderer != null)
            line += " texture=" + renderer.material.mainTexture.name;
        else if (frame != null)
            line += " frame=" + (frame.index >= 0 ? frame.atlas.elementNames[frame.index] : "none");
        if (font != null)
            line += " text=" + font.text;
        return line;
    }

    public static void Main()
    {
        // The single frame after building runs every behaviour's Start and first Update before the
        // first command is read. The loop then stops on end of input, on "exit", or once
        // Application.Quit has been called.
        Host.Build(BuildMainMenu);
        Host.Frame(FRAME);
        string line;
        while (!Host.quitAsked && (line = System.Console.ReadLine()) != null && line.Trim() != "exit")
            Run(line);
    }
}
