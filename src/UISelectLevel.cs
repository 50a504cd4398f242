/*
 * Drives the nine-slot level select page for the chosen theme. SetSelectLevelPage must run after
 * Awake and before the press and release handlers: it finds the page's sprites and labels by name
 * and sets up each slot from MainRoot.LevelDesign and GameStarCount, starting at the theme's enum
 * value as index. Press handlers move a highlight, click handlers call LevelStartGame, and the
 * back, Escape and shop paths clear the page through DestroySelectLevelPage and MainRoot before
 * raising a scene change. DestroySelectLevelPage only drops references, so the page must be set up
 * again before reuse.
 */
using UnityEngine;

public class UISelectLevel : MonoBehaviour 
{
	// Asset	
	MainRoot				MainRootScript;
	UISelectThema			UISelectThemaScript;
	UISelectMainScene		UISelectMainSceneScript;	
		
	UISprite				SelectedLevelSprite;
	UISprite				SelectedThemaSprite;
	
	UISprite				ThemaLevelSprite;
		
	/// <summary>
	/// Per-slot arrays hold 9 entries; loops run to LevelSetting.LevelCount and LevelGoldStarCount,
	/// which must not exceed 9 and 3.
	/// </summary>
	UISprite[]				LevelSprite = new UISprite[9];
		
	UISprite[]				LockSprite = new UISprite[9];
		
	UISprite[,]				StarSprite = new UISprite[9, 3];
	
	UILabel[]				LevelLabel = new UILabel[9];


	/// <summary>
	/// Theme titles are picked by adding the theme number to st_zombie_800 or st_zombie_off_800, so
	/// both five-name runs must stay contiguous and in the same theme order.
	/// </summary>
	enum SelectLevelTextureNameList
	{
		st_on_800, lev_select_800, lev_back_800, lev__back_on_800, lev_rush_800, lev_rush_4_800, lev_rush_on_800, lev_back_5_800, lev_back_5_on_800, lev__boss_800,
		lev__boss_on_800, lev_lock_800, lev_goldstar_800, shop_b, shop_b_on, lev_Number_800, lev_hyphen_800, level_back_frame, layout_background, st_zombie_800,
		st_mummy_800, st_geugsi_800, st_franken_800, st_random_800,	
		st_zombie_off_800, st_mummy_off_800, st_geugsi_off_800, st_franken_off_800, st_random_off_800,									
		
		TotalCount
	};

	
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Needs MainRoot, MainShopGUI and SelectedThemaGUI in the scene with those components; a
	/// missing object throws here.
	/// </summary>
	void Awake()
	{
		GameObject MainScene = GameObject.Find( "MainRoot" );
		MainRootScript = MainScene.GetComponent<MainRoot>();
		
		GameObject GameObj = GameObject.Find( "MainShopGUI" );
		UISelectMainSceneScript = GameObj.GetComponent<UISelectMainScene>();

		GameObject GameObjt = GameObject.Find( "SelectedThemaGUI" );
		UISelectThemaScript = GameObjt.GetComponent<UISelectThema>();		
	}
	
	
	
	/// <summary>
	/// GetKeyUp is true only on the release frame, so this has effect only if it is called every
	/// frame; Escape takes the same path as OnBackClick.
	/// </summary>
	public void SelectLevelUpdate()
	{		
		// Escape 
		if(Input.GetKeyUp(KeyCode.Escape)) {
			GameObject SoundObject = GameObject.Find( "GUISound" );
			GUISound SoundScript = SoundObject.GetComponent<GUISound>();	
			SoundScript.PlayMainSceneGUIEquipClickSound();			
						
			DestroySelectLevelPage();
			// Release All
			MainRootScript.Release();
			// Event deactivated
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);			
			// Select Theme to return
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);			
		}	
	}

	// Theme select cancel
	public void OnBackPress()
	{
		// Lights the theme highlight while back is held; OnSelectedRelease hides it.
		SelectedThemaSprite.enabled = true;
	}	
	
	// Theme select cancel
	public void OnBackClick()
	{				
		GameObject SoundObject = GameObject.Find( "GUISound" );
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();	
		SoundScript.PlayMainSceneGUIEquipClickSound();			
				
		DestroySelectLevelPage();		
		// Release All
		MainRootScript.Release();
		// Event deactivated
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);			
		// Select Theme to return
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);				
	}	
	
	// Shop Click
	public void OnShopClick()
	{
		GameObject GameObj = GameObject.Find("Player");
		PlayerManager PlayerManagerScript = GameObj.GetComponent<PlayerManager>();		
		// Removes the player character before leaving, which the back path does not do;
		// MainCurrentTab is then set to KeyStoreTab before the scene change is raised.
		PlayerManagerScript.DestoryCharacter();
				
		DestroySelectLevelPage();		
						
		// Release All
		MainRootScript.Release();
		
		// Enter Shop
		UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
																
		// Event deactivated
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);						
		// Select MainScene to Shop
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
	}	
	
	// no active all selected level sprite
	public void OnSelectedRelease()
	{
		// Pairs with OnBackPress and the OnLevelPress handlers to clear both highlights.
		SelectedThemaSprite.enabled = false;
		SelectedLevelSprite.enabled = false;
	}
	
		
	// Level press 1
	public void OnLevelPress1()
	{
		// Every press handler moves the one shared highlight onto its slot; slot n uses index n-1.
		SelectedLevelSprite.transform.position = LevelSprite[0].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 2
	public void OnLevelPress2()
	{
		SelectedLevelSprite.transform.position = LevelSprite[1].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 3
	public void OnLevelPress3()
	{
		SelectedLevelSprite.transform.position = LevelSprite[2].transform.position;
		SelectedLevelSprite.enabled = true;
	}	

	// Level press 4
	public void OnLevelPress4()
	{
		SelectedLevelSprite.transform.position = LevelSprite[3].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 5
	public void OnLevelPress5()
	{
		SelectedLevelSprite.transform.position = LevelSprite[4].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 6
	public void OnLevelPress6()
	{
		SelectedLevelSprite.transform.position = LevelSprite[5].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 7
	public void OnLevelPress7()
	{
		SelectedLevelSprite.transform.position = LevelSprite[6].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 8
	public void OnLevelPress8()
	{
		SelectedLevelSprite.transform.position = LevelSprite[7].transform.position;
		SelectedLevelSprite.enabled = true;
	}

	// Level press 9
	public void OnLevelPress9()
	{
		SelectedLevelSprite.transform.position = LevelSprite[8].transform.position;
		SelectedLevelSprite.enabled = true;
	}
	
	
	
	
	public void OnLevelClick1()
	{
		// Click handlers pass the zero-based slot index.
		LevelStartGame(0);	
	}

	public void OnLevelClick2()
	{
		LevelStartGame(1);	
	}

	public void OnLevelClick3()
	{
		LevelStartGame(2);	
	}

	public void OnLevelClick4()
	{
		LevelStartGame(3);	
	}
	
	public void OnLevelClick5()
	{
		LevelStartGame(4);	
	}	

	public void OnLevelClick6()
	{
		LevelStartGame(5);	
	}

	public void OnLevelClick7()
	{
		LevelStartGame(6);	
	}

	public void OnLevelClick8()
	{
		LevelStartGame(7);	
	}
	
	public void OnLevelClick9()
	{
		LevelStartGame(8);	
	}	
	
	
	
	// Select Level and Game Start
	public void LevelStartGame(int nLevel)
	{
		// Level index is the theme enum's numeric value plus the slot, so a theme value of 9 and
		// slot index 2 read LevelDesign[11].
		int nLevelState = (int)UISelectThemaScript.enSelectedThemaScene+nLevel;
		
		// Open level
		if(MainRootScript.LevelDesign[nLevelState].OpenLevel == true) {			
						
			GameObject SoundObject = GameObject.Find( "GUISound" );
			GUISound SoundScript = SoundObject.GetComponent<GUISound>();	
			SoundScript.PlayMainSceneGUIEquipClickSound();			
						
			DestroySelectLevelPage();				
			
			// Inquiry to 'GameDesign'
			// SetStartGame + ChangeScene
			MainRootScript.SetStartGame(nLevelState);	
			
			// Runs after DestroySelectLevelPage has cleared the page's references, so the
			// collection and unload can free what the page held.
			System.GC.Collect();
		    Resources.UnloadUnusedAssets();
		}		
		
		// Lock Level
		else {
			// A locked slot only plays the cancel sound and leaves the page in place.
			GameObject SoundObject = GameObject.Find("GUISound");
			GUISound SoundScript = SoundObject.GetComponent<GUISound>();	
			SoundScript.CancelSound();	
		}
	}
		
	
	// Level Select Page
	public void SetSelectLevelPage()
	{
		GameObject GameObj = null;
		
		// Baggage of Selected Level
		GameObj = GameObject.Find( "SelectedLevelSprite" );
		SelectedLevelSprite = GameObj.GetComponent<UISprite>();	
		SelectedLevelSprite.enabled = false;		
		
		// Theme inactivated selected
		GameObj = GameObject.Find( "LevelSelectedThemaSprite" );
		SelectedThemaSprite = GameObj.GetComponent<UISprite>();	
		SelectedThemaSprite.enabled = false;			

		// Theme Sprite
		GameObj = GameObject.Find( "LevelThemaSprite" );
		ThemaLevelSprite = GameObj.GetComponent<UISprite>();	
		
		// Objects are found by name: LevelSprite, LevelLock and LevelLabel with the slot number,
		// and LevelStar{star}_{slot}, so LevelStar2_5 is the second star of slot 5. Locks, labels
		// and stars start hidden.
		for(int i=0;i<(int)LevelSetting.LevelCount;i++) {			
			string strPath = "LevelSprite"+(i+1).ToString();
			GameObj = GameObject.Find(strPath);
			LevelSprite[i] = GameObj.GetComponent<UISprite>();						

			
			strPath = "LevelLock"+(i+1).ToString();
			GameObj = GameObject.Find(strPath);
			LockSprite[i] = GameObj.GetComponent<UISprite>();		
			LockSprite[i].enabled = false;
	
		
			strPath = "LevelLabel"+(i+1).ToString();
			GameObj = GameObject.Find(strPath);
			LevelLabel[i] = GameObj.GetComponent<UILabel>();		
			LevelLabel[i].enabled = false;

			for(int j=0;j<(int)LevelSetting.LevelGoldStarCount;j++) {
				strPath = "LevelStar"+(j+1).ToString()+"_"+(i+1).ToString();
				GameObj = GameObject.Find(strPath);
				StarSprite[i, j] = GameObj.GetComponent<UISprite>();	
				StarSprite[i, j].enabled = false;	
			}	
		}
		
			// Theme title
		int nThemaId = (int)UISelectThemaScript.enSelectedThemaScene/9;
		
		// Open state
		if(MainRootScript.LevelDesign[nThemaId*9].OpenLevel) {
			// nThemaId is the enum value divided by 9, so 18 gives 2 and picks st_geugsi_800; a
			// theme counts as open when its first level is open.
			SelectLevelTextureNameList LevelTextureName = SelectLevelTextureNameList.st_zombie_800+nThemaId;
			ThemaLevelSprite.spriteName = LevelTextureName.ToString();						
		}
		// Closed state
		else {
			// First theme.
			if(nThemaId == 0) {
				// The first theme shows its lit title even when closed.
				ThemaLevelSprite.spriteName = SelectLevelTextureNameList.st_zombie_800.ToString();						
			}
			
			// Second subsequent.
			else {
				// Other closed themes take the off title at the same offset.
				SelectLevelTextureNameList LevelTextureName = SelectLevelTextureNameList.st_zombie_off_800+nThemaId;
				ThemaLevelSprite.spriteName = LevelTextureName.ToString();						
			}
		}
		                                                
		
		// Label number per theme: 1 to 5, and 0 for any other value; slot 4 of the mummy theme
		// reads "2 - 4".
		int nThemaState = 0;
		switch(this.UISelectThemaScript.enSelectedThemaScene) {			
		case UISelectThema.ThemaSceneList.ZombieThema:				
			nThemaState = 1;
		break;		
		case UISelectThema.ThemaSceneList.MummyThema:
			nThemaState = 2;
		break;
		case UISelectThema.ThemaSceneList.ChineseZombieThema:
			nThemaState = 3;				
		break;
		case UISelectThema.ThemaSceneList.FrankensteinThema:
			nThemaState = 4;
		break;
		case UISelectThema.ThemaSceneList.AllMonsterThema:
			nThemaState = 5;				
		break;					
		}
		
		int nLevel = (int)UISelectThemaScript.enSelectedThemaScene;
		// Level Sprite
		for(int i=0;i<(int)LevelSetting.LevelCount;i++) {			
			
			// Slot artwork priority is boss, then rush, then bonus, then normal; only normal slots
			// get a text label.
			bool bNormal = false;
			
			// Boss
			if(MainRootScript.LevelDesign[nLevel].BossMonster) {				
				LevelSprite[i].spriteName = SelectLevelTextureNameList.lev__boss_800.ToString();
			}
			
			// Rush
			else if(MainRootScript.LevelDesign[nLevel].RushGameMode == true) {				
				// First theme only
				if(nLevel < 9) {
					// Indices below 9 are the first theme, which has its own rush sprite.
					LevelSprite[i].spriteName = SelectLevelTextureNameList.lev_rush_4_800.ToString();
				}
				
				// Other themes
				else {
					LevelSprite[i].spriteName = SelectLevelTextureNameList.lev_rush_800.ToString();
				}
			}
				
			// Bonus
			else if(MainRootScript.LevelDesign[nLevel].BonusGameMode == true) {				
				LevelSprite[i].spriteName = SelectLevelTextureNameList.lev_back_5_800.ToString();	
			}
			else {
				bNormal = true;				
				LevelSprite[i].spriteName = SelectLevelTextureNameList.lev_back_800.ToString();
			}
			
			
			// Locked slots show only the lock; open ones get a label if normal and as many gold
			// stars as GameStarCount records, at most 3.
			if(MainRootScript.LevelDesign[nLevel].OpenLevel == false) {
				LockSprite[i].enabled = true;
			}
			
			// If it is open.
			else {
				
				// Theme-level features
				if(bNormal == true) {
					LevelLabel[i].text = nThemaState.ToString()+" - "+(i+1).ToString();
					LevelLabel[i].enabled = true;
				}
				
				for(int j=0;j<MainRootScript.GameStarCount[nLevel];j++) {
					StarSprite[i, j].enabled = true;
				}
			}
			
			// nLevel walks from the theme's base index, so slot i reads LevelDesign[base + i].
			nLevel++;
		}
	}
	
	/// <summary>
	/// Only clears references; the scene objects themselves stay in place.
	/// </summary>
	public void DestroySelectLevelPage()
	{
		// Baggage of Selected Level
		SelectedLevelSprite = null;
		
		// Theme inactivated selected
		SelectedThemaSprite = null;

		// Theme Title
		ThemaLevelSprite = null;
		
		for(int i=0;i<(int)LevelSetting.LevelCount;i++) {			
			LevelSprite[i] = null;
			LockSprite[i] = null;
			LevelLabel[i] = null;
			for(int j=0;j<(int)LevelSetting.LevelGoldStarCount;j++) {
				StarSprite[i, j] = null;
			}	
		}
	}
	
		
}
