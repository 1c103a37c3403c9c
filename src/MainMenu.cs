/*
 * Runs the main menu scene. Awake registers the SDK purchase and init callbacks and starts SDK
 * initialization. Start sets up the buttons, music, the superBug state, analytics and banners.
 * Update hit-tests the buttons, opens the quit dialog on Escape, spins the twister, waits for the
 * SDK to report ready and tracks changes in connectivity. The achievements and records buttons act
 * at once when GPGS is logged in; otherwise they set a static pending flag that LoginCB acts on
 * after a successful login, and LoginCB then syncs local achievements, with AchCB merging the
 * result. Handlers load and save Profile fresh each time instead of keeping a copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using HeroCraftSDK.API;
using HeroCraftSDK.Tools;


public class MainMenu : MonoBehaviour
{
    public AudioClip music;

    /// <summary>
    /// Static, so it keeps its value across reloads of this scene in the same process. It is true
    /// only for the first Start after launch, which runs the one-time analytics, profile counter,
    /// banner and GPGS button setup; Start sets it false at the end.
    /// </summary>
    private static bool firstStart = true;

    public SimpleButton playBtn;
    public SimpleButton muteSoundBtn;
    public SimpleButton heroBtn;
    public SimpleButton moreGamesBtn;
    public SimpleButton achievesBtn;
    public SimpleButton recordsBtn; 
    public SimpleButton superBugBtn;
    public SimpleButton fbBtn;
    
    public QuitDialog quitDialog;
    
    public exSprite twister;
    /// <summary>
    /// Applied in Update as an angle per second through Rad2Deg, so the value acts as radians per
    /// second.
    /// </summary>
    public float twisterRotateSpeed = 0.5f;
    public GameObject loaderPrefab;
    public GameObject particles;
    
    public exSprite logo;
    public GameObject logo2;
    public exSpriteFont herocraft;
    public Credits creditsPf;
    
    /// <summary>
    /// Duration in seconds of every credits fade tween in ShowCredits and HideCredits.
    /// </summary>
    float fadeTime = 1.0f;
    private ButtonManager buttonManager;

    /// <summary>
    /// While true, Update skips button hit-testing and the Escape check; CloseDialog clears it when
    /// the quit dialog closes.
    /// </summary>
    private bool dialogShowed = false;
    

    /// <summary>
    /// Filled by InitBtns with all eight menu buttons and handed to ButtonManager, which hit-tests
    /// them each frame.
    /// </summary>
    List<SimpleButton> buttons = new List<SimpleButton>();
    
    /// <summary>
    /// Last value seen from Internet.inetExist; Update compares against it so the two online
    /// buttons are toggled only when connectivity changes.
    /// </summary>
    private bool inetExist;

    /// <summary>
    /// Static, so InitSDK runs once per process even if the menu scene is loaded again.
    /// </summary>
    private static bool sdkInit;

    /// <summary>
    /// Both callbacks are registered before Initialize is called. Readiness is not taken from
    /// InitializeCallBack, which only logs; Update polls Core.Initialized() instead.
    /// </summary>
    void Awake()
    {
        HeroCraftSDK.API.Products.SetPurchaseCB(PurchaseCallback);
        HeroCraftSDK.API.Core.RegisterInitCallback(InitializeCallBack);
        HeroCraftSDK.API.Core.Initialize("", false, 22, 10, 135, true, false);
    }

    void InitializeCallBack(bool initResult)
    {
        Debug.Log("HCSDK core init fin");
    }


    /// <summary>
    /// InitBtns runs first so every button is registered and initialised before updateMuteSoundBtn
    /// and updateSuperBugBtn switch their sprites.
    /// </summary>
    void Start()
    {
        inetExist = Internet.inetExist;
        
        InitBtns();
        SoundManager.GetInstance().PlayMusic(music);
        updateMuteSoundBtn(Profile.LoadSoundMute());

        Profile profile = Profile.LoadProfile();
        // The superBug button appears only when the profile has superBug set. When the player has
        // also switched it on, Level.infPookIndex is set to -1, the same value superBugClick uses.
        if (profile.superBug)
        {
            if (profile.superBugEnable)
                Level.infPookIndex = -1;
            superBugBtn.gameObject.SetActive(true);
            updateSuperBugBtn(profile.superBugEnable);
        }

        // Achievement states are rebuilt from the profile string each time the menu starts, before
        // anything can sync them.
        AchievementManager.instance.RestoreFromString(profile.achieves);

        if (Profile.IsShowCredits())
            ShowCredits(true);
        if (Profile.IsAppFirstRun())
        {
            AnalyticManager.Analytics("AppFirstStart", "");
        }


        if (firstStart)
        {
            Debug.Log("firstStart");
            AnalyticManager.Init();
            AnalyticManager.Analytics("AppStart", "");
            profile.startCounter++;
            Profile.SaveProfile(profile);

            // Until GPGS reports a login, records and achievements start disabled; InitGpgs,
            // LoginCB and the connectivity check in Update change them later.
            if (!SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
            {
                recordsBtn.setDisabled(true);
                achievesBtn.setDisabled(true);
            }
            else
            {
                recordsBtn.setDisabled(false);
                achievesBtn.setDisabled(false);
            }

            BannersManager.Init();

            MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
            MATSDK.MATBinding.MeasureSession();
        }
        else
        {
            BannersManager.ShowBanner();
        }
        
        // Starts a connectivity test each time the menu opens; its result shows up in
        // Internet.inetExist, which Update and WaitConnection read.
        Internet.TestConnection();
        firstStart = false;

        System.GC.Collect();
    }



    /// <summary>
    /// The first four buttons get their click handlers before init and the last four after it.
    /// ButtonManager is built only after all eight are in the list, so it sees the full set.
    /// </summary>
    private void InitBtns()
    {
        buttons.Add(playBtn);
        buttons.Add(muteSoundBtn);
        buttons.Add(heroBtn);
        buttons.Add(moreGamesBtn);

        playBtn.onMouseClick = playClick;
        muteSoundBtn.onMouseClick = muteSoundClick;
        heroBtn.onMouseClick = heroClick;
        moreGamesBtn.onMouseClick = moreGamesClick;

        playBtn.init();
        muteSoundBtn.init();
        heroBtn.init();
        moreGamesBtn.init();

        buttons.Add(achievesBtn);
        buttons.Add(recordsBtn);
        buttons.Add(superBugBtn);
        buttons.Add(fbBtn);

        achievesBtn.init();
        recordsBtn.init();
        superBugBtn.init();
        fbBtn.init();

        achievesBtn.onMouseClick = achievesClick;
        recordsBtn.onMouseClick = recordsClick;
        superBugBtn.onMouseClick = superBugClick;
        fbBtn.onMouseClick = fbClick;

        buttonManager = new ButtonManager(buttons);
    }



    void Update()
    {
        if (!dialogShowed)
        {
            // Converts the mouse position to world space with the main camera so ButtonManager can
            // test it against the button rectangles.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            buttonManager.buttonsRectProcess(mousePos);

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Setting dialogShowed stops further Escape presses from opening another quit
                // dialog until CloseDialog runs.
                CommonDialog.ShowDialog(quitDialog, CloseDialog);
                dialogShowed = true;
            }
        }

        // Example: at speed 0.5 and 60 fps, 0.5 × 0.0167 × 57.3 ≈ 0.48 degrees per frame, about
        // 28.6 degrees per second around the screen axis.
        float angle = twisterRotateSpeed * Time.deltaTime * Mathf.Rad2Deg;
        twister.transform.Rotate(Vector3.forward, angle, Space.World);

        // Polled every frame because readiness is not signalled through a callback here; sdkInit
        // stops InitSDK from running more than once.
        if (!sdkInit && Core.Initialized())
        {
            sdkInit = true;
            this.InitSDK();
        }
        
        // The two online buttons follow connectivity: losing the connection disables them and
        // regaining it enables them.
        if (Internet.inetExist != inetExist)
        {
            inetExist = Internet.inetExist;
            achievesBtn.setDisabled(!inetExist);
            recordsBtn.setDisabled(!inetExist);

        }
    }
    
    /// <summary>
    /// The play button is disabled and the particles hidden before the scene load starts. A
    /// lastOpenLevel of 0 or 1 goes to the Comics scene; 2 or more goes straight to SelectLevel.
    /// </summary>
    void playClick()
    {
        Core.SDKDraw = false;

        BannersManager.RequestAds();
        playBtn.setDisabled(true);

        particles.gameObject.SetActive(false);

        Profile profile = Profile.LoadProfile();
        if (profile.lastOpenLevel > 1)
            Loader.LoadScene(loaderPrefab, "SelectLevel");
        else
            Loader.LoadScene(loaderPrefab, "Comics");

        System.GC.Collect();
    }

    /// <summary>
    /// Flips the SoundManager mute flag and updates the button sprite to match the new state.
    /// </summary>
    void muteSoundClick()
    {
        bool mute = !SoundManager.GetInstance().mute;
        SoundManager.GetInstance().mute = mute;
        updateMuteSoundBtn(mute);
    }

    void heroClick()
    {
        ShowCredits(false);
    }

    void moreGamesClick()
    {
        Application.OpenURL(GamePrefs.instance.URL_MORE_GAMES_GPLAY);
        AnalyticManager.Analytics("MoreGames", "");
    }

    /// <summary>
    /// When offline, the click only starts a connectivity test and nothing is remembered, so the
    /// player has to tap again once online.
    /// </summary>
    void achievesClick()
    {
        if (Internet.inetExist)
        {
            DevConsole.ConsoleLine += System.Environment.NewLine + "InetOfExist";
            OnConnectedAchieves();
        }
        else
        {
            DevConsole.ConsoleLine += System.Environment.NewLine + "InetNotExist";
            Internet.TestConnection();
        }
    }

    /// <summary>
    /// Does nothing until the SDK core reports initialized.
    /// </summary>
    void OnConnectedAchieves()
    {
        if (Core.Initialized())
        {
            DevConsole.ConsoleLine += System.Environment.NewLine + "Core initialized!";
            Profile profile = Profile.LoadProfile();
            // If not logged in, or noGpgs is set, the request is remembered in showAchievements and
            // carried out from LoginCB once login succeeds; a logged-in player signs in again for it.
            if ((profile.noGpgs) || !SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
            {
                DevConsole.ConsoleLine += System.Environment.NewLine + "В профиле нету GPGS или не может приконектится к гуглу";
                Debug.Log("-1-В профиле нету GPGS или не может приконектится к гуглу");
                if (SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS)) Login(); else InitGpgs();
                showAchievements = true;
                return;
            }
            // The callback is registered before ShowAchievements is requested; ShowAchievementsCB
            // does nothing with the result.
            SocialNetwork.SetShowAchievementsCB(this.ShowAchievementsCB);
            SocialNetwork.ShowAchievements(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS, Convert.StringToByteArray("необязательный tag"));
        }
    }

    void ShowAchievementsCB(HeroCraftSDK.Extern.DataTypes.ErrorCodes error, byte[] tag)
    {
    }

    /// <summary>
    /// Same pattern as achievesClick: when offline, the click only triggers a connectivity test.
    /// </summary>
    void recordsClick()
    {
        if (Internet.inetExist)
        {
            OnConnectedRecords();
        }
        else
        {
            Internet.TestConnection();
        }
    }

    /// <summary>
    /// Flips superBugEnable, mapping on to Level.infPookIndex -1 and off to 0, updates the sprite,
    /// and saves the profile at once.
    /// </summary>
    void superBugClick()
    {
        Profile profile = Profile.LoadProfile();
        profile.superBugEnable = !profile.superBugEnable;
        if (profile.superBugEnable)
            Level.infPookIndex = -1;
        else
            Level.infPookIndex = 0;
        updateSuperBugBtn(profile.superBugEnable);
        Profile.SaveProfile(profile);
    }

    void fbClick()
    {
        Debug.Log("fbClick");
        FBManager.PostMessageToWall();
    }

    /// <summary>
    /// Mirrors OnConnectedAchieves, but keeps the pending request in getScores, which LoginCB acts
    /// on after a successful login.
    /// </summary>
    void OnConnectedRecords()
    {
        if (Core.Initialized())
        {
            Profile profile = Profile.LoadProfile();
            if ((profile.noGpgs) || !SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
            {
                if (SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS)) Login(); else InitGpgs();
                getScores = true;
                return;
            }
            SocialNetwork.SetGetScoresCB(this.GetScoresCB);
            SocialNetwork.GetScores(0, HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS,
                0, 5, 0, 0, Convert.StringToByteArray("необязательный tag"));
        }
    }

    /// <summary>
    /// Only logs each returned entry and flags the one marked as the current user; the error code
    /// and tag are not used.
    /// </summary>
    public void GetScoresCB(HeroCraftSDK.Extern.DataTypes.ErrorCodes error,
        SocialNetwork.Score[] scores,
        byte[] tag)
    {
        foreach (SocialNetwork.Score score in scores)
        {
            Debug.Log("-2-score.Name = " + score.Name + " score.Position = " + score.Position);
            if (score.User == true)
                Debug.Log("-3-score.user == true!!!");
        }
    }


    /// <summary>
    /// Picks the Sound_Off or Sound atlas frame and writes it into the sprite, normalFrameIndex and
    /// index, so the button's resting frame keeps showing the mute state.
    /// </summary>
    void updateMuteSoundBtn(bool mute)
    {
        int index = muteSoundBtn.sprite.atlas.GetIndexByName(mute ? "Sound_Off" : "Sound");
        muteSoundBtn.sprite.SetSprite(muteSoundBtn.sprite.atlas, index);
        muteSoundBtn.normalFrameIndex = index;
        muteSoundBtn.index = index;
    }

    /// <summary>
    /// Uses the superBug frame when enabled and superBug_Off otherwise, stored the same three ways
    /// as the mute button.
    /// </summary>
    void updateSuperBugBtn(bool enable)
    {
        int index = muteSoundBtn.sprite.atlas.GetIndexByName(enable ? "superBug" : "superBug_Off");
        superBugBtn.sprite.SetSprite(superBugBtn.sprite.atlas, index);
        superBugBtn.normalFrameIndex = index;
        superBugBtn.index = index;
    }

    void CloseDialog()
    {
        dialogShowed = false;
    }

    /// <summary>
    /// Both paths disable the hero and play buttons; HideTitles enables them again after
    /// HideCredits. With rightNow, used from Start when the profile asks for credits, the titles
    /// appear at once. Otherwise the play, records and achievements sprites fade to transparent
    /// white over fadeTime, logo2 is hidden, and ShowTitles runs when the play fade completes.
    /// </summary>
    public void ShowCredits(bool rightNow)
    {
        heroBtn.setDisabled(true);
        playBtn.setDisabled(true);
        if (rightNow)
        {
            ShowTitles();
        }
        else
        {
            Color col = new Color(1, 1, 1, 0);
            HOTween.To(playBtn.sprite, fadeTime, new TweenParms().Prop("color", col).
                OnComplete(ShowTitles));

            logo2.SetActive(false);
            HOTween.To(recordsBtn.sprite, fadeTime, new TweenParms().Prop("color", col));
            HOTween.To(achievesBtn.sprite, fadeTime, new TweenParms().Prop("color", col));
        }
    }

    /// <summary>
    /// Hides the main buttons and creates the credits object, passing this menu to it through
    /// scene.
    /// </summary>
    void ShowTitles()
    {
        ShowBtns(false);
        Credits credits = Instantiate(creditsPf) as Credits;
        credits.scene = this;
    }

    /// <summary>
    /// Reverses ShowCredits: the buttons come back, the sprites fade to opaque white, and
    /// HideTitles runs when the play fade completes.
    /// </summary>
    public void HideCredits()
    {
        ShowBtns(true);
        HOTween.To(playBtn.sprite, fadeTime, new TweenParms().Prop("color", Color.white).
            OnComplete(HideTitles));

        logo2.SetActive(true);
        HOTween.To(recordsBtn.sprite, fadeTime, new TweenParms().Prop("color", Color.white));
        HOTween.To(achievesBtn.sprite, fadeTime, new TweenParms().Prop("color", Color.white));
    }

    void HideTitles()
    {
        heroBtn.setDisabled(false);
        playBtn.setDisabled(false);
    }

    /// <summary>
    /// Only play, the herocraft text, records and achievements are toggled; hero, mute, more games,
    /// fb and superBug stay as they are.
    /// </summary>
    void ShowBtns(bool show)
    {
        playBtn.gameObject.SetActive(show);
        herocraft.gameObject.SetActive(show);
        recordsBtn.gameObject.SetActive(show);
        achievesBtn.gameObject.SetActive(show);
    }

    /// <summary>
    /// Called once from Update after Core.Initialized() first returns true; the connection wait
    /// runs as a coroutine so the menu keeps updating.
    /// </summary>
    void InitSDK()
    {
        HeroCraftSDK.API.Profile.Create("TestProfile");
        HeroCraftSDK.API.Products.SetPurchaseCB(PurchaseCallback);
        HeroCraftSDK.API.Products.RestorePurchases();
        StartCoroutine(WaitConnection());
    }

    /// <summary>
    /// Tests the connection once, then checks the flag every 2 seconds and waits as long as the
    /// device stays offline. Once online, GPGS is set up unless the profile has noGpgs set. If
    /// superBug is not yet owned, purchases are restored so that PurchaseCallback can unlock it.
    /// </summary>
    IEnumerator WaitConnection()
    {
        Internet.TestConnection();
        while (!Internet.inetExist)
            yield return new WaitForSeconds(2.0f);
        Profile profile = Profile.LoadProfile();
        Debug.Log("-4-В профиле есть GPGS:" + (!profile.noGpgs).ToString());
        if (!profile.noGpgs)
        {
            Debug.Log("InitGpgs");
            InitGpgs();
        }
        if (profile.superBug)
        {
            Debug.Log("no set pcb");
            superBugBtn.gameObject.SetActive(true);
            updateSuperBugBtn(profile.superBugEnable);
        }
        else
        {
            Debug.Log("set pcb");
            Products.SetPurchaseCB(PurchaseCallback);
            Products.RestorePurchases();
        }
    }

    /// <summary>
    /// Every product reported in the purchased state sets superBug in the profile and reveals its
    /// button; all other states return at once.
    /// </summary>
    public void PurchaseCallback(int                  product,
                                 HeroCraftSDK.Extern.DataTypes.PurchaseStates state,
                                 Dictionary<string, string> additionalParams)
    {
        Debug.Log("pcb");
        if (state != HeroCraftSDK.Extern.DataTypes.PurchaseStates.STATE_PURCHASED)
            return;
        Debug.Log("pcb state = " + state);
        if (state == HeroCraftSDK.Extern.DataTypes.PurchaseStates.STATE_PURCHASED)
        {
            Profile profile = Profile.LoadProfile();
            profile.superBug = true;
            Profile.SaveProfile(profile);

            if (profile.superBugEnable)
                Level.infPookIndex = -1;
            superBugBtn.gameObject.SetActive(true);
            updateSuperBugBtn(profile.superBugEnable);
        }
    }

    /// <summary>
    /// Static pending requests that survive scene reloads: set when a login is needed first, then
    /// consumed and cleared by LoginCB after a successful login.
    /// </summary>
    private static bool showAchievements = false;
    private static bool getScores = false;

    void InitGpgs()
    {
        Debug.Log("InitGpgs");
        if (!SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
        {
            recordsBtn.setDisabled(true);
            achievesBtn.setDisabled(true);
            Login();
        }
        else
        {
            recordsBtn.setDisabled(false);
            achievesBtn.setDisabled(false);
        }

    }

    /// <summary>
    /// loginOnProcess blocks a second login while one is in flight. It is cleared in LoginCB, or
    /// here when the network is not supported.
    /// </summary>
    public void Login()
    {
        if(loginOnProcess)
        {
            Debug.Log("login already in process");
            return;
        }
        loginOnProcess = true;
        if (!SocialNetwork.NetworkSupported(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
        {
            DevConsole.ConsoleLine += System.Environment.NewLine + "Отсутствует сеть Гугла";
            Debug.Log("-6-Отсутствует сеть Гугла");
            loginOnProcess = false;
            return;
        }
        DevConsole.ConsoleLine += System.Environment.NewLine + "Регистрируем LoginCB";
        Debug.Log("-7-Регистрируем LoginCB");
        SocialNetwork.SetLoginCB(LoginCB);
        DevConsole.ConsoleLine += System.Environment.NewLine + "пробуем войти.";
        Debug.Log("-8-пробуем войти.");
        SocialNetwork.Login(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS, Convert.StringToByteArray("Additional tag"));

    }

    /// <summary>
    /// The in-flight flag is cleared before anything else. Success is judged by
    /// SocialNetwork.Logined rather than by the error code.
    /// </summary>
    public void LoginCB(HeroCraftSDK.Extern.DataTypes.ErrorCodes error, byte[] tag)
    {
        loginOnProcess = false;
        DevConsole.ConsoleLine += System.Environment.NewLine + "Регистрируем колБэк:" + error;
        Debug.Log("-10-Регистрируем колБэк:" + error);
        if (SocialNetwork.Logined(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS))
        {
            Debug.Log("-11-Зашел в сеть гугла");
            DevConsole.ConsoleLine += System.Environment.NewLine + "Зашел в сеть гугла";


            Profile profile = Profile.LoadProfile();
            profile.noGpgs = false;
            Profile.SaveProfile(profile);
            recordsBtn.setDisabled(false);
            achievesBtn.setDisabled(false);
            Debug.Log("-12-Отключил кнопки");
            // Maps each local achievement id to 100 when obtained and 0 when not. Example: three
            // achievements with only the second obtained give {id1:0, id2:100, id3:0}. states[i]
            // must line up with achievements[i], and an id that appears twice would make
            // Dictionary.Add throw.
            Dictionary<int, int> achs = new Dictionary<int, int>();

            for (int i = 0; i < AchievementManager.instance.achievements.Length; ++i)
            {
                Achievement ach = AchievementManager.instance.achievements[i];
                AchieveState state = AchievementManager.instance.states[i];
                achs.Add(ach.id, state.obtained ? 100 : 0);
            }

            SocialNetwork.SetSyncAchievementsCB(AchCB);
            SocialNetwork.SyncAchievements(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS, achs, 
                Convert.StringToByteArray("необязательный tag"));
            DevConsole.ConsoleLine += System.Environment.NewLine + "Синхронизировал ачивки";
            Debug.Log("-14-Синхронизировал ачивки");

            if (getScores)
            {
                getScores = false;
                SocialNetwork.SetGetScoresCB(this.GetScoresCB);
                SocialNetwork.GetScores(0, HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS,
                0, 5, 0, 0, Convert.StringToByteArray("необязательный tag"));
                DevConsole.ConsoleLine += System.Environment.NewLine + "Получил рекорды";
                Debug.Log("-15-Получил рекорды");
            }

            if(showAchievements)
            {
                showAchievements = false;
                SocialNetwork.ShowAchievements(HeroCraftSDK.Extern.DataTypes.SocialNetworks.GPGS, Convert.StringToByteArray("необязательный tag"));
                Debug.Log("-16-Показал ачивки");
                DevConsole.ConsoleLine += System.Environment.NewLine + "Показал ачивки";
            }

        }
    }


    /// <summary>
    /// Static sync result handler. On NONE, each entry with value 100 marks the matching local
    /// achievement obtained when both the achievement and its state exist; other values never clear
    /// anything. The achievements are saved only if some entry was 100. Any other result sets
    /// noGpgs, so later achievement and record clicks go through login again.
    /// </summary>
    public static void AchCB(HeroCraftSDK.Extern.DataTypes.ErrorCodes result, Dictionary<int, int> achievements, byte[] tag)
    {
        Profile profile = Profile.LoadProfile();
        if (result == HeroCraftSDK.Extern.DataTypes.ErrorCodes.NONE)
        {
            DevConsole.ConsoleLine += System.Environment.NewLine + "Пытается синхронизировать ачивки";
            Debug.Log("-17-Пытается синхронизировать ачивки");
            bool anyObtained = false;
            foreach (System.Collections.Generic.KeyValuePair<int, int> kvp in achievements)
                if (kvp.Value == 100)
                {
                    anyObtained = true;
                    Achievement ach = AchievementManager.instance.GetAchievement(kvp.Key);
                    if (ach != null)
                    {
                        AchieveState state = AchievementManager.instance.GetState(kvp.Key);
                        
                        if (state != null)
                            state.obtained = true;
                    }
                }
            if (anyObtained)
            {
                AchievementManager.instance.SaveToProfile();
            }
           profile.noGpgs = false;
        }
        else profile.noGpgs = true;
        Profile.SaveProfile(profile);
    }

    /// <summary>
    /// Static, so a login started before a scene reload still blocks new attempts until its LoginCB
    /// runs.
    /// </summary>
    private static bool loginOnProcess = false;
}
