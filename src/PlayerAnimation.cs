/*
 * Drives the player character's attack, reload, wait, throw, stopwatch and defeat animations from
 * per-frame input and game state, and applies the combat effects tied to them. Update picks
 * MainGameUpdate or FailedUpdate by scene. A Fire1 click casts a ray from the camera, records the
 * hit point and target, and plays one of six attack clips chosen by where the ray points and by an
 * alternating hand. CharacterHitEvent later deals damage to that target through the mob manager,
 * with criticals read from a 100-slot table that SetCriChance fills. Buff, debuff and purge
 * methods set flags and timers that MainGameUpdate counts down, and SetAttackSpeed rescales the
 * attack clips from them; Awake must run first because it finds every scene object the rest reads.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
	/// <summary>
	/// Cached in Start and read only by GrenadeUse, so a later change in resolution is not picked
	/// up.
	/// </summary>
	private int nScreenWidth;

	[HideInInspector]
	public RaycastHit rayHitInfo;

    /// <summary>
    /// Target chosen by the last click; CharacterHitEvent damages it later, so it must outlive the
    /// frame of the click.
    /// </summary>
    private Transform MonsterTrans;
	private MainRoot MainRootScript;
	private DRAVINIA_UIManager UIManagerScript;
	private UIMainGame UIMainGameScript;
	private MobManager mobManager;
	private GameObject MonsterObject;
	private PlayerManager PlayerScript;
	private PlayerDamageSound DamageScript;
	private PlayerVoiceSound VoiceScript;
	private TutorialManager TutorialScript;
	private GameItemDataScript itemDataScript;
	private GUISound GUISoundScript;
	private GameOptionManager OptionManagerScript;
    public GameObject MonsterDamagePrefab;
    public GameObject GrenadeEffectPrefab;
    /// <summary>
    /// Each attack that plays a clip flips this, so attacks alternate between the _L and _R clip
    /// variants; Release resets it to true.
    /// </summary>
    bool bLeft = true;

    /// <summary>
    /// Point 2 units along the click ray, not the ray's hit point; HitEffect spawns the damage
    /// effect here.
    /// </summary>
    private Vector3 RayHitPos;

	public AudioSource audioSource;
	/// <summary>
	/// CharacterHitEvent and PlayWeaponSound pick index 0 or 1 at random, so each array needs at
	/// least two clips.
	/// </summary>
	public AudioClip[] WeaponType0_Clip = new AudioClip[2];
	public AudioClip[] WeaponType1_Clip = new AudioClip[2];
	public AudioClip GrenadeSoundClip;

	public Animation AnimationComponent;
	public AnimationClip IdleClip;
	public AnimationClip ThrowClip;
	public AnimationClip StopwatchClip;
	public AnimationClip WaitClip;
	public AnimationClip LoseClip;
	public AnimationClip ReloadClip;
	/// <summary>
	/// The middle letter is the side (L, F, R) chosen from the click direction, the last is the
	/// hand chosen by bLeft.
	/// </summary>
	public AnimationClip ATK_L_L;
	public AnimationClip ATK_L_R;
	public AnimationClip ATK_F_L;
	public AnimationClip ATK_F_R;
	public AnimationClip ATK_R_L;
	public AnimationClip ATK_R_R;



	/// <summary>
	/// Kept across frames: a click made while an attack clip is still playing is stored here and
	/// replayed once that clip ends.
	/// </summary>
	Ray ray;
	/// <summary>
	/// Set when a click is queued during an attack clip; the next idle frame in MainGameUpdate
	/// treats it as a click.
	/// </summary>
	bool bAction;

	/// <summary>
	/// Indexed by the selected weapon ids in SetMaterialTexture, with indices 0 and 3 as fallbacks,
	/// so ids must stay below the array length.
	/// </summary>
	public Texture[] WeaponTexture = new Texture[6];
	public Material WeaponMaterial;
	public Material IndianaSecondWeaponMaterial;

	[HideInInspector]
	public float fDefaultSpeed = 1.0f;
	private float fCurrentSpeed;
	[HideInInspector]
	public float DefaultCharacterHP;

	[HideInInspector]
	public float MonsterDamage;
	[HideInInspector]
	public float MonsterCriticalDamage;
	[HideInInspector]
	public int CriticalChance;
	[HideInInspector]
	public int GoldChance;

	/// <summary>
	/// Holds 1 in each critical slot; CharacterHitEvent reads the slot at CriticalProbPosition and
	/// steps one slot per call, wrapping after 99, so every 100 consecutive calls pass exactly
	/// CriticalChance critical slots.
	/// </summary>
	int[] ProbCriticalArray = new int[100];
	bool bTargetMonster;
	[HideInInspector]
	public System.Random Rand = new System.Random();
	int CriticalProbPosition;

	/// <summary>
	/// Idle seconds before a reload or wait clip starts; every attack click resets it to 0.5.
	/// </summary>
	private float fReloadDelayTime = 0.5f;
	/// <summary>
	/// Attack clicks since the last wait clip, starting at -1 so the first click makes it 0. Even
	/// counts start a reload clip after the idle delay, odd counts start none, and at 10 or more
	/// the wait clip plays instead and the count returns to 0.
	/// </summary>
	private int nReloadCount = -1;
	/// <summary>
	/// Set once the reload or wait clip has started, which stops the idle branch from running the
	/// countdown again until the next click clears it; bWaitAni tells which of the two clips it
	/// was.
	/// </summary>
	private bool bReload;
	private bool bWaitAni;

	/// <summary>
	/// Seconds FailedUpdate waits in the failed scene before starting the lose clip; reset to 1.0
	/// when the clip starts.
	/// </summary>
	private float fAniDealyTime = 1.0f;
	/// <summary>
	/// bLoseAnimation marks that the lose clip has started and bLose that it has finished; the
	/// Failed game event clears both.
	/// </summary>
	private bool bLoseAnimation;
	[HideInInspector]
	public bool bLose;

	/// <summary>
	/// Set by ThrowPlay and StopwatchPlay and cleared by MainGameUpdate once the clip is no longer
	/// playing; while either is set no attack starts.
	/// </summary>
	bool bThrowPlay;
	bool bStopwatchPlay;

	/// <summary>
	/// While set, each debuff or poison tick that arrives is absorbed and spends one of
	/// nCurrentPurgeHoldingCount; MainGameUpdate ends the purge when the count reaches 0.
	/// </summary>
	bool bPurge;
	bool bAttackSpeedDown;
	bool bAttackSpeedUp;
	/// <summary>
	/// Multipliers SetAttackSpeed applies to fDefaultSpeed while the matching bAttackSpeedUp or
	/// bAttackSpeedDown flag is set.
	/// </summary>
	float fAttackDecreaseValue;
	float fAttackIncreaseValue;
	int nCurrentPurgeHoldingCount;
	/// <summary>
	/// Remaining seconds of the slow and of the speed buff, counted down with Time.smoothDeltaTime
	/// in MainGameUpdate.
	/// </summary>
	float fCurrentAttackSpeedHoldingSec;
	float fCurrentAttackSpeedIncreaseHoldingSec;

	/// <summary>
	/// Status effect objects parented to the player; each is non-null only while its status lasts,
	/// which keeps repeated calls from creating a second copy.
	/// </summary>
	GameObject AttackDecreasePrefab;
	GameObject AttackSpeedPrefab;
	GameObject ShieldPrefab;

	void Start()
	{
		nScreenWidth = Screen.width;
		// Random.Next excludes its upper bound, so the first critical slot read is between 0 and
		// 90.
		CriticalProbPosition = Rand.Next(0,91);
	}

	/// <summary>
	/// Returns combat state to its start: hand, queued click, throw flags, purge and both speed
	/// effects, status objects and target. It also re-enables the idle clip state that FailedUpdate
	/// disables before the lose clip.
	/// </summary>
	public void Release()
	{
		bLeft = true;
		bAction = false;
		bThrowPlay = false;
		bStopwatchPlay = false;

		nCurrentPurgeHoldingCount = 0;
		bPurge = false;
		bAttackSpeedDown = false;
		bAttackSpeedUp = false;
		// Runs after both speed flags are cleared, so the attack clips go back to fDefaultSpeed
		// alone.
		SetAttackSpeed();
		if(AttackSpeedPrefab != null)
		{
			Destroy(AttackSpeedPrefab);
			AttackSpeedPrefab = null;
		}

		if(AttackDecreasePrefab != null)
		{
			Destroy(AttackDecreasePrefab);
			AttackDecreasePrefab = null;
		}

		if(ShieldPrefab != null)
		{
			Destroy(ShieldPrefab);
			ShieldPrefab = null;
		}
		bTargetMonster = false;
		if(AnimationComponent != null)
		{
			AnimationComponent[IdleClip.name].enabled = true;
		}
	}

	/// <summary>
	/// Stopping every state first leaves the idle clip as the only one running.
	/// </summary>
	public void DefaultAnimation()
	{
		if(AnimationComponent != null)
		{
			AnimationComponent.Stop();
			AnimationComponent.Play(IdleClip.name);
		}
	}

	/// <summary>
	/// Each named object must exist and carry the component read from it, because the results are
	/// used without checks.
	/// </summary>
	void Awake()
	{
		GameObject MainRootObj = GameObject.Find("MainRoot");
		MainRootScript = MainRootObj.GetComponent<MainRoot>();
		TutorialScript = MainRootObj.GetComponent<TutorialManager>();
		OptionManagerScript = MainRootObj.GetComponent<GameOptionManager>();

		GameObject UIObject = GameObject.Find("MainGUIObject");
		UIManagerScript = UIObject.GetComponent<DRAVINIA_UIManager>();

		GameObject MainGameUIObject = GameObject.Find("MainGameGUI");
		UIMainGameScript = MainGameUIObject.GetComponent<UIMainGame>();

		GameObject DamageObj = GameObject.Find("PlayerDamage");
		GameObject VoiceObj = GameObject.Find("PlayerVoice");

		DamageScript = DamageObj.GetComponent<PlayerDamageSound>();
		VoiceScript = VoiceObj.GetComponent<PlayerVoiceSound>();

		GameObject DataObject = GameObject.Find("DataScriptObject");
		itemDataScript = DataObject.GetComponent<GameItemDataScript>();
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISoundScript = GUISoundObject.GetComponent<GUISound>();
		MonsterObject = GameObject.Find("Monster");
		mobManager = MonsterObject.GetComponent<MobManager>();

		// Game event changes reach Instance_ActiveMainGameEventChanged from here on; ReleaseEvent
		// removes both handlers added in this method.
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler (Instance_ActiveMainGameEventChanged);

		AnimationComponent.Stop();
		AnimationComponent.Play(IdleClip.name);

		GameObject PlayerObj = GameObject.Find("Player");
		PlayerScript = PlayerObj.GetComponent<PlayerManager>();
		PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
	}

	/// <summary>
	/// C# delegate removal matches by method and target, so the new delegates built here detach the
	/// ones Awake added.
	/// </summary>
	public void ReleaseEvent()
	{
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler (Instance_ActiveMainGameEventChanged);
		PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
	}

	void Instance_ActiveGameItemUseEventChanged (object sender, PlayerManager.GameItemUseEventReason reason)
	{

	}

	/// <summary>
	/// None, StartWait and StartRushWait reset state through Release; Failed returns to idle and
	/// clears the lose flags so FailedUpdate can play the lose clip on the next failure; StartGame
	/// and Success change nothing here.
	/// </summary>
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(reason == MainRoot.MainGameEventChangeReason.StartGame)
		{		
		}
		else if(reason == MainRoot.MainGameEventChangeReason.None)
		{		
			Release();
		}
		else if(reason == MainRoot.MainGameEventChangeReason.StartWait || reason == MainRoot.MainGameEventChangeReason.StartRushWait)
		{		
			Release();
		}
		else if(reason == MainRoot.MainGameEventChangeReason.Failed)
		{		
			if(AnimationComponent != null)
			{
				AnimationComponent.Play(IdleClip.name);
			}

			bLose = false;
			bLoseAnimation = false;
		}
		else if(reason == MainRoot.MainGameEventChangeReason.Success)
		{		
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Scenes not listed leave the animations untouched.
		switch(MainRootScript.MainSceneEventReason)
		{
		case MainRoot.SceneEventChangeReason.TutorialScene:
		case MainRoot.SceneEventChangeReason.MainGameScene:
		case MainRoot.SceneEventChangeReason.RushMainGameScene:
			// During the wait phases idle is restarted unless the wait clip is running, so a clip
			// started by WaitPlay plays to its end.
			if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait || MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushWait)
			{
				if(!AnimationComponent.IsPlaying(WaitClip.name))
				{
					AnimationComponent.Play(IdleClip.name);
				}
			}
			MainGameUpdate();
			break;
		case MainRoot.SceneEventChangeReason.FailedScene:
			FailedUpdate ();
			break;
		}
	}

	/// <summary>
	/// In play phases each frame first checks for defeat, then ticks purge and speed timers, then
	/// handles clicks. When UIManagerScript.SetMainGameClick returns true no attack starts and the
	/// character returns to idle once no attack clip is playing; otherwise clicks start attacks and
	/// idle frames run the reload cycle.
	/// </summary>
	void MainGameUpdate()
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait || MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushWait)
		{
			if(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].ShowHelpEvent == false)
			{
				UIManagerScript.SetMainGameClick();
			}
		}
		else if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame || MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushGame)
		{
            

			// At zero HP nothing below runs this frame, so timers stop and no attack starts.
			if(FailedGame())
			{
				return;
			}

			if(bPurge)
			{
				// Purge ends only when its absorptions are spent, not after a time.
				if(nCurrentPurgeHoldingCount <= 0)
				{
					nCurrentPurgeHoldingCount = 0;
					bPurge = false;
					if(ShieldPrefab != null)
					{
						Destroy(ShieldPrefab);
						ShieldPrefab = null;
					}
				}
			}

			if(bAttackSpeedDown)
			{
				// On expiry SetAttackSpeed runs again so the clips drop the slow factor at once.
				fCurrentAttackSpeedHoldingSec -= Time.smoothDeltaTime;
				if(fCurrentAttackSpeedHoldingSec <= 0.0f)
				{
					fCurrentAttackSpeedHoldingSec = 0.0f;
					bAttackSpeedDown = false;
					if(AttackDecreasePrefab != null)
					{
						Destroy(AttackDecreasePrefab);
						AttackDecreasePrefab = null;
					}
					SetAttackSpeed();
				}				
			}

			if(bAttackSpeedUp)
			{
				fCurrentAttackSpeedIncreaseHoldingSec -= Time.smoothDeltaTime;
				if(fCurrentAttackSpeedIncreaseHoldingSec <= 0.0f)
				{
					fCurrentAttackSpeedIncreaseHoldingSec = 0.0f;
					bAttackSpeedUp = false;
					if(AttackSpeedPrefab != null)
					{
						Destroy(AttackSpeedPrefab);
						AttackSpeedPrefab = null;
					}
					SetAttackSpeed();
				}				
			}

			if(UIManagerScript.SetMainGameClick())
			{
                
				// A throw or stopwatch clip takes precedence over the idle fallback.
				if(AnimationComponent.IsPlaying(ThrowClip.name) || AnimationComponent.IsPlaying(StopwatchClip.name))
				{
					return;
				}
				if(!AnimationComponent.IsPlaying(ATK_L_L.name) &&
				   !AnimationComponent.IsPlaying(ATK_L_R.name) &&
				   !AnimationComponent.IsPlaying(ATK_F_L.name) &&
				   !AnimationComponent.IsPlaying(ATK_F_R.name) &&
				   !AnimationComponent.IsPlaying(ATK_R_L.name) &&
				   !AnimationComponent.IsPlaying(ATK_R_R.name))
				{
					AnimationComponent.Play(IdleClip.name);
				}
			}
			else
			{
				// Clearing the flags once the clip is not playing covers a clip that has ended or
				// been stopped.
				if(!AnimationComponent.IsPlaying(ThrowClip.name))
				{
					bThrowPlay = false;
				}
				
				if(!AnimationComponent.IsPlaying(StopwatchClip.name))
				{
					bStopwatchPlay = false;
				}
				
				if(bThrowPlay || bStopwatchPlay)
				{
					return;
				}
				
				// A click during an attack clip is only stored, with its ray and hit point; the
				// first frame after the clip ends replays it through bAction.
				if(AnimationComponent.IsPlaying(ATK_L_L.name) ||
				   AnimationComponent.IsPlaying(ATK_L_R.name) ||
				   AnimationComponent.IsPlaying(ATK_F_L.name) ||
				   AnimationComponent.IsPlaying(ATK_F_R.name) ||
				   AnimationComponent.IsPlaying(ATK_R_L.name) ||
				   AnimationComponent.IsPlaying(ATK_R_R.name) )
				{
					//마우스 입력이 발생했을때.
					if(Input.GetButtonDown ("Fire1"))
					{
						ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RayHitPos = ray.GetPoint(2.0f);
						bAction = true;
					}
				}
				else
				{
					// A queued click reuses the ray stored when it was made, so the attack aims
					// where the player clicked earlier.
					if(bAction || Input.GetButtonDown ("Fire1"))
					{
						AnimationComponent.Stop(IdleClip.name);
						AnimationComponent.Stop(ReloadClip.name);
						
						//마우스 입력이 발생했을때.
						if(!bAction)
						{
							ray = Camera.main.ScreenPointToRay (Input.mousePosition);
							RayHitPos = ray.GetPoint(2.0f);
						}
						// Resetting the reload state restarts the idle countdown after this
						// attack.
						fReloadDelayTime = 0.5f;
						bReload = false;
						bWaitAni = false;
						nReloadCount++;
						
						AnimationComponent.Stop(WaitClip.name);
						AnimationComponent.Stop(ReloadClip.name);
						
						bAction = false;
                    
						// When the ray hits nothing, nReloadCount has still advanced but no clip
						// plays and bLeft stays as it was.
						if(Physics.Raycast (ray, out rayHitInfo))
						{
						
							// fDotPos is the ray direction dotted with the cross of the player's
							// up and forward, which is its rightward component: a direction of
							// (0.5, 0, 0.866) in player space gives 0.5, above 0.26, so a
							// right-side clip plays.
							Vector3 CrossValue = Vector3.Cross(ray.direction, transform.up);
							float fDotPos = Vector3.Dot(CrossValue, transform.forward);

							Debug.DrawLine (ray.origin, rayHitInfo.point, Color.red);
							bool bHaveCard = true;
							if(rayHitInfo.transform != null)
							{
								// A "MobGamblebox" hit is struck at once with zero, non-critical
								// damage and no attack clip plays; any other tag containing "Mob"
								// becomes the target CharacterHitEvent damages later.
								if(rayHitInfo.transform.tag == "MobGamblebox")
								{
									bHaveCard = false;
									MonsterTrans = rayHitInfo.transform;
									mobManager.HitMob(MonsterTrans, 0.0f, false);
								}
								else
								{
									int nMob = rayHitInfo.transform.tag.IndexOf("Mob", 0);
									if(nMob != -1)
									{
                                        MonsterTrans = rayHitInfo.transform;
                                        bTargetMonster = true;
									}
								}
							}
                                
                            if (bHaveCard) {
                                if(bLeft)
                                {
                                    // The front band runs from -0.24 to 0.26 inclusive; values
                                    // below it pick the left clips, above it the right clips.
                                    if(fDotPos < -0.24)
                                    {
                                        AnimationComponent.Play(ATK_L_L.name, PlayMode.StopSameLayer);
                                    }
                                    else if(fDotPos >= -0.24 && fDotPos <= 0.26)
                                    {
                                        AnimationComponent.Play(ATK_F_L.name, PlayMode.StopSameLayer);
                                    }
                                    else
                                    {
                                        AnimationComponent.Play(ATK_R_L.name, PlayMode.StopSameLayer);
                                    }
                                    bLeft = false;
                                }
                                else
                                {
                                    if(fDotPos < -0.24)
                                    {
                                        AnimationComponent.Play(ATK_L_R.name, PlayMode.StopSameLayer);
                                    }
                                    else if(fDotPos >= -0.24 && fDotPos <= 0.26)
                                    {
                                        AnimationComponent.Play(ATK_F_R.name, PlayMode.StopSameLayer);
                                    }
                                    else
                                    {
                                        AnimationComponent.Play(ATK_R_R.name, PlayMode.StopSameLayer);
                                    }
                                    bLeft = true;
                                }
                            }
						
						}
					}
					
					else
					{
						// With no click, a reload or wait clip already started is left to finish
						// before idle resumes.
						if(bReload)
						{
							if(bWaitAni)
							{
								if(!AnimationComponent.IsPlaying(WaitClip.name))
								{	
									AnimationComponent.Play(IdleClip.name);
								}
							}
							else
							{
								if(!AnimationComponent.IsPlaying(ReloadClip.name))
								{	
									AnimationComponent.Play(IdleClip.name);
								}
							}						
						}
						else
						{
							AnimationComponent.Play(IdleClip.name);
							// Example: after the count reaches 10, 0.5 idle seconds start the wait
							// clip and the count returns to 0.
							if(nReloadCount >= 10)
							{
								fReloadDelayTime -= Time.smoothDeltaTime;
								if(fReloadDelayTime <= 0.0f)
								{
									nReloadCount = 0;
									AnimationComponent.Play(WaitClip.name);
									bWaitAni = true;
									bReload = true;
								}
							}
							else{
								// At odd counts the timer does not run, so a reload follows only
								// every second attack.
								int nRest = nReloadCount%2;
								if(nRest == 0)
								{
									fReloadDelayTime -= Time.smoothDeltaTime;
									if(fReloadDelayTime <= 0.0f)
									{	AnimationComponent.Play(ReloadClip.name);
										bWaitAni = false;
										bReload = true;
									}
								}
							}
						}	
						// Cleared on every idle frame, so CharacterHitEvent damages MonsterTrans
						// only while the attack that chose it is still under way.
						bTargetMonster = false;
					}
				}	
			}
		}
		else if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
		{
			// Same flow as the main game, with SetTutorialGameClick as the gate and attacks
			// allowed only in the two monster-kill tutorial steps.
			if(UIManagerScript.SetTutorialGameClick())
			{
				if(AnimationComponent.IsPlaying(ThrowClip.name) || AnimationComponent.IsPlaying(StopwatchClip.name))
				{
					return;
				}
				AnimationComponent.Play(IdleClip.name);
			}
			else
			{
				if(!AnimationComponent.IsPlaying(ThrowClip.name))
				{
					bThrowPlay = false;
				}
				
				if(!AnimationComponent.IsPlaying(StopwatchClip.name))
				{
					bStopwatchPlay = false;
				}
				
				if(bThrowPlay || bStopwatchPlay)
				{
					return;
				}
				
				if(AnimationComponent.IsPlaying(ATK_L_L.name) ||
				   AnimationComponent.IsPlaying(ATK_L_R.name) ||
				   AnimationComponent.IsPlaying(ATK_F_L.name) ||
				   AnimationComponent.IsPlaying(ATK_F_R.name) ||
				   AnimationComponent.IsPlaying(ATK_R_L.name) ||
				   AnimationComponent.IsPlaying(ATK_R_R.name)  )
				{
					//마우스 입력이 발생했을때.
					if(Input.GetButtonDown ("Fire1"))
					{
						ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RayHitPos = ray.GetPoint(2.0f);
						bAction = true;
					}
				}
				else
				{
					// In other tutorial steps clicks start nothing, and a queued bAction stays set
					// until one of these steps comes.
					if((bAction || Input.GetButtonDown ("Fire1")) &&
					   (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
					    TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill))
					{
						AnimationComponent.Stop(IdleClip.name);
						AnimationComponent.Stop(ReloadClip.name);
						
						//마우스 입력이 발생했을때.
						if(!bAction)
						{
							ray = Camera.main.ScreenPointToRay (Input.mousePosition);
							RayHitPos = ray.GetPoint(2.0f);
						}
						fReloadDelayTime = 0.5f;
						bReload = false;
						bWaitAni = false;
						nReloadCount++;
						
						AnimationComponent.Stop(WaitClip.name);
						AnimationComponent.Stop(ReloadClip.name);
						bAction = false;
						
						if(Physics.Raycast (ray, out rayHitInfo))
						{
							
							Vector3 CrossValue = Vector3.Cross(ray.direction, transform.up);
							float fDotPos = Vector3.Dot(CrossValue, transform.forward);
							
							Debug.DrawLine (ray.origin, rayHitInfo.point, Color.red);
							bool bHaveCard = true;
							if(rayHitInfo.transform != null)
							{
								if(rayHitInfo.transform.tag == "MobGamblebox")
								{
									bHaveCard = false;
									MonsterTrans = rayHitInfo.transform;
									mobManager.HitMob(MonsterTrans, 0.0f, false);
								}
								else
								{
									int nMob = rayHitInfo.transform.tag.IndexOf("Mob", 0);
									if(nMob != -1)
									{
										MonsterTrans = rayHitInfo.transform;
										bTargetMonster = true;
									}
								}
							}
							
							
							if(bHaveCard)
							{
								if(bLeft)
								{
									if(fDotPos < -0.24)
									{
										AnimationComponent.Play(ATK_L_L.name,PlayMode.StopSameLayer);
									}
									else if(fDotPos >= -0.24 && fDotPos <= 0.26)
									{
										AnimationComponent.Play(ATK_F_L.name,PlayMode.StopSameLayer);
									}
									else
									{
										AnimationComponent.Play(ATK_R_L.name,PlayMode.StopSameLayer);
									}
									bLeft = false;
								}
								else
								{
									if(fDotPos < -0.24)
									{
										AnimationComponent.Play(ATK_L_R.name,PlayMode.StopSameLayer);
									}
									else if(fDotPos >= -0.24 && fDotPos <= 0.26)
									{
										AnimationComponent.Play(ATK_F_R.name,PlayMode.StopSameLayer);
									}
									else
									{
										AnimationComponent.Play(ATK_R_R.name,PlayMode.StopSameLayer);
									}
									bLeft = true;
								}
							}
							
						}
					}
					else
					{
						if(bReload)
						{
							if(bWaitAni)
							{
								if(!AnimationComponent.IsPlaying(WaitClip.name))
								{	
									AnimationComponent.Play(IdleClip.name);
								}
							}
							else
							{
								if(!AnimationComponent.IsPlaying(ReloadClip.name))
								{	
									AnimationComponent.Play(IdleClip.name);
									}
							}						
						}
						else
						{
							AnimationComponent.Play(IdleClip.name);
							if(nReloadCount >= 10)
							{
								fReloadDelayTime -= Time.smoothDeltaTime;
								if(fReloadDelayTime <= 0.0f)
								{
									nReloadCount = 0;
									AnimationComponent.Play(WaitClip.name);
									bWaitAni = true;
									bReload = true;
								}
							}
							else{
								int nRest = nReloadCount%2;
								if(nRest == 0)
								{
									fReloadDelayTime -= Time.smoothDeltaTime;
									if(fReloadDelayTime <= 0.0f)
									{	AnimationComponent.Play(ReloadClip.name);
										bWaitAni = false;
										bReload = true;
									}
								}
							}
						}	
						bTargetMonster = false;
					}
				}	
			}			
		}
	}

	/// <summary>
	/// After fAniDealyTime seconds it disables the idle state and plays the lose clip; when that
	/// clip stops it stops all animation and sets bLose, after which nothing runs until the Failed
	/// event clears the flags.
	/// </summary>
	void FailedUpdate()
	{
		if(bLose == false)
		{
			if(!bLoseAnimation)
			{
				fAniDealyTime -= Time.smoothDeltaTime;
				if(fAniDealyTime <= 0.0f)
				{
					bLoseAnimation = true;
					fAniDealyTime = 1.0f;
					// Release re-enables this state.
					AnimationComponent[IdleClip.name].enabled = false;
					AnimationComponent.Play(LoseClip.name);
				}
			}
			else
			{
				if(!AnimationComponent.IsPlaying(LoseClip.name))
				{
					AnimationComponent.Stop();
					bLose = true;
				}
			}
		}
	}

	/// <summary>
	/// Returns true at HP 0 or below; in the tutorial SetFailedGame is not called, so play handling
	/// only halts while HP stays there.
	/// </summary>
	bool FailedGame()
	{
		if(MainRootScript.CurrentCharacterHP <= 0.0f)
		{
			if(MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartTutorialGame)
				MainRootScript.SetFailedGame();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Plays one of two clips at random when effects are enabled; any type other than 0 uses the
	/// type 1 clips.
	/// </summary>
	public void PlayWeaponSound(int nWeaponType)
	{
		if(OptionManagerScript.FX_Play == true)
		{
			int nSoundIndex = Rand.Next(0, 2);
			if(nWeaponType == 0)
			{
				audioSource.clip = WeaponType0_Clip[nSoundIndex];
				audioSource.Play();
			}
			else
			{
				audioSource.clip = WeaponType1_Clip[nSoundIndex];
				audioSource.Play();
			}
		}
	}

	/// <summary>
	/// Plays the weapon sound, damages the current target once, advances the critical slot on every
	/// call even with no target, then spawns the hit effect at RayHitPos.
	/// </summary>
	public void CharacterHitEvent(int nWeaponType)
	{
		if(OptionManagerScript.FX_Play == true)
		{
			int nSoundIndex = Rand.Next(0, 2);
			if(nWeaponType == 0)
			{
				audioSource.clip = WeaponType0_Clip[nSoundIndex];
				audioSource.Play();
			}
			else
			{
				audioSource.clip = WeaponType1_Clip[nSoundIndex];
				audioSource.Play();
			}
		}

		if(bTargetMonster)
		{
			// Clearing the flag first limits each targeting click to one damage call.
			bTargetMonster = false;
			
			if(ProbCriticalArray[CriticalProbPosition] > 0)
			{
				mobManager.HitMob(MonsterTrans, MonsterCriticalDamage, true);
			}
			else
			{
				mobManager.HitMob(MonsterTrans, MonsterDamage, false);
			}
		}
		
		// Example: slot 99 wraps to 0, so the table is read in a ring.
		if(CriticalProbPosition < 99)
		{
			CriticalProbPosition++;
		}
		else
		{
			CriticalProbPosition = 0;
		}
		HitEffect();
	}

	/// <summary>
	/// Plays the grenade sound and effect here, then lets PlayerScript.GrenadeUse handle the rest.
	/// </summary>
	public void CharacterThrowEvent()
	{
		GrenadeUse();
		PlayerScript.GrenadeUse();
	}

	public void CharacterStopwatchEvent()
	{
		PlayerScript.StopTimerUse();
		GUISoundScript.SkillTimerSound();
	}

	/// <summary>
	/// HP is reduced only while positive, so one hit can take it below zero: 5 HP and 8 damage
	/// leave -3, which FailedGame catches in the next play frame.
	/// </summary>
	public void UpdateHitDamage(float fDamage)
	{
		if(OptionManagerScript.Vibration)
			Handheld.Vibrate();
		DamageScript.PlayDamageSound();
		VoiceScript.PlayDamageVoiceSound();
		UIMainGameScript.SetHitBlood();
		UIMainGameScript.SetHitDamage();
		if(MainRootScript.CurrentCharacterHP > 0.0f)
			MainRootScript.CurrentCharacterHP -= fDamage;
	}

	/// <summary>
	/// Both factors multiply when both are active: default 1.0, increase 1.5 and decrease 0.5 give
	/// 0.75. Only the six attack clips change.
	/// </summary>
	public void SetAttackSpeed()
	{
		fCurrentSpeed = fDefaultSpeed;
		if(bAttackSpeedUp)
		{
			fCurrentSpeed *= fAttackIncreaseValue;
		}
		if(bAttackSpeedDown)
		{
			fCurrentSpeed *= fAttackDecreaseValue;
		}
		AnimationComponent[ATK_L_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_L_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_F_R.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_L.name].speed = fCurrentSpeed;
		AnimationComponent[ATK_R_R.name].speed = fCurrentSpeed;
	}

	/// <summary>
	/// Each call sets the duration back to 15 seconds and replaces the factor; purge does not block
	/// it.
	/// </summary>
	public void UpdateAttackSpeedIncrease(float fValue)
	{
		bAttackSpeedUp = true;
		fCurrentAttackSpeedIncreaseHoldingSec = 15.0f;
		fAttackIncreaseValue = fValue;
		if(AttackSpeedPrefab == null)
		{
			Vector3 Pos = PlayerScript.transform.position;
			Pos.y += 1.5f;
			AttackSpeedPrefab = 
			(GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_AttackSpeed"), 
			                        Pos, 
			                        PlayerScript.transform.rotation);
			AttackSpeedPrefab.transform.parent = PlayerScript.transform;
		}
		SetAttackSpeed();
	}

	/// <summary>
	/// Under purge the debuff is not applied and one absorption is spent instead.
	/// </summary>
	public void UpdateAttackSpeedDecrease(float fSec, float fValue)
	{
		if(!bPurge)
		{
			// Reapplying an active debuff refreshes its factor and duration, and the clips take
			// the new factor at once.
			if(bAttackSpeedDown)
			{
				bAttackSpeedDown = true;
				fAttackDecreaseValue = fValue;
				fCurrentAttackSpeedHoldingSec = fSec;
				SetAttackSpeed();
			}
			else
			{
				bAttackSpeedDown = true;
				fAttackDecreaseValue = fValue;
				fCurrentAttackSpeedHoldingSec = fSec;
				SetAttackSpeed();
			}
			if(AttackDecreasePrefab == null)
			{
				Vector3 Pos = PlayerScript.transform.position;
				Pos.y += 2.0f;
				AttackDecreasePrefab = 
					(GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_AttackDecrease"), 
					                        Pos, 
					                        PlayerScript.transform.rotation);
				AttackDecreasePrefab.transform.parent = PlayerScript.transform;
			}
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	/// <summary>
	/// Under purge the UI debuff is skipped and one absorption is spent.
	/// </summary>
	public void UpdateHealthDecrease(float fSec, float fValue)
	{
		if(!bPurge)
		{
			UIMainGameScript.SetHelathDecarease(fSec, fValue);
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	public void UpdateSlowKeyDecrease(float fSec, float fValue)
	{
		if(!bPurge)
		{
			UIMainGameScript.SetSlowKeyDecarease(fSec, fValue);
		}
		else
		{
			nCurrentPurgeHoldingCount--;
		}
	}

	/// <summary>
	/// Grants 3 absorptions, clears UI debuffs and any attack slow at once, and adds the shield
	/// effect; an active speed buff stays.
	/// </summary>
	public void UpdatePurge()
	{
		bPurge = true;
		nCurrentPurgeHoldingCount = 3;
		UIMainGameScript.ReleaseDebuff();

		fCurrentAttackSpeedHoldingSec = 0.0f;
		bAttackSpeedDown = false;
		if(AttackDecreasePrefab != null)
		{
			Destroy(AttackDecreasePrefab);
			AttackDecreasePrefab = null;
		}
		if(ShieldPrefab == null)
		{
			Vector3 Pos = PlayerScript.transform.position;
			// The shield object sits 0.1 units below the player's position.
			Pos.y -= 0.1f;
			ShieldPrefab= 
				(GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Shield"), 
			                        Pos, 
				                        PlayerScript.transform.rotation);
			ShieldPrefab.transform.parent = PlayerScript.transform;
		}
		SetAttackSpeed();		
	}

	/// <summary>
	/// The damage lands even under purge; purge only sets the delay passed to the UI to zero and
	/// spends an absorption. At zero HP it returns before the UI is told.
	/// </summary>
	public void UpdatePoisonDamage(float fDamage, float fPoisonDelaySec)
	{
		if(OptionManagerScript.Vibration)
			Handheld.Vibrate();
		DamageScript.PlayDamageSound();
		VoiceScript.PlayDamageVoiceSound();
		if(MainRootScript.CurrentCharacterHP > 0.0f)
			MainRootScript.CurrentCharacterHP -= fDamage;

		if(MainRootScript.CurrentCharacterHP <= 0.0f)
		{
			return;
		}

		if(bPurge)
		{
			fPoisonDelaySec = 0.0f;
			nCurrentPurgeHoldingCount--;
		}
		UIMainGameScript.SetPoisonDamage(fPoisonDelaySec);
	}

	/// <summary>
	/// Unlike UpdateHitDamage no damage sounds play; under purge the key change is blocked without
	/// spending an absorption.
	/// </summary>
	public void UpdateNPCDamage(float fDamage, bool bKeyChange, float fKeyChangeSec)
	{
		if(OptionManagerScript.Vibration)
			Handheld.Vibrate();
		UIMainGameScript.SetHitBlood();
		if(MainRootScript.CurrentCharacterHP > 0.0f)
			MainRootScript.CurrentCharacterHP -= fDamage;
		
		if(MainRootScript.CurrentCharacterHP <= 0.0f)
		{
			return;
		}

		if(bKeyChange)
		{
			if(!bPurge)
			{
				UIMainGameScript.SetKeyChange(fKeyChangeSec);
			}
		}
	}

    /// <summary>
    /// The spawned effect takes the player's rotation and is not destroyed here.
    /// </summary>
    private void HitEffect()
    {
        Instantiate(MonsterDamagePrefab, RayHitPos, transform.rotation);
    }

	/// <summary>
	/// Indiana sets two materials, other characters one; a negative selected id falls back to
	/// texture 0 for the first weapon and 3 for Indiana's second.
	/// </summary>
	public void SetMaterialTexture()
    {
		MainRoot.CharacterList CharacterType = MainRootScript.SelectedCharacter;
		if(CharacterType == MainRoot.CharacterList.Indiana)
		{
			if(itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon1 >= 0)
			{
				WeaponMaterial.mainTexture = WeaponTexture[itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon1];
			}
			else
			{
				WeaponMaterial.mainTexture = WeaponTexture[0];
			}
			
			if(itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon2 >= 0)
			{
				IndianaSecondWeaponMaterial.mainTexture = WeaponTexture[itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon2];
			}
			else
			{
				IndianaSecondWeaponMaterial.mainTexture = WeaponTexture[3];
			}
		}
		else
		{
			if(itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon1 >= 0)
			{
				WeaponMaterial.mainTexture = WeaponTexture[itemDataScript.WeaponInfomation[(int)MainRootScript.SelectedCharacter].SelectedWeapon1];
			}
			else
			{
				WeaponMaterial.mainTexture = WeaponTexture[0];
			}
		}
    }

	/// <summary>
	/// Clears the table, then draws CriticalChance distinct slots from 0 to 99, redrawing each
	/// value CheckSameNumber reports as taken; with CriticalChance 3, three different slots become
	/// 1.
	/// </summary>
	public void SetCriChance()
	{
		for(int i = 0; i < ProbCriticalArray.Length; i++)
		{
			ProbCriticalArray[i] = 0;
		}
		if(CriticalChance > 0)
		{
			int[] CriCombine = new int[CriticalChance];

			for(int i = 0; i < CriCombine.Length; i++)
			{
				CriCombine[i] = Rand.Next(0,100);
				while(CheckSameNumber(CriCombine, CriCombine[i], i))
				{
					CriCombine[i] = Rand.Next(0,100);
				}
			}

			for(int i = 0; i < CriCombine.Length; i++)
			{
				ProbCriticalArray[CriCombine[i]] = 1;
			}
		}
	}

	/// <summary>
	/// Returns true if any index other than exceptionArray already holds nValue.
	/// </summary>
	private bool CheckSameNumber(int[] CriCombine, int nValue, int exceptionArray)
	{
		for(int i = 0;  i < CriCombine.Length; i++)
		{
			if(i == exceptionArray)
				continue;
			if(CriCombine[i] == nValue)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Refused, and false, while a throw or stopwatch clip is playing.
	/// </summary>
	public bool ThrowPlay()
	{
		if(bThrowPlay || bStopwatchPlay)
		{
			return false;
		}
		bThrowPlay = true;
		AnimationComponent.Play(ThrowClip.name);
		return true;
	}

	/// <summary>
	/// Sets no flag; during the wait phases Update keeps this clip running until it ends.
	/// </summary>
	public void WaitPlay()
	{
		if(AnimationComponent != null)
		{
			AnimationComponent.Play(WaitClip.name);
		}
	}

	/// <summary>
	/// Shares its guard with ThrowPlay, so only one of the two clips can be started at a time.
	/// </summary>
	public bool StopwatchPlay()
	{
		if(bThrowPlay || bStopwatchPlay)
		{
			return false;
		}
		bStopwatchPlay = true;
		AnimationComponent.Play(StopwatchClip.name);
		return true;
	}

	/// <summary>
	/// Heals nRate percent of DefaultCharacterHP and clamps to it: with 200 max HP, 25 gives +50,
	/// and 180 HP becomes 230, clamped to 200. The healing effect is destroyed after one second.
	/// </summary>
	public void PosionRate(int nRate)
	{
		float fIncreaseHP = DefaultCharacterHP * ((float)nRate / 100.0f);
		MainRootScript.CurrentCharacterHP += fIncreaseHP;
		Vector3 Pos = PlayerScript.transform.position;
		GameObject HealEffect = 
			(GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Healing"), 
			                        Pos, 
			                        PlayerScript.transform.rotation);
		HealEffect.transform.parent = PlayerScript.transform;
		Destroy(HealEffect,1.0f);
		if(MainRootScript.CurrentCharacterHP >= DefaultCharacterHP)
		{
			MainRootScript.CurrentCharacterHP = DefaultCharacterHP;
		}
	}


	/// <summary>
	/// The effect is placed 4 units along a ray through the screen point at half the cached width
	/// and 160 pixels up from the bottom; integer division makes a width of 1081 give x = 540.
	/// </summary>
	public void GrenadeUse()
	{
		if(OptionManagerScript.FX_Play == true)
		{
			audioSource.clip = GrenadeSoundClip;
			audioSource.Play();
		}
		
		Vector3 ScreenCenter = new Vector3(nScreenWidth/2, 160.0f, 0.0f);
		
		Ray Ray = Camera.main.ScreenPointToRay (ScreenCenter);
		Vector3 EffectPos = Ray.GetPoint(4.0f);
		Instantiate(GrenadeEffectPrefab, EffectPos, transform.rotation);
	}
}
