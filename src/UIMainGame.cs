/*
 * Runs the main game's heads-up display. It looks up named UISprite and UILabel widgets in the
 * scene, shows or hides them for the current level mode, and redraws the timer, health, monster
 * and record readouts each frame from values kept in MainRoot. SetMainGamePage binds every widget,
 * calls Release to reset state and only then sets bSetUI; MainGameUpdate does nothing until that
 * flag is set, and DestroyMainGamePage clears both again. Debuff effects and the box message are
 * started by public Set methods and timed down inside MainGameUpdate with Time.smoothDeltaTime.
 * Button handlers turn presses into camera rotation or item use and set bPressButton, which
 * SetMainGameClick and SetTutorialGameClick read so that a held button is not counted as a screen
 * tap.
 */
using UnityEngine;

/// <summary>
/// 메인 게임의 GUI 관리
/// </summary>
public class UIMainGame : MonoBehaviour
{
    //메인게임의 GUI 텍스처 이름 나열
    private enum MainGameTextureNameList
    {
        /// <summary>
        /// Each member's name is turned into a sprite name through ToString, so renaming a member
        /// changes which sprite is looked up. SetHitDamage adds a number to EF_Player_Damage_01, so
        /// the three EF_Player_Damage members must stay first and in this order.
        /// </summary>
        EF_Player_Damage_01 = 0,
        EF_Player_Damage_02,
        EF_Player_Damage_03,

        damage,
        target,
        three_door,

        timebar_left,

        timebar_right,

        hp_mon,
        hp_cha,
        hp_boss_bar,
        hp_boss_font,

        timer_number,

        best_time,
        best_colon,
        UI_Success_new_stamp,

        kill,

        UI_score_number,

        timebar_center,

        timebar_rush,

        timebar_colon,

        acid_blind,
        box_enough_k,
        reverse,

        timebar_left_danger,
        web_L,
        web_R,

        left_b,
        left_b_on,
        right_b,
        right_b_on,

        heart_pause,

        skip_button,
        skip_button_on,

        heart_danger,

        skullbar,

        heart_s,

        heart_b,

        skull_1,
        skull_2,
        
        item_off,

        item_dyna,
        item_dyna_on,

        item_time,
        item_time_on,

        item_purge,
        item_purge_on,

        item_speed,
        item_speed_on,

        item_hp30,
        item_hp30_on,

        item_hp50,
        item_hp50_on,
        
        item_hp100,
        item_hp100_on,

        TotalCount
    }

    private const string strPath = "Texture/GUI/MainGame/";  //디폴트 텍스처가 있는 경로
    /// <summary>
    /// Set to true at the end of SetMainGamePage and back to false by DestroyMainGamePage.
    /// MainGameUpdate returns at once while it is false, so the per-frame code never touches
    /// unbound widgets.
    /// </summary>
    private bool bSetUI = false;                            //UI 셋

    private MainRoot MainRootScript;                        //메인 루트 스크립트
    private CameraAroundRotate CameraScript;        //카메라 스크립트
    private ProbHouseMain HouseMainScript;          //집 루트 스크립트
    private GameItemDataScript itemDataScript;      //소비 아이템 스크립트
    private PlayerManager PlayerManagerScript;        //플레이어 매니져
    private GUISound GUISoundScript;                //GUI 사운드 스크립트

    private TutorialManager TutorialScript;         //튜도리얼 매니져
    
    //위젯 스프라이트
    private UISprite BestBonusColonSprite;          //보너스 게임 기록 은
    private UILabel BestBonusMinLabel;              //보너스 게임 기록 분
    private UILabel BestBonusSecLabel;              //보너스 게임 기록 초
    private UISprite BestBonusSprite;               //보너스 게임 기록 문자

    private UILabel BestKillLabel;                  //킬러 기록 레이블
    private UISprite BestKillSprite;                //킬러 기록 문자

    private UILabel BestCurrentKillLabel;           //킬러 현재 기록 레이블
    private UISprite BestCurrentKillSprite;         //킬러 현재 기록 문자

    private UISprite BestRushColonSprite;           //러쉬 게임 기록 은
    private UILabel BestRushMinLabel;               //러쉬 게임 기록 분
    private UILabel BestRushSecLabel;               //러쉬 게임 기록 초
    private UISprite BestRushSprite;                //러쉬 게임 기록 문자

    private UISprite BoxEnoughSprite;               //상자 획득 문자

    private UISprite DamagePoisonSprite;            //독 데미지 표시
    private UISprite DamageRedSprite;               //데미지 받을때 표시
    private UISprite DamageWindowSprite;            //화면 충격

    private UISprite DoorSprite;                    //집의 문

    private UISprite HelathDecareaseSprite;         //체력 감소

    private UISprite LeftButtonSprite;              //왼쪽 버튼
    private UISprite LeftReverseSprite;             //왼쪽 버튼역방향

    private UISprite MainAniHeartSprite;            //하트 에니
    private UISprite MainAniSkullSprite;            //해골 에니

    private UISprite MainBossFontSprite;            //보스 문자

    private UISprite MainDangerSprite;              //위험 문자

    private UISprite MainHPSprite;                  //남은 플레이어 체력

    private UISprite MainItemSlot1Sprite;           //아이템 및 슬롯 1
    private UISprite MainItemSlot2Sprite;           //아이템 및 슬롯 2

    private UISprite MainMonsterSprite;             //몬스터 에네미
    private UISprite MainPauseSprite;               //메인 일시정지 스프라이트
    private UISprite MainTimeBGSprite;              //시간 배경 스프라이트
    private UISprite MainTimeLeftSprite;            //시간 좌측 버튼 스프라이트
    private UISprite MainTimeRightSprite;           //시간 우측 버튼 스프라이트
    
    private UISprite RightButtonSprite;             //오른쪽 버튼
    private UISprite RightReverseSprite;            //오른쪽 버튼 역방향

    private UISprite SkipSprite;                    //튜도리얼 스킵

    private UISprite SlowWebLeftSprite;             //독 왼쪽
    private UISprite SlowWebRightSprite;            //독 오른쪽

    /// <summary>
    /// Index i - 1 holds the marker for house number i. SetMainGamePage fills the array from
    /// TargetSprite1 to TargetSprite6, and UpdateHouseImage shows or hides each marker.
    /// </summary>
    private UISprite[] TargetSprite = new UISprite[6];  //집 개수 1-6

    private UISprite TimerColonSprite;              //메인 타이머 은

    private UILabel TimerMilliSecLabel;             //타이머 1/100초
    private UILabel TimerMinLabel;                  //타이머 분
    private UILabel TimerSecLabel;                  //타이머 초

    /// <summary>
    /// True while a pause, move or item button is held. Each Press handler sets it and each Release
    /// handler clears it. SetMainGameClick and SetTutorialGameClick read it so the hold counts as a
    /// button use rather than a tap.
    /// </summary>
    private bool bPressButton = false;              //버튼 입력을 받음
    /// <summary>
    /// Each cooldown flag works as a pair with its seconds-left field. The tutorial click handlers
    /// set the flag together with a time, and MainGameUpdate counts the time down and clears both
    /// when it reaches 0.
    /// </summary>
    private bool FirstCoolDownPlay = false;         //첫번째 아이템 쿨다운 실행
    private bool SecondCoolDownPlay = false;        //두번째 아이템 쿨다운 실행
    private bool ThirdCoolDownPlay = false;         //세번째 아이템 쿨다운 실행
    private float FirstSlotCoolDown = 0.0f;         //첫번째 아이템 쿨다운 시간
    private float SecondSlotCoolDown = 0.0f;        //두번째 아이템 쿨다운 시간
    private float ThirdSlotCoolDown = 0.0f;         //세번째 아이템 쿨다운 시간
    /// <summary>
    /// Both hit timers use -1 to mean idle. A hit sets the timer to 1 second, and the matching
    /// Update method counts it down and parks it at -1 again, so any value of 0 or more means the
    /// overlay is showing.
    /// </summary>
    private float fHitBloodTime = -1;               //플레이어 피 튀기는 효과를 위한 타입
    private float fHitDamageTime = -1;              //플레이어 피격당한 경우 화면 효과
    
    private float fPoisonSec = 0.0f;                //독 데미지 지속 시간
    private bool bPoison = false;                   //독 데미지 발동 여부
    /// <summary>
    /// Alpha of the poison overlay. It stays at 1 while fPoisonSec runs, then drops by
    /// fPoisonPurgeTime per second until reaching 0 ends the effect.
    /// </summary>
    private float fPoisonAlphaFactor = 1.0f;
    /// <summary>
    /// Fade rate in alpha per second. At 0.5, a fully opaque overlay fades out in about 2 seconds.
    /// </summary>
    private float fPoisonPurgeTime = 0.5f;
    
    private float fKeyChangeSec = 0.0f;             //좌우 키 반대
    private bool bKeyChange = false;                //좌우 키 반대 여부
    private bool bKeyChangeAni = false;             //좌우 키 반대 스프라이트 애니
    /// <summary>
    /// Seconds left in the current blink phase of the reverse-arrow sprites. Each phase lasts 0.5
    /// s.
    /// </summary>
    private float fKeyChangeAniSec;                 //좌우 키 반대 스프라이트 애니 시간

    private bool bHealthDecrease = false;           //체력 감소
    private float fHealthDecreaseSec;               //체력 감소 시간
    /// <summary>
    /// HP removed per second while bHealthDecrease is set. MainGameUpdate multiplies it by the
    /// frame time before subtracting.
    /// </summary>
    private float fHealthValuePerSec;               //초 당 체력 감소량
    private bool bHealthChangeAni;                  //체력 감소 애니
    private float fHealthChangeAniSec;              //체력 감소 애니 시간

    private bool bSlowKey = false;                  //느려짐
    private float fSlowKeySec;                      //느려짐 지속시간
    /// <summary>
    /// The move-button handlers pass this as the second argument to CameraScript.SetRotation.
    /// SetDefaultSlowKey sets it back to 0.
    /// </summary>
    private float fSlowKeyDecreaseRate;             //느려짐시 감소율
    /// <summary>
    /// Alpha of both web overlays, recomputed every frame from the seconds left.
    /// </summary>
    private float fSlowKeyAlphaFactor = 1.0f;

    private bool bBoxEnough = false;                //상자 부족
    /// <summary>
    /// Alpha of the box message. It drops by 0.5 per second, so the message is gone in about 2
    /// seconds.
    /// </summary>
    private float fBoxEnoughAlphaFactor = 1.0f;

    /// <summary>
    /// 메인게임의 최고기록 보유자 여부
    /// </summary>
    [HideInInspector]//인스펙터 창에서 숨기기
    public bool bNewTimeRecord = false;     //최고기록 갱신여부

    /// <summary>
    /// KillRecordUpdate sets this once the current kill count passes the stored record. While it is
    /// set, the kill widgets blink and the record follows the live count. Release clears it.
    /// </summary>
    [HideInInspector]//인스펙터 창에서 숨기기
	public bool bNewKillRecord = false; 	//최고 기록 갱신 여부
		
	[HideInInspector]//인스펙터 창에서 숨기기
	public bool bKillRecordStamp = false;	//기록 갱신 특수상태

    /// <summary>
    /// Each timer and flag pair below drives a two-image toggle: the timer counts down and the flag
    /// flips when it runs out. Release resets none of them, so the blink phase carries over from
    /// one level to the next.
    /// </summary>
    private float fSkullAniTime = 0.5f;             //해골 표시 에니메이션 시간
    private bool bSkullAniStartImage = true;        //첫 스타트 이미지를 표시

    private float fHeartAniTime = 0.5f;             //하트 표시 에니메이션 시간
    private bool bHeartAniStartImage = true;        //첫 스타트 이미지를 표시

    private float fColonAniTime = 0.5f;             //은 표시 에니메이션 시간
    private bool bColonAniStartImage = true;        //첫 스타트 이미지를 표시

    /// <summary>
    /// Current visibility during the new-record blink. TimeRecordUpdate flips it every 0.05 s while
    /// fTimeRecordAniTime is above 0.
    /// </summary>
    private bool bNewTimeDraw = true;               //최고기록 표시
    /// <summary>
    /// Length of the new-record blink. It counts down to 0 and stays there until Release sets it
    /// back to 0.5.
    /// </summary>
    private float fTimeRecordAniTime = 0.5f;        //최고기록 애니시간
    private float fTimeRecordAniDeltaTime = 0.0f;   //최고기록 애니 deltaTime

    /// <summary>
    /// These three fields do for the kill widgets in KillRecordUpdate what the three time-record
    /// fields above do for the time widgets.
    /// </summary>
    private bool bNewKillDraw = true;				//최고 킬수 표시
    private float fKillRecordAniTime = 0.5f;		//최고 킬수 애니 시간
    private float fKillRecordAniDeltaTime = 0.0f;	//최고 킬수 애니 delta 시간
	
	//==================================================
	//	이벤트 함수
	//==================================================
    
    void Start ()
    {

    }

    /// <summary>
    /// 스크립트 가져오기
    /// </summary>
    void Awake()
    {
        //메인루트, 카메라 스크립트
        GameObject MainRootObject = GameObject.Find("MainRoot");
        // GameObject.Find only returns active objects, so MainRoot, HouseAnimation,
        // DataScriptObject, Player and GUISound must exist and be active when this component
        // wakes. If one is missing, the GetComponent call on the null result throws.
        MainRootScript = MainRootObject.GetComponent<MainRoot>();
        // TutorialManager and CameraAroundRotate are read from the same MainRoot object instead of
        // being found by name.
        TutorialScript = MainRootObject.GetComponent<TutorialManager>();
        CameraScript = MainRootObject.GetComponent<CameraAroundRotate>();

        //집 스크립
        GameObject HouseObject = GameObject.Find("HouseAnimation");
        HouseMainScript = HouseObject.GetComponent<ProbHouseMain>();

        //아이템 스크립트
        GameObject DataScriptObject = GameObject.Find("DataScriptObject");
        itemDataScript = DataScriptObject.GetComponent<GameItemDataScript>();

        //플레이어 매니져
        GameObject PlayerObject = GameObject.Find("Player");
        PlayerManagerScript = PlayerObject.GetComponent<PlayerManager>();

        //사운드 스크립트
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISoundScript = GUISoundObject.GetComponent<GUISound>();
    }
    
    /// <summary>
    /// 초기화
    /// </summary>
    public void Release()
    {
        // Needs every widget already bound, because it writes to them without null checks;
        // SetMainGamePage calls it last for that reason. It clears press, cooldown and
        // record-blink state so a new level starts with nothing pending.
        bPressButton = false;
        FirstCoolDownPlay = false;
        SecondCoolDownPlay = false;
        ThirdCoolDownPlay = false;
        FirstSlotCoolDown = 0.0f;
        SecondSlotCoolDown = 0.0f;
        ThirdSlotCoolDown = 0.0f;

        bNewTimeRecord = false;
        fTimeRecordAniTime = 0.5f;
        bNewTimeDraw = true;
        fTimeRecordAniDeltaTime = 0.0f;

        bNewKillRecord = false;
        fKillRecordAniTime = 0.5f;
        bNewKillDraw = true;
        fKillRecordAniDeltaTime = 0.0f;
        
        // Setting -1 marks both hit overlays as idle, so UpdateHitBlood and UpdateHitDamage skip
        // them.
        fHitBloodTime = -1;
        fHitDamageTime = -1;

        // Clears every debuff and hides its overlay before the remaining widgets are hidden below.
        ReleaseDebuff();

        // Every optional widget is hidden first. The mode checks further down turn back on only
        // the widgets the current level uses.
        BestBonusColonSprite.enabled = false;
        BestBonusMinLabel.enabled = false;
        BestBonusSecLabel.enabled = false;
        BestBonusSprite.enabled = false;

        BestCurrentKillLabel.enabled = false;
        BestCurrentKillSprite.enabled = false;
        BestKillLabel.enabled = false;
        BestKillSprite.enabled = false;

        BestRushColonSprite.enabled = false;
        BestRushMinLabel.enabled = false;
        BestRushSecLabel.enabled = false;
        BestRushSprite.enabled = false;

        BoxEnoughSprite.enabled = false;

        DamagePoisonSprite.enabled = false;
        DamageRedSprite.enabled = false;
        DamageWindowSprite.enabled = false;

        HelathDecareaseSprite.enabled = false;

        LeftReverseSprite.enabled = false;

        MainBossFontSprite.enabled = false;
        MainDangerSprite.enabled = false;

        RightReverseSprite.enabled = false;

        SkipSprite.enabled = false;

        SlowWebLeftSprite.enabled = false;
        SlowWebRightSprite.enabled = false;

        // All six house markers start hidden. During play, UpdateHouseImage shows them from the
        // open-house list.
        TargetSprite[0].enabled = false;
        TargetSprite[1].enabled = false;
        TargetSprite[2].enabled = false;
        TargetSprite[3].enabled = false;
        TargetSprite[4].enabled = false;
        TargetSprite[5].enabled = false;

		// Chooses the item slot images from the selected items, or the fixed pair used in the
		// tutorial.
		SetItemTexture ();

        // The skip button shows only in the tutorial. OnPausePress and OnPauseRelease check
        // whether it is enabled before changing its image.
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            SkipSprite.enabled = true;
        }
        else
        {
            SkipSprite.enabled = false;
        }
		
		// Rush levels get the rush time bar, hide the door, and show the kill and rush-time record
		// widgets. Other levels show the door and the center bar, plus the bonus-time and kill
		// records when the level is a bonus level. If a level sets both flags, only the rush
		// branch runs.
		if (MainRootScript.LevelDesign [MainRootScript.nCurrentLevel].RushGameMode) {
			
			//러쉬 모드 인 경우 러쉬용 UI 배경으로
			MainTimeBGSprite.spriteName = MainGameTextureNameList.timebar_rush.ToString();

			// Called after each spriteName change so the widget is refitted to the newly chosen
			// bar image.
			MainTimeBGSprite.MakePixelPerfect();

			DoorSprite.enabled = false;

			BestKillLabel.enabled = true;
			BestKillSprite.enabled = true;
			BestCurrentKillLabel.enabled = true;
			BestCurrentKillSprite.enabled = true;

			BestRushColonSprite.enabled = true;
			BestRushMinLabel.enabled = true;
			BestRushSecLabel.enabled = true;
			BestRushSprite.enabled = true;
		}
		else
		{
			if (MainRootScript.LevelDesign [MainRootScript.nCurrentLevel].BonusGameMode) {
				BestBonusColonSprite.enabled = true;
				BestBonusMinLabel.enabled = true;
				BestBonusSecLabel.enabled = true;
				BestBonusSprite.enabled = true;

				BestKillLabel.enabled = true;
				BestKillSprite.enabled = true;
				BestCurrentKillLabel.enabled = true;
				BestCurrentKillSprite.enabled = true;

			}

			DoorSprite.enabled = true;

			//일반 모드의 경우 UI 배경 중앙으로
			MainTimeBGSprite.spriteName = MainGameTextureNameList.timebar_center.ToString();

			MainTimeBGSprite.MakePixelPerfect();
		}

        // The boss label and the bar image depend on whether the level has a boss. Both branches
        // reset the bar to its full 202 by 20 size, and the per-frame update then narrows it in x.
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
        {
            MainBossFontSprite.enabled = true;
            MainMonsterSprite.spriteName = MainGameTextureNameList.hp_boss_bar.ToString();

            Vector3 temp = MainMonsterSprite.transform.localScale;
            temp.x = 202.0f;
            temp.y = 20.0f;
            MainMonsterSprite.transform.localScale = temp;
        }
        else
        {
            MainBossFontSprite.enabled = false;
            MainMonsterSprite.spriteName = MainGameTextureNameList.hp_mon.ToString();

            Vector3 temp = MainMonsterSprite.transform.localScale;
            temp.x = 202.0f;
            temp.y = 20.0f;
            MainMonsterSprite.transform.localScale = temp;
        }
        
        // Rush levels keep the move buttons hidden even though true is passed here; see
        // MainGameButtonEnable.
        MainGameButtonEnable(true);

        // Draws the timer, health and monster bar once, so they show correct values before the
        // first MainGameUpdate call.
        UpdateMainGameTimer();
        UpdateCharacterHP();
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
        {
            UpdateBossMonsterHP();
        }
        else
        {
            UpdateZombieCountBar();
        }
    }
    /// <summary>
    /// 메인 게임 페이지 종료
    /// </summary>
    public void DestroyMainGamePage()
    {
        // bSetUI is cleared first so MainGameUpdate stops before the references below are nulled.
        // After this, Release and the Set methods that write to widgets need SetMainGamePage to
        // run again. MainGameButtonEnable null-checks its four widgets.
        bSetUI = false;
        
        BestBonusColonSprite = null;                          //보너스 게임 기록 은
        BestBonusMinLabel = null;              //보너스 게임 기록 분
        BestBonusSecLabel  = null;              //보너스 게임 기록 초
        BestBonusSprite  = null;               //보너스 게임 기록 문자

        BestKillLabel  = null;                  //킬러 기록 레이블
        BestKillSprite  = null;                //킬러 기록 문자

        BestCurrentKillLabel = null;           //킬러 현재 기록 레이블
        BestCurrentKillSprite = null;         //킬러 현재 기록 문자

        BestRushColonSprite  = null;           //러쉬 게임 기록 은
        BestRushMinLabel  = null;               //러쉬 게임 기록 분
        BestRushSecLabel  = null;               //러쉬 게임 기록 초
        BestRushSprite  = null;                //러쉬 게임 기록 문자

        BoxEnoughSprite  = null;               //상자 획득 문자

        DamagePoisonSprite  = null;            //독 데미지 표시
        DamageRedSprite  = null;               //데미지 받을때 표시
        DamageWindowSprite  = null;            //화면 충격

        DoorSprite = null;                    //집의 문

        HelathDecareaseSprite = null;         //체력 감소

        LeftButtonSprite  = null;              //왼쪽 버튼
        LeftReverseSprite  = null;             //왼쪽 버튼역방향

        MainAniHeartSprite  = null;            //하트 에니
        MainAniSkullSprite  = null;            //해골 에니

        MainBossFontSprite  = null;            //보스 문자

        MainDangerSprite  = null;              //위험 문자

        MainHPSprite  = null;                  //남은 플레이어 체력

        MainItemSlot1Sprite  = null;           //아이템 및 슬롯 1
        MainItemSlot2Sprite  = null;           //아이템 및 슬롯 2

        MainMonsterSprite  = null;             //몬스터 에네미
        MainPauseSprite  = null;               //메인 일시정지 스프라이트
        MainTimeBGSprite  = null;              //시간 배경 스프라이트
        MainTimeLeftSprite  = null;            //시간 좌측 버튼 스프라이트
        MainTimeRightSprite  = null;           //시간 우측 버튼 스프라이트
        
        RightButtonSprite  = null;             //오른쪽 버튼
        RightReverseSprite  = null;            //오른쪽 버튼 역방향

        SkipSprite  = null;                    //튜도리얼 스킵

        SlowWebLeftSprite  = null;             //독 왼쪽
        SlowWebRightSprite  = null;            //독 오른쪽

        TargetSprite[0] = null;  //집 개수 1-6
        TargetSprite[1] = null;  //집 개수 1-6
        TargetSprite[2] = null;  //집 개수 1-6
        TargetSprite[3] = null;  //집 개수 1-6
        TargetSprite[4] = null;  //집 개수 1-6
        TargetSprite[5] = null;  //집 개수 1-6

        TimerColonSprite  = null;              //메인 타이머 은

        TimerMilliSecLabel  = null;             //타이머 1/100초
        TimerMinLabel  = null;                  //타이머 분
        TimerSecLabel  = null;                  //타이머 초
    }

    /// <summary>
    /// 씬 진행 업데이트
    /// </summary>
    public void MainGameUpdate()
    {
        // Nothing runs until SetMainGamePage has bound the widgets.
        if (!bSetUI) return;
        // Chooses which readouts to refresh for the current game state. In None, StartWait and
        // StartRushWait the refresh is skipped while the level's help event is showing. StartWait,
        // StartGame and the tutorial also update the house markers, None moves only the door, and
        // the rush states touch neither.
        switch (MainRootScript.MainGameEventReason)
        {
            case MainRoot.MainGameEventChangeReason.None:

                if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].ShowHelpEvent)
                {
                    UpdateViewHouseImage();
                    UpdateMainGameTimer();
                    UpdateCharacterHP();
                    if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
                    {
                        UpdateBossMonsterHP();
                    }
                    else
                    {
                        UpdateZombieCountBar();
                    }
                    UpdateTimeRecord();
					UpdateKillRecord ();
                }
                break;

			case MainRoot.MainGameEventChangeReason.StartWait:
                if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].ShowHelpEvent)
                {
                    UpdateHouseImage();
                    UpdateViewHouseImage();
                    UpdateMainGameTimer();
                    UpdateCharacterHP();
                    if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
                    {
                        UpdateBossMonsterHP();
                    }
                    else
                    {
                        UpdateZombieCountBar();
                    }
                    UpdateTimeRecord();
                    UpdateKillRecord();
                
                }
                break;

			case MainRoot.MainGameEventChangeReason.StartGame:
                UpdateHouseImage();
                UpdateViewHouseImage();
                UpdateMainGameTimer();
                UpdateCharacterHP();
                if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
                {
                    UpdateBossMonsterHP();
                }
                else
                {
                    UpdateZombieCountBar();
                }
                UpdateTimeRecord();
				UpdateKillRecord ();
				break;
			
            case MainRoot.MainGameEventChangeReason.StartRushWait:
                if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].ShowHelpEvent)
                {
                    UpdateMainGameTimer();
                    UpdateCharacterHP();
                    if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
                    {
                        UpdateBossMonsterHP();
                    }
                    else
                    {
                        UpdateZombieCountBar();
                    }
                    UpdateTimeRecord();
                    UpdateKillRecord();

                }
                break;

            // Rush play always uses the kill-count bar, with no boss check.
            case MainRoot.MainGameEventChangeReason.StartRushGame:
                UpdateMainGameTimer();
                UpdateCharacterHP();
                UpdateZombieCountBar();
                UpdateTimeRecord();
				UpdateKillRecord ();
				break;

            // The tutorial fills the monster bar toward a fixed five monsters and does not draw
            // the records.
            case MainRoot.MainGameEventChangeReason.StartTutorialGame:
                UpdateHouseImage();
                UpdateViewHouseImage();
                UpdateMainGameTimer();
                UpdateCharacterHP();
                UpdateTutorialZombieCountBar();
                break;

            // After success or failure the readouts keep refreshing. The timer, heart and skull
            // methods switch to their fixed end-state images.
            case MainRoot.MainGameEventChangeReason.Success:
            case MainRoot.MainGameEventChangeReason.Failed:
                UpdateMainGameTimer();            
                UpdateCharacterHP();
                if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster)
                {
                    UpdateBossMonsterHP();
                }
                else
                {
                    UpdateZombieCountBar();
                }
                UpdateTimeRecord();
				UpdateKillRecord ();
				break;
        }

        // Everything from here runs in every state, including while the help event hides the
        // readouts, so the effect timers keep counting.
        UpdateHitBlood();
        UpdateHitDamage();

		TimeRecordUpdate ();
		KillRecordUpdate ();

        UpdateSkullAni();

        // While the keys are swapped, the reverse arrows blink in 0.5 s phases. Both branches
        // count down the same timer and differ only in which way they switch the arrows. When
        // fKeyChangeSec runs out, SetDefaultKey restores the normal button images.
        if(bKeyChange)  //좌우 반대 키
        {
            if (bKeyChangeAni)
            {
                fKeyChangeAniSec -= Time.smoothDeltaTime;

                if (fKeyChangeAniSec <= 0.0f)
                {
                    fKeyChangeAniSec = 0.5f;
                    bKeyChangeAni = false;
                    LeftReverseSprite.enabled = false;
                    RightReverseSprite.enabled = false;
                }
            }
            else
            {
                fKeyChangeAniSec -= Time.smoothDeltaTime;

                if (fKeyChangeAniSec <= 0.0f)
                {
                    fKeyChangeAniSec = 0.5f;
                    bKeyChangeAni = true;
                    LeftReverseSprite.enabled = true;
                    RightReverseSprite.enabled = true;
                }
            }

            fKeyChangeSec -= Time.smoothDeltaTime;

            if(fKeyChangeSec <= 0.0f)
            {
                SetDefaultKey();
            }
        }

        // Poison keeps the overlay fully opaque for fPoisonSec, then fades it. For
        // SetPoisonDamage(3): 3 s at alpha 1, then 1.0 / 0.5 = 2 s of fade before bPoison clears.
        // The alpha is written before the timers move, so the sprite shows the value from the
        // previous frame.
        if(bPoison) //독 상태
        {
            DamagePoisonSprite.alpha = fPoisonAlphaFactor;

            fPoisonSec -= Time.smoothDeltaTime;

            if(fPoisonSec <= 0.0f)
            {
                fPoisonSec = 0.0f;
                fPoisonAlphaFactor -= Time.smoothDeltaTime * fPoisonPurgeTime;
                if(fPoisonAlphaFactor <= 0.0f)
                {
                    fPoisonAlphaFactor = 0.0f;
                    bPoison = false;
                }
            }
        }

        // Health drain blinks its sprite every 0.5 s and subtracts fHealthValuePerSec times the
        // frame time from MainRoot's HP each frame. For SetHelathDecarease(2, 5), about 10 HP is
        // taken over 2 seconds. HP is not clamped here.
        if(bHealthDecrease) //체력 감소
        {
            fHealthChangeAniSec -= Time.smoothDeltaTime;

            if(fHealthChangeAniSec <= 0.0f)
            {
                fHealthChangeAniSec = 0.5f;
                bHealthChangeAni = !bHealthChangeAni;

                if (bHealthChangeAni)
                {
                    HelathDecareaseSprite.enabled = true;
                }
                else
                {
                    HelathDecareaseSprite.enabled = false;
                }
            }

            fHealthDecreaseSec -= Time.smoothDeltaTime;

            // On the frame the time runs out, the reset runs instead of the subtraction, so that
            // last partial frame removes no HP.
            if (fHealthDecreaseSec <= 0.0f)
            {
                SetDefaultHelathDecarease();
            }
            else
            {
                float fTemp = fHealthValuePerSec * Time.smoothDeltaTime;

                MainRootScript.CurrentCharacterHP -= fTemp;
            }
        }

        // While at least 1 s remains, the web alpha is 1 - 1 / secondsLeft, so the webs fade as
        // time runs out: 4 s left gives 0.75, 2 s gives 0.5, and below 1 s they are clear until
        // SetDefaultSlowKey hides them. The division is only reached when fSlowKeySec is 1 or
        // more, so it never divides by zero.
        if(bSlowKey)//왼쪽과 오른쪽 느려짐
        {
            SlowWebLeftSprite.alpha = fSlowKeyAlphaFactor;
            SlowWebRightSprite.alpha = fSlowKeyAlphaFactor;

            fSlowKeySec -= Time.smoothDeltaTime;

            if(fSlowKeySec <= 0.0f)
            {
                SetDefaultSlowKey();
            }
            else if(fSlowKeySec < 1.0f)
            {
                fSlowKeyAlphaFactor = 0.0f;
            }
            else
            {
                float fTemp = 1 - (1 / fSlowKeySec);
                fSlowKeyAlphaFactor = fTemp;
            }
        }

		// The box message loses 0.5 alpha per second, so it is gone about 2 s after SetBoxMessage.
		// SetDefaultBoxMessage then hides it and resets the alpha for the next use.
		if (bBoxEnough)
		{	//상자가 충분 스킵
			BoxEnoughSprite.alpha = fBoxEnoughAlphaFactor;

			fBoxEnoughAlphaFactor -= Time.smoothDeltaTime * 0.5f;

			if (fBoxEnoughAlphaFactor <= 0.0f)
			{	//경과시간에 따라 사라지지고, 알파값이 0
				SetDefaultBoxMessage();
			}
		}

        // The heart alternates heart_s and heart_b every 0.5 s, until success or failure, after
        // which UpdateCharacterHP keeps heart_s.
        fHeartAniTime -= Time.smoothDeltaTime;

        if(fHeartAniTime <= 0 && MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.Success
            && MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.Failed)
        {
            fHeartAniTime = 0.5f;
            bHeartAniStartImage = !bHeartAniStartImage;

            if (bHeartAniStartImage)
            {
                MainAniHeartSprite.spriteName = MainGameTextureNameList.heart_s.ToString();
            }
            else
            {
                MainAniHeartSprite.spriteName = MainGameTextureNameList.heart_b.ToString();
            }
        }

		// Cooldowns count down only here, so they pause whenever bSetUI is false. The first two
		// are started by the tutorial branches of OnItemSlot1Click and OnItemSlot2Click.
		if(FirstCoolDownPlay)	//아이템 1번 슬롯
		{
			FirstSlotCoolDown -= Time.smoothDeltaTime;

			if(FirstSlotCoolDown <= 0)
			{
				FirstCoolDownPlay = false;
				FirstSlotCoolDown = 0;
			}
		}

		if(SecondCoolDownPlay)	//아이템 2번 슬롯
		{
			SecondSlotCoolDown -= Time.smoothDeltaTime;
			
			if(SecondSlotCoolDown <= 0)
			{
				SecondCoolDownPlay = false;
				SecondSlotCoolDown = 0;
			}
		}

		if(ThirdCoolDownPlay)	//아이템 3번 슬롯
		{
			ThirdSlotCoolDown -= Time.smoothDeltaTime;
			
			if(ThirdSlotCoolDown <= 0)
			{
				ThirdCoolDownPlay = false;
				ThirdSlotCoolDown = 0;
			}
		}
    }
    
    /// <summary>
    /// 플레이어 피격당할때 효과(붉은 화면)
    /// </summary>
    public void SetHitBlood()
    {
        // A new hit restarts the 1 s timer even while the red overlay is already on, so
        // overlapping hits extend the effect rather than stack.
        DamageRedSprite.enabled = true;
        fHitBloodTime = 1.0f;
    }
    private void UpdateHitBlood()
    {
        // A value of 0 or more means the overlay is active. When the countdown reaches 0, the
        // overlay is hidden and the timer is parked at -1.
        if (fHitBloodTime >= 0)
        {
            fHitBloodTime -= Time.smoothDeltaTime;

            if (fHitBloodTime <= 0)
            {
                fHitBloodTime = -1;
                DamageRedSprite.enabled = false;
            }
        }
    }

    /// <summary>
    /// 플레이어 피격당할때 효과(화면 충격)
    /// </summary>
    public void SetHitDamage()
    {
        // The random index is added to EF_Player_Damage_01 to pick one of the consecutive
        // EF_Player_Damage images. It comes from HouseMainScript's Rand, not a generator of this
        // class.
        int random = HouseMainScript.Rand.Next(0, 3);

        MainGameTextureNameList nameList = MainGameTextureNameList.EF_Player_Damage_01;
        nameList += random;

        DamageWindowSprite.spriteName = nameList.ToString();

        // The image is moved to a random spot within the ranges given to Next, in the widget's
        // local coordinates, and then shown for 1 s.
        float x = HouseMainScript.Rand.Next(-295, 308); ;
        float y = HouseMainScript.Rand.Next(-130, 198); ;
        Vector3 pos = DamageWindowSprite.transform.localPosition;
        pos.x = x;
        pos.y = y;
        DamageWindowSprite.transform.localPosition = pos;

        DamageWindowSprite.enabled = true;
        fHitDamageTime = 1.0f;
    }
    private void UpdateHitDamage()
    {
        if (fHitDamageTime >= 0)
        {
            fHitDamageTime -= Time.smoothDeltaTime;


            if (fHitDamageTime <= 0)
            {
                fHitDamageTime = -1;
                DamageWindowSprite.enabled = false;
            }
        }
    }

    /// <summary>
    /// 메인게임 중 타임 기록 갱신 여부
    /// </summary>
    private void TimeRecordUpdate()
    {
        // Only bonus and rush levels track a time record. Once the integer part of fMainGameTimer
        // passes the stored record, bNewTimeRecord is set. From then on the record is overwritten
        // with the live timer every frame, and the record widgets blink for 0.5 s before staying
        // on.
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode || MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode)
        {
			if(bNewTimeRecord)
			{	//기존의 타임 레코드를 신기록으로 갱신한 경우
				
                // Blink trace: fTimeRecordAniTime starts at 0.5, and visibility flips each time
                // 0.05 s has built up, which gives about ten flips. Once the timer reaches 0 it is
                // held there, and the widgets are forced on every frame.
                fTimeRecordAniTime -= Time.smoothDeltaTime;

                if (fTimeRecordAniTime <= 0.0f)
                {
                    fTimeRecordAniTime = 0.0f;
                    bNewTimeDraw = true;

                    // The bonus check comes first, so a level with both flags blinks the bonus
                    // widgets.
                    if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
                    {
                        if (!BestBonusColonSprite.enabled)
                        {
                            BestBonusColonSprite.enabled = true;
                        }
                        if (!BestBonusMinLabel.enabled)
                        {
                            BestBonusMinLabel.enabled = true;
                        }
                        if (!BestBonusSecLabel.enabled)
                        {
                            BestBonusSecLabel.enabled = true;
                        }
                        if (!BestBonusSprite.enabled)
                        {
                            BestBonusSprite.enabled = true;
                        }
                        
                    }
                    else
                    {
                        if (!BestRushColonSprite.enabled)
                        {
                            BestRushColonSprite.enabled = true;
                        }
                        if (!BestRushMinLabel.enabled)
                        {
                            BestRushMinLabel.enabled = true;
                        }
                        if (!BestRushSecLabel.enabled)
                        {
                            BestRushSecLabel.enabled = true;
                        }
                        if (!BestRushSprite.enabled)
                        {
                            BestRushSprite.enabled = true;
                        }
                    }
                    
                }
                else
                {
                    fTimeRecordAniDeltaTime += Time.smoothDeltaTime;

                    if (fTimeRecordAniDeltaTime >= 0.05f)
                    {//이벤트 텍스처를 반짝임
                        fTimeRecordAniDeltaTime = 0.0f;
                        bNewTimeDraw = !bNewTimeDraw;

                        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
                        {
                            if(bNewTimeDraw)
                            {
                                BestBonusColonSprite.enabled = true;
                                BestBonusMinLabel.enabled = true;
                                BestBonusSecLabel.enabled = true;
                                BestBonusSprite.enabled = true;
                                
                            }
                            else
                            {
                                BestBonusColonSprite.enabled = false;
                                BestBonusMinLabel.enabled = false;
                                BestBonusSecLabel.enabled = false;
                                BestBonusSprite.enabled = false;
                            }
                        }
                        else
                        {
                            if(bNewTimeDraw)
                            {
                                BestRushColonSprite.enabled = true;
                                BestRushMinLabel.enabled = true;
                                BestRushSecLabel.enabled = true;
                                BestRushSprite.enabled = true;
                            }
                            else
                            {
                                BestRushColonSprite.enabled = false;
                                BestRushMinLabel.enabled = false;
                                BestRushSecLabel.enabled = false;
                                BestRushSprite.enabled = false;
                            }
                        }
                    }
                }
				
                // While the record is new, the stored record copies the live timer every frame, in
                // whichever direction the timer moves.
                MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] = MainRootScript.fMainGameTimer;
			}
			else if((int)MainRootScript.fMainGameTimer > MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel])
			{	//메인게임 중 타임레코드를 신기록으로 갱신
				// The cast truncates. With a record of 90 and a timer of 90.8, (int)90.8 is 90, so
				// no new record is set until the timer reaches 91.
				bNewTimeRecord = true;

				MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] = MainRootScript.fMainGameTimer;
			}
        }
    }

	/// <summary>
	/// 메인게임 중 킬러 기록 갱신 여부 
	/// </summary>
	private void KillRecordUpdate()
	{
		// Works like TimeRecordUpdate but for the kill count. Passing the stored GameKillRecord
		// sets bNewKillRecord, the four kill widgets blink every 0.05 s for 0.5 s, and the record
		// is then copied from MonsterDeadCount every frame. The comparison is strict, so equalling
		// the record does not count.
		if(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode || MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
		{
			if(bNewKillRecord)	//마지막 기록 갱신 메시지를 보냄
			{	
				fKillRecordAniTime -= Time.smoothDeltaTime;

				if(fKillRecordAniTime <= 0.0f)
				{		
					fKillRecordAniTime = 0.0f;
					bNewKillDraw = true;

					if(!BestKillSprite.enabled)
					{
						BestKillSprite.enabled = true;
					}
					if(!BestKillLabel.enabled)
					{
						BestKillLabel.enabled = true;
					}
					if(!BestCurrentKillLabel.enabled)
					{
						BestCurrentKillLabel.enabled = true;
					}
					if(!BestCurrentKillSprite.enabled)
					{
						BestCurrentKillSprite.enabled = true;
					}
				}
				else
				{
					fKillRecordAniDeltaTime += Time.smoothDeltaTime;

					if(fKillRecordAniDeltaTime >= 0.05f)
					{	//이벤트 텍스처를 반짝임
						fKillRecordAniDeltaTime = 0.0f;

						bNewKillDraw = !bNewKillDraw;

						if(bNewKillDraw)
						{
							BestKillSprite.enabled = true;
							BestKillLabel.enabled = true;
							BestCurrentKillLabel.enabled = true;
							BestCurrentKillSprite.enabled = true;
						}
						else
						{
							BestKillSprite.enabled = false;
							BestKillLabel.enabled = false;
							BestCurrentKillLabel.enabled = false;
							BestCurrentKillSprite.enabled = false;
						}
					}
				}

				MainRootScript.GameKillRecord[MainRootScript.nCurrentLevel] = MainRootScript.MonsterDeadCount;
			}
			else if(MainRootScript.MonsterDeadCount > MainRootScript.GameKillRecord[MainRootScript.nCurrentLevel])
			{	//기존루틴 중단, 신기록 갱신 메시지 출력후 갱신
				bNewKillRecord = true;
				MainRootScript.GameKillRecord[MainRootScript.nCurrentLevel] = MainRootScript.MonsterDeadCount;;
			}
		}
	}
	
    //==================================================
    //	기능 함수
    //==================================================
    //집 타켓 오픈 업데이트
    /// <summary>
    /// 집 타겟 오픈 업데이트
    /// </summary>
    private void UpdateHouseImage()
    {
        // Houses are numbered 1 to 6 and map to TargetSprite[i - 1]. Entries with other numbers
        // are ignored, and one open entry for a number is enough to show its marker.
        for (int i = 1; i < 7; i++)
        {
            bool bOpenImage = false;

            foreach (OpenHouseData OpenHouseInformation in HouseMainScript.OpenHouseDataList)
            {
                if (OpenHouseInformation.OpenHouseNumber == i
                    && OpenHouseInformation.OpenImage)
                {
                    bOpenImage = true;
                    TargetSprite[i - 1].enabled = true;
                    break;
                }
            }

            // A house with no open entry is hidden here, so a marker disappears as soon as the
            // list stops reporting it.
            if (!bOpenImage)
            {
                TargetSprite[i - 1].enabled = false;
            }
        }
    }
    
    /// <summary>
    /// 집 조사 화면 이동량에 변경
    /// </summary>
    private void UpdateViewHouseImage()
    {
		// Moves the door sprite with the camera's x value. For CameraScript.x = 30, the door sits
		// at -63.5 + 63.99 = 0.49 on the local x axis. Only x changes; y and z are kept.
		float x_pos = -63.5f + CameraScript.x * 2.133f;
        Vector3 pos = DoorSprite.transform.localPosition;
        pos.x = x_pos;

        DoorSprite.transform.localPosition = pos;
    }

    /// <summary>
    /// 메인게임 타이머 업데이트
    /// </summary>
    private void UpdateMainGameTimer()
    {
        // After success or failure the colon is forced on. During play it blinks: the first phase
        // lasts 0.5 s, then it is hidden and shown in 1 s phases.
        if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Success ||
            MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Failed) //성공또는 실패
        {
            if(!TimerColonSprite.enabled) //타이머 은을 항상 표시
            {
                TimerColonSprite.enabled = true;
            }
        }
        else //게임을 진행중 인 경우
        {
            if (bColonAniStartImage)
            {
                fColonAniTime -= Time.smoothDeltaTime;

                if (fColonAniTime <= 0)
                {
                    fColonAniTime = 1.0f;
                    bColonAniStartImage = false;
                    TimerColonSprite.enabled = false;
                }
            }
            else
            {
                fColonAniTime -= Time.smoothDeltaTime;

                if (fColonAniTime <= 0)
                {
                    fColonAniTime = 1.0f;
                    bColonAniStartImage = true;
                    TimerColonSprite.enabled = true;
                }
            }
        }

        //분단위 레이블 업데이트
        int minute = (int)MainRootScript.fMainGameTimer / 60;
        // The float timer is truncated before dividing. 125.5 s gives minute 2 and second 5, shown
        // as 2 and 05.
        TimerMinLabel.text = minute.ToString();

        //초단위 레이블 업데이트
        int second = (int)MainRootScript.fMainGameTimer % 60;

        if (second < 10)
        {
            TimerSecLabel.text = "0" + second.ToString();
        }
        else
        {
            TimerSecLabel.text = second.ToString();
        }

        int milliSecond = 0;

        // The time-over leaves the timer a little below 0, where the field stays at 0.
        if (MainRootScript.fMainGameTimer > 0f)
        {
            // The fractional part times 60 gives a value from 0 to 59, so this field counts
            // sixtieths of a second. For 125.5 s it is (int)(0.5 * 60) = 30.
            milliSecond = (int)(MainRootScript.fMainGameTimer % 1f * 60);
        }

        // Values below 10 get a leading zero, so the field always shows two digits.
        if (milliSecond < 10)
        {
            TimerMilliSecLabel.text = "0" + milliSecond.ToString();
        }
        else
        {
            TimerMilliSecLabel.text = milliSecond.ToString();
        }
    }

    /// <summary>
    /// 메인게임 캐릭터 체력 갱신
    /// </summary>
    private void UpdateCharacterHP()
    {
        //남은 총 체력 갱신
        float value = MainRootScript.CurrentCharacterHP / MainRootScript.MaxCharacterHP;

        // The bar is 202 units wide at full HP and is scaled by the HP ratio, so 30 of 60 HP gives
        // 101. The ratio is not clamped: HP above the maximum gives a bar wider than 202, and HP
        // below 0 gives a negative scale.
        Vector3 temp = MainHPSprite.transform.localScale;
        temp.x = 202.0f * value;
        MainHPSprite.transform.localScale = temp;

        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Success ||
            MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Failed) //성공또는 실패
        {
            // The image is written only when the name differs, so in the end state it is set once
            // rather than every frame.
            if (MainAniHeartSprite.spriteName != MainGameTextureNameList.heart_s.ToString())//레벨 성공 및 실패의 경우
            {
                MainAniHeartSprite.spriteName = MainGameTextureNameList.heart_s.ToString();
            }
        }
        else//체력 50% 이하의 경우 위험상태 출력
        {
            // The danger text shows exactly while HP is at half or below.
            MainDangerSprite.enabled = value <= 0.5f;
        }
    }

    /// <summary>
    /// 일반 룰 경우 메인게임 몬스터 체력 갱신
    /// </summary>
    private void UpdateZombieCountBar()
    {
        float value = 0;

        // Rush and bonus levels fill the bar toward a fixed 250 kills. Other levels compare the
        // level's current monster count with the count set in LevelDesign. In a rush level, 100
        // kills give a ratio of 0.4 and a bar 80.8 wide.
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode || MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
        {
            value = MainRootScript.MonsterDeadCount / 250.0f;
        }
        else
        {
            value = MainRootScript.LevelMonsterCount / (float)MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].LevelMonsterCount;
        }

        // Only the top is capped, so counts past the target keep a full bar. There is no lower
        // bound.
        if (value > 1.0f)
        {
            value = 1.0f;
        }

        Vector3 temp = MainMonsterSprite.transform.localScale;
        temp.x = 202.0f * value;
        MainMonsterSprite.transform.localScale = temp;
    }

    /// <summary>
    /// 튜도리얼 진행 중 몬스터 체력 갱신
    /// </summary>
    private void UpdateTutorialZombieCountBar()
    {
        float value = 0;

        // The tutorial target is fixed at five: 3 counted monsters give 0.6 and a bar 121.2 wide.
        value = MainRootScript.LevelMonsterCount / 5.0f;

        if (value > 1.0f)
        {
            value = 1.0f;
        }

        Vector3 temp = MainMonsterSprite.transform.localScale;
        temp.x = 202.0f * value;
        MainMonsterSprite.transform.localScale = temp;
    }

    /// <summary>
    /// 보스 룰의 경우 보스 몬스터 체력 갱신
    /// </summary>
    private void UpdateBossMonsterHP()
    {
        // Remaining boss HP divided by the level's BossMonsterHP. Unlike the monster-count bars,
        // this ratio is not capped at 1.
        float value = MainRootScript.fCurrentBossMonsterHP / MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonsterHP;

        Vector3 temp = MainMonsterSprite.transform.localScale;
        temp.x = 202.0f * value;
        MainMonsterSprite.transform.localScale = temp;
    }

    /// <summary>
    /// 해골 점멸
    /// </summary>
    private void UpdateSkullAni()
    {
        // In the end state the skull stays on skull_2. During play it alternates between skull_1
        // and skull_2 every 0.5 s. The image for the current phase is set before the timer moves,
        // so each flip shows on the next frame.
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Success ||
            MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.Failed) //성공또는 실패
        {
            if (MainAniSkullSprite.spriteName != MainGameTextureNameList.skull_2.ToString())//레벨 성공 및 실패의 경우
            {
                MainAniSkullSprite.spriteName = MainGameTextureNameList.skull_2.ToString();
            }
        }
        else
        {
            if (bSkullAniStartImage)
            {
                MainAniSkullSprite.spriteName = MainGameTextureNameList.skull_1.ToString();
            }
            else
            {
                MainAniSkullSprite.spriteName = MainGameTextureNameList.skull_2.ToString();
            }

            fSkullAniTime -= Time.smoothDeltaTime;

            if(fSkullAniTime <= 0)
            {
                fSkullAniTime = 0.5f;
                bSkullAniStartImage = !bSkullAniStartImage;
            }
        }
    }
    
    /// <summary>
    /// 타이머 레코드 업데이트
    /// </summary>
    private void UpdateTimeRecord()
    {
        // Rush and bonus levels format the stored record into minutes and seconds like the live
        // timer, but into their own labels, and fractions of a second are dropped. A record of
        // 75.9 shows 1 and 15.
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode)
        {
            //마지막 신기록 시간 (분)
            int minute = (int)MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] / 60;
            BestRushMinLabel.text = minute.ToString();

            //마지막 신기록 시간 (초)
            int second = (int)MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] % 60;

            if (second < 10)
            {
                BestRushSecLabel.text = "0" + second.ToString();
            }
            else
            {
                BestRushSecLabel.text = second.ToString();
            }
        }
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
        {
            //마지막 신기록 시간 (분)
            int minute = (int)MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] / 60;
            BestBonusMinLabel.text = minute.ToString();

            //마지막 신기록 시간 (초)
            int second = (int)MainRootScript.GameTimeRecord[MainRootScript.nCurrentLevel] % 60;

            if (second < 10)
            {
                BestBonusSecLabel.text = "0" + second.ToString();
            }
            else
            {
                BestBonusSecLabel.text = second.ToString();
            }
        }
    }

    /// <summary>
    /// 킬수 레코드를 업데이트
    /// </summary>
    private void UpdateKillRecord()
    {
        // Shows the stored kill record next to the current kill count. In other level types the
        // labels are left unchanged.
        if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode ||
            MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode)
        {
            BestKillLabel.text = MainRootScript.GameKillRecord[MainRootScript.nCurrentLevel].ToString();
            BestCurrentKillLabel.text = MainRootScript.MonsterDeadCount.ToString();
        }
    }

    /// <summary>
    /// 디버프 초기화
    /// </summary>
    public void ReleaseDebuff()
    {
        // These are cleared directly because poison has no SetDefault method, and the overlay goes
        // with them.
        bPoison = false;

        fPoisonSec = 0.0f;
        DamagePoisonSprite.enabled = false;
        
        // The other debuffs reset through their SetDefault methods, which also hide their sprites
        // and restore the button images.
        SetDefaultKey();
        SetDefaultHelathDecarease();
        SetDefaultSlowKey();
        SetDefaultBoxMessage();
    }

    //독 설정
    /// <summary>
    /// 독 데미지를 설정합니다.
    /// </summary>
    /// <param name="fTimer">발동 시간</param>
    public void SetPoisonDamage(float fTimer)
    {
        // Calling this again during poison restarts the full-opacity time and the alpha, so a
        // second dose replaces the remaining time rather than adding to it.
        fPoisonSec = fTimer;
        bPoison = true;
        fPoisonAlphaFactor = 1.0f;
        fPoisonPurgeTime = 0.5f;
        DamagePoisonSprite.enabled = true;
    }

    //키 변경 설정
	/// <summary>
	/// 왼쪽 및 오른쪽 키를 변경합니다.
	/// </summary>
	/// <param name="fTimer">발동 시간</param>
    public void SetKeyChange(float fTimer)
    {
        // Swaps the images of the two move buttons: the left button shows right_b and the right
        // one shows left_b. The press handlers read bKeyChange to turn the camera the other way.
        // The reverse arrows start visible with a 0.5 s phase, and a new call restarts the
        // duration.
        fKeyChangeSec = fTimer;

        bKeyChange = true;

        bKeyChangeAni = true;
        fKeyChangeAniSec = 0.5f;

        LeftButtonSprite.spriteName = MainGameTextureNameList.right_b.ToString();
        RightButtonSprite.spriteName = MainGameTextureNameList.left_b.ToString();

        // Both buttons are kept at 110 by 110, whichever image they show.
        Vector3 pos = LeftButtonSprite.transform.localScale;
        pos.x = 110;
        pos.y = 110;
        LeftButtonSprite.transform.localScale = pos;


        pos = RightButtonSprite.transform.localScale;
        pos.x = 110;
        pos.y = 110;
        RightButtonSprite.transform.localScale = pos;

        LeftReverseSprite.enabled = true;
        RightReverseSprite.enabled = true;
    }

    /// <summary>
    /// 기본 키 설정
    /// </summary>
    public void SetDefaultKey()
    {
        //좌우 반대 디버프 초기화
        fKeyChangeSec = 0.0f;

        // Restores the normal button images and hides the arrows. MainGameUpdate also calls this
        // when the swap runs out.
        bKeyChange = false;

        bKeyChangeAni = false;
        fKeyChangeAniSec = 0.0f;

        LeftButtonSprite.spriteName = MainGameTextureNameList.left_b.ToString();
        RightButtonSprite.spriteName = MainGameTextureNameList.right_b.ToString();

        Vector3 pos = LeftButtonSprite.transform.localScale;
        pos.x = 110;
        pos.y = 110;
        LeftButtonSprite.transform.localScale = pos;


        pos = RightButtonSprite.transform.localScale;
        pos.x = 110;
        pos.y = 110;
        RightButtonSprite.transform.localScale = pos;

        LeftReverseSprite.enabled = false;
        RightReverseSprite.enabled = false;
    }

    //체력 감소 설정
	/// <summary>
	/// 체력 감소를 설정합니다.
	/// </summary>
	/// <param name="fSec">체력 감소 시간</param>
	/// <param name="fValue">체력 감소율</param>
	public void SetHelathDecarease(float fSec, float fValue)
    {
        // fSec is the drain time in seconds and fValue is the HP removed per second. The blink
        // starts with the sprite shown and flips every 0.5 s. A new call replaces both values.
        bHealthDecrease = true;
        fHealthDecreaseSec = fSec;
        fHealthValuePerSec = fValue;

        bHealthChangeAni = true;
        fHealthChangeAniSec = 0.5f;

        HelathDecareaseSprite.enabled = true;
    }

    /// <summary>
    /// 체력 감소 초기화
    /// </summary>
    public void SetDefaultHelathDecarease()
    {
        // Stops the drain at once; HP already removed is not given back.
        bHealthDecrease = false;
        fHealthDecreaseSec = 0.0f;
        fHealthValuePerSec = 0.0f;


        bHealthChangeAni = false;
        fHealthChangeAniSec = 0.0f;

        HelathDecareaseSprite.enabled = false;
    }

    //느려짐 설정
    /// <summary>
    /// 느려짐 효과를 설정
    /// </summary>
    /// <param name="fSec">느려짐 효과 시간</param>
    /// <param name="fValue">느려짐 비율</param>
    public void SetSlowKeyDecarease(float fSec, float fValue)
    {
        // fValue is stored in fSlowKeyDecreaseRate and passed to CameraScript.SetRotation on each
        // move press for the duration. The webs start fully opaque.
        bSlowKey = true;
        fSlowKeySec = fSec;
        fSlowKeyDecreaseRate = fValue;
        fSlowKeyAlphaFactor = 1.0f;

        SlowWebLeftSprite.enabled = true;
        SlowWebRightSprite.enabled = true;
    }

    /// <summary>
    /// 느려짐 효과 초기화
    /// </summary>
    public void SetDefaultSlowKey()
    {
        // With the rate back at 0, later move presses pass 0 to SetRotation again. The alpha goes
        // back to 1, ready for the next use.
        bSlowKey = false;
        fSlowKeySec = 0.0f;
        fSlowKeyDecreaseRate = 0.0f;
        fSlowKeyAlphaFactor = 1.0f;

        SlowWebLeftSprite.enabled = false;
        SlowWebRightSprite.enabled = false;
    }

    //상자부족 설정
	/// <summary>
	/// 상자 부족을 설정
	/// </summary>
	public void SetBoxMessage()
	{
		// Calling this while the message is fading restarts it at full opacity.
		bBoxEnough = true;
		fBoxEnoughAlphaFactor = 1.0f;

		BoxEnoughSprite.enabled = true;
	}
	
	/// <summary>
	/// 기본 상자 설정
	/// </summary>
	public void SetDefaultBoxMessage()
	{
		bBoxEnough = false;
		fBoxEnoughAlphaFactor = 1.0f;

		BoxEnoughSprite.enabled = false;
	}

    /// <summary>
    /// 메인 게임 중단 중 일시정지 버튼 입력
    /// </summary>
    public void OnPauseClick()
    {
        // Ignored while the level's help event is showing. Otherwise it plays the click sound and
        // asks MainRoot to switch to the menu scene.
        if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].ShowHelpEvent)
        {
			GUISoundScript.PlayMainSceneGUIClickSound();
            MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MenuScene);
        }
    }

    public void OnPausePress()
    {
        // The pressed skip image is used only when the skip sprite is visible, which Release
        // limits to the tutorial.
        if (SkipSprite.enabled)
        {
            SkipSprite.spriteName = MainGameTextureNameList.skip_button_on.ToString();
        }

        bPressButton = true;
    }

    public void OnPauseRelease()
    {
        if (SkipSprite.enabled)
        {
            SkipSprite.spriteName = MainGameTextureNameList.skip_button.ToString();
        }

        bPressButton = false;
    }

    public void OnLeftPress()
    {
        // In the tutorial, the press rotates the camera only during the two kill steps, with a
        // rate of 0 and ignoring the key swap; after tutorial success it only marks the press.
        // Outside the tutorial, a swap makes the left button turn the camera the way the right
        // button normally does.
        bPressButton = true;
        
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSuccess)
            {
                return;
            }

            // The image changes only from the idle version to its _on version, so a repeated press
            // event leaves an already pressed image alone.
            if (LeftButtonSprite.spriteName == MainGameTextureNameList.left_b.ToString())
            {
                LeftButtonSprite.spriteName = MainGameTextureNameList.left_b_on.ToString();
                Vector3 temp = LeftButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                LeftButtonSprite.transform.localScale = temp;
            }

            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
                TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
            {
                CameraScript.SetRotation(true, 0.0f);
            }
            return;
        }

        if(bKeyChange)
        {
            if(LeftButtonSprite.spriteName == MainGameTextureNameList.right_b.ToString())
            {
                LeftButtonSprite.spriteName = MainGameTextureNameList.right_b_on.ToString();
                Vector3 temp = LeftButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                LeftButtonSprite.transform.localScale = temp;
            }
            
            // SetRotation gets false here and true in the normal branch below; this is what
            // reverses the direction while the keys are swapped.
            CameraScript.SetRotation(false, fSlowKeyDecreaseRate);

        }
        else
        {
            if(LeftButtonSprite.spriteName == MainGameTextureNameList.left_b.ToString())
            {
                LeftButtonSprite.spriteName = MainGameTextureNameList.left_b_on.ToString();
                Vector3 temp = LeftButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                LeftButtonSprite.transform.localScale = temp;
            }
            
            CameraScript.SetRotation(true, fSlowKeyDecreaseRate);
        }
    }

    public void OnLeftRelease()
    {
        bPressButton = false;

        // Clearing bRot on the camera stops the rotation that the press started.
        CameraScript.bRot = false;

        // The idle image chosen on release follows the current swap state, so releasing after the
        // swap has ended shows the normal image.
        if (bKeyChange)
        {
            LeftButtonSprite.spriteName = MainGameTextureNameList.right_b.ToString();
        }
        else
        {
            LeftButtonSprite.spriteName = MainGameTextureNameList.left_b.ToString();
        }

        Vector3 temp = LeftButtonSprite.transform.localScale;
        temp.x = 110.0f;
        temp.y = 110.0f;
        LeftButtonSprite.transform.localScale = temp;
    }

    public void OnRightPress()
    {
        // Works like OnLeftPress with the directions reversed: true is passed while the keys are
        // swapped and false otherwise.
        bPressButton = true;

        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSuccess)
            {
                return;
            }

            if (RightButtonSprite.spriteName == MainGameTextureNameList.right_b.ToString())
            {
                RightButtonSprite.spriteName = MainGameTextureNameList.right_b_on.ToString();
                Vector3 temp = RightButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                RightButtonSprite.transform.localScale = temp;
            }

            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
                TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
            {
                CameraScript.SetRotation(false, 0.0f);
            }
            return;
        }

        if (bKeyChange)
        {
            if (RightButtonSprite.spriteName == MainGameTextureNameList.left_b.ToString())
            {
                RightButtonSprite.spriteName = MainGameTextureNameList.left_b_on.ToString();
                Vector3 temp = RightButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                RightButtonSprite.transform.localScale = temp;
            }

            CameraScript.SetRotation(true, fSlowKeyDecreaseRate);
        }
        else
        {
            if (RightButtonSprite.spriteName == MainGameTextureNameList.right_b.ToString())
            {
                RightButtonSprite.spriteName = MainGameTextureNameList.right_b_on.ToString();
                Vector3 temp = RightButtonSprite.transform.localScale;
                temp.x = 110.0f;
                temp.y = 110.0f;
                RightButtonSprite.transform.localScale = temp;
            }

            CameraScript.SetRotation(false, fSlowKeyDecreaseRate);
        }
    }

    public void OnRightRelease()
    {
        bPressButton = false;

        // Stops the rotation the same way OnLeftRelease does, then restores the idle image for the
        // current swap state.
        CameraScript.bRot = false;

        if (bKeyChange)
        {
            RightButtonSprite.spriteName = MainGameTextureNameList.left_b.ToString();
        }
        else
        {
            RightButtonSprite.spriteName = MainGameTextureNameList.right_b.ToString();
        }

        Vector3 temp = RightButtonSprite.transform.localScale;
        temp.x = 110.0f;
        temp.y = 110.0f;
        RightButtonSprite.transform.localScale = temp;
    }

    public void OnItemSlot1Press()
    {
        // Picks the pressed image from the slot's selected item, testing in a fixed order: damage,
        // stop timer, purge, attack speed, then health rate in bands up to 30, 50 and 100. An item
        // with several effects shows only the first match, a rate above 100 leaves the image
        // unchanged, and a negative selection means an empty slot that is left alone.
        bPressButton = true; 
        if (itemDataScript.SelectedGameItem[0] >= 0)
        {

            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].Damage > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_dyna_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].StopTimer > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_time_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].PurgeActive)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_purge_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_speed_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 30)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp30_on.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 50)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp50_on.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 100)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp100_on.ToString();
                }
            }
        }
    }

    public void OnItemSlot1Click()
    {
        // In the tutorial, the item can be used only in the skill-kill step and only when its
        // cooldown is not running; using it starts the cooldown from MainRoot.FirstSlotCoolDown.
        // In StartGame and StartRushGame the click goes straight to PlayerManager with no cooldown
        // check here. Other states ignore it.
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSuccess)
            {
                return;
            }

            if (!FirstCoolDownPlay && 
                TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
            {
                FirstCoolDownPlay = true;
                //쿨다운 실행
                FirstSlotCoolDown = MainRootScript.FirstSlotCoolDown;
                PlayerManagerScript.ItemSlot1Click();
            }
        }
        else if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame ||
            MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushGame)
        {
            PlayerManagerScript.ItemSlot1Click();
        }
    }

    public void OnItemSlot1Release()
    {
        // Restores the idle image using the same order of checks as OnItemSlot1Press, so the two
        // must stay in step.
        bPressButton = false;
        if (itemDataScript.SelectedGameItem[0] >= 0)
        {

            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].Damage > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_dyna.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].StopTimer > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_time.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].PurgeActive)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_purge.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_speed.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 30)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp30.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 50)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp50.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 100)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp100.ToString();
                }
            }
        }
    }

    public void OnItemSlot2Press()
    {
        // Same image choice as OnItemSlot1Press, but for item index 1 and MainItemSlot2Sprite.
        bPressButton = true;
        if (itemDataScript.SelectedGameItem[1] >= 0)
        {

            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].Damage > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_dyna_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].StopTimer > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_time_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].PurgeActive)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_purge_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_speed_on.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 30)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp30_on.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 50)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp50_on.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 100)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp100_on.ToString();
                }
            }
        }
    }

    public void OnItemSlot2Click()
    {
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            //스킵 일 경우 다시 시작하기 버튼을 눌렀을 때 문제 발생
            if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSuccess)
            {
                return;
            }

            // Same gate as OnItemSlot1Click, using SecondCoolDownPlay and
            // MainRoot.SecondSlotCoolDown.
            if (!SecondCoolDownPlay &&
                TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
            {
                SecondCoolDownPlay = true;
                //쿨다운 실행
                SecondSlotCoolDown = MainRootScript.SecondSlotCoolDown;
                PlayerManagerScript.ItemSlot2Click();
            }
        }
        else if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame ||
            MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushGame)
        {
            PlayerManagerScript.ItemSlot2Click();
        }
    }
    public void OnItemSlot2Release()
    {
		bPressButton = false;
        // Idle image for slot 2, chosen in the same order as OnItemSlot2Press.
        if (itemDataScript.SelectedGameItem[1] >= 0)
        {
            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].Damage > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_dyna.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].StopTimer > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_time.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].PurgeActive)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_purge.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_speed.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 30)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp30.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 50)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp50.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 100)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp100.ToString();
                }
            }
        }
    }
    
    /// <summary>
    /// 스프라이트 오브젝트 참조
    /// </summary>
    private UISprite GetSpriteObjectComponent(string ObjectName)
    {
        // Finds an active object by name and returns its UISprite. A missing object makes the
        // GetComponent call throw, and an object without the component returns null.
        GameObject TempObject = GameObject.Find(ObjectName);
        return TempObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// 레이블 오브젝트 참조
    /// </summary>
    private UILabel GetLabelObjectComponent(string ObjectName)
    {
        // Label version of GetSpriteObjectComponent, with the same lookup rules.
        GameObject TempObject = GameObject.Find(ObjectName);
        return TempObject.GetComponent<UILabel>();
    }

    //메인 페이지 설정
    /// <summary>
    /// 메인게임 GUI 설정
    /// </summary>
    public void SetMainGamePage()
    {
        // Binds every widget by its scene object name, so renaming one of those objects breaks the
        // lookup. All names must resolve before Release runs below.
        BestBonusColonSprite     = GetSpriteObjectComponent("BestBonusColonSprite");
        BestBonusMinLabel        = GetLabelObjectComponent("BestBonusMinLabel");
        BestBonusSecLabel        = GetLabelObjectComponent("BestBonusSecLabel");
        BestBonusSprite          = GetSpriteObjectComponent("BestBonusSprite");

        BestKillLabel            = GetLabelObjectComponent("BestKillLabel");
        BestKillSprite           = GetSpriteObjectComponent("BestKillSprite");
        BestCurrentKillLabel     = GetLabelObjectComponent("BestCurrentKillLabel");
        BestCurrentKillSprite    = GetSpriteObjectComponent("BestCurrentKillSprite");

        BestRushColonSprite      = GetSpriteObjectComponent("BestRushColonSprite");
        BestRushMinLabel         = GetLabelObjectComponent("BestRushMinLabel");
        BestRushSecLabel         = GetLabelObjectComponent("BestRushSecLabel");
        BestRushSprite           = GetSpriteObjectComponent("BestRushSprite");

        BoxEnoughSprite          = GetSpriteObjectComponent("BoxEnoughSprite");

        DamagePoisonSprite       = GetSpriteObjectComponent("DamagePoisonSprite");
        DamageRedSprite          = GetSpriteObjectComponent("DamageRedSprite");
        DamageWindowSprite       = GetSpriteObjectComponent("DamageWindowSprite");

        DoorSprite               = GetSpriteObjectComponent("DoorSprite");

        HelathDecareaseSprite    = GetSpriteObjectComponent("HelathDecareaseSprite");

        LeftButtonSprite         = GetSpriteObjectComponent("LeftButtonSprite");
        LeftReverseSprite        = GetSpriteObjectComponent("LeftReverseSprite");

        MainAniHeartSprite       = GetSpriteObjectComponent("MainAniHeartSprite");
        MainAniSkullSprite       = GetSpriteObjectComponent("MainAniSkullSprite");

        MainBossFontSprite       = GetSpriteObjectComponent("MainBossFontSprite");

        MainDangerSprite         = GetSpriteObjectComponent("MainDangerSprite");

        MainHPSprite             = GetSpriteObjectComponent("MainHPSprite");

        MainItemSlot1Sprite      = GetSpriteObjectComponent("MainItemSlot1Sprite");
        MainItemSlot2Sprite      = GetSpriteObjectComponent("MainItemSlot2Sprite");

        MainMonsterSprite        = GetSpriteObjectComponent("MainMonsterSprite");
        MainPauseSprite          = GetSpriteObjectComponent("MainPauseSprite");
        MainTimeBGSprite         = GetSpriteObjectComponent("MainTimeBGSprite");
        MainTimeLeftSprite       = GetSpriteObjectComponent("MainTimeLeftSprite");
        MainTimeRightSprite      = GetSpriteObjectComponent("MainTimeRightSprite");

        RightButtonSprite        = GetSpriteObjectComponent("RightButtonSprite");
        RightReverseSprite       = GetSpriteObjectComponent("RightReverseSprite");

        SkipSprite               = GetSpriteObjectComponent("SkipSprite");

        SlowWebLeftSprite        = GetSpriteObjectComponent("SlowWebLeftSprite");
        SlowWebRightSprite       = GetSpriteObjectComponent("SlowWebRightSprite");

        // House markers are named TargetSprite1 to TargetSprite6 and stored at indexes 0 to 5.
        TargetSprite[0]          = GetSpriteObjectComponent("TargetSprite1");
        TargetSprite[1]          = GetSpriteObjectComponent("TargetSprite2");
        TargetSprite[2]          = GetSpriteObjectComponent("TargetSprite3");
        TargetSprite[3]          = GetSpriteObjectComponent("TargetSprite4");
        TargetSprite[4]          = GetSpriteObjectComponent("TargetSprite5");
        TargetSprite[5]          = GetSpriteObjectComponent("TargetSprite6");

        TimerColonSprite         = GetSpriteObjectComponent("TimerColonSprite");
        TimerMilliSecLabel       = GetLabelObjectComponent("TimerMilliSecLabel");
        TimerMinLabel            = GetLabelObjectComponent("TimerMinLabel");
        TimerSecLabel            = GetLabelObjectComponent("TimerSecLabel");

        // Release resets state and sets which optional widgets are visible for the current level.
        // bSetUI is set only afterwards, so MainGameUpdate never sees a half-built page.
        Release();

        bSetUI = true;
    }

    public void SetTutorialUsedItemTexture()
    {
        // Greys out both slots while the tutorial runs; in other states nothing changes.
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_off.ToString();
            MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_off.ToString();
        }
    }

    public void SetItemTexture()
    {	//메인게임 아이템 텍스처 설정
        // The tutorial always shows the dynamite image in slot 1 and an empty slot 2, whatever
        // items are selected.
        if (MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_dyna.ToString();
            MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_off.ToString();
            return;
        }

        // Same order of checks as the press and release handlers. A negative selection shows
        // item_off.
        if (itemDataScript.SelectedGameItem[0] >= 0)
        {

            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].Damage > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_dyna.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].StopTimer > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_time.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].PurgeActive)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_purge.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_speed.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 30)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp30.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 50)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp50.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[0]].HealthPosionRate <= 100)
                {
                    MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_hp100.ToString();
                }
            }
        }
        else
        {
            MainItemSlot1Sprite.spriteName = MainGameTextureNameList.item_off.ToString();
        }

        if (itemDataScript.SelectedGameItem[1] >= 0)
        {
            if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].Damage > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_dyna.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].StopTimer > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_time.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].PurgeActive)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_purge.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].AttackSpeedValue > 0.0f)
            {
                MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_speed.ToString();
            }
            else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate > 0)
            {
                if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 30)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp30.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 50)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp50.ToString();
                }
                else if (itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[1]].HealthPosionRate <= 100)
                {
                    MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_hp100.ToString();
                }
            }
        }
        else
        {
            MainItemSlot2Sprite.spriteName = MainGameTextureNameList.item_off.ToString();
        }
    }

    /// <summary>
    /// 메인게임 중 입력 이벤트
    /// </summary>
    public bool SetMainGameClick()
    {
        // Returns true while any on-screen button is held, so the caller can treat the touch as a
        // button use. Escape, detected on the frame the key is released, opens the menu like
        // OnPauseClick but without the help-event check.
        if (bPressButton)
            return true;

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GUISoundScript.PlayMainSceneGUIClickSound();
            MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MenuScene);
		}

        return false;
    }

    /// <summary>
    /// 튜도리얼 진행 중 메인게임 중 입력 이벤트
    /// </summary>
    public bool SetTutorialGameClick()
    {
        // Returns false outside the tutorial and after tutorial success. Otherwise, a Fire1
        // release that is not part of a button hold moves the tutorial on through
        // TutorialClickEvent, and Escape opens the menu.
        if (MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartTutorialGame)
        {
            return false;
        }

        if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSuccess)
        {
            return false;
        }

        if (bPressButton)
            return true;

        //메인 게임 씬이고 튜도리얼 세팅 및 씬인 경우
        if (Input.GetButtonUp("Fire1") && !bPressButton)
        {
            TutorialScript.TutorialClickEvent();
        }

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GUISoundScript.PlayMainSceneGUIClickSound();
            MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MenuScene);
		}

        return false;
    }
    
    //메인게임 버튼 활성화 설정 (러쉬 모드에서는 좌우 버튼 비활성화)
    public void MainGameButtonEnable(bool bEnable)
    {
        // In rush levels both move buttons and their colliders are always off, whatever bEnable
        // says. The item slots follow bEnable in every mode. Each widget is null-checked, so
        // widgets cleared by DestroyMainGamePage are skipped.
        if(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode)
        {
            if (LeftButtonSprite != null)
            {
                LeftButtonSprite.enabled = false;
                LeftButtonSprite.collider.enabled = false;
            }

            if (RightButtonSprite != null)
            {
                RightButtonSprite.enabled = false;
                RightButtonSprite.collider.enabled = false;
            }
        }
        else
        {
            if (LeftButtonSprite != null)
            {
                LeftButtonSprite.enabled = bEnable;
                LeftButtonSprite.collider.enabled = bEnable;
            }

            if (RightButtonSprite != null)
            {
                RightButtonSprite.enabled = bEnable;
                RightButtonSprite.collider.enabled = bEnable;
            }
        }

        if (MainItemSlot1Sprite != null)
        {
            MainItemSlot1Sprite.enabled = bEnable;
            MainItemSlot1Sprite.collider.enabled = bEnable;
        }

        if (MainItemSlot2Sprite != null)
        {
            MainItemSlot2Sprite.enabled = bEnable;
            MainItemSlot2Sprite.collider.enabled = bEnable;
        }
    }
}
