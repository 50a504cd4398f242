/*
 * Drives an in-game menu: a background panel slides in, four buttons for resume, level select,
 * shop and options slide in and pop, and choosing one plays the reverse animation before the scene
 * changes. SetMenuPage must run first; it looks up every sprite by name and arms the entry
 * animation. MenuUpdate is not a Unity message, so its owner has to call it every frame. Each call
 * lets SetAniEvent initialise a newly entered animation state, lets MenuAniUpdate advance it, and
 * only acts on a pending click or the Escape key once nothing is animating. Click handlers only
 * record the chosen action in enClickEvent and start the exit animation, so ClickEventUpdate
 * changes scene after the buttons and background have left. The option popup toggles the music,
 * effects and vibration flags on GameOptionManager and saves each one through MainRoot.ModifyXml.
 */
using UnityEngine;

public class UIMenu : MonoBehaviour
{
	/// <summary>
	/// Sprite names for the menu. TotalCount follows the last name, so its value equals the number
	/// of names, 7.
	/// </summary>
	enum MenuTextureNameList
	{
		UI_Menu_regame = 0,
		UI_Menu_levellist,
		UI_Menu_shop,
		UI_Menu_option,
		UI_Menu_Select,
		UI_pause_back,
		UI_Pause_Black,
		TotalCount,
	};
	
	/// <summary>
	/// States of the menu's animation machine. SetAniEvent sets up a state once, on the first call
	/// where enAniEvent differs from enPrevAniEvent, and MenuAniUpdate then advances it. The entry
	/// path is ObjectAniBackground, then ObjectAniButton, then ObjectAniNone. The exit path is
	/// ObjectExitAniButton, then ObjectExitAniBackground, then ObjectAniNone.
	/// </summary>
	enum ObjectAniEvent
	{
		ObjectAniNone = 0,
		ObjectAniBackground,
		ObjectAniButton,
		ObjectAniReturnGame,
		ObjectAniReturnStage,
		ObjectAniReturnShop,
		ObjectAniOption,
		ObjectExitAniBackground,
		ObjectExitAniButton,
		ObjectExitAniReturnGame,
		ObjectExitAniReturnStage,
		ObjectExitAniReturnShop,
		ObjectExitAniOption,
	};

	/// <summary>
	/// Action chosen on the menu. It is held in enClickEvent from the click until ClickEventUpdate
	/// carries it out, which happens after the exit animation. ReturnGame, ReturnStage and
	/// ReturnShop change scene; Option has no action in ClickEventUpdate.
	/// </summary>
	enum ClickEvent
	{
		None = 0,
		ReturnGame,
		ReturnStage,
		ReturnShop,
		Option,
	};

	/// <summary>
	/// Base local scale of the four main buttons. The animations set their scale to this size times
	/// a factor between 0.8 and 1.2, so 0.8 gives 68.8 and 1.2 gives 103.2.
	/// </summary>
	private const float			MenuButtonSize				= 86f;
	private const float			OptionButtonSize			= 64f;
	private const float			SelectedButtonSize			= 52f;
	/// <summary>
	/// Pressed sizes are 80% of the normal option sizes: 64 × 0.8 = 51.2 and 52 × 0.8 ≈ 41.6. A
	/// pressed option button and its overlay therefore shrink together, and the matching Release
	/// handler restores both.
	/// </summary>
	private const float			PressedOptionButtonSize		= 51.2f;
	private const float			PressedSelectedButtonSize	= 41.600002f;

	/// <summary>
	/// Components found in Awake by scene object name and reused by every handler and by the scene
	/// changes.
	/// </summary>
	private MainRoot		MainRootScript;
	private UISelectMainScene   UISelectMainSceneScript;
	private GameItemDataScript itemDataScript;
	private GameOptionManager	OptionManagerScript;
	private DRAVINIA_UIManager		UIManagerScript;

	/// <summary>
	/// Action waiting to run. A click or Escape sets it together with the exit animation, and only
	/// SetMenuPage resets it to None.
	/// </summary>
	private ClickEvent			enClickEvent;
	/// <summary>
	/// The game scene the menu was opened from. A reconnect popup opened over the menu saves the menu
	/// as MainRoot's previous scene, so resume cannot use that.
	/// </summary>
	private MainRoot.SceneEventChangeReason	enReturnSceneReason;
	/// <summary>
	/// Current animation state and the last state SetAniEvent set up. Comparing the two is how
	/// SetAniEvent spots a freshly entered state, so that it sets start positions exactly once.
	/// </summary>
	private ObjectAniEvent		enAniEvent;
	private ObjectAniEvent		enPrevAniEvent;

	/// <summary>
	/// Popup panel that ShowOptionMenu and ReleaseOptionMenu switch on and off. This class never
	/// looks it up. It must therefore be assigned before SetMenuPage runs, because SetMenuPage ends
	/// by calling ReleaseOptionMenu.
	/// </summary>
	[HideInInspector]
	public  UIPanel				OptionPanel;

	/// <summary>
	/// These are looked up by name in SetMenuPage and cleared by DestroyMenuPage. Between those
	/// calls, MenuUpdate and the handlers use them with no null checks.
	/// </summary>
	private UISprite			MenuBackSprite;
	private UISprite			OptionMenuSprite;
	private UISprite			ReturnGameSprite;
	private UISprite			ReturnLevelSprite;
	private UISprite			ReturnShopSprite;
	private UISprite			MenuSelectedSprite;

	/// <summary>
	/// Option buttons and their Selected overlays. An overlay is shown while its option is switched
	/// off.
	/// </summary>
	private UISprite			OptionBGMSprite;
	private UISprite			OptionFXSprite;
	private UISprite			OptionVibSprite;
	private UISprite			SelectedBGMSprite;
	private UISprite			SelectedFXSprite;
	private UISprite			SelectedVibSprite;

	/// <summary>
	/// Their colliders are switched on and off with the popup, so the popup only takes touches
	/// while it is shown.
	/// </summary>
	private GameObject			OptionCloseButtonObject;
	private GameObject			OptionPopObject;
	
	/// <summary>
	/// True while an animation state is running. While it is true, MenuAniUpdate returns false and
	/// MenuUpdate ignores pending actions and Escape.
	/// </summary>
	private bool			    bStartAni		= false;

	/// <summary>
	/// Background slide: current x and target x.
	/// </summary>
	private float				fCurrentPosX;
	private float				fObjectPosX;
	/// <summary>
	/// Each button keeps a current x, a target x, a factor applied to MenuButtonSize, and a phase
	/// counter. On entry the phase goes 0 (grow to 1.2), 1 (shrink to 1.0), 2 (done). On exit it
	/// goes 0 (grow to 1.2), 1 (shrink to 0.8), 2 (slide left), 3 (done).
	/// </summary>
	private float				fReturnGameCurrentPosX;
	private float				fReturnGameObjectPosX;
	private float				fReturnGameCurrentScaleFactor;
	private int					nReturnGameScaleType;
	private float				fReturnStageCurrentPosX;
	private float				fReturnStageObjectPosX;
	private float				fReturnStageCurrentScaleFactor;
	private int					nReturnStageScaleType;
	private float				fReturnShopCurrentPosX;
	private float				fReturnShopObjectPosX;
	private float				fReturnShopCurrentScaleFactor;
	private int					nReturnShopScaleType;
	private float				fOptionCurrentPosX;
	private float				fOptionObjectPosX;
	private float				fOptionCurrentScaleFactor;
	private int					nOptionScaleType;
	
	/// <summary>
	/// GameObject.Find only finds active objects, so MainRoot, MainShopGUI, MainGUIObject and
	/// DataScriptObject must exist and be active when this component wakes. If one is missing, Find
	/// returns null and the GetComponent call after it throws.
	/// </summary>
	void Awake()
	{
		GameObject	objRoot = GameObject.Find( "MainRoot" );
		MainRootScript = objRoot.GetComponent<MainRoot>();
		OptionManagerScript = objRoot.GetComponent<GameOptionManager>();

		GameObject  objMainShop = GameObject.Find( "MainShopGUI" );
		UISelectMainSceneScript = objMainShop.GetComponent<UISelectMainScene>();

		GameObject	objDRAVINIA = GameObject.Find( "MainGUIObject" );
		UIManagerScript = objDRAVINIA.GetComponent<DRAVINIA_UIManager>();

		GameObject  objDataScript = GameObject.Find("DataScriptObject");
		itemDataScript = objDataScript.GetComponent<GameItemDataScript>();
	}

	/// <summary>
	/// Drops the per-page sprite and object references. SetMenuPage must run again before
	/// MenuUpdate or any button handler, since they use these fields directly.
	/// </summary>
	public void DestroyMenuPage()
	{
		MenuBackSprite = null;
		OptionMenuSprite = null;
		ReturnGameSprite = null;
		ReturnLevelSprite = null;
		ReturnShopSprite = null;
		MenuSelectedSprite = null;

		OptionBGMSprite = null;
		OptionFXSprite = null;
		OptionVibSprite = null;
		SelectedBGMSprite = null;
		SelectedFXSprite = null;
		SelectedVibSprite = null;

		OptionCloseButtonObject = null;
		OptionPopObject = null;
	}
	
	/// <summary>
	/// Per-frame entry point, and the order of its steps matters. SetAniEvent runs before
	/// MenuAniUpdate, so a state set by a click on the previous frame gets its start values and
	/// bStartAni before it is advanced. Input is looked at only when MenuAniUpdate reports that
	/// nothing is animating. A pending action in ClickEventUpdate comes before the Escape check.
	/// </summary>
	public void MenuUpdate()
	{
		SetAniEvent();
		if( !MenuAniUpdate() )
			return;
		
		if( ClickEventUpdate() )
			return;

		// Escape starts the same exit as the level-select button: ReturnStage becomes the pending
		// action and the highlight is placed over that button.
		if( Input.GetKeyUp (KeyCode.Escape))
		{
			enAniEvent	= ObjectAniEvent.ObjectExitAniButton;
			enClickEvent = ClickEvent.ReturnStage;
			MenuSelectedSprite.transform.localPosition = ReturnLevelSprite.transform.localPosition;
			MenuSelectedSprite.transform.localScale = ReturnLevelSprite.transform.localScale;
			MenuSelectedSprite.enabled = true;
			return;
		}
	}
	
	/// <summary>
	/// Carries out a pending action and returns true if it changed scene, which makes MenuUpdate
	/// skip the Escape check on that frame. It only runs after the exit animation has ended,
	/// because MenuUpdate returns earlier while bStartAni is true. enClickEvent is left unchanged
	/// here.
	/// </summary>
	bool ClickEventUpdate()
	{
		switch( enClickEvent )
		{
		case ClickEvent.None:
			break;
		case ClickEvent.ReturnGame:
			// Resume goes back to the scene the menu was opened from, not to a fixed scene.
			UIManagerScript.ShowMainGame();
			MainRootScript.OnActiveSceneEventChanged( enReturnSceneReason );
			return true;
		// Leaving for level select happens in this order: release MainRoot's game state, switch to
		// the menu music, remove any tutorial prefab, preselect KeyStoreTab, clear the main-game
		// event, and finally change scene.
		case ClickEvent.ReturnStage:
			MainRootScript.Release();
			MainRootScript.PlayGUIBGM();
			UIManagerScript.DestroyTutorialPrefab();
			UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
			MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.None );
			MainRootScript.OnActiveSceneEventChanged( MainRoot.SceneEventChangeReason.LevelSelectScene );
			return true;
		// Same teardown as ReturnStage, plus destroying the player's character and unloading
		// assets no longer referenced, then going to MainSelectScene. An active object named
		// Player must exist here, or Find returns null and the next line throws.
		case ClickEvent.ReturnShop:
			MainRootScript.Release();
			MainRootScript.PlayGUIBGM();
			UIManagerScript.DestroyTutorialPrefab();
            GameObject objPlayer = GameObject.Find("Player");
            PlayerManager playerManagerScript = objPlayer.GetComponent<PlayerManager>();
            playerManagerScript.DestoryCharacter();
            Resources.UnloadUnusedAssets();
            UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
			MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.None );
			MainRootScript.OnActiveSceneEventChanged( MainRoot.SceneEventChangeReason.MainSelectScene );
			return true;
		// Option changes no scene here; OnOptionMenuClick opens the popup directly.
		case ClickEvent.Option:
			break;
		}
		return false;
	}

	/// <summary>
	/// Advances the running animation by one frame. It returns true only when no animation is
	/// running (bStartAni false) and returns false on every frame one is active. Speeds are local
	/// units per second, scaled by Time.smoothDeltaTime. The fDeltaTime local declared in the first
	/// case is in scope for the whole switch, and each case assigns it before use.
	/// </summary>
	public bool MenuAniUpdate()
	{
		if( bStartAni == false )
			return true;
		
		switch( enAniEvent )
		{
		// Background entry slides right at 3500 units/s from -400 to 354.5. That 754.5-unit trip
		// takes about 0.22 s, after which control passes to the button state. The clamp stops an
		// overshoot on a long frame.
		case ObjectAniEvent.ObjectAniBackground:
			float fDeltaTime = 3500f * Time.smoothDeltaTime;
			fCurrentPosX += fDeltaTime;
			if( fCurrentPosX >= fObjectPosX )
			{
				fCurrentPosX = fObjectPosX;
				enAniEvent = ObjectAniEvent.ObjectAniButton;
			}
			Vector3 vecPos	= MenuBackSprite.transform.localPosition;
			vecPos.x = fCurrentPosX;
			MenuBackSprite.transform.localPosition = vecPos;
			break;
		// Button entry slides all four buttons right from -110 at the same 2500 units/s. The
		// nearest target arrives first (ReturnGame, 202.5 units, about 0.08 s) and the farthest
		// last (Option, 568.5 units, about 0.23 s). Once in place, each button pops from 0.8 to
		// 1.2 and back to 1.0 at 3 per second, i.e. scale 68.8 → 103.2 → 86 over about 0.2 s.
		case ObjectAniEvent.ObjectAniButton:
			float fMoveDeltaTime = 2500f * Time.smoothDeltaTime;
			fReturnGameCurrentPosX += fMoveDeltaTime;
			if( fReturnGameCurrentPosX >= fReturnGameObjectPosX )
			{
				fReturnGameCurrentPosX = fReturnGameObjectPosX;
				// Phase 0 grows and phase 1 shrinks. In phase 2 the button is finished and stays
				// at its target and at scale 1.0.
				if( nReturnGameScaleType == 0 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnGameCurrentScaleFactor += fDeltaTime;
					if( fReturnGameCurrentScaleFactor >= 1.2f )
					{
						fReturnGameCurrentScaleFactor = 1.2f;
						nReturnGameScaleType = 1;
					}
				}
				else if( nReturnGameScaleType == 1 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnGameCurrentScaleFactor -= fDeltaTime;
					if( fReturnGameCurrentScaleFactor <= 1.0f )
					{
						fReturnGameCurrentScaleFactor = 1.0f;
						nReturnGameScaleType = 2;
					}
				}
			}
			// The other buttons repeat the same steps. Because they share fMoveDeltaTime, all
			// their slides move the same distance each frame.
			fReturnStageCurrentPosX += fMoveDeltaTime;
			if( fReturnStageCurrentPosX >= fReturnStageObjectPosX )
			{
				fReturnStageCurrentPosX = fReturnStageObjectPosX;
				if( nReturnStageScaleType == 0 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnStageCurrentScaleFactor += fDeltaTime;
					if( fReturnStageCurrentScaleFactor >= 1.2f )
					{
						fReturnStageCurrentScaleFactor = 1.2f;
						nReturnStageScaleType = 1;
					}
				}
				else if( nReturnStageScaleType == 1 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnStageCurrentScaleFactor -= fDeltaTime;
					if( fReturnStageCurrentScaleFactor <= 1.0f )
					{
						fReturnStageCurrentScaleFactor = 1.0f;
						nReturnStageScaleType = 2;
					}
				}
			}
			fReturnShopCurrentPosX += fMoveDeltaTime;
			if( fReturnShopCurrentPosX >= fReturnShopObjectPosX )
			{
				fReturnShopCurrentPosX = fReturnShopObjectPosX;
				if( nReturnShopScaleType == 0 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnShopCurrentScaleFactor += fDeltaTime;
					if( fReturnShopCurrentScaleFactor >= 1.2f )
					{
						fReturnShopCurrentScaleFactor = 1.2f;
						nReturnShopScaleType = 1;
					}
				}
				else if( nReturnShopScaleType == 1 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fReturnShopCurrentScaleFactor -= fDeltaTime;
					if( fReturnShopCurrentScaleFactor <= 1.0f )
					{
						fReturnShopCurrentScaleFactor = 1.0f;
						nReturnShopScaleType = 2;
					}
				}
			}
			fOptionCurrentPosX += fMoveDeltaTime;
			if( fOptionCurrentPosX >= fOptionObjectPosX )
			{
				fOptionCurrentPosX = fOptionObjectPosX;
				if( nOptionScaleType == 0 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fOptionCurrentScaleFactor += fDeltaTime;
					if( fOptionCurrentScaleFactor >= 1.2f )
					{
						fOptionCurrentScaleFactor = 1.2f;
						nOptionScaleType = 1;
					}
				}
				else if( nOptionScaleType == 1 )
				{
					fDeltaTime = 3.0f * Time.smoothDeltaTime;
					fOptionCurrentScaleFactor -= fDeltaTime;
					if( fOptionCurrentScaleFactor <= 1.0f )
					{
						fOptionCurrentScaleFactor = 1.0f;
						nOptionScaleType = 2;
					}
				}
			}
			// Writes each button's x and uniform x/y scale back to its sprite. The z of position
			// and scale is kept from the transform.
			vecPos = ReturnGameSprite.transform.localPosition;
			vecPos.x = fReturnGameCurrentPosX;
			ReturnGameSprite.transform.localPosition = vecPos;
			Vector3 vecSize = ReturnGameSprite.transform.localScale;
			vecSize.x = MenuButtonSize * fReturnGameCurrentScaleFactor;
			vecSize.y = MenuButtonSize * fReturnGameCurrentScaleFactor;
			ReturnGameSprite.transform.localScale = vecSize;
			vecPos = ReturnLevelSprite.transform.localPosition;
			vecPos.x = fReturnStageCurrentPosX;
			ReturnLevelSprite.transform.localPosition = vecPos;
			vecSize = ReturnLevelSprite.transform.localScale;
			vecSize.x = MenuButtonSize * fReturnStageCurrentScaleFactor;
			vecSize.y = MenuButtonSize * fReturnStageCurrentScaleFactor;
			ReturnLevelSprite.transform.localScale = vecSize;
			vecPos = ReturnShopSprite.transform.localPosition;
			vecPos.x = fReturnShopCurrentPosX;
			ReturnShopSprite.transform.localPosition = vecPos;
			vecSize = ReturnShopSprite.transform.localScale;
			vecSize.x = MenuButtonSize * fReturnShopCurrentScaleFactor;
			vecSize.y = MenuButtonSize * fReturnShopCurrentScaleFactor;
			ReturnShopSprite.transform.localScale = vecSize;
			vecPos = OptionMenuSprite.transform.localPosition;
			vecPos.x = fOptionCurrentPosX;
			OptionMenuSprite.transform.localPosition = vecPos;
			vecSize = OptionMenuSprite.transform.localScale;
			vecSize.x = MenuButtonSize * fOptionCurrentScaleFactor;
			vecSize.y = MenuButtonSize * fOptionCurrentScaleFactor;
			OptionMenuSprite.transform.localScale = vecSize;
			// The entry ends only when every button has finished its pop. Clearing bStartAni here
			// is what lets input through.
			if( nReturnGameScaleType == 2 && nReturnStageScaleType == 2 && nReturnShopScaleType == 2 && nOptionScaleType == 2 )
			{
				bStartAni = false;
				enAniEvent = ObjectAniEvent.ObjectAniNone;
			}
			break;
		// Background exit slides left from 354.5 back to -400 at 3500 units/s. It is the last exit
		// step, so clearing bStartAni here lets the next MenuUpdate run the pending action.
		case ObjectAniEvent.ObjectExitAniBackground:
			fDeltaTime = 3500f * Time.smoothDeltaTime;
			fCurrentPosX -= fDeltaTime;
			if( fCurrentPosX <= fObjectPosX )
			{
				fCurrentPosX = fObjectPosX;
				enAniEvent = ObjectAniEvent.ObjectAniNone;
				bStartAni = false;
			}
			Vector3 vecPos2	= MenuBackSprite.transform.localPosition;
			vecPos2.x = fCurrentPosX;
			MenuBackSprite.transform.localPosition = vecPos2;
			break;
		// Button exit first pops every button up to 1.2 and down to 0.8 at 3 per second, then
		// slides it left to -110; phase 3 means it has left. The shop button slides at 2000
		// units/s instead of 2500, covering 446.5 units in about 0.22 s. Option covers 568.5 units
		// at 2500 in about 0.23 s.
		case ObjectAniEvent.ObjectExitAniButton:
			if( nReturnGameScaleType == 0 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnGameCurrentScaleFactor += fDeltaTime;
				if( fReturnGameCurrentScaleFactor >= 1.2f )
				{
					fReturnGameCurrentScaleFactor = 1.2f;
					nReturnGameScaleType = 1;
				}
			}
			else if( nReturnGameScaleType == 1 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnGameCurrentScaleFactor -= fDeltaTime;
				if( fReturnGameCurrentScaleFactor <= 0.8f )
				{
					fReturnGameCurrentScaleFactor = 0.8f;
					nReturnGameScaleType = 2;
				}
			}
			else if( nReturnGameScaleType == 2 )
			{
				fDeltaTime = 2500f * Time.smoothDeltaTime;
				fReturnGameCurrentPosX -= fDeltaTime;
				if( fReturnGameCurrentPosX <= fReturnGameObjectPosX )
				{
					fReturnGameCurrentPosX = fReturnGameObjectPosX;
					nReturnGameScaleType = 3;
				}
			}
			if( nReturnStageScaleType == 0 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnStageCurrentScaleFactor += fDeltaTime;
				if( fReturnStageCurrentScaleFactor >= 1.2f )
				{
					fReturnStageCurrentScaleFactor = 1.2f;
					nReturnStageScaleType = 1;
				}
			}
			else if( nReturnStageScaleType == 1 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnStageCurrentScaleFactor -= fDeltaTime;
				if( fReturnStageCurrentScaleFactor <= 0.8f )
				{
					fReturnStageCurrentScaleFactor = 0.8f;
					nReturnStageScaleType = 2;
				}
			}
			else if( nReturnStageScaleType == 2 )
			{
				fDeltaTime = 2500f * Time.smoothDeltaTime;
				fReturnStageCurrentPosX -= fDeltaTime;
				if( fReturnStageCurrentPosX <= fReturnStageObjectPosX )
				{
					fReturnStageCurrentPosX = fReturnStageObjectPosX;
					nReturnStageScaleType = 3;
				}
			}
			if( nReturnShopScaleType == 0 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnShopCurrentScaleFactor += fDeltaTime;
				if( fReturnShopCurrentScaleFactor >= 1.2f )
				{
					fReturnShopCurrentScaleFactor = 1.2f;
					nReturnShopScaleType = 1;
				}
			}
			else if( nReturnShopScaleType == 1 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fReturnShopCurrentScaleFactor -= fDeltaTime;
				if( fReturnShopCurrentScaleFactor <= 0.8f )
				{
					fReturnShopCurrentScaleFactor = 0.8f;
					nReturnShopScaleType = 2;
				}
			}
			else if( nReturnShopScaleType == 2 )
			{
				fDeltaTime = 2000f * Time.smoothDeltaTime;
				fReturnShopCurrentPosX -= fDeltaTime;
				if( fReturnShopCurrentPosX <= fReturnShopObjectPosX )
				{
					fReturnShopCurrentPosX = fReturnShopObjectPosX;
					nReturnShopScaleType = 3;
				}
			}
			if( nOptionScaleType == 0 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fOptionCurrentScaleFactor += fDeltaTime;
				if( fOptionCurrentScaleFactor >= 1.2f )
				{
					fOptionCurrentScaleFactor = 1.2f;
					nOptionScaleType = 1;
				}
			}
			else if( nOptionScaleType == 1 )
			{
				fDeltaTime = 3.0f * Time.smoothDeltaTime;
				fOptionCurrentScaleFactor -= fDeltaTime;
				if( fOptionCurrentScaleFactor <= 0.8f )
				{
					fOptionCurrentScaleFactor = 0.8f;
					nOptionScaleType = 2;
				}
			}
			else if( nOptionScaleType == 2 )
			{
				fDeltaTime = 2500f * Time.smoothDeltaTime;
				fOptionCurrentPosX -= fDeltaTime;
				if( fOptionCurrentPosX <= fOptionObjectPosX )
				{
					fOptionCurrentPosX = fOptionObjectPosX;
					nOptionScaleType = 3;
				}
			}
			vecPos2 = ReturnGameSprite.transform.localPosition;
			vecPos2.x = fReturnGameCurrentPosX;
			ReturnGameSprite.transform.localPosition = vecPos2;
			Vector3 vecSize2 = ReturnGameSprite.transform.localScale;
			vecSize2.x = MenuButtonSize * fReturnGameCurrentScaleFactor;
			vecSize2.y = MenuButtonSize * fReturnGameCurrentScaleFactor;
			ReturnGameSprite.transform.localScale = vecSize2;
			vecPos2 = ReturnLevelSprite.transform.localPosition;
			vecPos2.x = fReturnStageCurrentPosX;
			ReturnLevelSprite.transform.localPosition = vecPos2;
			vecSize2 = ReturnLevelSprite.transform.localScale;
			vecSize2.x = MenuButtonSize * fReturnStageCurrentScaleFactor;
			vecSize2.y = MenuButtonSize * fReturnStageCurrentScaleFactor;
			ReturnLevelSprite.transform.localScale = vecSize2;
			vecPos2 = ReturnShopSprite.transform.localPosition;
			vecPos2.x = fReturnShopCurrentPosX;
			ReturnShopSprite.transform.localPosition = vecPos2;
			vecSize2 = ReturnShopSprite.transform.localScale;
			vecSize2.x = MenuButtonSize * fReturnShopCurrentScaleFactor;
			vecSize2.y = MenuButtonSize * fReturnShopCurrentScaleFactor;
			ReturnShopSprite.transform.localScale = vecSize2;
			vecPos2 = OptionMenuSprite.transform.localPosition;
			vecPos2.x = fOptionCurrentPosX;
			OptionMenuSprite.transform.localPosition = vecPos2;
			vecSize2 = OptionMenuSprite.transform.localScale;
			vecSize2.x = MenuButtonSize * fOptionCurrentScaleFactor;
			vecSize2.y = MenuButtonSize * fOptionCurrentScaleFactor;
			OptionMenuSprite.transform.localScale = vecSize2;
			// Keeps the highlight sprite on the chosen button, so it shrinks and slides out
			// together with it.
			if( enClickEvent == ClickEvent.ReturnGame )
			{
				MenuSelectedSprite.transform.localPosition = ReturnGameSprite.transform.localPosition;
				MenuSelectedSprite.transform.localScale = ReturnGameSprite.transform.localScale;
			}
			else if( enClickEvent == ClickEvent.ReturnStage )
			{
				MenuSelectedSprite.transform.localPosition = ReturnLevelSprite.transform.localPosition;
				MenuSelectedSprite.transform.localScale = ReturnLevelSprite.transform.localScale;
			}
			else if( enClickEvent == ClickEvent.ReturnShop )
			{
				MenuSelectedSprite.transform.localPosition = ReturnShopSprite.transform.localPosition;
				MenuSelectedSprite.transform.localScale = ReturnShopSprite.transform.localScale;
			}
			else if( enClickEvent == ClickEvent.Option )
			{
				MenuSelectedSprite.transform.localPosition = OptionMenuSprite.transform.localPosition;
				MenuSelectedSprite.transform.localScale = OptionMenuSprite.transform.localScale;
			}
			// The state only moves on once all four buttons are in phase 3. SetAniEvent then sets
			// up the background exit on the next MenuUpdate.
			if( nReturnGameScaleType == 3 && nReturnStageScaleType == 3 && nReturnShopScaleType == 3 && nOptionScaleType == 3 )
			{
				enAniEvent = ObjectAniEvent.ObjectExitAniBackground;
			}
			break;
		}
		// Every running state ends up here, so input stays blocked until a state clears bStartAni.
		return false;
	}
	
	/// <summary>
	/// Sets start values for a state once, on the first call after enAniEvent changes. Recording
	/// enPrevAniEvent stops later calls from restarting the animation every frame. It also raises
	/// bStartAni, so a state chosen by a handler starts animating in the same MenuUpdate call.
	/// Start positions and scales are written to the sprites straight away.
	/// </summary>
	void SetAniEvent()
	{
		switch( enAniEvent )
		{
		case ObjectAniEvent.ObjectAniBackground:
			if( enPrevAniEvent != enAniEvent )
			{
				bStartAni = true;
				// Starts off-screen left at -400 and slides to 354.5. ObjectExitAniBackground uses
				// the same pair of values reversed.
				fCurrentPosX = -400f;
				fObjectPosX = 354.5f;
				Vector3 vecPos = MenuBackSprite.transform.localPosition;
				vecPos.x = fCurrentPosX;
				MenuBackSprite.transform.localPosition = vecPos;
				enPrevAniEvent = enAniEvent;
			}
			break;
		// Each button starts at x -110 with scale factor 0.8 and phase 0. The targets are 122
		// apart: 92.5, 214.5, 336.5 and 458.5.
		case ObjectAniEvent.ObjectAniButton:
			if( enPrevAniEvent != enAniEvent )
			{
				bStartAni = true;
				fReturnGameCurrentPosX = -110f;
				fReturnGameObjectPosX = 92.5f;
				nReturnGameScaleType = 0;
				fReturnGameCurrentScaleFactor = 0.8f;
				Vector3 vecPos = ReturnGameSprite.transform.localPosition;
				vecPos.x = fReturnGameCurrentPosX;
				ReturnGameSprite.transform.localPosition = vecPos;
				Vector3 vecSize = ReturnGameSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnGameCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnGameCurrentScaleFactor;
				ReturnGameSprite.transform.localScale = vecSize;
				fReturnStageCurrentPosX = -110f;
				fReturnStageObjectPosX = 214.5f;
				nReturnStageScaleType = 0;
				fReturnStageCurrentScaleFactor = 0.8f;
				vecPos = ReturnLevelSprite.transform.localPosition;
				vecPos.x = fReturnStageCurrentPosX;
				ReturnLevelSprite.transform.localPosition = vecPos;
				vecSize = ReturnLevelSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnStageCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnStageCurrentScaleFactor;
				ReturnLevelSprite.transform.localScale = vecSize;
				fReturnShopCurrentPosX = -110f;
				fReturnShopObjectPosX = 336.5f;
				nReturnShopScaleType = 0;
				fReturnShopCurrentScaleFactor = 0.8f;
				vecPos = ReturnShopSprite.transform.localPosition;
				vecPos.x = fReturnShopCurrentPosX;
				ReturnShopSprite.transform.localPosition = vecPos;
				vecSize = ReturnShopSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnShopCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnShopCurrentScaleFactor;
				ReturnShopSprite.transform.localScale = vecSize;
				fOptionCurrentPosX = -110f;
				fOptionObjectPosX = 458.5f;
				nOptionScaleType = 0;
				fOptionCurrentScaleFactor = 0.8f;
				vecPos = OptionMenuSprite.transform.localPosition;
				vecPos.x = fOptionCurrentPosX;
				OptionMenuSprite.transform.localPosition = vecPos;
				vecSize = OptionMenuSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fOptionCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fOptionCurrentScaleFactor;
				OptionMenuSprite.transform.localScale = vecSize;
				enPrevAniEvent = enAniEvent;
			}
			break;
		case ObjectAniEvent.ObjectExitAniBackground:
			if( enPrevAniEvent != enAniEvent )
			{
				bStartAni = true;
				fCurrentPosX = 354.5f;
				fObjectPosX = -400f;
				Vector3 vecPos = MenuBackSprite.transform.localPosition;
				vecPos.x = fCurrentPosX;
				MenuBackSprite.transform.localPosition = vecPos;
				enPrevAniEvent = enAniEvent;
			}
			break;
		// Exit mirrors the entry: each button starts at its resting x with scale factor 1.0 and
		// phase 0, and its target is -110.
		case ObjectAniEvent.ObjectExitAniButton:
			if( enPrevAniEvent != enAniEvent )
			{
				bStartAni = true;
				fReturnGameCurrentPosX = 92.5f;
				fReturnGameObjectPosX = -110f;
				nReturnGameScaleType = 0;
				fReturnGameCurrentScaleFactor = 1.0f;
				Vector3 vecPos = ReturnGameSprite.transform.localPosition;
				vecPos.x = fReturnGameCurrentPosX;
				ReturnGameSprite.transform.localPosition = vecPos;
				Vector3 vecSize = ReturnGameSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnGameCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnGameCurrentScaleFactor;
				ReturnGameSprite.transform.localScale = vecSize;
				fReturnStageCurrentPosX = 214.5f;
				fReturnStageObjectPosX = -110f;
				nReturnStageScaleType = 0;
				fReturnStageCurrentScaleFactor = 1.0f;
				vecPos = ReturnLevelSprite.transform.localPosition;
				vecPos.x = fReturnStageCurrentPosX;
				ReturnLevelSprite.transform.localPosition = vecPos;
				vecSize = ReturnLevelSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnStageCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnStageCurrentScaleFactor;
				ReturnLevelSprite.transform.localScale = vecSize;
				fReturnShopCurrentPosX = 336.5f;
				fReturnShopObjectPosX = -110f;
				nReturnShopScaleType = 0;
				fReturnShopCurrentScaleFactor = 1.0f;
				vecPos = ReturnShopSprite.transform.localPosition;
				vecPos.x = fReturnShopCurrentPosX;
				ReturnShopSprite.transform.localPosition = vecPos;
				vecSize = ReturnShopSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fReturnShopCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fReturnShopCurrentScaleFactor;
				ReturnShopSprite.transform.localScale = vecSize;
				fOptionCurrentPosX = 458.5f;
				fOptionObjectPosX = -110f;
				nOptionScaleType = 0;
				fOptionCurrentScaleFactor = 1.0f;
				vecPos = OptionMenuSprite.transform.localPosition;
				vecPos.x = fOptionCurrentPosX;
				OptionMenuSprite.transform.localPosition = vecPos;
				vecSize = OptionMenuSprite.transform.localScale;
				vecSize.x = MenuButtonSize * fOptionCurrentScaleFactor;
				vecSize.y = MenuButtonSize * fOptionCurrentScaleFactor;
				OptionMenuSprite.transform.localScale = vecSize;
				enPrevAniEvent = enAniEvent;
			}
			break;
		}
	}
	
	/// <summary>
	/// Press and Release pairs drive the highlight sprite. Each Press lays it over its button using
	/// that button's current position and scale, and this Release hides it again.
	/// </summary>
	public void OnSelectedRelease()
	{
		MenuSelectedSprite.enabled = false;
	}
	public void OnReturnGamePress()
	{
		MenuSelectedSprite.transform.localPosition = ReturnGameSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnGameSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
	}
	/// <summary>
	/// A click is accepted only when no animation state is set, so a second click during the exit
	/// cannot change the pending action. It records ReturnGame and starts the exit; the scene
	/// change follows later in ClickEventUpdate.
	/// </summary>
	public void OnReturnGameClick()
	{
		if( enAniEvent != ObjectAniEvent.ObjectAniNone )
			return;
		enAniEvent	= ObjectAniEvent.ObjectExitAniButton;
		enClickEvent = ClickEvent.ReturnGame;
		MenuSelectedSprite.transform.localPosition = ReturnGameSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnGameSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
		
		// GUISound is looked up on every click, so it must exist as an active object with that
		// name.
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
	}

	public void OnReturnLevelPress()
	{
		MenuSelectedSprite.transform.localPosition = ReturnLevelSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnLevelSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
	}
	/// <summary>
	/// Same flow as OnReturnGameClick, with ReturnStage as the pending action.
	/// </summary>
	public void OnReturnLevelClick()
	{
		if( enAniEvent != ObjectAniEvent.ObjectAniNone )
			return;
		enAniEvent	= ObjectAniEvent.ObjectExitAniButton;
		enClickEvent = ClickEvent.ReturnStage;
		MenuSelectedSprite.transform.localPosition = ReturnLevelSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnLevelSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
		
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
	}
	
	public void OnReturnShopPress()
	{
		MenuSelectedSprite.transform.localPosition = ReturnShopSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnShopSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
	}
	/// <summary>
	/// Same flow as OnReturnGameClick, with ReturnShop as the pending action.
	/// </summary>
	public void OnReturnShopClick()
	{
		if( enAniEvent != ObjectAniEvent.ObjectAniNone )
			return;
		enAniEvent	= ObjectAniEvent.ObjectExitAniButton;
		enClickEvent = ClickEvent.ReturnShop;
		MenuSelectedSprite.transform.localPosition = ReturnShopSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = ReturnShopSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
		
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
	}
	
	public void OnOptionMenuPress()
	{
		MenuSelectedSprite.transform.localPosition = OptionMenuSprite.transform.localPosition;
		MenuSelectedSprite.transform.localScale = OptionMenuSprite.transform.localScale;
		MenuSelectedSprite.enabled = true;
	}
	/// <summary>
	/// Opens the option popup at once, with no exit animation and no pending action. The click is
	/// ignored while an animation state is set.
	/// </summary>
	public void OnOptionMenuClick()
	{
		if( enAniEvent != ObjectAniEvent.ObjectAniNone )
			return;
		
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
		
		ShowOptionMenu();
	}
	
	/// <summary>
	/// Restores the option button and its overlay to normal size after Press shrank them to 80%.
	/// </summary>
	public void OnOptionBGMRelease()
	{
		Vector3 vecSize = OptionBGMSprite.transform.localScale;
		vecSize.x = OptionButtonSize;
		vecSize.y = OptionButtonSize;
		OptionBGMSprite.transform.localScale = vecSize;
		vecSize = SelectedBGMSprite.transform.localScale;
		vecSize.x = SelectedButtonSize;
		vecSize.y = SelectedButtonSize;
		SelectedBGMSprite.transform.localScale = vecSize;
	}
	public void OnOptionBGMPress()
	{
		Vector3 vecSize = OptionBGMSprite.transform.localScale;
		vecSize.x = PressedOptionButtonSize;
		vecSize.y = PressedOptionButtonSize;
		OptionBGMSprite.transform.localScale = vecSize;
		vecSize = SelectedBGMSprite.transform.localScale;
		vecSize.x = PressedSelectedButtonSize;
		vecSize.y = PressedSelectedButtonSize;
		SelectedBGMSprite.transform.localScale = vecSize;
	}
	/// <summary>
	/// Flips BGM_Play, starts or stops the music to match, and saves 1 or 0 under the BGM attribute
	/// of /root/GameOption. The overlay is shown when music is off, the same rule ShowOptionMenu
	/// uses. This toggle does not check the animation state.
	/// </summary>
	public void OnOptionBGMClick()
	{
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
		
		OptionManagerScript.BGM_Play = !OptionManagerScript.BGM_Play;
		if( OptionManagerScript.BGM_Play )
		{
			MainRootScript.ResumeBGM();
			MainRootScript.ModifyXml("/root/GameOption", "BGM", 1);
		}
		else
		{
			MainRootScript.StopBGM();
			MainRootScript.ModifyXml("/root/GameOption", "BGM", 0);
		}
		if( !OptionManagerScript.BGM_Play )
			SelectedBGMSprite.enabled = true;
		else
			SelectedBGMSprite.enabled = false; 
	}
	
	public void OnOptionFXRelease()
	{
		Vector3 vecSize = OptionFXSprite.transform.localScale;
		vecSize.x = OptionButtonSize;
		vecSize.y = OptionButtonSize;
		OptionFXSprite.transform.localScale = vecSize;
		vecSize = SelectedFXSprite.transform.localScale;
		vecSize.x = SelectedButtonSize;
		vecSize.y = SelectedButtonSize;
		SelectedFXSprite.transform.localScale = vecSize;
	}
	public void OnOptionFXPress()
	{
		Vector3 vecSize = OptionFXSprite.transform.localScale;
		vecSize.x = PressedOptionButtonSize;
		vecSize.y = PressedOptionButtonSize;
		OptionFXSprite.transform.localScale = vecSize;
		vecSize = SelectedFXSprite.transform.localScale;
		vecSize.x = PressedSelectedButtonSize;
		vecSize.y = PressedSelectedButtonSize;
		SelectedFXSprite.transform.localScale = vecSize;
	}
	/// <summary>
	/// Like the BGM toggle but for FX_Play, saved under FX. Only the saved value and the overlay
	/// change; nothing here plays or stops sound.
	/// </summary>
	public void OnOptionFXClick()
	{
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
		
		OptionManagerScript.FX_Play = !OptionManagerScript.FX_Play;
		if( OptionManagerScript.FX_Play )
		{
			MainRootScript.ModifyXml("/root/GameOption", "FX", 1);
		}
		else
		{
			MainRootScript.ModifyXml("/root/GameOption", "FX", 0);
		}
		if( !OptionManagerScript.FX_Play )
			SelectedFXSprite.enabled = true;
		else
			SelectedFXSprite.enabled = false; 
	}
	
	public void OnOptionVIBRelease()
	{
		Vector3 vecSize = OptionVibSprite.transform.localScale;
		vecSize.x = OptionButtonSize;
		vecSize.y = OptionButtonSize;
		OptionVibSprite.transform.localScale = vecSize;
		vecSize = SelectedVibSprite.transform.localScale;
		vecSize.x = SelectedButtonSize;
		vecSize.y = SelectedButtonSize;
		SelectedVibSprite.transform.localScale = vecSize;
	}
	public void OnOptionVIBPress()
	{
		Vector3 vecSize = OptionVibSprite.transform.localScale;
		vecSize.x = PressedOptionButtonSize;
		vecSize.y = PressedOptionButtonSize;
		OptionVibSprite.transform.localScale = vecSize;
		vecSize = SelectedVibSprite.transform.localScale;
		vecSize.x = PressedSelectedButtonSize;
		vecSize.y = PressedSelectedButtonSize;
		SelectedVibSprite.transform.localScale = vecSize;
	}
	/// <summary>
	/// Like the FX toggle but for the Vibration flag, saved under VIB.
	/// </summary>
	public void OnOptionVIBClick()
	{
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
		
		OptionManagerScript.Vibration = !OptionManagerScript.Vibration;
		if( OptionManagerScript.Vibration )
		{
			MainRootScript.ModifyXml("/root/GameOption", "VIB", 1);
		}
		else
		{
			MainRootScript.ModifyXml("/root/GameOption", "VIB", 0);
		}
		if( !OptionManagerScript.Vibration )
			SelectedVibSprite.enabled = true;
		else
			SelectedVibSprite.enabled = false; 
	}
	
	/// <summary>
	/// Closes the popup by hiding it and its colliders. Option values need no saving here because
	/// each toggle saved its own.
	/// </summary>
	public void OnOptionMenuClose()
	{
		GameObject	objSound = GameObject.Find("GUISound");
		GUISound	soundScript = objSound.GetComponent<GUISound>();
		soundScript.PlayMainGameClickSound();
		
		ReleaseOptionMenu();
	}

	/// <summary>
	/// Prepares the menu each time it opens and must run before MenuUpdate. The return scene is
	/// captured first. Setting enAniEvent to ObjectAniBackground with enPrevAniEvent at None makes
	/// the next SetAniEvent start the entry animation from scratch, even if the menu was shown
	/// before.
	/// </summary>
	public void SetMenuPage()
	{
		enReturnSceneReason = MainRootScript.PrevMainSceneEventReason;
		itemDataScript.ReleaseGameItemQuery();

		enAniEvent	= ObjectAniEvent.ObjectAniBackground;
		enPrevAniEvent = ObjectAniEvent.ObjectAniNone;
		enClickEvent = ClickEvent.None;

		// Each lookup goes through GameObject.Find, so all of these objects must be active at this
		// point. A missing or inactive one makes the lookup throw.
		MenuBackSprite = GetSpriteObjectComponent ("MenuBackSprite");
		OptionMenuSprite = GetSpriteObjectComponent ("OptionMenuSprite");
		ReturnGameSprite = GetSpriteObjectComponent ("ReturnGameSprite");
		ReturnLevelSprite = GetSpriteObjectComponent ("ReturnLevelSprite");
		ReturnShopSprite = GetSpriteObjectComponent ("ReturnShopSprite");
		MenuSelectedSprite = GetSpriteObjectComponent ("MenuSelectedSprite");
		OptionBGMSprite = GetSpriteObjectComponent ("OptionBGMSprite");
		OptionFXSprite = GetSpriteObjectComponent ("OptionFXSprite");
		OptionVibSprite = GetSpriteObjectComponent ("OptionVibSprite");
		SelectedBGMSprite = GetSpriteObjectComponent ("SelectedBGMSprite");
		SelectedFXSprite = GetSpriteObjectComponent ("SelectedFXSprite");
		SelectedVibSprite = GetSpriteObjectComponent ("SelectedVibSprite");
		
		OptionCloseButtonObject = GameObject.Find("OptionCloseButton");
		OptionPopObject = GameObject.Find("OptionPopObject");
		
		// Starts with the highlight hidden and the option popup closed, whatever state the last
		// visit left them in.
		MenuSelectedSprite.enabled = false;
		
		ReleaseOptionMenu();
	}

	/// <summary>
	/// Enables the panel, sprites and colliders together, so the popup is both visible and
	/// touchable. Overlays are turned on only for options that are off; the rest stay hidden as
	/// ReleaseOptionMenu left them.
	/// </summary>
	void ShowOptionMenu()
	{
		OptionPanel.enabled = true;
		OptionCloseButtonObject.collider.enabled = true;
		OptionPopObject.collider.enabled = true;
		OptionBGMSprite.enabled = true;
		OptionBGMSprite.collider.enabled = true;
		OptionFXSprite.enabled = true;
		OptionFXSprite.collider.enabled = true;
		OptionVibSprite.enabled = true;
		OptionVibSprite.collider.enabled = true;
		if( !OptionManagerScript.BGM_Play )
			SelectedBGMSprite.enabled = true;
		if( !OptionManagerScript.FX_Play )
			SelectedFXSprite.enabled = true;
		if( !OptionManagerScript.Vibration )
			SelectedVibSprite.enabled = true;
	}
	
	/// <summary>
	/// Hides everything ShowOptionMenu shows, including all three overlays. It also disables the
	/// colliders so hidden buttons take no touches. SetMenuPage calls it, so OptionPanel and every
	/// option sprite must be set by then.
	/// </summary>
	void ReleaseOptionMenu()
	{
		OptionPanel.enabled = false;
		OptionCloseButtonObject.collider.enabled = false;
		OptionPopObject.collider.enabled = false;
		OptionBGMSprite.enabled = false;
		OptionBGMSprite.collider.enabled = false;
		OptionFXSprite.enabled = false;
		OptionFXSprite.collider.enabled = false;
		OptionVibSprite.enabled = false;
		OptionVibSprite.collider.enabled = false;
		SelectedBGMSprite.enabled = false;
		SelectedFXSprite.enabled = false;
		SelectedVibSprite.enabled = false;
	}
	
	/// <summary>
	/// Finds an object by its exact name and returns its UISprite. GameObject.Find searches only
	/// active objects; if nothing matches, tmpObject is null and the GetComponent call throws a
	/// NullReferenceException.
	/// </summary>
	UISprite GetSpriteObjectComponent( string ObjectName )
	{
		GameObject tmpObject = GameObject.Find( ObjectName );
		return tmpObject.GetComponent<UISprite>();
	}
}
