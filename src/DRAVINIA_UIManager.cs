/*
 * Builds, shows and tears down the game's NGUI screens in response to scene and main-game events
 * raised by the MainRoot object, and forwards each frame's update to the script of the screen that
 * is current. On the first MainSelectScene event, SetGUIPrefab loads every screen prefab from
 * Resources into a dictionary of inactive templates. Each later scene event copies the matching
 * template, points its buttons at a fixed controller object, gives its anchors and stretchers the
 * UI camera, parents it under the camera and asks that controller's script to set up the page.
 * Full scene changes destroy the old pages through DestroyGUIPrefab first, while the menu,
 * success, failed and reconnect screens are layered over the running game.
 */
using UnityEngine;
using System.Collections.Generic;


public class DRAVINIA_UIManager : MonoBehaviour 
{
	/// <summary>
	/// Each name except TotalCount is both the file name loaded from Resources under strPath and
	/// the string key into DicGameGUIPrefab, so renaming a member also renames the asset that must
	/// exist.
	/// </summary>
	private enum GUIPrefabName
	{
		MainShopPrefab, SelectedThemaPrefab, SelectedLevelPrefab,
		MainGamePrefab, GameWaitPrefab, MainMenuPrefab, LoadingPanelPrefab,
		SuccessPrefab, FailedPrefab, ReconnectPrefab, TutorialPrefab,
		TotalCount
	};
	
	const string strPath = "Prefabs/GUIPrefab/";
	/// <summary>
	/// Set true at the end of SetGUIPrefab so the loading runs once; a second run would call
	/// Dictionary.Add with existing keys, which throws ArgumentException.
	/// </summary>
	bool PreLoading = false;
	
	MainRoot MainRootScript;
	UIMainGame UIMainGameScript;
	UISelectLevel UISelectLevelScript;
	UIMenu UIMenuScript;
	UISelectThema UISelectThemaScript;
	UISuccess UISuccessScript;
	UIFailed UIFailedScript;
	UISelectMainScene UISelectMainSceneScript;
	UIMainGameWait UIMainGameWaitScript;
	UIReconnect UIReconnectScript;
	
	GameObject PreLoadingObject;
	
	UIPanel MainGamePanel;
	UIPanel MainGameWaitPanel;
	public UIPanel LoadingPanel;
	
	/// <summary>
	/// Live copies of the screens; null means the screen is not built, and every branch tests these
	/// fields so a repeated event never builds a second copy.
	/// </summary>
	GameObject MainShopPrefab;
	GameObject SelectedThemaPrefab;
	GameObject SelectedLevelPrefab;
	GameObject MainGamePrefab;
	GameObject GameWaitPrefab;
	GameObject SuccessPrefab;
	GameObject MainMenuPrefab;
	GameObject FailedPrefab;
	GameObject ReconnectPrefab;
	GameObject LoadingPanelPrefab;
	GameObject TutorialPrefab;

	/// <summary>
	/// Filled only by SetGUIPrefab, which runs only on MainSelectScene, so every other branch and
	/// CreateTutorialPrefab rely on that event having come first or the lookup throws
	/// KeyNotFoundException. Values are inactive copies parented under PreLoadingObject and serve
	/// as templates for Instantiate.
	/// </summary>
	Dictionary <string, GameObject > DicGameGUIPrefab = new Dictionary<string, GameObject>();
	
	GameObject UiCameraObject;
	public Camera UiCamera;

	/// <summary>
	/// Controller objects: Awake takes each one's page script from them, and the built screens'
	/// UIButtonMessage components are retargeted to them so clicks reach that script.
	/// </summary>
	public GameObject MainShopObject;
	public GameObject SelectedThemaObject;
	public GameObject SelectedLevelObject;
	public GameObject MainGameObject;
	public GameObject MainGameWaitObject;
	public GameObject SuccessObject;
	public GameObject FailedObject;
	public GameObject MainMenuObject;
	public GameObject ReconnectObject;
	
	void Start () 
	{		
		
	}
	
	// Use this for initialization
	void Awake () 
	{
		// The three scene objects are looked up by exact name; if MainRoot is missing, Root is
		// null and the GetComponent call throws at once.
		GameObject Root = GameObject.Find("MainRoot");
		MainRootScript = Root.GetComponent<MainRoot>();
		
		UiCameraObject = GameObject.Find("Camera");
		PreLoadingObject = GameObject.Find("PreLoadingObject");
		
		// After these subscriptions, every scene or main-game change on MainRoot reaches this
		// object, so MainRoot must already exist when Awake runs.
		MainRootScript.ActiveSceneEventChanged +=
			new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		
		MainRootScript.ActiveMainGameEventChanged +=
			new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		
		// Each controller field must be set before Awake, because GetComponent is called on it
		// directly.
		UISelectMainSceneScript = MainShopObject.GetComponent<UISelectMainScene>();
		UISelectThemaScript = SelectedThemaObject.GetComponent<UISelectThema>();
		UISelectLevelScript = SelectedLevelObject.GetComponent<UISelectLevel>();
		UIMainGameScript = MainGameObject.GetComponent<UIMainGame>();
		UIMainGameWaitScript = MainGameWaitObject.GetComponent<UIMainGameWait>();
		UISuccessScript = SuccessObject.GetComponent<UISuccess>();
		UIMenuScript = MainMenuObject.GetComponent<UIMenu>();
		UIFailedScript = FailedObject.GetComponent<UIFailed>();
		UIReconnectScript = ReconnectObject.GetComponent<UIReconnect>();
	}
	
	/// <summary>
	/// When a wait phase starts, the built game page is released through its script but not
	/// destroyed, so it can be reused without copying the template again.
	/// </summary>
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(reason == MainRoot.MainGameEventChangeReason.StartWait ||
		   reason == MainRoot.MainGameEventChangeReason.StartRushWait)
		{
			if(MainGamePrefab != null)
			{
				UIMainGameScript.Release();
			}
		}
	}
	
	/// <summary>
	/// Handles one scene change per call. For most reasons it copies a template, wires buttons,
	/// anchors and stretchers, parents the copy under the UI camera and calls the page's Set
	/// method. For example, MainGameScene, then MenuScene, then MainGameScene: the first builds the
	/// game and wait pages, MenuScene disables their panels and adds the menu, and the second finds
	/// MainGamePrefab set, so it only destroys the menu; in this class, only ShowMainGame enables
	/// those panels again.
	/// </summary>
	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		// The reconnect popup toggles: the first event builds it, a repeated event while it exists
		// only calls ReleaseReconnectPage, and DestroyReconnectPopup removes it.
		if(reason == MainRoot.SceneEventChangeReason.PopupEventScene)
		{
			if(ReconnectPrefab == null)
			{	
				// The template is inactive, so the copy is inactive too and has to be activated
				// explicitly.
				ReconnectPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.ReconnectPrefab.ToString()]);
				ReconnectPrefab.SetActive(true);

				// Button messages go to the controller object, not to the copy, so the copy's own
				// scripts are never the click receivers.
				UIButtonMessage[] btn = ReconnectPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = ReconnectObject;
				}
				
				// Anchors and stretchers lay out against the UI camera given here; without it they
				// would not follow that camera's view.
				UIAnchor[] Anchor = ReconnectPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = ReconnectPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}			
				
				
				// Setting the world position before parenting leaves a local position of zero
				// under the camera, because assigning transform.parent keeps the world position.
				ReconnectPrefab.transform.position = UiCameraObject.transform.position;
				ReconnectPrefab.transform.parent = UiCameraObject.transform;
				Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
				// Assigning transform.parent keeps world scale by changing local scale, so the
				// scale is reset afterwards to keep the page at unit scale relative to the camera.
				ReconnectPrefab.transform.localScale = scale;

				UIReconnectScript.SetReconnectPage();	
			}
			else
			{
				// This path keeps the popup alive; only its page state is released.
				UIReconnectScript.ReleaseReconnectPage();	
			}
		}
		else if(reason == MainRoot.SceneEventChangeReason.MainGameScene ||
		   reason == MainRoot.SceneEventChangeReason.RushMainGameScene ||
		   reason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			// A null MainGamePrefab means the game screen is not built yet: every other page is
			// destroyed and the game page is built fresh. When it is already built, only the wait
			// overlay and the menu are handled, in the else branch.
			if(MainGamePrefab == null)
			{	
				// Clearing first also clears GameWaitPrefab, so the wait-page check below always
				// finds it null on this path.
				DestroyGUIPrefab();
				MainGamePrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.MainGamePrefab.ToString()]);
				MainGamePrefab.SetActive(true);
				UIButtonMessage[] btn = MainGamePrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = MainGameObject;
				}
								
				UIAnchor[] Anchor = MainGamePrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = MainGamePrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}				
				
				// The first UIPanel found is stored as the panel that MenuScene disables and
				// ShowMainGame enables; the prefab must hold at least one UIPanel or the index
				// throws.
				UIPanel[] panel = MainGamePrefab.GetComponentsInChildren<UIPanel>();
				MainGamePanel = panel[0];

				MainGamePrefab.transform.position = UiCameraObject.transform.position;
				MainGamePrefab.transform.parent = UiCameraObject.transform;
				Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
				MainGamePrefab.transform.localScale = scale;

				UIMainGameScript.SetMainGamePage();
				// Tutorials get the game page without the wait overlay.
				if(reason != MainRoot.SceneEventChangeReason.TutorialScene)
				{	
					if(GameWaitPrefab == null)
					{	
						GameWaitPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.GameWaitPrefab.ToString()]);
						GameWaitPrefab.SetActive(true);
						btn = GameWaitPrefab.GetComponentsInChildren<UIButtonMessage>();
						for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
						{
							btn[j].target = MainGameWaitObject;
						}
						
						Anchor = GameWaitPrefab.GetComponentsInChildren<UIAnchor>();
						for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
						{
							Anchor[j].uiCamera = UiCamera;
						}
						
						stretch = GameWaitPrefab.GetComponentsInChildren<UIStretch>();
						for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
						{
							stretch[j].uiCamera = UiCamera;
						}				
					}
					
					UIPanel[] panelGame = GameWaitPrefab.GetComponentsInChildren<UIPanel>();
					MainGameWaitPanel = panelGame[0];
					
					GameWaitPrefab.transform.position = UiCameraObject.transform.position;
					GameWaitPrefab.transform.parent = UiCameraObject.transform;
					scale = new Vector3(1.0f, 1.0f, 1.0f);
					GameWaitPrefab.transform.localScale = scale;
					
					UIMainGameWaitScript.SetMainGameWaitPage();
				}
			}
			else
			{	
				// Coming back from the menu or a popup: a missing wait overlay is built, except in
				// the tutorial, and its panel is stored for ShowMainGame.
				if(reason != MainRoot.SceneEventChangeReason.TutorialScene)
				{	
					if(GameWaitPrefab == null)
					{	
						GameWaitPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.GameWaitPrefab.ToString()]);
						GameWaitPrefab.SetActive(true);
						UIButtonMessage[] btn = GameWaitPrefab.GetComponentsInChildren<UIButtonMessage>();
						for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
						{
							btn[j].target = MainGameWaitObject;
						}
						
						UIAnchor[] Anchor = GameWaitPrefab.GetComponentsInChildren<UIAnchor>();
						for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
						{
							Anchor[j].uiCamera = UiCamera;
						}
						
						UIStretch[] stretch = GameWaitPrefab.GetComponentsInChildren<UIStretch>();
						for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
						{
							stretch[j].uiCamera = UiCamera;
						}				
						
						UIPanel[] panel = GameWaitPrefab.GetComponentsInChildren<UIPanel>();
						MainGameWaitPanel = panel[0];
						
						GameWaitPrefab.transform.position = UiCameraObject.transform.position;
						GameWaitPrefab.transform.parent = UiCameraObject.transform;
						Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
						GameWaitPrefab.transform.localScale = scale;
						
						UIMainGameWaitScript.SetMainGameWaitPage();
					}
				}

				// The menu was layered over the game, so returning to a game scene removes it
				// through its script before destroying it.
				if(MainMenuPrefab != null)
				{
					UIMenuScript.DestroyMenuPage();
					Destroy (MainMenuPrefab);
					MainMenuPrefab = null;
				}
			}
		}
		else if(reason == MainRoot.SceneEventChangeReason.LevelSelectScene)
		{
			// Full scene change: all pages are destroyed, and the loading panel, which
			// DestroyGUIPrefab keeps, is moved to local z of 4 and enabled again before the level
			// page is built.
			DestroyGUIPrefab();

			// LoadingPanel must already be set, either as a public field or by an earlier
			// MainSelectScene; otherwise this line throws.
			Vector3 position = LoadingPanel.transform.localPosition;
			position.z = 4.0f;
			LoadingPanel.transform.localPosition = position;
			LoadingPanel.enabled = true;

			// After DestroyGUIPrefab the field is always null, so a new copy is always built here;
			// the positioning below runs on that copy.
			if(SelectedLevelPrefab == null)
			{
				SelectedLevelPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.SelectedLevelPrefab.ToString()]);
				SelectedLevelPrefab.SetActive(true);
				UIButtonMessage[] btn = SelectedLevelPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = SelectedLevelObject;
				}
				
				UIAnchor[] Anchor = SelectedLevelPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = SelectedLevelPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}								
			}

			SelectedLevelPrefab.transform.position = UiCameraObject.transform.position;
			SelectedLevelPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			SelectedLevelPrefab.transform.localScale = scale;
			
			UISelectLevelScript.SetSelectLevelPage();			
		}
		else if(reason == MainRoot.SceneEventChangeReason.SecondStageScene)
		{
		}
		else if(reason == MainRoot.SceneEventChangeReason.MainSelectScene)
		{
			// Loading must come before any template lookup, and this is the only branch that
			// loads, so MainSelectScene has to be the first scene event that needs a page.
			SetGUIPrefab();

			DestroyGUIPrefab();

			if(MainShopPrefab == null)
			{
				MainShopPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.MainShopPrefab.ToString()]);
				MainShopPrefab.SetActive(true);
				UIButtonMessage[] btn = MainShopPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = MainShopObject;
				}
				
				UIAnchor[] Anchor = MainShopPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = MainShopPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}								
			}

			// The loading panel copy is built once and is never destroyed by DestroyGUIPrefab;
			// later visits only move it to local z of 4 and enable it. Only anchors are wired
			// here, not stretchers or buttons.
			if(LoadingPanelPrefab == null)
			{
				LoadingPanelPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.LoadingPanelPrefab.ToString()]);

				UIAnchor[] Anchor = LoadingPanelPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}

				LoadingPanelPrefab.transform.position = UiCameraObject.transform.position;
				LoadingPanelPrefab.transform.parent = UiCameraObject.transform;
				Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
				LoadingPanelPrefab.transform.localScale = scale;
				LoadingPanelPrefab.SetActive(true);

				// Overwrites the public LoadingPanel with the copy's first UIPanel, so every other
				// branch that uses LoadingPanel works on this copy from here on.
				LoadingPanel = LoadingPanelPrefab.GetComponentInChildren<UIPanel>();
			}
			else
			{
				Vector3 position = LoadingPanel.transform.localPosition;
				position.z = 4.0f;
				LoadingPanel.transform.localPosition = position;
				LoadingPanel.enabled = true;
			}


			MainShopPrefab.transform.position = UiCameraObject.transform.position;
			MainShopPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scaleMainShop = new Vector3(1.0f, 1.0f, 1.0f);
			MainShopPrefab.transform.localScale = scaleMainShop;
			
			// Every child panel named exactly "Panel_Popup" is disabled and handed to the page
			// script; if several match, the last one found is kept.
			UIPanel[] panel = MainShopPrefab.GetComponentsInChildren<UIPanel>();


			for(int i = 0; i < panel.Length; i++)
			{
				if(panel[i].gameObject.name == "Panel_Popup")
				{
					panel[i].enabled = false;
					UISelectMainSceneScript.PopupPanel = panel[i];
				}
			}
			
			UISelectMainSceneScript.SetMainSelectPage();			
		}
		else if(reason == MainRoot.SceneEventChangeReason.ThemaSelectScene)
		{
			// Same order as LevelSelectScene: clear the pages, enable the loading panel again,
			// then build the theme page.
			DestroyGUIPrefab();

			Vector3 position = LoadingPanel.transform.localPosition;
			position.z = 4.0f;
			LoadingPanel.transform.localPosition = position;
			LoadingPanel.enabled = true;

			if(SelectedThemaPrefab == null)
			{
				SelectedThemaPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.SelectedThemaPrefab.ToString()]);
				SelectedThemaPrefab.SetActive(true);
				UIButtonMessage[] btn = SelectedThemaPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = SelectedThemaObject;
				}
				
				UIAnchor[] Anchor = SelectedThemaPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = SelectedThemaPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}				
				
			}

			SelectedThemaPrefab.transform.position = UiCameraObject.transform.position;
			SelectedThemaPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			SelectedThemaPrefab.transform.localScale = scale;
			
			UISelectThemaScript.SetThemaPage();			
		}	
		else if(reason == MainRoot.SceneEventChangeReason.MenuScene)
		{
			// The game and wait pages are hidden by disabling their panels rather than destroyed,
			// so the game state under the menu survives.
			if(MainGamePrefab != null)
			{
				MainGamePanel.enabled = false;
			}

			if(GameWaitPrefab != null)
			{
				MainGameWaitPanel.enabled = false;
			}

			// The menu copy is reused if it exists; the option panel lookup and positioning below
			// run on every menu event either way.
			if(MainMenuPrefab == null)
			{
				MainMenuPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.MainMenuPrefab.ToString()]);
				MainMenuPrefab.SetActive(true);
				UIButtonMessage[] btn = MainMenuPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = MainMenuObject;
				}
				
				UIAnchor[] Anchor = MainMenuPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = MainMenuPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}
			}
			
			// Child panels named "Panel_Option" start disabled and are handed to the menu script;
			// if several match, the last one found is kept.
			UIPanel[] panel = MainMenuPrefab.GetComponentsInChildren<UIPanel>();
			for(int i = 0; i < panel.Length; i++)
			{
				if(panel[i].gameObject.name == "Panel_Option")
				{
					panel[i].enabled = false;
					UIMenuScript.OptionPanel = panel[i];
				}
			}

			MainMenuPrefab.transform.position = UiCameraObject.transform.position;
			MainMenuPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			MainMenuPrefab.transform.localScale = scale;

			UIMenuScript.SetMenuPage();
		}
		else if(reason == MainRoot.SceneEventChangeReason.SuccessScene)
		{			
			// Success and failed pages are overlays: nothing is destroyed first, and Update keeps
			// calling MainGameUpdate under them.
			if(SuccessPrefab == null)
			{	
				SuccessPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.SuccessPrefab.ToString()]);
				SuccessPrefab.SetActive(true);
				UIButtonMessage[] btn = SuccessPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = SuccessObject;
				}
				
				UIAnchor[] Anchor = SuccessPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = SuccessPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}				
				
			}
			
			SuccessPrefab.transform.position = UiCameraObject.transform.position;
			SuccessPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			SuccessPrefab.transform.localScale = scale;
			
			UISuccessScript.SetSuccessPage();			
			// Called after the result page is set up, once per event, even when the page copy was
			// reused.
			UIMainGameScript.ReleaseDebuff();
		}
		else if(reason == MainRoot.SceneEventChangeReason.FailedScene)
		{
			if(FailedPrefab == null)
			{	
				FailedPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.FailedPrefab.ToString()]);
				FailedPrefab.SetActive(true);
				UIButtonMessage[] btn = FailedPrefab.GetComponentsInChildren<UIButtonMessage>();
				for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
				{
					btn[j].target = FailedObject;
				}
				
				UIAnchor[] Anchor = FailedPrefab.GetComponentsInChildren<UIAnchor>();
				for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
				{
					Anchor[j].uiCamera = UiCamera;
				}
				
				UIStretch[] stretch = FailedPrefab.GetComponentsInChildren<UIStretch>();
				for(int j = 0, jmax = stretch.Length ; j < jmax ; j++)
				{
					stretch[j].uiCamera = UiCamera;
				}				
			}
			
			FailedPrefab.transform.position = UiCameraObject.transform.position;
			FailedPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			FailedPrefab.transform.localScale = scale;
			
			UIFailedScript.SetFailedPage();			
			UIMainGameScript.ReleaseDebuff();
		}		
	}

	/// <summary>
	/// Copies each prefab from Resources once and keeps the copies inactive under PreLoadingObject;
	/// Instantiate's result is cast to GameObject, so a missing asset makes Instantiate fail before
	/// anything is stored for it.
	/// </summary>
	void SetGUIPrefab()
	{
		if(PreLoading == true)
			return;
		
		GameObject gameGUI;
		// The keys are the same enum strings the handler uses for lookup, so a key and its asset
		// path always share one name.
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.MainGamePrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.MainGamePrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.GameWaitPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.GameWaitPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.SelectedLevelPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.SelectedLevelPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.MainShopPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.MainShopPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.SelectedThemaPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.SelectedThemaPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.MainMenuPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.MainMenuPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.SuccessPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.SuccessPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.FailedPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.FailedPrefab.ToString(), gameGUI);

		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.LoadingPanelPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.LoadingPanelPrefab.ToString(), gameGUI);

		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.ReconnectPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.ReconnectPrefab.ToString(), gameGUI);
		
		gameGUI = (GameObject)Instantiate (Resources.Load(strPath + GUIPrefabName.TutorialPrefab.ToString()));
		gameGUI.SetActive(false);
		gameGUI.transform.parent = PreLoadingObject.transform;
		DicGameGUIPrefab.Add(GUIPrefabName.TutorialPrefab.ToString(), gameGUI);

		// Set only after all eleven adds succeed; if one load fails first, the flag stays false
		// and a retry would throw on the keys already added.
		PreLoading = true;
	}
	
	/// <summary>
	/// Destroys every scene page that exists, calling its script's destroy method before Destroy so
	/// the script can drop its references, then nulls the field. The reconnect popup, loading
	/// panel, tutorial page and the templates are left alone.
	/// </summary>
	public void DestroyGUIPrefab()
	{
		// The theme and level pages have no script teardown call here; only their objects are
		// destroyed.
		if(MainShopPrefab != null)
		{
			UISelectMainSceneScript.DestroySelectMainPage();
			Destroy (MainShopPrefab);
			MainShopPrefab = null;
		}

		if(SelectedThemaPrefab != null)
		{
			Destroy (SelectedThemaPrefab);
			SelectedThemaPrefab = null;
		}

		if(SelectedLevelPrefab != null)
		{
			Destroy (SelectedLevelPrefab);
			SelectedLevelPrefab = null;
		}

		// The stored panels are nulled together with their pages so that ShowMainGame and
		// MenuScene, which check the page fields, never touch destroyed panels.
		if(MainGamePrefab != null)
		{
			UIMainGameScript.DestroyMainGamePage();
			MainGamePanel = null;
			Destroy (MainGamePrefab);
			MainGamePrefab = null;
		}
		
		if(GameWaitPrefab != null)
		{
			UIMainGameWaitScript.DestroyWaitPage();
			MainGameWaitPanel = null;
			Destroy (GameWaitPrefab);
			GameWaitPrefab = null;
		}
		
		if(MainMenuPrefab != null)
		{
			UIMenuScript.DestroyMenuPage();
			Destroy (MainMenuPrefab);
			MainMenuPrefab = null;
		}
		
		if(SuccessPrefab != null)
		{
			UISuccessScript.DestroySuccessPage();
			Destroy (SuccessPrefab);
			SuccessPrefab = null;
		}
		
		if(FailedPrefab != null)
		{
			UIFailedScript.DestroyFailedPage();
			Destroy (FailedPrefab);
			FailedPrefab = null;
		}
	}

	/// <summary>
	/// Forwards the frame to the current screen's script, chosen by MainRoot's current scene
	/// reason; reasons without a case, such as PopupEventScene, update nothing.
	/// </summary>
	void Update()
	{		
		switch(MainRootScript.MainSceneEventReason)
		{
		case MainRoot.SceneEventChangeReason.MainSelectScene:
			UISelectMainSceneScript.MainSceneUpdate();
			break;
			
		case MainRoot.SceneEventChangeReason.ThemaSelectScene:
			UISelectThemaScript.ThemaSelectUpdate();
			break;
			
		// The tutorial runs on the main game page, so it shares that page's update.
		case MainRoot.SceneEventChangeReason.TutorialScene:
		case MainRoot.SceneEventChangeReason.MainGameScene:
		case MainRoot.SceneEventChangeReason.RushMainGameScene:
			UIMainGameScript.MainGameUpdate();
			break;
			
		case MainRoot.SceneEventChangeReason.LevelSelectScene:
			UISelectLevelScript.SelectLevelUpdate();
			break;
			
		case MainRoot.SceneEventChangeReason.SecondStageScene:
			break;
			
		case MainRoot.SceneEventChangeReason.MenuScene:
			UIMenuScript.MenuUpdate();
			break;
			
		// The game keeps updating beneath the success overlay, then the overlay updates.
		case MainRoot.SceneEventChangeReason.SuccessScene:
			UIMainGameScript.MainGameUpdate();
			UISuccessScript.SuccessUpdate();
			break;
			
		case MainRoot.SceneEventChangeReason.FailedScene:
			UIMainGameScript.MainGameUpdate();
			UIFailedScript.FailedUpdate();
			break;
		}
	}
	
	/// <summary>
	/// Builds the tutorial overlay once; its buttons send to the MainRoot object, not to a page
	/// controller, and it disables the loading panel, so LoadingPanel must be set by then.
	/// </summary>
	public void CreateTutorialPrefab()
	{
		if(TutorialPrefab == null)
		{	
			TutorialPrefab = (GameObject)Instantiate (DicGameGUIPrefab[GUIPrefabName.TutorialPrefab.ToString()]);
			TutorialPrefab.SetActive(true);
			GameObject Root = GameObject.Find("MainRoot");
			// MainRoot is looked up again by name rather than reused from MainRootScript.
			UIButtonMessage[] btn = TutorialPrefab.GetComponentsInChildren<UIButtonMessage>();
			for(int j = 0, jmax = btn.Length ; j < jmax ; j++)
			{
				btn[j].target = Root;
			}
			
			UIAnchor[] Anchor = TutorialPrefab.GetComponentsInChildren<UIAnchor>();
			for(int j = 0, jmax = Anchor.Length ; j < jmax ; j++)
			{
				Anchor[j].uiCamera = UiCamera;
			}
			
			TutorialPrefab.transform.position = UiCameraObject.transform.position;
			TutorialPrefab.transform.parent = UiCameraObject.transform;
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			TutorialPrefab.transform.localScale = scale;			
			// Only anchors get the camera here; the tutorial copy's stretchers are not wired.
			LoadingPanel.enabled = false;
		}
	}

	public void DestroyTutorialPrefab()
	{
		if(TutorialPrefab != null)
		{
			// The tutorial's sprite references go with the page, so the next tutorial looks them up anew.
			MainRootScript.GetComponent<TutorialManager>().DestroyTutorialPage();
			Destroy (TutorialPrefab);
			TutorialPrefab = null;
		}
	}	

	/// <summary>
	/// Each of these three methods passes straight through to the main game page script, so callers
	/// need not hold that script themselves.
	/// </summary>
	public bool SetMainGameClick()
	{
		return UIMainGameScript.SetMainGameClick();
	}
	
	public bool SetTutorialGameClick()
	{
		return UIMainGameScript.SetTutorialGameClick();
	}
	
	public void MainGameButtonEnable(bool bEnable)
	{
		UIMainGameScript.MainGameButtonEnable(bEnable);
	}

	/// <summary>
	/// Reverses the panel disabling done by MenuScene; each panel is enabled only when its page
	/// still exists, since DestroyGUIPrefab nulls both together.
	/// </summary>
	public void ShowMainGame()
	{
		if(MainGamePrefab != null)
		{
			MainGamePanel.enabled = true;
		}
		
		if(GameWaitPrefab != null)
		{
			MainGameWaitPanel.enabled = true;
		}
	}

	/// <summary>
	/// Does nothing when no popup exists. With bChangeScene true it also sets MainRoot's current
	/// scene reason back to the previous one, so Update resumes the screen that was active before
	/// the popup.
	/// </summary>
	public void DestroyReconnectPopup(bool bChangeScene)
	{
		if(ReconnectPrefab != null)
		{
			UIReconnectScript.DestroyPage();
			Destroy (ReconnectPrefab);
			ReconnectPrefab = null;

			if(bChangeScene == true)
			{
				MainRootScript.MainSceneEventReason = MainRootScript.PrevMainSceneEventReason;
			}
		}
	}

	/// <summary>
	/// Ends a round without leaving the game screen: the result overlays are destroyed, while the
	/// wait and game pages are only released so they can be reused.
	/// </summary>
	public void ReleaseMainGame()
	{
		if(SuccessPrefab != null)
		{
			UISuccessScript.DestroySuccessPage();			
			Destroy (SuccessPrefab);
			SuccessPrefab = null;
		}
		
		if(FailedPrefab != null)
		{
			UIFailedScript.DestroyFailedPage();			
			Destroy (FailedPrefab);
			FailedPrefab = null;
		}
		
		if(GameWaitPrefab != null)
		{
			UIMainGameWaitScript.Release();
		}
		
		if(MainGamePrefab != null)
		{
			UIMainGameScript.Release();
		}
	}

}
