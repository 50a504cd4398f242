/*
 * Drives a theme-selection menu: it highlights a theme button while it is pressed, greys out
 * locked themes, and records the chosen theme before asking the root controller to change scene.
 * Awake and Start cache the root, menu, sound and player components. SetThemaPage then caches the
 * button sprites and sets their images from each theme's OpenLevel flag. Each click handler, and
 * the Escape path, clears those cached sprites before leaving. So SetThemaPage must run again
 * before any press handler is used.
 */
using UnityEngine;

public class UISelectThema : MonoBehaviour {

	private MainRoot        MainRootScript = null;
	private GUISound		GUISoundScript = null;
	private PlayerManager	PlayerManagerScript = null;
	private UISelectMainScene	UISelectMainSceneScript = null;
	
	private UISprite	SelectedSprite = null;
	private UISprite	ZombieSprite = null;
	private UISprite	ChineseZombieSprite = null;
	private UISprite	MummySprite = null;
	private UISprite	FrankensteinSprite = null;
	private UISprite	AllMonsterSprite = null;

	/// <summary>
	/// Kept public but hidden from the Inspector so it can only be set from code; each theme click
	/// assigns it before requesting the scene change.
	/// </summary>
	[HideInInspector]
	public ThemaSceneList		enSelectedThemaScene = ThemaSceneList.ZombieThema;

	/// <summary>
	/// Member names are turned into sprite names with ToString(), so renaming a member changes
	/// which atlas sprite is shown.
	/// </summary>
	private enum ThemaSceneTextureNameList
    {
		st_select_800					= 0,
        st_on_800						= 1,
        st_zombie_800					= 2,
        st_geugsi_800					= 3,
        st_geugsi_off_800             	= 4,
        st_mummy_800              		= 5,
        st_mummy_off_800              	= 6,
        st_franken_800                  = 7,
        st_franken_off_800              = 8,
        st_random_800                  	= 9,
        st_random_off_800               = 10, 
		shop_b                          = 11,
        shop_b_on                       = 12,
        tuto_button						= 13,
        tuto_button_on					= 14,
        st_back_frame                   = 15,
		layout_background               = 16,
        TotalCount                      = 17
    
    }

	/// <summary>
	/// These values double as indices into MainRootScript.LevelDesign, spaced nine apart; for
	/// example MummyThema casts to 9 and reads LevelDesign[9].OpenLevel.
	/// </summary>
	public enum ThemaSceneList
    {
		ZombieThema                       = 0,
        MummyThema                        = 9,
        ChineseZombieThema                = 18,
        FrankensteinThema                 = 27,
        AllMonsterThema                   = 36
    }
	
	/// <summary>
	/// Start runs after every Awake, so GUISound and Player only need to exist by then. If either
	/// Find returns null, GetComponent throws here.
	/// </summary>
	void Start ()
	{
		
		GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISoundScript = (GUISound)GUISoundObject.GetComponent(typeof(GUISound));
        GameObject PlayerObject = GameObject.Find("Player");
		PlayerManagerScript = (PlayerManager)PlayerObject.GetComponent(typeof(PlayerManager));
				
	}
	
	/// <summary>
	/// Awake fetches the root and main-menu scripts early, before any Start, because SetThemaPage
	/// and the click handlers read MainRootScript.
	/// </summary>
	void Awake()
	{
		
		GameObject MainRootObject = GameObject.Find("MainRoot");
        MainRootScript = (MainRoot)MainRootObject.GetComponent(typeof(MainRoot));
        
		GameObject ObjMainSelect = GameObject.Find("MainShopGUI");
		UISelectMainSceneScript = (UISelectMainScene)ObjMainSelect.GetComponent(typeof(UISelectMainScene));
						
	}

	public void OnQuestPress ()
	{
		
	}
	
	public void OnQuestClick()
	{
		
	}
	
	/// <summary>
	/// SelectedSprite and ZombieSprite are null until SetThemaPage runs, and null again after
	/// DestroyThemaPage, so pressing outside that window throws.
	/// </summary>
	public void OnZombiePress ()
	{
		
		SelectedSprite.transform.position = ZombieSprite.transform.position;    		
		SelectedSprite.enabled = true;
		
	}
	
	/// <summary>
	/// The order is sound, then clearing the sprite references, then storing the theme, then the
	/// scene change. Anything reached through OnActiveSceneEventChanged that reads
	/// enSelectedThemaScene therefore sees the new value.
	/// </summary>
	public void OnZombieClick ()
	{
		
		GUISoundScript.PlayMainSceneGUIEquipClickSound();

		DestroyThemaPage();

        enSelectedThemaScene = ThemaSceneList.ZombieThema;

		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);
	
	}

    public void OnMummyPress ()
	{
		
		SelectedSprite.transform.position = MummySprite.transform.position;    		
		SelectedSprite.enabled = true;
		
	}
	
	public void OnMummyClick ()
	{
		
		GUISoundScript.PlayMainSceneGUIEquipClickSound();

		DestroyThemaPage();

        enSelectedThemaScene = ThemaSceneList.MummyThema;

		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);

	}

    public void OnChineseZombiePress ()
	{
		
		SelectedSprite.transform.position = ChineseZombieSprite.transform.position;    		
		SelectedSprite.enabled = true;
		
	}

	public void OnChineseZombieClick ()
	{
		
		GUISoundScript.PlayMainSceneGUIEquipClickSound();

		DestroyThemaPage();

        enSelectedThemaScene = ThemaSceneList.ChineseZombieThema;

		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);

	}

    /// <summary>
    /// The button here is named Clone but maps to FrankensteinSprite and FrankensteinThema.
    /// </summary>
    public void OnClonePress ()
	{
		
		SelectedSprite.transform.position = FrankensteinSprite.transform.position;    		
		SelectedSprite.enabled = true;
		
	}

	public void OnCloneClick ()
	{
		
		GUISoundScript.PlayMainSceneGUIEquipClickSound();

		DestroyThemaPage();

        enSelectedThemaScene = ThemaSceneList.FrankensteinThema;

		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);

	}

    public void OnRandomPress ()
	{
		
		SelectedSprite.transform.position = AllMonsterSprite.transform.position;    		
		SelectedSprite.enabled = true;
		
	}

	public void OnRandomClick ()
	{
		
		GUISoundScript.PlayMainSceneGUIEquipClickSound();

		DestroyThemaPage();

        enSelectedThemaScene = ThemaSceneList.AllMonsterThema;

		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);

	}

	/// <summary>
	/// Only hides the highlight and leaves its position, so the next press moves it before showing
	/// it again.
	/// </summary>
	public void OnSelectedRelease ()
	{

		SelectedSprite.enabled = false;
		
	}

	/// <summary>
	/// SetTutorialGame is called before the scene change, so the tutorial state is already set when
	/// the new scene starts.
	/// </summary>
	public void OnTutorialClick ()
	{
		GUISoundScript.PlayMainSceneGUIClickSound();
		DestroyThemaPage();
		MainRootScript.SetTutorialGame();
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.TutorialScene);
	}

	/// <summary>
	/// Same sequence as the Escape path in ThemaSelectUpdate. MainCurrentTab is set before
	/// switching to MainSelectScene so the main menu opens on the key-store tab.
	/// </summary>
	public void OnShopClick ()
	{
		GUISoundScript.PlayMainSceneGUIClickSound();

		PlayerManagerScript.DestoryCharacter();
		DestroyThemaPage();
		MainRootScript.Release();
		UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
	}

	/// <summary>
	/// Each sprite is located by its GameObject name, and a missing object throws at its
	/// GetComponent call.
	/// </summary>
	public void SetThemaPage ()
	{
		
		GameObject ObjSelected = null;
        GameObject ObjZombie = null;
        GameObject ObjChineseZombie = null;
        GameObject ObjMummy = null;
		GameObject ObjFrankenstein = null;
		GameObject ObjAllMonster = null;

		bool bOpen = false;

		ObjSelected = GameObject.Find("ThemaSelectedSprite");
		SelectedSprite = ObjSelected.GetComponent<UISprite>();
		
		// Only the zombie sprite is cached here with no OpenLevel check, so its image stays as set
		// in the scene.
		ObjZombie = GameObject.Find("ThemaZombieSprite");
		ZombieSprite = ObjZombie.GetComponent<UISprite>();
		
		ObjMummy = GameObject.Find("ThemaMummySprite");
        MummySprite = ObjMummy.GetComponent<UISprite>();
        
        // If OpenLevel is true, the normal image such as st_mummy_800 is shown; otherwise the _off
        // variant is shown. Each theme below repeats this pattern against its own LevelDesign
        // index.
        bOpen = MainRootScript.LevelDesign[(int)ThemaSceneList.MummyThema].OpenLevel;
        if (bOpen == true)
        {
            
            MummySprite.spriteName = ThemaSceneTextureNameList.st_mummy_800.ToString();
            
        } 
        else
        {
            
            MummySprite.spriteName = ThemaSceneTextureNameList.st_mummy_off_800.ToString();
            
        }
        
        
        ObjChineseZombie = GameObject.Find("ThemaGuegsiSprite");
        ChineseZombieSprite = ObjChineseZombie.GetComponent<UISprite>();
		
		bOpen = MainRootScript.LevelDesign[(int)ThemaSceneList.ChineseZombieThema].OpenLevel;
        if (bOpen == true)
        {
            
            ChineseZombieSprite.spriteName = ThemaSceneTextureNameList.st_geugsi_800.ToString();
            
        }
        else
        {
            
            ChineseZombieSprite.spriteName = ThemaSceneTextureNameList.st_geugsi_off_800.ToString();
            
        }
        
		ObjFrankenstein = GameObject.Find("ThemaCloneSprite");
        FrankensteinSprite = ObjFrankenstein.GetComponent<UISprite>();
        
        bOpen = MainRootScript.LevelDesign[(int)ThemaSceneList.FrankensteinThema].OpenLevel;
        if (bOpen == true)
        {
            
            FrankensteinSprite.spriteName = ThemaSceneTextureNameList.st_franken_800.ToString();
            
        }
        else
        {
            
            FrankensteinSprite.spriteName = ThemaSceneTextureNameList.st_franken_off_800.ToString();
            
        }
  
		ObjAllMonster = GameObject.Find("ThemaRandomSprite");
        AllMonsterSprite = ObjAllMonster.GetComponent<UISprite>();
        
        bOpen = MainRootScript.LevelDesign[(int)ThemaSceneList.AllMonsterThema].OpenLevel;
        if (bOpen == true)
        {
            
            AllMonsterSprite.spriteName = ThemaSceneTextureNameList.st_random_800.ToString();
            
        }
        else
        {
            
            AllMonsterSprite.spriteName = ThemaSceneTextureNameList.st_random_off_800.ToString();
            
        }   
		
	}
	
	/// <summary>
	/// This only drops the references; the sprite objects stay in the scene, and press handlers
	/// throw until SetThemaPage is called again.
	/// </summary>
	private void DestroyThemaPage ()
	{
		
		SelectedSprite = null;
		ZombieSprite = null;
        ChineseZombieSprite = null;
        MummySprite = null;
		FrankensteinSprite = null;
		AllMonsterSprite = null;
		
	}
	
	/// <summary>
	/// This is not Unity's Update, so it runs only when another script calls it each frame.
	/// GetKeyUp is true only in the frame Escape is released, which is also how Unity reports the
	/// Android back button.
	/// </summary>
	public void ThemaSelectUpdate ()
    {
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            		
			GUISoundScript.PlayMainSceneGUIClickSound();
			
			// The character is destroyed and the root released before the scene switch, matching
			// OnShopClick step for step.
			PlayerManagerScript.DestoryCharacter();
			
			DestroyThemaPage();
			
			MainRootScript.Release();
			
			UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
			
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
            
        }
        
    }

}
