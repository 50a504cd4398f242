/*
 * Runs a step-by-step tutorial and its closing results screen from the per-frame Update. The
 * public enTutorialEvent holds the current step. SetTutorialEvent sets up a window once, when that
 * step differs from enPrevTutorialEvent; UpdateTutorialString shows the step text when the window
 * is fully grown; a tap through TutorialClickEvent shrinks the window, after which
 * SetNextTutorialEvent chooses the next step. Attack steps are ended by code that writes
 * enTutorialEvent. On TutorialSuccess the Again, Shop and Next buttons animate in and out before
 * the chosen action runs. SetTutorialSprite must bind the named sprites before any of this runs.
 */
using UnityEngine;
using System.Xml.Serialization;

public class TutorialManager : MonoBehaviour {

	
	#region Reference to Gameobject
	
	/// <summary>
	/// Components cached once in Awake from scene objects found by name. Awake throws if any of
	/// those objects is missing or inactive, because GameObject.Find then returns null.
	/// </summary>
	private MainRoot MainRootScript;
	private ProbHouseMain HouseScript;
	private CameraAroundRotate CameraScript;
	private UIMainGame UIMainGameScript;
	private SqlTableEditor SqlTableScript;
	private UISelectMainScene UISelectMainSceneScript;
	private DRAVINIA_UIManager UIManagerScript;

	/// <summary>
	/// The sprites below stay null until SetTutorialSprite binds them, and DestroyTutorialPage
	/// nulls them again. Update, the click handlers and the results screen dereference them
	/// directly, so they must be bound before the tutorial scene runs.
	/// </summary>
	private UISprite BottomLeftTextSprite;
	private UISprite BottomLeftTextTouchSprite;
	private UISprite BottomLeftWindowSprite;

	private UISprite BottomRightTextSprite;
	private UISprite BottomRightTextTouchSprite;
	private UISprite BottomRightWindowSprite;

	private UISprite CenterTextSprite;
	private UISprite CenterTextTouchSprite;
	private UISprite CenterWindowSprite;

	private UISprite LeftTextSprite;
	private UISprite LeftTextTouchSprite;
	private UISprite RightTextTouchSprite;
	private UISprite LeftWindowSprite;

	private UISprite RightTextSprite;
	private UISprite RightWindowSprite;

	/// <summary>
	/// Each hand and target pair points at one control. The target image blinks between two frames
	/// while bDrawTap is set.
	/// </summary>
	private UISprite BottomRightHandSprite;
	private UISprite BottomRightTargetSprite;

	private UISprite RightHandSprite;
	private UISprite RightTargetSprite;

	private UISprite BottomLeftHandSprite;
	private UISprite BottomLeftTargetSprite;

	/// <summary>
	/// Results-screen buttons. SelectedTutorialSprite is the highlight that is moved over whichever
	/// of Again, Next or Shop is pressed.
	/// </summary>
	private UISprite SelectedTutorialSprite;
	private UISprite TutorialAgainSprite;
	private UISprite TutorialNextSprite;
	private UISprite TutorialPauseSprite;
	private UISprite TutorialShopSprite;
	private UISprite TutorialClearSprite;
	#endregion

	
	#region TutorialEvent Property
	/// <summary>
	/// Tutorial steps in their usual order, followed by outcome states. The integer values of
	/// TutorialStart through TutorialMoveButton (1 to 4) pick tu_font_01 to tu_font_04, so
	/// reordering these members changes the text that is shown.
	/// </summary>
	public enum TutorialEvent
	{
		TutorialNone,
		TutorialStart,
		TutorialDoor,
		TutorialOpenDoor,
		TutorialMoveButton,
		TutorialMonsterKill,
		TutorialMonsterKillSuccess,
		TutorialAllOpenDoor,
		TutorialSkillUse,
		TutorialSkillUsedMonsterKill,
		TutorialSkillUsed,
		TutorialSkillUsedMonsterKillSuccess,
		TutorialSkip,
		TutorialSuccess,
		TutorialFailed,
		TutorialNPCFailed,
	}

	/// <summary>
	/// Current step. SetNextTutorialEvent and the failure timer write it here; other code writes it
	/// for steps that end through gameplay.
	/// </summary>
	[HideInInspector]
	public TutorialEvent enTutorialEvent = TutorialEvent.TutorialNone;
	/// <summary>
	/// Last step whose one-time setup in SetTutorialEvent has run. Setting it equal to
	/// enTutorialEvent suppresses that setup, which SetNextTutorialEvent does for the two attack
	/// steps.
	/// </summary>
	[HideInInspector]
	public TutorialEvent enPrevTutorialEvent = TutorialEvent.TutorialNone;
	
	/// <summary>
	/// Remembers which attack step (TutorialMonsterKill or TutorialSkillUsedMonsterKill) was
	/// entered last. It chooses both the failure text and the step that a failure returns to.
	/// </summary>
	private TutorialEvent enAttackTutorialEvent = TutorialEvent.TutorialNone;
	/// <summary>
	/// Action the results screen performs once its exit animation has ended.
	/// </summary>
	private ClickEvent enClickEvent = ClickEvent.None;
	/// <summary>
	/// Results-screen animation state and the state whose setup has already run. They are compared
	/// the same way as the tutorial step pair.
	/// </summary>
	private ObjectAniEvent enAniEvent = ObjectAniEvent.ObjectAniNone;
	private ObjectAniEvent enPrevAniEvent = ObjectAniEvent.ObjectAniNone;
	#endregion

	
	#region  Reference to local object.
	/// <summary>
	/// True while the sprite references are unbound. SetTutorialSprite looks them up only when this
	/// is true.
	/// </summary>
	private bool bDestroy = true;
	#endregion

	
	#region Tutorial Texture Property
	/// <summary>
	/// Member names are used through ToString as sprite names. Arithmetic on this enum relies on
	/// tu_font_01 to tu_font_04 being consecutive, and on tap_target01 and tap_target02 being
	/// consecutive.
	/// </summary>
	private enum TutorialTextureNameList
	{
		mission_clear,//미션완료 이미지
		UI_Success_level,
		UI_Success_next,
		UI_Success_shop,
		UI_Success_button_on,
		UI_Pause_Black,
		tu_font_01,//튜토리얼 문구
		tu_font_02,
		tu_font_03,
		tu_font_04,
		tu_font_05,
		tu_font_06,
		tu_font_07,
		tu_font_08,
		tu_font_09,
		tu_font_failed_touch,//튜토리얼 카드 드래그 실패 문구
		tu_font_failed_NPC,//튜토리얼 시민 실패 문구
		tu_font_failed_item,
		tu_font_touch,
		UI_score_number,
		UI_Success_gold,
		tap_hand,//튜토리얼 카드 드래그시 뜨는 이미지
		tap_target01,
		tap_target02,
		TotalCount,
	}
	
	#endregion
	

	#region UI Texture Property
	private Texture2D[] GUITutorialTexture;

	/// <summary>
	/// Seconds during which a tap is ignored. It counts down only while a window is open and is
	/// reset only by the scene-change handler. Once spent, it stays spent until the tutorial scene
	/// is entered again.
	/// </summary>
	private float fClickSkip = 0.2f;
	#endregion

	
	#region
	public string HousePrefabName = "ProbHouse01";
	public string WomanPrefabName = "Character";
	public string ManPrefabName = "Character";
	public string ZombiePrefabName = "Monster";
	#endregion

	
	#region Tutorial Property
	//튜토리얼 창이 출력되는 구조
	//전환되는 순간이 오면 활성화 시키고 클릭후 끝날때 꺼준다.

	//텍스트 출력 -> Texture 출력시 전환.
	
	private bool bOpenWindow = false;
	/// <summary>
	/// Window animation state: -1 idle, 0 or 1 growing, 4 or 5 fully open (text shown and tap
	/// accepted), 2 or 3 shrinking. A tap maps 4 to 2 and 5 to 3; the two paths behave the same in
	/// this class.
	/// </summary>
	private int WindowAniMode = 0;
	private float fWindowPosX;
	private float fWindowPosY;
	private float fCurrentWindowPosX;
	private float fCurrentWindowPosY;
	private float fWindowWidth;
	private float fWindowHeight;
	/// <summary>
	/// Current size of the step window, applied as localScale to every window sprite each frame. It
	/// grows toward fWindowWidth and fWindowHeight and shrinks back to zero.
	/// </summary>
	private float fCurrentWindowWidth;
	private float fCurrentWindowHeight;
	//여기까지 중앙에 나오는 UI관련 변수

	private bool bAllUpdateScoring;
	private float fScoreUpdateDeltaTime;
	private float fScoreTabSkipSec = 1.0f;
	private int nUpdateRewardScore = 0;
	
	//실패한경우에만 업데이트 한다.
	private bool bFailedCheck;
	/// <summary>
	/// Countdown in seconds for the failure timer. SetNextTutorialEvent sets it to 5 when entering
	/// TutorialSkillUsedMonsterKill. Reaching zero while the timer is armed turns the step into
	/// TutorialFailed.
	/// </summary>
	private float fFailedCheckTime = 5.0f;
	
	//마우스 클릭 오브젝트 관련 UI
	private bool bDrawTap;
	private float fTapPosX;
	private float fTapPosY;
	/// <summary>
	/// Index 0 or 1, added to tap_target01 to pick the current blink frame.
	/// </summary>
	private int nTapTexture;
	/// <summary>
	/// Seconds until the next blink frame; refilled to 0.2 after each switch.
	/// </summary>
	private float fTapAniDelaySec = 0.2f;
	private float fTapDrawSec = 2.0f;
	//몬스터 잡아야 깜빡일 텝
	private bool bTutorialMonsterKillDraw;

	//보상 시간계산 관련 UI
	//몬스터 잡은후 나오는 시간계산 UI
	public int CurrentRewardGold = 0;

	//클릭시 나오는 화면
	//다시하기 누를때 나오는 부드러운 오브젝트 효과 관련 변수
	private bool bStartAni;
	/// <summary>
	/// Animated position of the results button that is moving: X for Again and Shop, Y for Next.
	/// fObjectPosX and fObjectPosY are the targets.
	/// </summary>
	private float fCurrentPosX;
	private float fCurrentPosY;
	private float fObjectPosX;
	private float fObjectPosY;
	/// <summary>
	/// Multiplies the 82-unit base size of a button: 0.8 gives 65.6 and 1.2 gives 98.4.
	/// </summary>
	private float fCurrentScaleFactor;
	/// <summary>
	/// Scale pulse phase: 0 grows to 1.2, 1 shrinks (to 1.0 on entry, to 0.8 on exit), 2 means the
	/// pulse is done or the button is sliding out.
	/// </summary>
	private int nScaleType;
	#endregion

	
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// The subscription made here is what resets the click and animation state each time the
	/// tutorial scene becomes active.
	/// </summary>
	void Awake(){
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		
		CameraScript = MainRoot.GetComponent<CameraAroundRotate>();
		
		SqlTableScript = MainRoot.GetComponent<SqlTableEditor>();
		
		
		GameObject MainGUIObject = GameObject.Find("MainGUIObject");		
		UIManagerScript = MainGUIObject.GetComponent<DRAVINIA_UIManager>();
		
		GameObject HouseAnimation = GameObject.Find("HouseAnimation");
		HouseScript = HouseAnimation.GetComponent<ProbHouseMain>();
		
		GameObject GUIObject = GameObject.Find("MainGameGUI");
		UIMainGameScript = GUIObject.GetComponent<UIMainGame>();
		
		GameObject MainShopGUI = GameObject.Find("MainShopGUI");
		UISelectMainSceneScript = MainShopGUI.GetComponent<UISelectMainScene>();
		
		//GUIManager Global Event
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

	}
	
	void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		// Only click, animation and score state are reset here. The tutorial step and window state
		// are not, so enTutorialEvent keeps whatever value it had.
		if(reason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			fClickSkip = 0.2f;
			enClickEvent = ClickEvent.None;
			enAniEvent = ObjectAniEvent.ObjectAniNone;
			enPrevAniEvent = ObjectAniEvent.ObjectAniNone;

			bAllUpdateScoring = false;
			fScoreTabSkipSec = 1.0f;
			fScoreUpdateDeltaTime = 0f;
			nUpdateRewardScore = 0;

			// Re-enables the main game buttons that SetTutorialPage turns off for the results
			// screen.
			UIMainGameScript.MainGameButtonEnable(true);
		}
		else
		{

		}
	}
	
	// Update is called once per frame
	void Update () {

		//현재 Main Scene Event가 TutorialScene이 아니라면 반환.
		if(MainRootScript.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
		{
			return;
		}
		
		
		// Order matters: step setup runs first, so a step changed during the previous frame opens
		// its window before the text check and the animation below run.
		SetTutorialEvent();
		
		// Text appears only once the window has reached full size (mode 4 or 5), which is the
		// frame after the grow animation ends.
		UpdateTutorialString();


		if(bFailedCheck == true)
		{
			// Failure timer, armed only while waiting for the skill kill. At zero the step becomes
			// TutorialFailed, and SetTutorialEvent opens its window on the next frame.
			fFailedCheckTime -= Time.smoothDeltaTime;

			if(fFailedCheckTime <= 0.0f)
			{
				enTutorialEvent = TutorialEvent.TutorialFailed;
				fFailedCheckTime = 0.0f;
				bFailedCheck = false;
			}
		}
		
		if(bOpenWindow == true)
		{
			//윈도우 창 열리는 중...
			//0 열고  -> 2의 경우에는 넘어감.
			
			if(WindowAniMode == 0)
			{
				// Grows both sides by 800 units a second. At 60 frames a second a 300 by 150
				// window gains about 13.3 units a frame, fills its height in about 0.19 s and its
				// width in 0.375 s, then stays open waiting for a tap.
				float fIntervalWidth = 800f * Time.smoothDeltaTime;
				
				fCurrentWindowWidth += fIntervalWidth;
				if(fCurrentWindowWidth >= fWindowWidth)
				{ fCurrentWindowWidth = fWindowWidth; }
				fCurrentWindowHeight += fIntervalWidth;
				if(fCurrentWindowHeight >= fWindowHeight)
				{ fCurrentWindowHeight = fWindowHeight; }
				if(fCurrentWindowWidth == fWindowWidth && fCurrentWindowHeight == fWindowHeight)
				{
					WindowAniMode = 4;
				}
			}
			else if(WindowAniMode == 1)
			{
				//애니메이션 진행 중...
				float fIntervalWidth = 800f * Time.smoothDeltaTime;
				
				fCurrentWindowWidth += fIntervalWidth;
				if(fCurrentWindowWidth >= fWindowWidth)
				{ fCurrentWindowWidth = fWindowWidth; }
				fCurrentWindowHeight += fIntervalWidth;
				if(fCurrentWindowHeight >= fWindowHeight)
				{ fCurrentWindowHeight = fWindowHeight; }
				if(fCurrentWindowWidth == fWindowWidth && fCurrentWindowHeight == fWindowHeight)
				{
					WindowAniMode = 5;
				}
			}
			else if(WindowAniMode == 2)
			{
				//윈도우 창 닫히는 중...
				float fIntervalWidth = 800f * Time.smoothDeltaTime;
				
				// Shrinks faster in width (800 a second) than in height (500 a second): a 300 by
				// 150 window takes 0.375 s across and 0.3 s down. The next step is chosen only
				// when both sides reach zero.
				fCurrentWindowWidth -= fIntervalWidth;
				if(fCurrentWindowWidth <= 0f)
				{ fCurrentWindowWidth = 0f; }
				fIntervalWidth = 500f * Time.smoothDeltaTime;
				fCurrentWindowHeight -= fIntervalWidth;
				if(fCurrentWindowHeight <= 0f)
				{ fCurrentWindowHeight = 0f; }
				if(fCurrentWindowWidth == 0f && fCurrentWindowHeight == 0f)
				{
					// SetNextTutorialEvent runs before DisableWindow so the new step is in place
					// for SetTutorialEvent on the next frame. Mode -1 idles this block until that
					// setup opens a window again.
					SetNextTutorialEvent();
					DisableWindow();
					WindowAniMode = -1;
				}
				
			}
			else if(WindowAniMode == 3)
			{
				//열려 있다가 닫히는 중..
				// Click Event 클릭하면 Continue 진행 
				
				//윈도우 창 닫히는 중...
				float fIntervalWidth = 800f * Time.smoothDeltaTime;
				
				fCurrentWindowWidth -= fIntervalWidth;
				if(fCurrentWindowWidth <= 0f)
				{ fCurrentWindowWidth = 0f; }
				fIntervalWidth = 500f * Time.smoothDeltaTime;
				fCurrentWindowHeight -= fIntervalWidth;
				if(fCurrentWindowHeight <= 0f)
				{ fCurrentWindowHeight = 0f; }
				if(fCurrentWindowWidth == 0f && fCurrentWindowHeight == 0f)
				{
					SetNextTutorialEvent();
					DisableWindow();
					WindowAniMode = -1;
				}
			}
			
			// The scale is pushed to all five window sprites, but only the one enabled by the step
			// setup is visible.
			UpdateAllWindowScale();
			
			fClickSkip -= Time.smoothDeltaTime;
		}
		
		if(bDrawTap == true)
		{
			// Blink: every 0.2 s nTapTexture flips between 0 and 1, so all three targets alternate
			// between tap_target01 and tap_target02. Disabled targets change too but stay hidden.
			fTapAniDelaySec -= Time.smoothDeltaTime;
			if(fTapAniDelaySec <= 0.0f)
			{
				fTapAniDelaySec = 0.2f;
				++nTapTexture;
				
				if(nTapTexture > 1)
				{
					nTapTexture = 0;
				}
				
				TutorialTextureNameList textureList = TutorialTextureNameList.tap_target01 + nTapTexture;
				
				BottomRightTargetSprite.spriteName = textureList.ToString();
				RightTargetSprite.spriteName = textureList.ToString();
				BottomLeftTargetSprite.spriteName = textureList.ToString();
				BottomRightTargetSprite.MakePixelPerfect();
				RightTargetSprite.MakePixelPerfect();
				BottomLeftTargetSprite.MakePixelPerfect();
			}
		}
		
		//보스 나왔을때 스프라이트 업데이트
		if(enTutorialEvent == TutorialEvent.TutorialMonsterKill && bTutorialMonsterKillDraw == true)
		{
			// During the first attack step, once the camera script's x reaches 59.5, the pointer
			// moves from the bottom-right control to the right one. Clearing the flag makes this
			// switch happen only once.
			if(CameraScript.x >= 59.5)
			{
				bTutorialMonsterKillDraw = false;
				fTapDrawSec = 2.0f;
				bDrawTap = true;
				RightTargetSprite.enabled = true;
				RightHandSprite.enabled = true;
				
				BottomRightTargetSprite.enabled = false;
				BottomRightHandSprite.enabled = false;
			}
			
		}
		
		if(enTutorialEvent == TutorialEvent.TutorialSuccess)
		{
			// While the step is TutorialSuccess, the background music fades out and the results
			// screen animates and handles its buttons every frame.
			MainRootScript.UpdateFadeOutBGM();

			TutorialUpdate();
		}
		
	}
	
	
	/// <summary>
	/// Called when the player taps a tutorial window. Once the 0.2 s guard has passed, it hides
	/// every text sprite and starts closing a fully open window. A tap during the grow animation
	/// leaves the mode unchanged, so the window still opens and waits for another tap.
	/// </summary>
	public void TutorialClickEvent()
	{
		if(fClickSkip <= 0.0f)
		{
			fClickSkip = 0.0f;
			
			DisableSprite();
			
			if(WindowAniMode == 4)
			{
				WindowAniMode = 2;
			}
			if(WindowAniMode == 5)
			{
				WindowAniMode = 3;
			}
		}
	}
	
	
	//Enum의 상태와 이전 Enum의 상태를 비교해서 전환싯점을 캐치.
	void SetTutorialEvent()
	{
		
		// Each step case runs its setup once, on the first frame enTutorialEvent differs from
		// enPrevTutorialEvent, and then copies the step across. Setup picks the window sprite, its
		// target size and the grow mode, and zeroes the current size so the window grows from
		// nothing. Steps without a case here, such as the two attack steps, open no window.
		switch(enTutorialEvent)
		{
		// Unlike the other cases, this runs every frame with no change check and keeps every
		// window and pointer hidden.
		case TutorialEvent.TutorialNone:
		{
			DisableWindow();
			DisableHandSprite();
			
			WindowAniMode = -1;
			fWindowPosX = 0f;
			fWindowPosY = 0f;
			
			fWindowWidth = 0f;
			fWindowHeight = 0f;
			
			fCurrentWindowWidth = 0.0f;
			fCurrentWindowHeight = 0.0f;
			
		}break;
			
		case TutorialEvent.TutorialStart:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 0;
				
				fWindowPosX = -200f;
				fWindowPosY = -146f;
				
				fWindowWidth = 400f;
				fWindowHeight = 80f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;
				
				// The center window is 400 by 80, rather than the 300 by 150 used by the side
				// windows.
				CenterWindowSprite.enabled = true;
				DisableHandSprite();
			}
			break;
			
		case TutorialEvent.TutorialDoor:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 0;
				
				fWindowPosX = 10f;
				fWindowPosY = 118f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;
				
				LeftWindowSprite.enabled = true;
				DisableHandSprite();
			}
			break;
			
		case TutorialEvent.TutorialOpenDoor:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				// Refills the player's HP to its default before the first attack, so a retry after
				// a failure also starts at full health.
				GameObject PlayerObject = GameObject.Find("Player");
				PlayerManager PlayerScript = PlayerObject.GetComponent<PlayerManager>();
				MainRootScript.MaxCharacterHP = PlayerScript.GetDefaultCharacterHP();
				MainRootScript.CurrentCharacterHP = MainRootScript.MaxCharacterHP;
				
				bOpenWindow = true;
				WindowAniMode = 1;
				
				fWindowPosX = -10f;
				fWindowPosY = 118f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				// This setup reruns when a TutorialMonsterKill failure returns here, so
				// LevelMonsterCount and CreateTutorialMonster(false) are applied again.
				MainRootScript.LevelMonsterCount = 5;
				
				HouseScript.CreateTutorialMonster(false);
				

				enPrevTutorialEvent = enTutorialEvent;
				
				RightWindowSprite.enabled = true;
				DisableHandSprite();
			}
			break;
			
		case TutorialEvent.TutorialMoveButton:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 1;
				
				fWindowPosX = -10f;
				fWindowPosY = 246f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				
				enPrevTutorialEvent = enTutorialEvent;
				
				// Starts the blinking pointer on the bottom-right control, showing frame 0 at
				// once. bTutorialMonsterKillDraw lets Update move the pointer to the right control
				// later, during TutorialMonsterKill. DisableWindow at close leaves the pointer
				// running.
				bDrawTap = true;
				nTapTexture = 0;
				fTapDrawSec = 2.0f;
				bTutorialMonsterKillDraw = true;
				
				BottomRightWindowSprite.enabled = true;
				
				TutorialTextureNameList textureList = TutorialTextureNameList.tap_target01 + nTapTexture;
				
				BottomRightTargetSprite.spriteName = textureList.ToString();
				BottomRightTargetSprite.MakePixelPerfect();
				
				BottomRightTargetSprite.enabled = true;
				BottomRightHandSprite.enabled = true;
			}
			break;
			
		// Both failure kinds share one right-side window. UpdateTutorialString picks the text by
		// the kind of failure and by enAttackTutorialEvent.
		case TutorialEvent.TutorialFailed:
		case TutorialEvent.TutorialNPCFailed:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 1;
				
				fWindowPosX = -10f;
				fWindowPosY = 118f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;
				
				DisableHandSprite();
				RightWindowSprite.enabled = true;
			}
			break;
			
		case TutorialEvent.TutorialMonsterKillSuccess:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 1;
				
				fWindowPosX = -10f;
				fWindowPosY = 246f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;

				DisableHandSprite();
				BottomRightWindowSprite.enabled = true;
			}
			break;
			
		case TutorialEvent.TutorialAllOpenDoor:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				// Same HP refill as TutorialOpenDoor, plus item textures and four monsters via
				// CreateTutorialMonster(true). A failure in the skill attack returns here and
				// reruns this setup.
				GameObject PlayerObject = GameObject.Find("Player");
				PlayerManager PlayerScript = PlayerObject.GetComponent<PlayerManager>();
				MainRootScript.MaxCharacterHP = PlayerScript.GetDefaultCharacterHP();
				MainRootScript.CurrentCharacterHP = MainRootScript.MaxCharacterHP;

				UIMainGameScript.SetItemTexture();

				bOpenWindow = true;
				WindowAniMode = 1;
				
				fWindowPosX = -10f;
				fWindowPosY = 118f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				MainRootScript.LevelMonsterCount = 4;
				
				
				HouseScript.CreateTutorialMonster(true);
				
				enPrevTutorialEvent = enTutorialEvent;
				
				RightWindowSprite.enabled = true;
				DisableHandSprite();
			}
			break;
			
		case TutorialEvent.TutorialSkillUse:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 0;
				
				fWindowPosX = 10f;
				fWindowPosY = 246f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				

				enPrevTutorialEvent = enTutorialEvent;
				
				// Pointer on the bottom-left control. It keeps blinking through
				// TutorialSkillUsedMonsterKill until a later step's setup calls DisableHandSprite.
				bDrawTap = true;
				nTapTexture = 0;
				fTapDrawSec = 2.0f;
				
				BottomLeftWindowSprite.enabled = true;
				
				TutorialTextureNameList textureList = TutorialTextureNameList.tap_target01 + nTapTexture;
				
				BottomLeftTargetSprite.spriteName = textureList.ToString();
				BottomLeftTargetSprite.MakePixelPerfect();
				
				BottomLeftTargetSprite.enabled = true;
				BottomLeftHandSprite.enabled = true;
			}
			break;
			
		case TutorialEvent.TutorialSkillUsed:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 0;
				
				fWindowPosX = 10f;
				fWindowPosY = 246f;
				
				fWindowWidth = 300f;
				fWindowHeight = 150f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;
				
				// If this step is set before the five-second timer expires, the timer is disarmed
				// here and no failure follows.
				bFailedCheck = false;
				
				DisableHandSprite();
				BottomLeftWindowSprite.enabled = true;
			}
			break;
			
		case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
			if(enPrevTutorialEvent != enTutorialEvent)
			{
				bOpenWindow = true;
				WindowAniMode = 0;
				
				fWindowPosX = -200f;
				fWindowPosY = -146f;
				
				fWindowWidth = 400f;
				fWindowHeight = 80f;
				
				fCurrentWindowWidth = 0.0f;
				fCurrentWindowHeight = 0.0f;
				
				enPrevTutorialEvent = enTutorialEvent;
				
				DisableHandSprite();
				CenterWindowSprite.enabled = true;
			}
			break;
			
		case TutorialEvent.TutorialSuccess:
			//튜토리얼 성공 
			if(enPrevTutorialEvent != enTutorialEvent)
			{				
				// Hides all step UI and builds the results screen through SetTutorialPage, once.
				// Update then drives that screen through TutorialUpdate.
				DisableHandSprite();
				DisableSprite();
				DisableWindow();
				
				WindowAniMode = -1;
				
				SetTutorialPage();
				
				enPrevTutorialEvent = enTutorialEvent;
			}
			break;
		}
	}
	
	
	void SetNextTutorialEvent()
	{
		// Called only when a window finishes closing. It advances the step chain and disarms the
		// failure timer, except when entering TutorialSkillUsedMonsterKill. Trace: Start, Door,
		// OpenDoor, MoveButton, MonsterKill; after a kill, MonsterKillSuccess, AllOpenDoor,
		// SkillUse, SkillUsedMonsterKill; then SkillUsed, SkillUsedMonsterKillSuccess, Success.
		switch(enTutorialEvent)
		{
		case TutorialEvent.TutorialStart:
			enTutorialEvent = TutorialEvent.TutorialDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialDoor:
			enTutorialEvent = TutorialEvent.TutorialOpenDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialOpenDoor:
			enTutorialEvent = TutorialEvent.TutorialMoveButton;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialMoveButton:
			enTutorialEvent = TutorialEvent.TutorialMonsterKill;
			// Entering an attack step syncs enPrevTutorialEvent so SetTutorialEvent opens no
			// window, and records the step in enAttackTutorialEvent in case it fails.
			enPrevTutorialEvent = enTutorialEvent;
			enAttackTutorialEvent = enTutorialEvent;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialFailed:
		case TutorialEvent.TutorialNPCFailed:
			// A failure during the first attack releases the camera and retries from
			// TutorialOpenDoor. A failure during the skill attack retries from
			// TutorialAllOpenDoor. If no attack has been recorded, the step is left as it is.
			if(enAttackTutorialEvent == TutorialEvent.TutorialMonsterKill)
			{
				CameraScript.Release();
				enTutorialEvent = TutorialEvent.TutorialOpenDoor;
			}
			else if(enAttackTutorialEvent == TutorialEvent.TutorialSkillUsedMonsterKill)
			{
				enTutorialEvent = TutorialEvent.TutorialAllOpenDoor;
			}
			
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialMonsterKillSuccess:
			enTutorialEvent = TutorialEvent.TutorialAllOpenDoor;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialAllOpenDoor:
			enTutorialEvent = TutorialEvent.TutorialSkillUse;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialSkillUse:
			enTutorialEvent = TutorialEvent.TutorialSkillUsedMonsterKill;
			enPrevTutorialEvent = enTutorialEvent;
			enAttackTutorialEvent = enTutorialEvent;
			// Arms the five-second timer. If TutorialSkillUsed is not set before it expires,
			// Update switches the step to TutorialFailed.
			bFailedCheck = true;
			fFailedCheckTime = 5.0f;
			break;
			
		case TutorialEvent.TutorialSkillUsed:
			enTutorialEvent = TutorialEvent.TutorialSkillUsedMonsterKillSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
			
		case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
			enTutorialEvent = TutorialEvent.TutorialSuccess;
			bFailedCheck = false;
			fFailedCheckTime = 0f;
			break;
		}
	}
	
	void UpdateAllWindowScale()
	{
		// Window sprites are scaled directly by the animated size, so a size of 0 makes them
		// invisible even while enabled.
		Vector3 Scale = new Vector3(fCurrentWindowWidth, fCurrentWindowHeight, 1.0f);
		BottomLeftWindowSprite.transform.localScale = Scale;
		BottomRightWindowSprite.transform.localScale = Scale;
		CenterWindowSprite.transform.localScale = Scale;
		LeftWindowSprite.transform.localScale = Scale;
		RightWindowSprite.transform.localScale = Scale;
		
		BottomLeftWindowSprite.MakePixelPerfect();
		BottomRightWindowSprite.MakePixelPerfect();
		CenterWindowSprite.MakePixelPerfect();
		LeftWindowSprite.MakePixelPerfect();
		RightWindowSprite.MakePixelPerfect();
	}
	
	/// <summary>
	/// Hides the text and touch-prompt sprites of every window. This also lets UpdateTutorialString
	/// fill them for the next step, since it only acts on disabled text sprites.
	/// </summary>
	void DisableSprite()
	{
		BottomLeftTextSprite.enabled = false;
		BottomLeftTextTouchSprite.enabled = false;
		
		BottomRightTextSprite.enabled = false;
		BottomRightTextTouchSprite.enabled = false;
		
		CenterTextSprite.enabled = false;
		CenterTextTouchSprite.enabled = false;
		
		LeftTextSprite.enabled = false;
		LeftTextTouchSprite.enabled = false;
		RightTextTouchSprite.enabled = false;
		
		RightTextSprite.enabled = false;
	}
	
	
	/// <summary>
	/// Hides all windows and stops Update's window animation block. Pointer sprites are left alone.
	/// </summary>
	void DisableWindow()
	{
		bOpenWindow = false;
		
		BottomLeftWindowSprite.enabled = false;
		BottomRightWindowSprite.enabled = false;
		CenterWindowSprite.enabled = false;
		LeftWindowSprite.enabled = false;
		RightWindowSprite.enabled = false;
	}
	
	/// <summary>
	/// Stops the blink and hides every hand and target.
	/// </summary>
	void DisableHandSprite()
	{
		bDrawTap = false;
		
		BottomRightHandSprite.enabled = false;
		BottomRightTargetSprite.enabled = false;
		
		RightHandSprite.enabled = false;
		RightTargetSprite.enabled = false;
		
		BottomLeftHandSprite.enabled = false;
		BottomLeftTargetSprite.enabled = false;
	}
	
	void UpdateTutorialString()
	{
		// Each case runs once per open window because it acts only while its text sprite is
		// disabled. Enabling that sprite blocks repeats until DisableSprite runs on the next tap.
		if(WindowAniMode == 4 || WindowAniMode == 5)
		{
			switch(enTutorialEvent)
			{
			case TutorialEvent.TutorialStart:
				if(CenterTextSprite.enabled == false)
				{
					// Step value minus one gives the offset from tu_font_01: TutorialStart (1)
					// gives tu_font_01, TutorialDoor (2) gives tu_font_02, and TutorialMoveButton
					// (4) gives tu_font_04.
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_01 + (int)(enTutorialEvent - 1);
					CenterTextSprite.spriteName = textureList.ToString();
					
					CenterTextSprite.MakePixelPerfect();
					
					CenterTextSprite.enabled = true;
					
					CenterTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					CenterTextTouchSprite.MakePixelPerfect();
					
					CenterTextTouchSprite.enabled = true;
				}
				break;
			case TutorialEvent.TutorialDoor:
				if(LeftTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_01 + (int)(enTutorialEvent - 1);
					LeftTextSprite.spriteName = textureList.ToString();
					
					LeftTextSprite.MakePixelPerfect();
					
					LeftTextSprite.enabled = true;
					
					LeftTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					LeftTextTouchSprite.MakePixelPerfect();
					
					LeftTextTouchSprite.enabled = true;
				}
				break;
			case TutorialEvent.TutorialOpenDoor:
				if(RightTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_01 + (int)(enTutorialEvent - 1);
					RightTextSprite.spriteName = textureList.ToString();
					
					RightTextSprite.MakePixelPerfect();
					
					RightTextSprite.enabled = true;
					
					RightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					RightTextTouchSprite.MakePixelPerfect();
					
					RightTextTouchSprite.enabled = true;
				}
				break;
			case TutorialEvent.TutorialMoveButton:
				if(BottomRightTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_01 + (int)(enTutorialEvent - 1);
					BottomRightTextSprite.spriteName = textureList.ToString();
					
					BottomRightTextSprite.MakePixelPerfect();
					
					BottomRightTextSprite.enabled = true;
					
					BottomRightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					BottomRightTextTouchSprite.MakePixelPerfect();
					
					BottomRightTextTouchSprite.enabled = true;
				}
				break;
				
			// From here on the images are named directly, because the step values no longer line
			// up with the font images.
			case TutorialEvent.TutorialNPCFailed:
				if(RightTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_failed_NPC;
					RightTextSprite.spriteName = textureList.ToString();
					
					RightTextSprite.MakePixelPerfect();
					
					RightTextSprite.enabled = true;
					
					RightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					RightTextTouchSprite.MakePixelPerfect();
					
					RightTextTouchSprite.enabled = true;
				}
				break;
				
			case TutorialEvent.TutorialFailed:
				// The plain failure text depends on which attack failed. Any other recorded attack
				// step shows no text.
				if(enAttackTutorialEvent == TutorialEvent.TutorialMonsterKill)
				{
					if(RightTextSprite.enabled == false)
					{
						TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_failed_touch;
						RightTextSprite.spriteName = textureList.ToString();
						
						RightTextSprite.MakePixelPerfect();
						
						RightTextSprite.enabled = true;
						
						RightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
						RightTextTouchSprite.MakePixelPerfect();
						
						RightTextTouchSprite.enabled = true;
					}
				}
				else if(enAttackTutorialEvent == TutorialEvent.TutorialSkillUsedMonsterKill)
				{
					if(RightTextSprite.enabled == false)
					{
						TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_failed_item;
						RightTextSprite.spriteName = textureList.ToString();
						
						RightTextSprite.MakePixelPerfect();
						
						RightTextSprite.enabled = true;
						
						RightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
						RightTextTouchSprite.MakePixelPerfect();
						
						RightTextTouchSprite.enabled = true;
					}
				}
				break;
				
			case TutorialEvent.TutorialMonsterKillSuccess:
				if(BottomRightTextSprite.enabled == false)
				{
					// Named directly: by the offset rule, TutorialMonsterKillSuccess (6) would
					// give tu_font_06, but this step shows tu_font_05.
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_05;
					BottomRightTextSprite.spriteName = textureList.ToString();
					
					BottomRightTextSprite.MakePixelPerfect();
					
					BottomRightTextSprite.enabled = true;
					
					BottomRightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					BottomRightTextTouchSprite.MakePixelPerfect();
					
					BottomRightTextTouchSprite.enabled = true;
				}
				break;
				
			case TutorialEvent.TutorialAllOpenDoor:
				if(RightTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_06;
					RightTextSprite.spriteName = textureList.ToString();
					
					RightTextSprite.MakePixelPerfect();
					
					RightTextSprite.enabled = true;
					
					RightTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					RightTextTouchSprite.MakePixelPerfect();
					
					RightTextTouchSprite.enabled = true;
				}
				break;
				
			case TutorialEvent.TutorialSkillUse:
				if(BottomLeftTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_07;
					BottomLeftTextSprite.spriteName = textureList.ToString();
					
					BottomLeftTextSprite.MakePixelPerfect();
					
					BottomLeftTextSprite.enabled = true;
					
					BottomLeftTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					BottomLeftTextTouchSprite.MakePixelPerfect();
					
					BottomLeftTextTouchSprite.enabled = true;
				}
				break;
				
			case TutorialEvent.TutorialSkillUsed:
				if(BottomLeftTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_08;
					BottomLeftTextSprite.spriteName = textureList.ToString();
					
					BottomLeftTextSprite.MakePixelPerfect();
					
					BottomLeftTextSprite.enabled = true;
					
					BottomLeftTextTouchSprite.spriteName = TutorialTextureNameList.tu_font_touch.ToString();
					BottomLeftTextTouchSprite.MakePixelPerfect();
					
					BottomLeftTextTouchSprite.enabled = true;
				}
				break;
				
			case TutorialEvent.TutorialSkillUsedMonsterKillSuccess:
				// The final step's text has no touch prompt, unlike the others.
				if(CenterTextSprite.enabled == false)
				{
					TutorialTextureNameList textureList = TutorialTextureNameList.tu_font_09;
					CenterTextSprite.spriteName = textureList.ToString();
					
					CenterTextSprite.MakePixelPerfect();
					
					CenterTextSprite.enabled = true;
				}
				break;
			}
		}
		
	}
	
	
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, and GetComponent then throws.
	/// Every named sprite must therefore exist and be active when SetTutorialSprite runs.
	/// </summary>
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject TutorialSpirte = GameObject.Find(ObjectName);
		return TutorialSpirte.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Binds every step sprite and results sprite by scene name. The bDestroy guard makes repeat
	/// calls do nothing until DestroyTutorialPage clears the references, so this can be called each
	/// time the tutorial prefab is created.
	/// </summary>
	public void SetTutorialSprite()
	{
		if(bDestroy == false) return;
		
		bDestroy = false;
		BottomLeftTextSprite = GetSpriteObjectComponent("BottomLeftTextSprite");
		BottomLeftTextTouchSprite = GetSpriteObjectComponent("BottomLeftTextTouchSprite");
		BottomLeftWindowSprite = GetSpriteObjectComponent("BottomLeftWindowSprite");
		
		BottomRightTextSprite = GetSpriteObjectComponent("BottomRightTextSprite");
		BottomRightTextTouchSprite = GetSpriteObjectComponent("BottomRightTextTouchSprite");
		BottomRightWindowSprite = GetSpriteObjectComponent("BottomRightWindowSprite");
		
		CenterTextSprite = GetSpriteObjectComponent("CenterTextSprite");
		CenterTextTouchSprite = GetSpriteObjectComponent("CenterTextTouchSprite");
		CenterWindowSprite = GetSpriteObjectComponent("CenterWindowSprite");
		
		LeftTextSprite = GetSpriteObjectComponent("LeftTextSprite");
		LeftTextTouchSprite = GetSpriteObjectComponent("LeftTextTouchSprite");
		LeftWindowSprite = GetSpriteObjectComponent("LeftWindowSprite");
		
		RightTextSprite = GetSpriteObjectComponent("RightTextSprite");
		RightTextTouchSprite = GetSpriteObjectComponent("RightTextTouchSprite");
		RightWindowSprite = GetSpriteObjectComponent("RightWindowSprite");
		
		BottomRightHandSprite = GetSpriteObjectComponent("BottomRightHandSprite");
		BottomRightTargetSprite = GetSpriteObjectComponent("BottomRightTargetSprite");
		
		RightHandSprite = GetSpriteObjectComponent("RightHandSprite");
		RightTargetSprite = GetSpriteObjectComponent("RightTargetSprite");
		
		BottomLeftHandSprite = GetSpriteObjectComponent("BottomLeftHandSprite");
		BottomLeftTargetSprite = GetSpriteObjectComponent("BottomLeftTargetSprite");
		
		SelectedTutorialSprite = GetSpriteObjectComponent("SelectedTutorialSprite");
		TutorialAgainSprite = GetSpriteObjectComponent("TutorialAgainSprite");
		TutorialNextSprite = GetSpriteObjectComponent("TutorialNextSprite");
		TutorialPauseSprite = GetSpriteObjectComponent("TutorialPauseSprite");
		TutorialShopSprite = GetSpriteObjectComponent("TutorialShopSprite");
		TutorialClearSprite = GetSpriteObjectComponent("TutorialClearSprite");
		
	}
	
	/// <summary>
	/// Drops every sprite reference and allows SetTutorialSprite to look them up again. It must run
	/// before the tutorial prefab is removed and rebuilt. The failure timer is disarmed with it.
	/// </summary>
	public void DestroyTutorialPage()
	{
		bFailedCheck = false;
		BottomLeftTextSprite = null;
		BottomLeftTextTouchSprite = null;
		BottomLeftWindowSprite = null;
		
		BottomRightTextSprite = null;
		BottomRightTextTouchSprite = null;
		BottomRightWindowSprite = null;
		
		CenterTextSprite = null;
		CenterTextTouchSprite = null;
		CenterWindowSprite = null;
		
		LeftTextSprite = null;
		LeftTextTouchSprite = null;
		LeftWindowSprite = null;
		
		RightTextSprite = null;
		RightTextTouchSprite = null;
		RightWindowSprite = null;
		
		BottomRightHandSprite = null;
		BottomRightTargetSprite = null;
		
		RightHandSprite = null;
		RightTargetSprite = null;
		
		BottomLeftHandSprite = null;
		BottomLeftTargetSprite = null;
		
		SelectedTutorialSprite = null;
		TutorialAgainSprite = null;
		TutorialNextSprite = null;
		TutorialPauseSprite = null;
		TutorialShopSprite = null;
		TutorialClearSprite = null;
		
		bDestroy = true;
	}
	
	//초기화 관련 - 매니저에서 불러옴.
	public void SetTutorialPage()
	{
		// Builds the results screen: main buttons off, no pending action, and the animation state
		// set to the Again entrance. The previous state is set to something different so
		// SetAniEvent starts the entrance on the next TutorialUpdate. The pause sprite's collider
		// is switched on as well.
		UIMainGameScript.MainGameButtonEnable(false);
		
		enClickEvent = ClickEvent.None;
		
		enAniEvent = ObjectAniEvent.ObjectAniReturnStage;
		enPrevAniEvent = ObjectAniEvent.ObjectAniNone;

		TutorialPauseSprite.collider.enabled = true;

		TutorialPauseSprite.enabled = true;
		TutorialAgainSprite.enabled = true;
		TutorialNextSprite.enabled = true;
		TutorialPauseSprite.enabled = true;
		TutorialShopSprite.enabled = true;
		
		TutorialClearSprite.enabled = true;
	}
	
	/// <summary>
	/// Action chosen on the results screen; ClickEventUpdate performs it after the exit animation.
	/// </summary>
	enum ClickEvent
	{
		None,
		ReturnStage,
		Next,
		ReturnShop,
	};
	
	bool ClickEventUpdate()
	{
		// Returns true after carrying out a chosen action, and false when none is pending. Each
		// action calls DestroyTutorialPage before DestroyTutorialPrefab, so the cached sprite
		// references are dropped along with their objects.
		switch(enClickEvent)
		{
		case ClickEvent.None:
			break;
			
		case ClickEvent.Next:
		{
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			
			DestroyTutorialPage();
			UIManagerScript.DestroyTutorialPrefab();
			// Next starts the game with argument 0 and re-enables the main buttons. Unlike the
			// other two actions, it changes only the main game event, not the scene event.
			MainRootScript.SetStartGame(0);
			UIMainGameScript.MainGameButtonEnable(true);

			return true;
		}
			
		case ClickEvent.ReturnShop:
		{
			DestroyTutorialPage();
			
			UIManagerScript.DestroyTutorialPrefab();
			
			MainRootScript.Release();
			// The clear screen faded the store theme out; it starts again for the shop.
			MainRootScript.audioSource.clip = null;
			MainRootScript.PlayGUIBGM();
			
			// The tab is set, and the player character destroyed, before MainSelectScene is
			// announced.
			UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;
			
			GameObject PlayerObject = GameObject.Find("Player");
			
			PlayerManager PlayerScript = PlayerObject.GetComponent<PlayerManager>();
			
			PlayerScript.DestoryCharacter();
			
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
			
			return true;
		}
			
		case ClickEvent.ReturnStage:
		{
			DestroyTutorialPage();
			
			UIManagerScript.DestroyTutorialPrefab();
			MainRootScript.Release();
			MainRootScript.audioSource.clip = null;
			MainRootScript.PlayGUIBGM();
			
			// Again announces LevelSelectScene after resetting the main game event, in the same
			// order as ReturnShop.
			MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);
			
			return true;
		}
		}
		return false;
	}
	
	/// <summary>
	/// Per-frame step of the results screen. SetAniEvent first prepares any newly set animation.
	/// While an animation runs, TutorialAniUpdate returns false and nothing else happens, so a
	/// chosen action waits for the exit animation to finish. After that a pending action runs;
	/// otherwise Escape acts like pressing Again.
	/// </summary>
	public void TutorialUpdate()
	{
		SetAniEvent();
		
		if(TutorialAniUpdate() == false)
		{
			return;
		}
		
		if(ClickEventUpdate() == true)
		{
			return;
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) == true)
		{
			GameObject SoundManager = GameObject.Find("GUISound");
			GUISound SoundScript = SoundManager.GetComponent<GUISound>();
			SoundScript.PlayMainGameClickSound();
			
			// Escape skips the enAniEvent check that OnAgainClick makes, but this code is reached
			// only when no animation is running.
			enAniEvent = ObjectAniEvent.ObjectExitReturnStage;
			enClickEvent = ClickEvent.ReturnStage;
			
			SelectedTutorialSprite.transform.localPosition = TutorialAgainSprite.transform.localPosition;
			SelectedTutorialSprite.transform.localScale = TutorialAgainSprite.transform.localScale;
			
			SelectedTutorialSprite.enabled = true;
			
			return;
		}
	}
	
	/// <summary>
	/// Hides the highlight that a press handler showed; only the click handlers commit a choice.
	/// </summary>
	public void OnSelectedRelease()
	{
		SelectedTutorialSprite.enabled = false;
	}
	
	/// <summary>
	/// Moves the highlight over the Again button by copying its local position and scale.
	/// </summary>
	public void OnAgainPress()
	{
		SelectedTutorialSprite.transform.localPosition = TutorialAgainSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialAgainSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;
	}
	
	public void OnAgainClick()
	{
		// Clicks are ignored while any results animation is set, so a choice is accepted only
		// after the entrance finishes, and only once.
		if(enAniEvent != ObjectAniEvent.ObjectAniNone)
		{
			return;
		}
		
		// Every choice starts the same exit chain, beginning with the Again button. enClickEvent
		// alone records which action follows and which button the highlight tracks.
		enAniEvent = ObjectAniEvent.ObjectExitReturnStage;
		enClickEvent = ClickEvent.ReturnStage;
		
		SelectedTutorialSprite.transform.localPosition = TutorialAgainSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialAgainSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;

		GameObject SoundManager = GameObject.Find("GUISound");
		GUISound SoundScript = SoundManager.GetComponent<GUISound>();
		SoundScript.PlayMainGameClickSound();

	}

	public void OnNextPress()
	{
		
		SelectedTutorialSprite.transform.localPosition = TutorialNextSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialNextSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;
	}
	
	public void OnNextClick()
	{
		// Same gate and exit chain as OnAgainClick, with Next as the pending action.
		if(enAniEvent != ObjectAniEvent.ObjectAniNone)
		{
			return;
		}
		
		enAniEvent = ObjectAniEvent.ObjectExitReturnStage;
		enClickEvent = ClickEvent.Next;

		SelectedTutorialSprite.transform.localPosition = TutorialNextSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialNextSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;

		GameObject SoundManager = GameObject.Find("GUISound");
		GUISound SoundScript = SoundManager.GetComponent<GUISound>();
		SoundScript.PlayMainGameClickSound();
	}
	
	public void OnShopPress()
	{
		SelectedTutorialSprite.transform.localPosition = TutorialShopSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialShopSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;
	}
	
	public void OnShopClick()
	{
		// Same gate and exit chain, with ReturnShop as the pending action.
		if(enAniEvent != ObjectAniEvent.ObjectAniNone)
		{
			return;
		}
		
		enAniEvent = ObjectAniEvent.ObjectExitReturnStage;
		enClickEvent = ClickEvent.ReturnShop;
		
		SelectedTutorialSprite.transform.localPosition = TutorialShopSprite.transform.localPosition;
		SelectedTutorialSprite.transform.localScale = TutorialShopSprite.transform.localScale;
		
		SelectedTutorialSprite.enabled = true;

		GameObject SoundManager = GameObject.Find("GUISound");
		GUISound SoundScript = SoundManager.GetComponent<GUISound>();
		SoundScript.PlayMainGameClickSound();
	}

	
	/// <summary>
	/// Ani members bring the results buttons in and Exit members take them out. Each runs as a
	/// chain: Again, then Shop, then Next when another level exists.
	/// </summary>
	private enum ObjectAniEvent
	{
		ObjectAniNone,
		ObjectAniReturnStage,
		ObjectAniNext,
		ObjectAniReturnShop,
		ObjectExitReturnStage,
		ObjectExitNext,
		ObjectExitReturnShop,
	}
	
	
	/// <summary>
	/// Returns true when no animation is running; otherwise it advances the current step by one
	/// frame and returns false. A step that finishes sets the next enAniEvent, which SetAniEvent
	/// initialises on the following call.
	/// </summary>
	public bool TutorialAniUpdate()
	{
		if(bStartAni == false)
		{ return true; }
		
		switch (enAniEvent)
		{
		case ObjectAniEvent.ObjectAniReturnStage:
		{
			// Entrance: slides from -460 toward -134 at 2500 units a second (326 units, about 0.13
			// s). It then pulses the scale from 0.8 to 1.2 at 3 a second (about 0.13 s) and back
			// to 1.0 (about 0.07 s).
			float f = 2500f * Time.smoothDeltaTime;
			fCurrentPosX += f;
			if(fCurrentPosX >= fObjectPosX)
			{
				fCurrentPosX = fObjectPosX;
				
				if(nScaleType == 0)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor += iScaleInterval;
					if(fCurrentScaleFactor >= 1.2f)
					{
						fCurrentScaleFactor = 1.2f;
						nScaleType = 1;
					}
				}
				else if (nScaleType == 1)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor -= iScaleInterval;
					if(fCurrentScaleFactor <= 1.0f)
					{
						fCurrentScaleFactor = 1.0f;
						nScaleType = 2;
						// Hands over to the Shop button's entrance.
						enAniEvent = ObjectAniEvent.ObjectAniReturnShop;
					}
				}
			}
			Vector3 Position = TutorialAgainSprite.transform.localPosition;
			Position.x = fCurrentPosX;
			TutorialAgainSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialAgainSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialAgainSprite.transform.localScale = Scale;
		}break;
			
		case ObjectAniEvent.ObjectAniReturnShop:
		{
			float f = 2500f * Time.smoothDeltaTime;
			fCurrentPosX -= f;
			if(fCurrentPosX <= fObjectPosX)
			{
				fCurrentPosX = fObjectPosX;
				
				if(nScaleType == 0)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor += iScaleInterval;
					if(fCurrentScaleFactor >= 1.2f)
					{
						fCurrentScaleFactor = 1.2f;
						nScaleType = 1;
					}
				}
				else if (nScaleType == 1)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor -= iScaleInterval;
					if(fCurrentScaleFactor <= 1.0f)
					{
						fCurrentScaleFactor = 1.0f;
						nScaleType = 2;
						
						// Next is shown only when another level exists. With nCurrentLevel 2 and
						// LevelDesign.Length 3, the test 3 < 3 fails and the entrance stops after
						// Shop.
						if(MainRootScript.nCurrentLevel+1 < MainRootScript.LevelDesign.Length)
						{
							enAniEvent = ObjectAniEvent.ObjectAniNext;
						}
						else
						{
							enAniEvent = ObjectAniEvent.ObjectAniNone;
							bStartAni = false;
						}
						
					}
				}
			}
			Vector3 Position = TutorialShopSprite.transform.localPosition;
			Position.x = fCurrentPosX;
			TutorialShopSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialShopSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialShopSprite.transform.localScale = Scale;
		}break;
			
		case ObjectAniEvent.ObjectAniNext:
		{
			float f = 2500f * Time.smoothDeltaTime;
			// Next moves on Y, up from -290 to -156.
			fCurrentPosY += f;
			if(fCurrentPosY >= fObjectPosY)
			{
				fCurrentPosY = fObjectPosY;
				
				if(nScaleType == 0)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor += iScaleInterval;
					if(fCurrentScaleFactor >= 1.2f)
					{
						fCurrentScaleFactor = 1.2f;
						nScaleType = 1;
					}
				}
				else if (nScaleType == 1)
				{
					float iScaleInterval = 3f * Time.smoothDeltaTime;
					fCurrentScaleFactor -= iScaleInterval;
					if(fCurrentScaleFactor <= 1.0f)
					{
						fCurrentScaleFactor = 1.0f;
						nScaleType = 2;
						enAniEvent = ObjectAniEvent.ObjectAniNone;
						bStartAni = false;
					}
				}
			}
			Vector3 Position = TutorialNextSprite.transform.localPosition;
			Position.y = fCurrentPosY;
			TutorialNextSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialNextSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialNextSprite.transform.localScale = Scale;
		}break;
			
		case ObjectAniEvent.ObjectExitReturnStage:
		{
			// Exit: pulses from 1.0 up to 1.2, down to 0.8, then slides from -134 out to -460.
			if(nScaleType == 0)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor += iScaleInterval;
				if(fCurrentScaleFactor >= 1.2f)
				{
					fCurrentScaleFactor = 1.2f;
					nScaleType = 1;
				}
			}
			else if (nScaleType == 1)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor -= iScaleInterval;
				if(fCurrentScaleFactor <= 0.8f)
				{
					fCurrentScaleFactor = 0.8f;
					nScaleType = 2;
				}
			}
			else if (nScaleType == 2)
			{
				float f = 2500f * Time.smoothDeltaTime;
				fCurrentPosX -= f;
				if(fCurrentPosX <= fObjectPosX)
				{
					fCurrentPosX = fObjectPosX;
					enAniEvent = ObjectAniEvent.ObjectExitReturnShop;
				}
			}
			Vector3 Position = TutorialAgainSprite.transform.localPosition;
			Position.x = fCurrentPosX;
			TutorialAgainSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialAgainSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialAgainSprite.transform.localScale = Scale;
			
			// The highlight follows this button only when it is the one chosen.
			if(enClickEvent == ClickEvent.ReturnStage)
			{
				SelectedTutorialSprite.transform.localPosition = Position;
				SelectedTutorialSprite.transform.localScale = Scale;
			}
		}break;
		case ObjectAniEvent.ObjectExitReturnShop:
		{
			if(nScaleType == 0)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor += iScaleInterval;
				if(fCurrentScaleFactor >= 1.2f)
				{
					fCurrentScaleFactor = 1.2f;
					nScaleType = 1;
				}
			}
			else if (nScaleType == 1)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor -= iScaleInterval;
				if(fCurrentScaleFactor <= 0.8f)
				{
					fCurrentScaleFactor = 0.8f;
					nScaleType = 2;
				}
			}
			else if (nScaleType == 2)
			{
				float f = 2500f * Time.smoothDeltaTime;
				fCurrentPosX += f;
				if(fCurrentPosX >= fObjectPosX)
				{
					fCurrentPosX = fObjectPosX;
					
					// Same level check as the entrance. Without another level the exit ends here,
					// and the pending action runs on the next frame.
					if(MainRootScript.nCurrentLevel+1 < MainRootScript.LevelDesign.Length)
					{
						enAniEvent = ObjectAniEvent.ObjectExitNext;
					}
					else
					{
						enAniEvent = ObjectAniEvent.ObjectAniNone;
						bStartAni = false;
					}
				}
			}
			Vector3 Position = TutorialShopSprite.transform.localPosition;
			Position.x = fCurrentPosX;
			TutorialShopSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialShopSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialShopSprite.transform.localScale = Scale;
			
			if(enClickEvent == ClickEvent.ReturnShop)
			{
				SelectedTutorialSprite.transform.localPosition = Position;
				SelectedTutorialSprite.transform.localScale = Scale;
			}
		}break;
		case ObjectAniEvent.ObjectExitNext:
		{
			if(nScaleType == 0)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor += iScaleInterval;
				if(fCurrentScaleFactor >= 1.2f)
				{
					fCurrentScaleFactor = 1.2f;
					nScaleType = 1;
				}
			}
			else if (nScaleType == 1)
			{
				float iScaleInterval = 3f * Time.smoothDeltaTime;
				fCurrentScaleFactor -= iScaleInterval;
				if(fCurrentScaleFactor <= 0.8f)
				{
					fCurrentScaleFactor = 0.8f;
					nScaleType = 2;
				}
			}
			else if (nScaleType == 2)
			{
				float f = 2500f * Time.smoothDeltaTime;
				fCurrentPosY -= f;
				if(fCurrentPosY <= fObjectPosY)
				{
					fCurrentPosY = fObjectPosY;
					enAniEvent = ObjectAniEvent.ObjectAniNone;
					// End of the exit chain. With bStartAni cleared, TutorialAniUpdate returns
					// true and ClickEventUpdate performs the choice.
					bStartAni = false;
				}
			}
			Vector3 Position = TutorialNextSprite.transform.localPosition;
			Position.y = fCurrentPosY;
			TutorialNextSprite.transform.localPosition = Position;
			Vector3 Scale = TutorialNextSprite.transform.localScale;
			Scale.x = 82f * fCurrentScaleFactor;
			Scale.y = 82f * fCurrentScaleFactor;
			TutorialNextSprite.transform.localScale = Scale;
			
			if(enClickEvent == ClickEvent.Next)
			{
				SelectedTutorialSprite.transform.localPosition = Position;
				SelectedTutorialSprite.transform.localScale = Scale;
			}
		}break;
		}
		return false;
	}
	
	void SetAniEvent()
	{
		// Initialises an animation step once, when enAniEvent differs from enPrevAniEvent. It sets
		// start and target coordinates, resets the pulse phase, places and sizes the button at its
		// start, and records the step.
		switch(enAniEvent)
		{
		case ObjectAniEvent.ObjectAniReturnStage:
			if(enPrevAniEvent != enAniEvent)
			{
				bStartAni = true;
				
				// Starts at x -460 with scale 0.8 (65.6 units), and enables the button so it is
				// drawn while it slides in.
				fCurrentPosX = -460f;
				fObjectPosX = -134f;
				nScaleType = 0;
				fCurrentScaleFactor = 0.8f;
				Vector3 Position = TutorialAgainSprite.transform.localPosition;
				Position.x = fCurrentPosX;
				TutorialAgainSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialAgainSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialAgainSprite.transform.localScale = Scale;
				
				TutorialAgainSprite.enabled = true;
				
				enPrevAniEvent = enAniEvent;
			}
			break;
			
		case ObjectAniEvent.ObjectAniReturnShop:
			if(enPrevAniEvent != enAniEvent)
			{
				bStartAni = true;
				
				fCurrentPosX = 460f;
				fObjectPosX = 134f;
				nScaleType = 0;
				fCurrentScaleFactor = 0.8f;
				Vector3 Position = TutorialShopSprite.transform.localPosition;
				Position.x = fCurrentPosX;
				TutorialShopSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialShopSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialShopSprite.transform.localScale = Scale;
				
				TutorialShopSprite.enabled = true;
				
				enPrevAniEvent = enAniEvent;
			}
			break;
			
		case ObjectAniEvent.ObjectAniNext:
			if(enPrevAniEvent != enAniEvent)
			{
				bStartAni = true;
				
				fCurrentPosY = -290f;
				fObjectPosY = -156f;
				nScaleType = 0;
				fCurrentScaleFactor = 0.8f;
				Vector3 Position = TutorialNextSprite.transform.localPosition;
				Position.y = fCurrentPosY;
				TutorialNextSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialNextSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialNextSprite.transform.localScale = Scale;
				
				TutorialNextSprite.enabled = true;
				enPrevAniEvent = enAniEvent;
			}
			break;
			
			
		case ObjectAniEvent.ObjectExitReturnStage:
			if(enPrevAniEvent != enAniEvent)
			{
				bStartAni = true;
				
				// The exit begins where the entrance ended: x -134 at full 1.0 scale.
				fCurrentPosX = -134f;
				fObjectPosX = -460f;
				nScaleType = 0;
				fCurrentScaleFactor = 1.0f;
				Vector3 Position = TutorialAgainSprite.transform.localPosition;
				Position.x = fCurrentPosX;
				TutorialAgainSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialAgainSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialAgainSprite.transform.localScale = Scale;
				
				enPrevAniEvent = enAniEvent;
			}
			break;
		case ObjectAniEvent.ObjectExitReturnShop:
			if(enPrevAniEvent != enAniEvent)
			{
				// bStartAni is not set here. It is still true from ObjectExitReturnStage, the only
				// step that leads here.
				fCurrentPosX = 134f;
				fObjectPosX = 460f;
				nScaleType = 0;
				fCurrentScaleFactor = 1.0f;
				Vector3 Position = TutorialShopSprite.transform.localPosition;
				Position.x = fCurrentPosX;
				TutorialShopSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialShopSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialShopSprite.transform.localScale = Scale;
				
				enPrevAniEvent = enAniEvent;
			}
			break;
			
		case ObjectAniEvent.ObjectExitNext:
			if(enPrevAniEvent != enAniEvent)
			{
				bStartAni = true;
				
				// Next leaves on Y, from its entry target -156 back down to -290.
				fCurrentPosY = -156f;
				fObjectPosY = -290f;
				nScaleType = 0;
				fCurrentScaleFactor = 1.0f;
				Vector3 Position = TutorialNextSprite.transform.localPosition;
				Position.y = fCurrentPosY;
				TutorialNextSprite.transform.localPosition = Position;
				Vector3 Scale = TutorialNextSprite.transform.localScale;
				Scale.x = 82f * fCurrentScaleFactor;
				Scale.y = 82f * fCurrentScaleFactor;
				TutorialNextSprite.transform.localScale = Scale;
				
				enPrevAniEvent = enAniEvent;
			}
			break;
		}
	}
	
	
		
}
