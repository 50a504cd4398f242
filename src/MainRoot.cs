/*
 * Acts as the central game-state hub: it loads or creates a local XML save of level unlocks,
 * stars, records and sound options, pulls the user profile through the SqlTableEditor component,
 * and drives screen and round changes by raising two events that other components listen to. Awake
 * finds sibling components and named scene objects and subscribes to the player's item-use event.
 * Start then sizes the camera, draws a per-launch XOR key, loads the save data, enters the
 * database scene and calls into the Android activity. Update animates a welcome banner, runs
 * ConnectDatabaseGameInfo once the phone-number flag is up, and ticks the round timers. The
 * level-start, count-down and fail methods read the LevelDesign table to set and scale round
 * values, and gold, cash, score and monster counters are held XORed with the key behind
 * properties.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class MainRoot : MonoBehaviour
{
    /// <summary>
    /// Inspector switch: when true, ConnectDatabaseGameInfo grants a gold bonus to an online user
    /// whose UserPremiumPayment is still false and writes PremiumPayment as 1 to BaseTableInfo.
    /// </summary>
    public bool      PremiumPayment             = true;

    /// <summary>
    /// TotalCharacCount is kept last so that its value, 5, equals the number of characters listed
    /// before it.
    /// </summary>
    public enum CharacterList
    {
        Cowboy    ,
        Rambo     ,
        Exorcist  ,
        Indiana   ,
        BruceLee  ,

        TotalCharacCount ,
    }

    /// <summary>
    /// Round state stored in MainGameEventReason by OnActiveMainGameEventChanged; Update ticks
    /// timers only for StartGame and StartRushGame, so the wait, tutorial, Success and Failed
    /// states leave both timers untouched.
    /// </summary>
    public enum MainGameEventChangeReason
    {
        None               ,
        StartWait          ,
        StartGame          ,
        StartRushWait      ,
        StartRushGame      ,
        StartTutorialGame  ,
        
        Success            ,
        Failed             ,
    }

    public delegate void MainGameEventHandler(System.Object sender, MainGameEventChangeReason reason);
    public event         MainGameEventHandler ActiveMainGameEventChanged;

    /// <summary>
    /// Current screen, stored in MainSceneEventReason by OnActiveSceneEventChanged;
    /// ConnectDatabaseScene is the state Start enters and the one Update watches before it runs the
    /// database step.
    /// </summary>
    public enum SceneEventChangeReason
    {
        None                 ,

        ConnectDatabaseScene ,

        MainSelectScene      ,
        ThemaSelectScene     ,
        LevelSelectScene     ,
        SecondStageScene     ,

        TutorialScene        ,
        MainGameScene        ,
        RushMainGameScene    ,

        MenuScene            ,
        SuccessScene         ,
        FailedScene          ,

        PopupEventScene      ,
    }

    public delegate void SceneEventHandler(System.Object sender, SceneEventChangeReason reason);
    public event         SceneEventHandler ActiveSceneEventChanged;

    [HideInInspector] public SceneEventChangeReason MainSceneEventReason;
    /// <summary>
    /// Screen before the latest change; because OnActiveSceneEventChanged never copies
    /// PopupEventScene into it, it keeps the screen a popup should return to.
    /// </summary>
    [HideInInspector] public SceneEventChangeReason PrevMainSceneEventReason;
    [HideInInspector] public MainGameEventChangeReason MainGameEventReason;

    /// <summary>
    /// Each name is loaded as a file under Resources/Sound/BGM, so it must match the asset name;
    /// the four entries from zombie_bgm onward must stay in this order because PlayBGM picks one by
    /// adding a theme number to zombie_bgm.
    /// </summary>
    private enum MainRootSoundNameList
    {
        snow_thema  ,
        rush2       ,
        bgm_sample  ,
        DRAVINIA_Store_Thema ,
        zombie_bgm ,
        mirra_bgm ,
        chineseZombie_bgm ,
        franken_bgm ,
    }

    private const string strSoundPath = "Sound/BGM/";
    private const string strPath      = "Texture/GUI/MainGameWait/";
    private const string strHelpPath  = "Texture/GUI/MainGameHelp/";

    /// <summary>
    /// Holds the clip most recently loaded by SetMainBGMSoundClip; it is null if the load found
    /// nothing.
    /// </summary>
    private AudioClip SoundClip;

    [HideInInspector] public CharacterList SelectedCharacter;

    private SqlTableEditor       SqlTableScript;
    private UISelectMainScene    UISelectMainSceneScript;
    private GambleManager        gambleManagerScript;
    private TutorialManager      TutorialScript;
    private CameraAroundRotate   CameraScript;
    private GameOptionManager    OptionManagerScript;
    private DRAVINIA_UIManager        UIManagerScript;

    [HideInInspector] public bool ConnectDatabase;

    //////////// ! Background view size ! ////////////
    private int nScreenWidth;
    private int nScreenHeight;

    //////////// ! User Information ! ////////////
    [HideInInspector] public string UserName;
    [HideInInspector] public int    nMaxLevel;
    [HideInInspector] public int    nCurrentLevel;
    [HideInInspector] public int    nBonusGameLevel;              
    [HideInInspector] public uint   CurrentGameTotalScore;

    [HideInInspector] public bool    UserPremiumPayment;

    /// <summary>
    /// Raw storage behind SumTotalScore, holding the score XORed with nKeyCode; reading or changing
    /// it directly gives the encoded number, not the score.
    /// </summary>
    private uint nSumTotalScore;                  
    [HideInInspector] public int    CurrentUserRushLevel;
    [HideInInspector] public int    CurrentUserBonusLevel;
    [HideInInspector] public int    CurrentUserRushKillRecord;
    [HideInInspector] public int    CurrentUserRushTimeRecord;
    [HideInInspector] public int    CurrentUserBonusKillRecord;
    [HideInInspector] public int    CurrentUserBonusTimeRecord;

    /// <summary>
    /// Raw storage behind LevelMonsterCount and MonsterDeadCount, both XORed with nKeyCode;
    /// arithmetic on these fields instead of the properties would corrupt the decoded values.
    /// </summary>
    private int    nLevelMonsterCount;            
    private int    nMonsterDeadCount;             

    [HideInInspector] public int    RushModeMaxMonster;           
    [HideInInspector] public float  fRushModeMonsterSpeed;
    [HideInInspector] public float  fHealthIncrease;            
    [HideInInspector] public float  fDamageIncrease;            
    [HideInInspector] public float  fRushModeChineseAnimationSpeed; 
    [HideInInspector] public int    nBonusMaxOpenHouse;      
    [HideInInspector] public int    nBonusOpenHouseCount;
    [HideInInspector] public int    nCurrentGambleBoxDropCount;
    [HideInInspector] public int    nCurrentRareGambleBoxDropCount;
    /// <summary>
    /// Raw storage behind TotalGold and TotalCash, XORed with nKeyCode; use the properties.
    /// </summary>
    private uint nTotalGold;                      
    private uint nTotalCash;
    public   uint ConsumeGold;
    public   uint ConsumeCash;
    public   uint PurchaseGold;
    public   uint PurchaseCash;
    /// <summary>
    /// Raw storage behind CurrentLevelRewardGold, XORed with nKeyCode.
    /// </summary>
    private uint nCurrentLevelRewardGold;

    //////////// ! Weather effect ! ////////////
    [HideInInspector] public GameObject WeatherObject;

    //////////// ! Main camera view range ! ////////////
    public Camera MainCamera;

    //////////// ! Sound Clip ! ////////////
    public AudioSource audioSource;

    //////////// ! Main game parameter ! ////////////
    [HideInInspector] public float fMainGameTimer;              
    /// <summary>
    /// Seconds left of an item's freeze effect; while it is above zero, Update drains it instead of
    /// moving fMainGameTimer.
    /// </summary>
    private float    fSkillStopTimer;               

    //////////// ! Monster killed time calculate ! ////////////
    [HideInInspector] public float CurrentCharacterHP;          
    [HideInInspector] public float MaxCharacterHP;                 
    [HideInInspector] public float fCurrentBossMonsterHP;          
    [HideInInspector] public float fCurrentGrenadeDamage;          
    [HideInInspector] public float fCurrentMobStopTimer;           

    [HideInInspector] public bool bWelcome = false;              
    /// <summary>
    /// Vertical position of the welcome banner; it slides between -60 (hidden) and 30 (shown).
    /// </summary>
    private float    fWelcomeMessagePosY = -60.0f;               
    /// <summary>
    /// Banner phase used by Update: 0 slides in, 2 holds, 1 slides out, -1 finished; the phases run
    /// in that order.
    /// </summary>
    private int nDragType = 0;
    /// <summary>
    /// Time collected toward the next 3-unit banner step or toward the end of the hold.
    /// </summary>
    private float    fWelcomeMoving      = 0;                    
    public int GetSecGold;
    public float FirstSlotCoolDown;
    public float SecondSlotCoolDown;
    public float ThirdSlotCoolDown;

    //////////// ! Main Plane ! ////////////
    public MeshRenderer TilePlane;

    //////////// ! T Store Plugin ! ////////////
    private bool bTStoreGameCenter = false;
    [HideInInspector] public bool bGetUserNumber = false;
    [HideInInspector] public string UserNumber = string.Empty;
    [HideInInspector] public string APP_ID;
    [HideInInspector] public int BP_PORT;

    //////////// ! Secure Binding Data Type ! ////////////
    [HideInInspector] public int  UserID = -1;
    /// <summary>
    /// Per-launch XOR key shared by every encoded property; it is drawn once in Start and exposed
    /// read-only through KeyCode.
    /// </summary>
    private uint nKeyCode;

    [HideInInspector] public bool bOpenDoor = true;
    
    /// <summary>
    /// Per-level records indexed by level number and filled by ReadXml in file order; they hold 45
    /// entries while the save loops run to LevelDesign.Length.
    /// </summary>
    [HideInInspector] public uint[] GameHighScore  = new uint[45];
    [HideInInspector] public  int[] GameStarCount  = new int [45];
    [HideInInspector] public float[] GameTimeRecord = new float[45];
    [HideInInspector] public   int[] GameKillRecord = new   int[45];

    /// <summary>
    /// Per-level tuning table indexed by nCurrentLevel; its length sets how many entries CreateXml
    /// writes and how many levels PlayBGM, the count-down methods and SetStartGame can index.
    /// </summary>
    public  LevelDesignData[] LevelDesign  = new LevelDesignData[45];
    
    [HideInInspector] public  bool bDrawGUI = true;

    /// <summary>
    /// Runs after Awake, so OptionManagerScript is already found when ReadXml sets the sound flags
    /// and PlayGUIBGM reads BGM_Play to choose the volume.
    /// </summary>
    void Start()
    {
        nScreenWidth = Screen.width;
        nScreenHeight = Screen.height;

        CurrentGameTotalScore =  0;
        LevelMonsterCount     =  0;
        bDrawGUI              = true;

        // Field of view is screen height over width times 100; for example a 1920 by 1080
        // landscape screen gives 1080 / 1920 = 0.5625, so 56.25 degrees.
        float a, b, c;
        a = ( float )nScreenHeight;
        b = ( float )nScreenWidth;
        c = a / b;
        c *= 100.0f;
        MainCamera.fieldOfView = c;
        // Random.Range with integer bounds excludes the maximum, so the key lies in 0 to
        // int.MaxValue - 1 and its top bit is clear; every encoded property XORs with it, so a
        // value stored under one key decodes differently under another.
        nKeyCode = ( uint )UnityEngine.Random.Range( 0 , int.MaxValue );
        // Encoded values read 0 until set; a plain zero store would decode to the key itself.
        TotalGold              = 0;
        TotalCash              = 0;

        // First launch writes a default save file; later launches read it, and ReadXml throws if a
        // stored value is not a number.
        if( File.Exists( GetDataPath() ) )
        {
            ReadXml();
        }
        else
        {
            CreateXml();
        }

        // Entering ConnectDatabaseScene here, together with bGetUserNumber raised by GetMDN, is
        // what lets Update start ConnectDatabaseGameInfo on a later frame.
        OnActiveSceneEventChanged(SceneEventChangeReason.ConnectDatabaseScene);
        PlayGUIBGM();
        GetMDN();
        StartTStoreIAP();
    }

    private void GetMDN()
    {
            // The flag is raised with UserNumber set to "0" before the activity replies, so Update
            // may run the database step with "0"; ConnectDatabaseGameInfo skips writing the number
            // in that case, and a later reply only updates UserNumber through SetUserNumber.
            UserNumber              = "0";
            bGetUserNumber          = true;

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Calls SetPhoneNumber on the current Unity Android activity; the call goes through
        // AndroidJavaClass, so it needs the Android player.
        currentActivity.Call( "SetPhoneNumber" );
    }

    // The Java side answers SetPhoneNumber by sending the phone number to this object.
    public void SetUserNumber( string strNumber )
    {
        // Only stores the number; it does not start or repeat the database step.
        UserNumber              = strNumber;
    }

    private void StartTStoreIAP()
    {
        APP_ID = "YOUR_TSTORE_APP_ID";
        BP_PORT = 0;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Passes APP_ID and BP_PORT to the activity's initIAP method.
        currentActivity.Call( "initIAP" , APP_ID , BP_PORT );
    }

    public void StartTStoreAuth()
    {
        // bTStoreGameCenter is set true here and nowhere else in this class, so SetTstoreAuth is
        // called at most once per run.
        if( !bTStoreGameCenter)
        {
            bTStoreGameCenter = true;

            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            
            currentActivity.Call( "SetTstoreAuth" );
        }
    }

    private void Instance_ActiveGameItemUseEventChanged( System.Object sender , PlayerManager.GameItemUseEventReason reason )
    {
        // A stop-timer item copies fCurrentMobStopTimer into fSkillStopTimer, which Update then
        // counts down while the round timer stands still; other item kinds are ignored here.
        if( reason == PlayerManager.GameItemUseEventReason.StopTimerUse )
        {
            fSkillStopTimer = fCurrentMobStopTimer;
        }
    }

	// Use this for initialization
    void Awake()
    {
        // Needs scene objects named MainGUIObject, MainShopGUI and Player; GameObject.Find returns
        // null for a missing one and the GetComponent call after it then throws.
        SqlTableScript                = GetComponent<SqlTableEditor>();
        OptionManagerScript           = GetComponent<GameOptionManager>();

        GameObject MainGUIObject      = GameObject.Find("MainGUIObject");
        UIManagerScript               = MainGUIObject.GetComponent<DRAVINIA_UIManager>();
        GameObject MainShopGUIObject  = GameObject.Find("MainShopGUI");
        UISelectMainSceneScript       = MainShopGUIObject.GetComponent<UISelectMainScene>();
        gambleManagerScript           = GetComponent<GambleManager>();
        TutorialScript                = GetComponent<TutorialManager>();
        CameraScript                  = GetComponent<CameraAroundRotate>();
        GameObject obj                = GameObject.Find("Player");
        PlayerManager player          = obj.GetComponent<PlayerManager>();
        // Routes the player's item-use events here so a stop-timer item pauses the round clock.
        player.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
    }

    // Event processing when the application on pause
    void OnApplicationPause(bool bPause)
    { 
        // bDrawGUI is lowered while paused and raised on resume, whatever the scene.
        if(bPause)
        {
            bDrawGUI = false;

            // Only an active round (main, rush or tutorial) is sent to MenuScene on pause; the
            // menu screens keep their scene.
            if( MainSceneEventReason == SceneEventChangeReason.MainGameScene ||
                MainSceneEventReason == SceneEventChangeReason.RushMainGameScene ||
                MainSceneEventReason == SceneEventChangeReason.TutorialScene )
            {
                System.GC.Collect();
                // Leaving MainGameScene also stops the StartGame branch of Update, which only
                // ticks the clock in that scene.
                OnActiveSceneEventChanged(SceneEventChangeReason.MenuScene);
            }
        }
        else
        {
            bDrawGUI = true;
        }
    }
	
	// Update is called once per frame
    void Update()
    {
        // The banner only runs while bWelcome is set and a user name is loaded.
        if( UserName.Length > 0 && bWelcome )
        {
            if( nDragType == 0 )
            {
                fWelcomeMoving += Time.smoothDeltaTime;

                // One 3-unit step per frame at most: at 60 frames per second each frame exceeds
                // 0.01 s, so going from -60 to 30 takes 30 steps, about half a second.
                if( fWelcomeMoving > 0.01f )
                {
                    fWelcomeMoving = 0.0f;
                    fWelcomeMessagePosY += 3.0f;
                }

                // Clamped to 30 because the last step can overshoot; the banner then moves to the
                // hold phase.
                if( fWelcomeMessagePosY >= 30.0f )
                {
                    fWelcomeMoving = 0.0f;
                    fWelcomeMessagePosY = 30.0f;
                    nDragType = 2;
                }
            }
            else if( nDragType == 1 )
            {
                fWelcomeMoving += Time.smoothDeltaTime;

                if( fWelcomeMoving > 0.01f )
                {
                    fWelcomeMoving = 0.0f;
                    fWelcomeMessagePosY -= 3.0f;
                }

                // At -60 the banner is hidden again; nDragType becomes -1 and bWelcome false, so
                // none of these branches run again unless another caller resets both.
                if( fWelcomeMessagePosY <= -60.0f )
                {
                    fWelcomeMoving = 0.0f;
                    fWelcomeMessagePosY = -60.0f;
                    nDragType = -1;
                    bWelcome = false;
                }
            }
            else if( nDragType == 2 )
            {
                fWelcomeMoving += Time.smoothDeltaTime;

                // The banner stays shown for 1.5 s of collected frame time before sliding out.
                if( fWelcomeMoving >= 1.5f )
                {
                    fWelcomeMoving = 0.0f;
                    nDragType = 1;
                }
            }
        }

        // Runs every frame until the scene leaves ConnectDatabaseScene; ConnectDatabaseGameInfo
        // always switches to MainSelectScene, so in local mode, where ConnectDatabase stays false,
        // the scene change is what stops the repeat.
        if( MainSceneEventReason == SceneEventChangeReason.ConnectDatabaseScene && !ConnectDatabase && bGetUserNumber )
        {
            ConnectDatabaseGameInfo();
        }

        switch( MainGameEventReason )
        {
        case MainGameEventChangeReason.StartWait      :
        case MainGameEventChangeReason.StartRushWait  : break;

        case MainGameEventChangeReason.StartGame      :
        {
            if( MainSceneEventReason == SceneEventChangeReason.MainGameScene )
            {
                // A freeze item's seconds are spent first; the round clock only moves once
                // fSkillStopTimer reaches zero.
                fSkillStopTimer -= Time.smoothDeltaTime;

                if( fSkillStopTimer <= 0.0f )
                {
                    fSkillStopTimer = 0.0f;

                    // Bonus levels count elapsed time upward and cannot fail on time; other levels
                    // count the time limit down.
                    if( LevelDesign[ nCurrentLevel ].BonusGameMode )
                    {
                        fMainGameTimer += Time.smoothDeltaTime;
                    }
                    else
                    {
                        fMainGameTimer -= Time.smoothDeltaTime;

                        // Failed replaces StartGame in MainGameEventReason, so this branch and the
                        // failure events do not repeat on the next frame.
                        if( fMainGameTimer <= 0.0f )
                        {
                            OnActiveMainGameEventChanged(MainGameEventChangeReason.Failed);
                            OnActiveSceneEventChanged(SceneEventChangeReason.FailedScene);
                        }
                    }
                }
            }
        } break;

        case MainGameEventChangeReason.StartRushGame:
        {
            // The freeze drains in any scene while the rush state is active, but the clock counts
            // up only in RushMainGameScene; SetRushRecord later reads this count as the time
            // survived.
            fSkillStopTimer -= Time.smoothDeltaTime;

            if( fSkillStopTimer <= 0.0f )
            {
                fSkillStopTimer = 0.0f;

                if( MainSceneEventReason == SceneEventChangeReason.RushMainGameScene )
                {
                  fMainGameTimer += Time.smoothDeltaTime;
                }
            }
        } break;

        default: break;
        }
    }

    public void ConnectDatabaseGameInfo()
    {
        // No stored user: a guest account is created and loaded, and the first-play help flags are
        // set on the shop screen.
        if( SqlTableScript.SelectUserInfomation() == false )
        {
            SqlTableScript.CreateUserDatabase( "GuestPlayer" );
            SqlTableScript.GetUserDatabase();

            UISelectMainSceneScript.bStartTutorial                          = true;
            UISelectMainSceneScript.bFirstGameKeyHelp                       = true;
            UISelectMainSceneScript.bFirstGameHeroHelp                      = false;
            UISelectMainSceneScript.bFirstGameItemHelp                      = true;
            bWelcome = false;

            // The bonus needs the inspector switch on, an online connection and a user whose
            // UserPremiumPayment is false after GetUserDatabase.
            if( !SqlTableScript.bLocalMode && PremiumPayment && !UserPremiumPayment )
            {
                SqlTableScript.UpdateQuery( "BaseTableInfo" , SqlTableEditor.BaseTableInfo.PremiumPayment.ToString() , 1u );
                // Assigns rather than adds, so a new account starts at exactly 22000 gold before
                // the table is updated.
                TotalGold = 22000;
                SqlTableScript.UpdateQuery( "BaseTableInfo" , SqlTableEditor.BaseTableInfo.TotalGold.ToString() , TotalGold );
            }

            if( SqlTableScript.bLocalMode )
            {
                ConnectDatabase     = false;
            }
            else
            {
                // Only the online path closes the reconnect popup and raises ConnectDatabase.
                UIManagerScript.DestroyReconnectPopup(false);
                ConnectDatabase     = true;
            }

            System.GC.Collect();
            OnActiveSceneEventChanged(SceneEventChangeReason.MainSelectScene);
        }
        else
        {
            // In local mode an existing user's gold and key count are zeroed before
            // GetUserDatabase runs.
            if( SqlTableScript.bLocalMode )
            {
                TotalGold = 0;
                gambleManagerScript.KeyQuantity = 0;
            }

            SqlTableScript.GetUserDatabase();
            UISelectMainSceneScript.bCreateUser = false;
            // "0" is the value GetMDN sets before the activity replies, so the phone number is
            // only written once a real reply has arrived and the mode is online.
            if( UserNumber != "0" && !SqlTableScript.bLocalMode )
            {
                SqlTableScript.UpdateQuery( "BaseTableInfo" , SqlTableEditor.BaseTableInfo.UserMDN.ToString() , UserNumber );
            }

            bWelcome = false;
            // An existing account gets 20000 added to the gold GetUserDatabase loaded, e.g. 5000
            // becomes 25000; PremiumPayment is written as 1 before the new total is saved.
            if( PremiumPayment && !SqlTableScript.bLocalMode && !UserPremiumPayment )
            {
                SqlTableScript.UpdateQuery( "BaseTableInfo" , SqlTableEditor.BaseTableInfo.PremiumPayment.ToString() , 1u );
                TotalGold += 20000;
                SqlTableScript.UpdateQuery( "BaseTableInfo" , SqlTableEditor.BaseTableInfo.TotalGold.ToString() , TotalGold );
            }

            if( SqlTableScript.bLocalMode )
            {
                ConnectDatabase     = false;
            }
            else
            {
                UIManagerScript.DestroyReconnectPopup(false);
                ConnectDatabase     = true;
            }

            System.GC.Collect();
            OnActiveSceneEventChanged(SceneEventChangeReason.MainSelectScene);
        }
    }

    private string GetDataPath()
    {
        string sPath = string.Empty;
        // The save file lives in Unity's per-app persistent data folder under a fixed name, so
        // CreateXml, ReadXml and ModifyXml all work on the same file.
        sPath = Application.persistentDataPath + "/HVZ_dataScript.xml";
        
        return sPath;
    }
        
    private void CreateXml()
    {
        // Builds the default save: root/Level with OpenLevel0..N-1, root/Star with StarCount
        // entries, root/Score with HighScore, TimeRecord and KillRecord entries interleaved per
        // level, and root/GameOption with BGM, FX and VIB, where N is LevelDesign.Length.
        XmlDocument dataDoc = new XmlDocument();
        dataDoc.AppendChild( dataDoc.CreateXmlDeclaration( "1.0" , "utf-8" , "yes" ) );
        XmlElement rootNode = dataDoc.CreateElement( string.Empty , "root" , string.Empty );

        XmlElement  LevelNode = (XmlElement)CreateNode( dataDoc , "Level" , string.Empty );
        rootNode.AppendChild( LevelNode );
        
        for( int i = 0; i < LevelDesign.Length; ++i )
        {
            // Only level 0 starts open, both in the file ("1") and in LevelDesign; every other
            // level is written as "0".
            if( i == 0 )
            { 
                string nodeName = string.Format( "OpenLevel" + "{0}" , i.ToString() );
                LevelNode.AppendChild( CreateNode( dataDoc , nodeName , "1" ) );
                LevelDesign[ i ].OpenLevel = true;
            }
            else
            {
                string nodeName = string.Format( "OpenLevel" + "{0}" , i.ToString() );
                LevelNode.AppendChild( CreateNode( dataDoc , nodeName , "0" ) );
            }

            // Every level is marked to show its help on a fresh save, matching what ReadXml sets
            // for a closed level.
            LevelDesign[ i ].ShowHelpEvent = true;
        }

        XmlElement  StarNode  = (XmlElement)CreateNode( dataDoc , "Star"  , string.Empty );
        rootNode.AppendChild( StarNode  );

        for( int i = 0; i < LevelDesign.Length; ++i )
        {
            string nodeName = string.Format( "StarCount" + "{0}" , i.ToString() );
            StarNode.AppendChild( CreateNode( dataDoc , nodeName , "0" ) );
        }

        XmlElement ScoreNode = (XmlElement)CreateNode( dataDoc , "Score" , string.Empty );
        rootNode.AppendChild( ScoreNode );
        // The three records of one level are written side by side in HighScore, TimeRecord,
        // KillRecord order, which ReadXml relies on to give them one shared index.
        for( int i = 0; i < LevelDesign.Length; ++i )
        {
            string nodeName = string.Format( "HighScore" + "{0}" , i.ToString() );
            ScoreNode.AppendChild( CreateNode( dataDoc , nodeName , "0" ) );

            nodeName = string.Format( "TimeRecord" + "{0}" , i.ToString() );
            ScoreNode.AppendChild( CreateNode( dataDoc , nodeName , "0" ) );

            nodeName = string.Format( "KillRecord" + "{0}" , i.ToString() );
            ScoreNode.AppendChild( CreateNode( dataDoc , nodeName , "0" ) );
        }

        XmlElement OptionNode = (XmlElement)CreateNode( dataDoc , "GameOption" , string.Empty );
        rootNode.AppendChild( OptionNode );

        // All three sound options are written as on; this method does not set the option flags
        // themselves.
        OptionNode.AppendChild( CreateNode( dataDoc , "BGM" , "1" ) );
        OptionNode.AppendChild( CreateNode( dataDoc , "FX"  , "1" ) );
        OptionNode.AppendChild( CreateNode( dataDoc , "VIB" , "1" ) );

        dataDoc.AppendChild( rootNode );
        dataDoc.Save( GetDataPath() );
    }

    private XmlNode CreateNode(XmlDocument xmlDoc , string name , string innerXml)
    {
        // Assigns InnerXml, so the value is parsed as markup; the values passed in this class are
        // digits or empty, giving plain text or no child.
        XmlNode node = xmlDoc.CreateElement( string.Empty , name , string.Empty);
        node.InnerXml = innerXml;

        return node;
    }

    private void ReadXml()
    {
        XmlDocument doc = new XmlDocument();
        // A null resolver stops the loader from fetching any external resource the file refers to.
        doc.XmlResolver = null;
        doc.Load( GetDataPath() );

        XmlNodeList parentNodeList;
        parentNodeList = doc.SelectNodes( "/root/Level" );

        foreach( XmlNode parentNode in parentNodeList )
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            int i = 0;
            // Entries map to levels by position, not by the number in their name, so the i-th
            // child of Level sets LevelDesign[i] whatever it is called.
            foreach( XmlElement element in childNodes )
            {
                string strRge  = element.InnerText;
                int    nValue  = int.Parse( strRge );
                // Only "1" opens a level; any other number leaves it closed, and an open level
                // hides its help event while a closed one shows it.
                LevelDesign[ i ].OpenLevel = nValue == 1 ? true : false;
                if( LevelDesign[ i ].OpenLevel == true )
                {
                    LevelDesign[ i ].ShowHelpEvent = false;
                }
                else
                {
                    LevelDesign[ i ].ShowHelpEvent = true;
                }

                i++;
            }
        }

        parentNodeList = doc.SelectNodes( "/root/Star" );

        foreach( XmlNode parentNode in parentNodeList )
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            int i = 0;
            foreach( XmlElement element in childNodes )
            {
                string strRge  = element.InnerText;
                // Star counts are also taken by position into the 45-entry array.
                GameStarCount[ i ]  = int.Parse( strRge );

                i++;
            }
        }

        parentNodeList = doc.SelectNodes( "/root/Score" );

        foreach( XmlNode parentNode in parentNodeList )
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            int i = 0;
            foreach( XmlElement element in childNodes )
            {
                // Names are tested by substring; each of the three prefixes appears in only one
                // entry of a level's triple.
                if( element.Name.IndexOf( "HighScore" ) >= 0 )
                {
                    string strRge  = element.InnerText;
                    GameHighScore[ i ]  = uint.Parse( strRge );
                }
                else if( element.Name.IndexOf( "TimeRecord" ) >= 0 )
                {
                    string strRge  = element.InnerText;
                    // float.Parse uses the current culture, the same culture the float ModifyXml
                    // uses to write the value.
                    GameTimeRecord[ i ]  = float.Parse( strRge );
                }
                else if( element.Name.IndexOf( "KillRecord" ) >= 0 )
                {
                    string strRge  = element.InnerText;
                    GameKillRecord[ i ]  = int.Parse( strRge );
                    // The index moves on only after KillRecord, so each HighScore, TimeRecord,
                    // KillRecord triple fills slot i of all three arrays; a missing or reordered
                    // entry shifts every later level.
                    ++i;
                }
            }
        }

        parentNodeList = doc.SelectNodes( "/root/GameOption" );
        foreach( XmlNode parentNode in parentNodeList )
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            
            // Sound options are matched by exact name, so their order in the file does not matter;
            // a value other than 1 turns the option off.
            foreach( XmlElement element in childNodes )
            {
                if( element.Name == "BGM" )
                {
                    string strRge  = element.InnerText;
                    int    nValue  = int.Parse( strRge );

                    if( nValue == 1 ) OptionManagerScript.BGM_Play = true;
                    else              OptionManagerScript.BGM_Play = false;
                }
                else if( element.Name == "FX" )
                {
                    string strRge  = element.InnerText;
                    int    nValue  = int.Parse( strRge );
                    
                    if( nValue == 1 ) OptionManagerScript.FX_Play = true;
                    else              OptionManagerScript.FX_Play = false;
                }
                else if( element.Name == "VIB" )
                {
                    string strRge  = element.InnerText;
                    int    nValue  = int.Parse( strRge );
                    
                    if( nValue == 1 ) OptionManagerScript.Vibration = true;
                    else              OptionManagerScript.Vibration = false;
                }
            }
        }
    }

    public void ModifyXml( string ParentNode , string ChildNode , int nValue )
    {
        // Loads the whole file, changes one element and saves it again; ParentNode is an XPath
        // such as "/root/Star", and ModifyXml("/root/Score", "HighScore3", 1200) sets that
        // element's text to "1200".
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load( GetDataPath() );
        
        XmlNodeList parentNodeList;
        parentNodeList = doc.SelectNodes( ParentNode );

        foreach(XmlNode parentNode in parentNodeList)
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            foreach(XmlElement element in childNodes)
            {
                if(element.Name == ChildNode)
                {
                    element.InnerText = nValue.ToString();
                    // The break ends only the child loop, so the first matching child under each
                    // selected parent is updated; with no match the file is saved unchanged.
                    break;
                }
            }
        }

        doc.Save( GetDataPath() );
    }

    public void ModifyXml( string ParentNode , string ChildNode , float fValue )
    {
        // Same steps as the int version; fValue.ToString uses the current culture, which ReadXml's
        // float.Parse also uses.
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load( GetDataPath() );
        
        XmlNodeList parentNodeList;
        parentNodeList = doc.SelectNodes( ParentNode );

        foreach(XmlNode parentNode in parentNodeList)
        {
            XmlNodeList childNodes = parentNode.ChildNodes;
            foreach(XmlElement element in childNodes)
            {
                if(element.Name == ChildNode)
                {
                    element.InnerText = fValue.ToString();
                    break;
                }
            }
        }

        doc.Save( GetDataPath() );
    }

    public void OpenPopupWindow()
    {
        // Saves the screen to return to unless a popup is already showing;
        // OnActiveSceneEventChanged applies the same rule, so nested popups keep the first saved
        // screen.
        if( MainSceneEventReason != SceneEventChangeReason.PopupEventScene )
        {
            PrevMainSceneEventReason = MainSceneEventReason;
        }
        OnActiveSceneEventChanged(SceneEventChangeReason.PopupEventScene);
    }

    private void PopupWindow(int nWindowID)
    {
    }

    private void EmptyPopupWindow(int nWindowID)
    {
    }

    private AudioClip SetMainBGMSoundClip( MainRootSoundNameList SelectClipName )
    {
        // Loads Resources/Sound/BGM/ plus the enum name; the as-cast gives null if no clip is
        // found, and the result is also kept in SoundClip.
        SoundClip = Resources.Load( strSoundPath + SelectClipName.ToString() , typeof( AudioClip ) ) as AudioClip;

        return SoundClip;
    }

    public void Release()
    {
        // Resets per-round state before a level or tutorial starts: HP from the player's default,
        // counters and score to zero, and the tile plane hidden until SetStartGame or
        // SetTutorialGame shows it.
        GameObject obj              = GameObject.Find("Player");
        PlayerManager player        = obj.GetComponent<PlayerManager>();
        MaxCharacterHP              = player.GetDefaultCharacterHP();
        CurrentCharacterHP          = MaxCharacterHP;
        fSkillStopTimer             = 0.0f;
        // The encoded counters are reset through their properties so the zero is stored XORed with
        // the key.
        MonsterDeadCount            = 0;
        LevelMonsterCount           = 0;
        CurrentGameTotalScore       = 0;
        CurrentLevelRewardGold      = 0;
        fCurrentBossMonsterHP       = 0.0f;
        TilePlane.enabled           = false;
    }

    public void UpdateFadeOutBGM()
    {
        // Meant to be called every frame: volume drops by 0.3 per second, so full volume reaches
        // silence in about 3.3 s, and it is clamped at zero.
        float fVolume = audioSource.volume;
        fVolume -= 0.3f * Time.smoothDeltaTime;

        if( fVolume <= 0.0f )
        {
            fVolume = 0.0f;
        }

        audioSource.volume = fVolume;
    }

    public void StopBGM()
    {
        audioSource.volume = 0.0f;
    }

    public void ResumeBGM()
    {
        audioSource.volume = 1.0f;
    }

    /// <summary>
    /// Muting uses volume 0 rather than stopping, so the clip still plays and loops; rush levels
    /// use their own tracks and other levels pick a theme track.
    /// </summary>
    public void PlayBGM( int nThema )
    {
        if( LevelDesign[ nCurrentLevel ].RushGameMode )
        {
            audioSource.loop = true;

            if( OptionManagerScript.BGM_Play )
            {
                audioSource.volume = 1.0f;
            }
            else
            {
                audioSource.volume = 0.0f;
            }

            // Levels 0 to 8 use snow_thema in rush mode and every later level uses rush2.
            if( nCurrentLevel < 9 )
            {
                audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.snow_thema);
            }
            else
            {
                audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.rush2);
            }

            audioSource.Play();
        }
        else
        {
            if(OptionManagerScript.BGM_Play)
            {
                audioSource.volume = 1.0f;
            }
            else
            {
                audioSource.volume = 0.0f;
            }
            
            audioSource.loop = true;
            // Enum arithmetic: nThema 0 gives zombie_bgm, 1 mirra_bgm, 2 chineseZombie_bgm and 3
            // franken_bgm; other values fall outside the enum and produce a numeric name.
            audioSource.clip = SetMainBGMSoundClip( MainRootSoundNameList.zombie_bgm + nThema );
            audioSource.Play();
        }
    }

    public void RushPlayBGM()
    {
        audioSource.loop = true;

        if( OptionManagerScript.BGM_Play )
        {
            audioSource.volume = 1.0f;
        }
        else
        {
            audioSource.volume = 0.0f;
        }

            // Always plays rush2, regardless of the current level.
            audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.rush2);

        audioSource.Play();
    }

    public void PlayGUIBGM()
    {
        // With no clip yet, the menu theme is loaded and started.
        if( audioSource.clip == null )
        {
            audioSource.loop = true;
            
            if( OptionManagerScript.BGM_Play == true )
            {
                audioSource.volume = 1.0f;
            }
            else
            {
                audioSource.volume = 0.0f;
            }
            
            audioSource.clip = SetMainBGMSoundClip( MainRootSoundNameList.DRAVINIA_Store_Thema );
            audioSource.Play();
        }
        else
        {
            // Compares the clip's name with the enum name, so the menu theme is not restarted when
            // it is already playing; this relies on the loaded clip's name matching its file name.
            if( audioSource.clip.name != "DRAVINIA_Store_Thema" )
            {
                audioSource.loop = true;
                
                if( OptionManagerScript.BGM_Play == true )
                {
                    audioSource.volume = 1.0f;
                }
                else
                {
                    audioSource.volume = 0.0f;
                }
                
                audioSource.clip = SetMainBGMSoundClip( MainRootSoundNameList.DRAVINIA_Store_Thema );
                audioSource.Play();
            }
        }
    }

    public void PlayGambleGUIBGM()
    {
        // Same checks and track as PlayGUIBGM, so moving between the two screens keeps the theme
        // playing without a restart.
        if( audioSource.clip == null )
        {
            audioSource.loop = true;
            
            if( OptionManagerScript.BGM_Play == true )
            {
                audioSource.volume = 1.0f;
            }
            else
            {
                audioSource.volume = 0.0f;
            }
            
            audioSource.clip = SetMainBGMSoundClip( MainRootSoundNameList.DRAVINIA_Store_Thema );
            audioSource.Play();
        }
        else
        {
            if( audioSource.clip.name != "DRAVINIA_Store_Thema" )
            {
                audioSource.loop = true;
                
                if( OptionManagerScript.BGM_Play == true )
                {
                    audioSource.volume = 1.0f;
                }
                else
                {
                    audioSource.volume = 0.0f;
                }
                
                audioSource.clip = SetMainBGMSoundClip( MainRootSoundNameList.DRAVINIA_Store_Thema );
                audioSource.Play();
            }
        }
    }
    
    //////////// ! Monster translate count down ! ////////////
    [HideInInspector] public int LevelMonsterCount
    {
        get
        {
            // XOR with the same key both encodes and decodes; with a key of 5, storing 3 keeps 6
            // and reading gives 6 ^ 5 = 3. The key's clear top bit keeps the int cast exact.
            int nReturnLevel = ( nLevelMonsterCount ^ ( int )nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nLevelMonsterCount = ( value ^ ( int )nKeyCode );
        }
    }

    public void MonsterCountDown()
    {
        // Boss levels ignore ordinary kills; the count-down only ends non-boss rounds.
        if( LevelDesign[ nCurrentLevel ].BossMonster )
        {
            return;
        }

        // The decrement reads through the getter and writes back through the setter, so the stored
        // field stays encoded.
        LevelMonsterCount--;

        // Reaching zero ends the round as a success, raising the main-game event before the scene
        // event; the count is clamped so it never reads below zero here.
        if( LevelMonsterCount <= 0 )
        {
            LevelMonsterCount = 0;
            OnActiveMainGameEventChanged(MainGameEventChangeReason.Success);
            OnActiveSceneEventChanged(SceneEventChangeReason.SuccessScene);
        }
    }

    public void TutorialMonsterCountDown()
    {
        // No clamp and no success event here; a kill only moves the tutorial on when it is waiting
        // for one.
        LevelMonsterCount--;

        if( TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill )
        {
            TutorialScript.enTutorialEvent = TutorialManager.TutorialEvent.TutorialMonsterKillSuccess;
        }
    }

    //////////// ! Monster bonus translate count down ! ////////////
    [HideInInspector] public int MonsterDeadCount
    {
        get
        {
            // Counts kills across waves for the rush and bonus records; it is reset only in
            // Release.
            int nReturnLevel = ( nMonsterDeadCount ^ ( int )nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nMonsterDeadCount = ( value ^ ( int )nKeyCode );
        }
    }

    /// <summary>
    /// Bonus mode never ends on kills: each emptied wave refills the count and raises difficulty.
    /// </summary>
    public void BonusModeMonsterCountDown()
    {
        if( LevelDesign[ nCurrentLevel ].BossMonster )
        {
            return;
        }

        LevelMonsterCount--;
        MonsterDeadCount++;

        if( LevelMonsterCount <= 0 )
        {
            // The refill repeats SetStartGame's bonus sizing: base count plus (speed - 1) * 20, so
            // with speed 1.5 and a base of 30 the next wave holds 30 + 10 = 40.
            LevelMonsterCount = LevelDesign[ nCurrentLevel ].LevelMonsterCount;

            GameObject player       = GameObject.Find("Player");
            PlayerManager obj       = player.GetComponent<PlayerManager>();
            float fPlayerSpeed      = obj.CharacterSpeed();
            fPlayerSpeed--;
            LevelMonsterCount      += ( int )( ( fPlayerSpeed * 10.0f ) * 2.0f );

            // Damage grows by BM_DamageIncrease and health by RM_HealthIncrease each wave; neither
            // has a cap here.
            fDamageIncrease        += LevelDesign[ nCurrentLevel ].BM_DamageIncrease;
            fHealthIncrease        += LevelDesign[ nCurrentLevel ].RM_HealthIncrease;
            nBonusGameLevel         = nCurrentLevel;
            fRushModeMonsterSpeed  += LevelDesign[ nCurrentLevel ].RM_SpeedIncrease;
            fRushModeChineseAnimationSpeed  += LevelDesign[ nCurrentLevel ].RM_SpeedIncrease;

            // Both rush speeds grow by RM_SpeedIncrease per wave but never pass RM_MaxSpeed.
            if( fRushModeMonsterSpeed >= LevelDesign[ nCurrentLevel ].RM_MaxSpeed )
            {
                fRushModeMonsterSpeed = LevelDesign[ nCurrentLevel ].RM_MaxSpeed;
            }

            if( fRushModeChineseAnimationSpeed >= LevelDesign[ nCurrentLevel ].RM_MaxSpeed )
            {
                fRushModeChineseAnimationSpeed = LevelDesign[ nCurrentLevel ].RM_MaxSpeed;
            }

            nBonusMaxOpenHouse     += LevelDesign[ nCurrentLevel ].MaxOpenHouseIncrease;
            // Open-house limits grow per wave but are capped at 6.
            if( nBonusMaxOpenHouse > 6 )
            {
                nBonusMaxOpenHouse = 6;
            }

            nBonusOpenHouseCount   += LevelDesign[ nCurrentLevel ].OpenHouseCountIncrease;
            if( nBonusOpenHouseCount > 6 )
            {
                nBonusOpenHouseCount = 6;
            }
        }
    }

    /// <summary>
    /// Rush mode never ends on kills: each emptied wave refills to the base count and grows the
    /// monster limit.
    /// </summary>
    public void RushModeMonsterCountDown()
    {
        if( LevelDesign[ nCurrentLevel ].BossMonster )
        {
            return;
        }

        LevelMonsterCount--;
        MonsterDeadCount++;

        if( LevelMonsterCount <= 0 )
        {
            LevelMonsterCount = 0;
            LevelMonsterCount = LevelDesign[ nCurrentLevel ].LevelMonsterCount;
            // The limit grows by RM_MonsterIncrease per wave and is capped at 40; once it sits at
            // 40, every later wave adds RM_HealthIncrease instead.
            RushModeMaxMonster += LevelDesign[ nCurrentLevel ].RM_MonsterIncrease;

            if( RushModeMaxMonster >= 40 )
            {
                fHealthIncrease    += LevelDesign[ nCurrentLevel ].RM_HealthIncrease;
                RushModeMaxMonster = 40;
            }

            fRushModeMonsterSpeed += LevelDesign[ nCurrentLevel ].RM_SpeedIncrease;
            fRushModeChineseAnimationSpeed += LevelDesign[ nCurrentLevel ].RM_SpeedIncrease;

            if( fRushModeMonsterSpeed >= LevelDesign[ nCurrentLevel ].RM_MaxSpeed )
            {
                fRushModeMonsterSpeed = LevelDesign[ nCurrentLevel ].RM_MaxSpeed;
            }

            if( fRushModeChineseAnimationSpeed >= LevelDesign[ nCurrentLevel ].RM_MaxSpeed )
            {
                fRushModeChineseAnimationSpeed = LevelDesign[ nCurrentLevel ].RM_MaxSpeed;
            }
        }
    }

    public void SetFailedGame()
    {
        // HP is forced to zero before the end events fire.
        CurrentCharacterHP                      = 0.0f;

        // Rush and bonus levels have no losing end, so running out of HP reports Success; only
        // normal levels report Failed.
        if( LevelDesign[ nCurrentLevel ].RushGameMode || LevelDesign[ nCurrentLevel ].BonusGameMode )
        {
            OnActiveMainGameEventChanged(MainGameEventChangeReason.Success);
            OnActiveSceneEventChanged(SceneEventChangeReason.SuccessScene);
        }
        else
        {
            OnActiveMainGameEventChanged(MainGameEventChangeReason.Failed);
            OnActiveSceneEventChanged(SceneEventChangeReason.FailedScene);
        }
    }

    public void SetStartGame( int nLevel )
    {
        // Sets the loading panel's local z to -2 before the level values are set.
        Vector3 LoadingPanelPos = UIManagerScript.LoadingPanel.transform.localPosition;
        LoadingPanelPos.z = -2;
        UIManagerScript.LoadingPanel.transform.localPosition = LoadingPanelPos;

        // Release runs first so its resets do not overwrite the level values set below.
        Release();

        nCurrentLevel                     = nLevel;
        // The timer starts at TimeAttackTimer; Update counts it down on normal levels and up on
        // bonus levels.
        fMainGameTimer                    = LevelDesign[ nCurrentLevel ].TimeAttackTimer;
        LevelMonsterCount                 = LevelDesign[ nCurrentLevel ].LevelMonsterCount;
        fCurrentBossMonsterHP             = LevelDesign[ nCurrentLevel ].BossMonsterHP;
        RushModeMaxMonster                = LevelDesign[ nCurrentLevel ].RM_DefaultMonsterCount;
        fRushModeMonsterSpeed             = LevelDesign[ nCurrentLevel ].RM_MonsterSpeed;
        fRushModeChineseAnimationSpeed    = LevelDesign[ nCurrentLevel ].RM_ChineseAnimationSpeed;

        // Faster characters face fewer, slower rush monsters: with speed 1.5 the monster speed
        // drops by 0.5 and the limit by (int)(0.5 * 10) = 5, e.g. 20 becomes 15.
        if( LevelDesign[ nCurrentLevel ].RushGameMode )
        {
            GameObject player               = GameObject.Find("Player"); 
            PlayerManager obj               = player.GetComponent<PlayerManager>();
            float fPlayerSpeed              = obj.CharacterSpeed();
            fPlayerSpeed--;
            fRushModeMonsterSpeed          -= fPlayerSpeed;
            int nDecreaseMonsterCount       = RushModeMaxMonster - ( ( int )( fPlayerSpeed * 10.0f ) );
            RushModeMaxMonster              = nDecreaseMonsterCount;
        }

        // Faster characters get more bonus monsters: (speed - 1) * 20 more, e.g. 10 extra at speed
        // 1.5, the same rule BonusModeMonsterCountDown uses for each refill.
        if( LevelDesign[ nCurrentLevel ].BonusGameMode )
        {
            GameObject player               = GameObject.Find("Player");
            PlayerManager obj               = player.GetComponent<PlayerManager>();
            float fPlayerSpeed              = obj.CharacterSpeed();
            fPlayerSpeed--;
            LevelMonsterCount              += ( int )( ( fPlayerSpeed * 10.0f ) * 2.0f );
        }

        // The per-wave increases start from zero each level.
        fHealthIncrease                   = 0.0f;
        fDamageIncrease                   = 0.0f;

        nBonusMaxOpenHouse                = LevelDesign[ nCurrentLevel ].MaxOpenHouse;
        nBonusOpenHouseCount              = LevelDesign[ nCurrentLevel ].OpenHouseCount;

        nCurrentGambleBoxDropCount        = 0;
        nCurrentRareGambleBoxDropCount    = 0;

        // Takes a copy of the owned gamble boxes and counts the slots holding at least one box
        // into nOwnedBox.
        gambleManagerScript.nOwnedBox     = 0;
        for( int i = 0; i < gambleManagerScript.MaxGambleBoxCount; ++i )
        {
            gambleManagerScript.TempOwnedBox[ i ] = gambleManagerScript.OwnedBox[ i ];
            if( gambleManagerScript.OwnedBox[ i ] > 0 )
            {
                gambleManagerScript.nOwnedBox++;
            }
        }

        TilePlane.enabled = true;
        System.GC.Collect();

        // The scene is chosen last, after every round value is set, so listeners to the scene
        // event read the new level's values.
        if( LevelDesign[ nCurrentLevel ].RushGameMode )
        {
            OnActiveSceneEventChanged(SceneEventChangeReason.RushMainGameScene);
        }
        else
        {
            OnActiveSceneEventChanged(SceneEventChangeReason.MainGameScene);
        }
    }

    public void SetTutorialGame()
    {
        // The tutorial reuses level 0's slot with fixed values: 5 monsters and 90 seconds.
        Release();
        CameraScript.Release();
        UIManagerScript.CreateTutorialPrefab();
        TutorialScript.SetTutorialSprite();
        TutorialScript.enPrevTutorialEvent = TutorialManager.TutorialEvent.TutorialNone;
        TutorialScript.enTutorialEvent     = TutorialManager.TutorialEvent.TutorialStart;
        nCurrentLevel                      = 0;
        LevelMonsterCount                  = 5;
        fMainGameTimer                     = 90.0f;
        TilePlane.enabled                  = true;
        System.GC.Collect();

        // Only the main-game event is raised, with StartTutorialGame, which Update's timer switch
        // has no case for, so fMainGameTimer does not move during the tutorial.
        OnActiveMainGameEventChanged(MainGameEventChangeReason.StartTutorialGame);
    }

    public void SetRushRecord()
    {
        // Levels are grouped in nines: levels 0 to 8 give tier 1, 9 to 17 tier 2, so level 20
        // gives (20 / 9) + 1 = 3.
        int nEnableLevel  = ( ( nCurrentLevel / 9  ) + 1 );

        // A run on a lower tier than the stored one changes nothing; on an equal or higher tier,
        // the tier is raised if higher and the kill and time records are only replaced by larger
        // values.
        if( nEnableLevel >= CurrentUserRushLevel )
        {
            if( nEnableLevel > CurrentUserRushLevel )
            {
                CurrentUserRushLevel = nEnableLevel;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.RushLevel.ToString() , ( uint )CurrentUserRushLevel );
            }

            if( MonsterDeadCount > CurrentUserRushKillRecord )
            {
                CurrentUserRushKillRecord = MonsterDeadCount;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.RushKillRecord.ToString() , ( uint )CurrentUserRushKillRecord );
            }

            // The time record is the count-up rush timer truncated to whole seconds.
            if( ( int )fMainGameTimer > CurrentUserRushTimeRecord )
            {
                CurrentUserRushTimeRecord = ( int )fMainGameTimer;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.RushTimeRecord.ToString() , ( uint )CurrentUserRushTimeRecord );
            }
        }
    }

    public void SetBonusRecord()
    {
        // Same tier rule as SetRushRecord, written to the bonus columns; the time record is the
        // bonus mode's count-up timer.
        int nEnableLevel  = ( ( nCurrentLevel / 9  ) + 1 );

        if( nEnableLevel >= CurrentUserBonusLevel )
        {
            if( nEnableLevel > CurrentUserBonusLevel )
            {
                CurrentUserBonusLevel = nEnableLevel;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.BonusLevel.ToString() , ( uint )CurrentUserBonusLevel );
            }

            if( MonsterDeadCount > CurrentUserBonusKillRecord )
            {
                CurrentUserBonusKillRecord = MonsterDeadCount;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.BonusKillRecord.ToString() , ( uint )CurrentUserBonusKillRecord );
            }

            if( ( int )fMainGameTimer > CurrentUserBonusTimeRecord )
            {
                CurrentUserBonusTimeRecord = ( int )fMainGameTimer;
                SqlTableScript.UpdateQuery( "BestRecordTableInfo" , SqlTableEditor.BestRecordTableInfo.BonusTimeRecord.ToString() , ( uint )CurrentUserBonusTimeRecord );
            }
        }
    }

    public void OnActiveMainGameEventChanged(MainGameEventChangeReason reason)
    {
        // The state is stored before the event fires, so handlers that read MainGameEventReason
        // see the new value; with no subscribers only the state changes.
        MainGameEventReason = reason;

        if (ActiveMainGameEventChanged != null)
        {
            ActiveMainGameEventChanged(this, reason);
        }
    }

    public void OnActiveSceneEventChanged(SceneEventChangeReason reason)
    {
        // A popup is never saved as the previous scene, so a popup opened over a popup keeps the
        // scene that OpenPopupWindow saved.
        if( MainSceneEventReason != SceneEventChangeReason.PopupEventScene )
        {
            PrevMainSceneEventReason = MainSceneEventReason;
        }
        // Stored before the event fires, so handlers that read MainSceneEventReason see the screen
        // being entered.
        MainSceneEventReason = reason;

        if (ActiveSceneEventChanged != null)
        {
            ActiveSceneEventChanged(this, reason);
        }
    }

    //////////// ! Today user score ! ////////////
    [HideInInspector] public uint SumTotalScore
    {
        get
        {
            // Decodes the stored score with the key; uint XOR needs no cast.
            uint nReturnLevel = ( nSumTotalScore ^ nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nSumTotalScore = ( value ^ nKeyCode );
        }
    }

    //////////// ! Total gold information ! ////////////
    [HideInInspector] public uint TotalGold
    {
        get
        {
            // Gold is decoded on each read and re-encoded on each write, so TotalGold += 20000
            // reads, adds and stores a new encoded value.
            uint nReturnLevel = ( nTotalGold ^ nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nTotalGold = ( value ^ nKeyCode );
        }
    }
    
    //////////// ! Total cash information ! ////////////
    [HideInInspector] public uint TotalCash
    {
        get
        {
            // Cash uses the same key and encoding as gold.
            uint nReturnLevel = ( nTotalCash ^ nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nTotalCash = ( value ^ nKeyCode );
        }
    }

    //////////// ! Current level reward gold information ! ////////////
    [HideInInspector] public uint CurrentLevelRewardGold
    {
        get
        {
            // Reward gold uses the same key and encoding; Release resets it to zero.
            uint nReturnLevel = ( nCurrentLevelRewardGold ^ nKeyCode );
            return nReturnLevel;
        }
        set
        {
            nCurrentLevelRewardGold = ( value ^ nKeyCode );
        }
    }

    /// <summary>
    /// Exposes the per-launch key so other code can work with the encoded values.
    /// </summary>
    public uint KeyCode
    {
        get
        {
            return nKeyCode;
        }
    }
}
