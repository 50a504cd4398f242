/*
 * Controls one monster's life from spawn to removal. Start finds the scene managers, subscribes to
 * their game, scene and item events, and plays either the revival clip or a walk clip. While a
 * main, rush or tutorial scene is active, Update runs the stop timer, returns from a hit to
 * walking, and moves the monster with MoveColPlay. When it comes within range it plays an attack
 * clip, and once that clip ends it removes its house or rush entry and destroys itself. HitPlay,
 * DiePlay and CriDiePlay settle damage, rewards, gamble box drops and monster counts. Every path
 * here that destroys the object calls ReleaseEvent first so the managers stop calling it.
 */
using UnityEngine;

public class MobAnimation : MonoBehaviour 
{
	#region 자주 쓰는 변수
	// 연결 스크립트 (게임 매니져)
	private ProbHouseMain HouseScript;
	private RushProbHouseMain RushHouseScript;
	private MainRoot MainRootScript;
	private GameObject PlayerObject;
	private MobManager mobManager;

	private PlayerManager PlayerScript;
	private GambleManager gambleManagerScript;

	private TutorialManager TutorialScript;

	private GameOptionManager OptionManagerScript;

	#region SOUND_ARRAY : 사운드 배열
	/// <summary>
	/// Joined with a MonsterSoundList member name in SetMonsterSoundClip, giving for example
	/// "Sound/Monster/Monster_Hit".
	/// </summary>
	const string strPath = "Sound/Monster/";
	/// <summary>
	/// Member names double as resource file names, so renaming one changes which clip is loaded.
	/// </summary>
	enum MonsterSoundList 	{ Monster_Hit, Monster_walk, Monster_die };
	
	private AudioClip SoundClip;
	#endregion

	#endregion

	#region 기타 변수
	
	public Collider 				MonsterCollider;
	public AudioSource				audioSource;

	/// <summary>
	/// Set by HitPlay; Update returns to walking once HitClip stops playing, or at once when there
	/// is no HitClip.
	/// </summary>
	private bool					bHit = false;
	/// <summary>
	/// Set by DiePlay and CriDiePlay; it blocks movement and makes Update destroy the monster once
	/// its death clip ends.
	/// </summary>
	private bool					bDie = false;
	/// <summary>
	/// True while the stop timer runs; it blocks walking, movement and the scene handler's pause
	/// and resume.
	/// </summary>
	private bool					bStop = false;
	/// <summary>
	/// Set by the attack hit events; once true, hits, grenades, deaths, walking and the stop timer
	/// are all ignored.
	/// </summary>
	private bool					bAttack = false;

	/// <summary>
	/// When set before Start, the revival clip plays instead of walking, and MoveColPlay stays idle
	/// until RevivalEndEvent or a hit clears it.
	/// </summary>
	[HideInInspector]
	public bool						bRevival = false;	// 새로 나오는 모션 체크
	#endregion
	
	#region 애니메이션 변수
	public Animation				AnimationComponent;
	/// <summary>
	/// The index is picked once in Start as 0 or 1, so both entries must be filled.
	/// </summary>
	public AnimationClip[]			WalkClip = new AnimationClip[2];
	/// <summary>
	/// A fresh index, 0 or 1, is picked each time the monster reaches attack range.
	/// </summary>
	public AnimationClip[]			AttackClip = new AnimationClip[2];
	public AnimationClip			RevivalClip;
	public AnimationClip			HitClip;
	public AnimationClip			OvereatClip;
	public AnimationClip			DieClip;
	/// <summary>
	/// Update checks both death clip names whenever DieClip is set, so this clip is read as well.
	/// </summary>
	public AnimationClip			CriDieClip;
	#endregion
	
	#region 몬스터 파티클 연출 효과
	public bool						EventMonster = false;
	/// <summary>
	/// When true, death spawns DieEffectPrefab, plus AmuletEffectPrefab if it is set, instead of
	/// playing a death clip.
	/// </summary>
	public bool						bDieEffect = false;

	public GameObject				DieEffectPrefab;
	public GameObject				AmuletEffectPrefab;
	public GameObject				BloodPrefab;
	public GameObject				PoisonPrefab;
	/// <summary>
	/// Destroyed and cleared by ReleaseEvent if present.
	/// </summary>
	private GameObject				ShadowPrefabObject;
	/// <summary>
	/// Sleep effect created on the first stop-timer use and parented to the monster; the null check
	/// keeps repeated uses from stacking copies.
	/// </summary>
	private GameObject				TimeSleepPrefab;

	#endregion
	
	#region 애니메이션 시간 체크
	/// <summary>
	/// Every Play call here records its clip first, so PauseAnimation and ResumeAnimation act on
	/// the clip actually running.
	/// </summary>
	private AnimationClip			PrevAniClip;
	private float					fPrevAniTime;
	#endregion

	#region 걷기 모션 색션
	/// <summary>
	/// Cleared by MoveColPlay at attack range; from then on Update waits for the attack or overeat
	/// clip to finish and then removes the monster. WalkPlay sets it again.
	/// </summary>
	private bool					bMove = true;
	private int						nWalkClip = 0;
	private int						nAttackAniClip = 0;
	/// <summary>
	/// Seconds of stop left, counted down by smoothDeltaTime in Update.
	/// </summary>
	private float					fStopTimer = 0.0f;
	#endregion
	
	#region 몬스터 리더 변수
	/// <summary>
	/// Passed to RushHouseScript.DestroyMonster when the monster is removed in rush mode.
	/// </summary>
	[HideInInspector]
	public int						nMonsterID = -1;
	/// <summary>
	/// Added to the total score by DiePlay; CriDiePlay adds RewardCriScore instead.
	/// </summary>
	public int						RewardScore = 100;
	public int						RewardCriScore = 150;
	/// <summary>
	/// Units per second. At a 0.02 s frame the monster moves 0.4 × 0.02 = 0.008 units.
	/// </summary>
	public float					ZombieWalkSpeed = 0.4f;
	/// <summary>
	/// Dealt to the player in AttackHitEvent and handed to the poison object in OvereatHitEvent.
	/// </summary>
	public float					MonsterHitDamage = 10.0f;
	/// <summary>
	/// Duration passed to every enabled debuff and to the poison object.
	/// </summary>
	public float					DebuffDelaySec;
	/// <summary>
	/// Selects the overeat clip and poison attack instead of the random attack clips.
	/// </summary>
	public bool						PoisonMonster = false;
	public bool						AttackSpeedDecreaseMonster = false;
	public float					SpeedDecreaseRateValue;
	public bool						HealthDecreaseMonster = false;
	public float					HelathDecreasePerSecValue;
	public bool						SlowKeyMonster = false;
	public float					SlowKeyDecreaseRateValue;

	public int						RewardGold;
	
	public float					MonsterHP;
	#endregion

	void Start() 
	{
		GameObject Object = GameObject.Find("HouseAnimation");
		HouseScript = Object.GetComponent<ProbHouseMain>();

		// HouseScript has to be found first because its shared Rand picks the walk clip; Next(0,
		// 2) returns 0 or 1.
		nWalkClip = HouseScript.Rand.Next(0, 2);

		Object = GameObject.Find("RushHouseAnimation");
		RushHouseScript = Object.GetComponent<RushProbHouseMain>();

		Object = GameObject.Find("MainRoot");
		MainRootScript = Object.GetComponent<MainRoot>();
		TutorialScript = Object.GetComponent<TutorialManager>();
		gambleManagerScript = Object.GetComponent<GambleManager>();
		OptionManagerScript = Object.GetComponent<GameOptionManager>();
		PlayerObject = GameObject.Find("Player");

		Object = GameObject.Find("Monster");
		mobManager = Object.GetComponent<MobManager>();
		
		PlayerScript = PlayerObject.GetComponent<PlayerManager>();
		// These three subscriptions stay in place until ReleaseEvent removes them.
		PlayerScript.ActiveGameItemUseEventChanged += Instance_ActiveGameItemUseEventChanged;
		MainRootScript.ActiveMainGameEventChanged += Instance_ActiveMainGameEventChanged;
		MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;
		
		if (bRevival)
			RevivalPlay();
		else
			WalkPlay();
	}

	/// <summary>
	/// Unhooks the three handlers added in Start, so the managers stop calling into a destroyed
	/// monster.
	/// </summary>
	public void ReleaseEvent ()
	{
		PlayerScript.ActiveGameItemUseEventChanged -= Instance_ActiveGameItemUseEventChanged;
		MainRootScript.ActiveMainGameEventChanged -= Instance_ActiveMainGameEventChanged;
		MainRootScript.ActiveSceneEventChanged -= Instance_ActiveSceneEventChanged;

		if (ShadowPrefabObject != null)
		{
			Destroy(ShadowPrefabObject);
			ShadowPrefabObject = null;
		}
	}

	#region 이벤트 체크 메서드
	/// <summary>
	/// Resumes the saved clip when a game scene returns and pauses it for the menu.
	/// </summary>
	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch (reason)
		{
		case MainRoot.SceneEventChangeReason.TutorialScene:
		case MainRoot.SceneEventChangeReason.MainGameScene:
		case MainRoot.SceneEventChangeReason.RushMainGameScene:
			// While the stop timer holds the clip, the menu leaves it stopped; the stop's end
			// resumes it.
			if (!bStop) ResumeAnimation();
			break;
		case MainRoot.SceneEventChangeReason.MenuScene:
			if (!bStop) PauseAnimation();
			break;
		}
	}

	// 이벤트 체크
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		// 몬스터는 게임이 끝나면 제거됨
		if (reason == MainRoot.MainGameEventChangeReason.None || reason == MainRoot.MainGameEventChangeReason.Success || reason == MainRoot.MainGameEventChangeReason.Failed)
		{
			// Game end with None, Success or Failed removes the monster outright, with no reward.
			if (this.gameObject != null)
			{
				ReleaseEvent();
				Destroy(this.gameObject);
			}
		}
	}

	// 아이템 버프 타입으로 몬스터에게 효과 줌.
	void Instance_ActiveGameItemUseEventChanged (object sender, PlayerManager.GameItemUseEventReason reason)
	{
		// 플레이어의 수류탄을 사용하여 몬스터에게 피해를 줌
		if (reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
		{
			// Once the monster's attack has landed, grenades no longer affect it.
			if (!bAttack)
			{
				if (MonsterHP > 0)
				{
					// HitPlay returns false when HP falls to zero or below. For example, HP 30
					// with 50 grenade damage gives -20, so CriDiePlay runs.
					if (HitPlay ( MainRootScript.fCurrentGrenadeDamage ) == false)
					{
						CriDiePlay();
					}
				}
				else
				{
					// HP already at or below zero goes straight to the critical death.
					CriDiePlay();
				}
			}
		}
		// 스킬 2 : 몬스터가 특정 시간 동안 멈춤
		else if (reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
		{
			if (!bAttack)
			{
				// The effect is made only once; a repeated use just resets the timer through
				// StopAnimation.
				if (TimeSleepPrefab == null)
				{
					Vector3 vEffectPos = this.transform.position;
					// Lifts the sleep effect 0.8 units above the monster's pivot.
					vEffectPos.y += 0.8f;
					TimeSleepPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Sleep"), vEffectPos, 
										this.transform.rotation);
					TimeSleepPrefab.transform.parent = this.transform;
				}
				StopAnimation(MainRootScript.fCurrentMobStopTimer);
			}
		}
	}
	#endregion 

	#region 에니메이션 출력 메서드
	/// <summary>
	/// Runs only in main, rush or tutorial scenes, so menus freeze all monster logic.
	/// </summary>
	void Update () 
	{
		// 현재 메인 게임 진행중?
		if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene ||
			MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene ||
			MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			// 튜토리얼 처리
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// 튜토리얼 실패 후 관련 처리
				if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialFailed ||
					TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialNPCFailed)
				{
					// Drops the first three characters of the parent's tag and parses the rest as
					// the house index. A tag of three letters followed by 12 gives 12; a failed
					// parse leaves 0, and no house is destroyed.
					string strName = this.transform.parent.tag.Remove(0, 3);
					int firstindex = 0;
					
					int.TryParse(strName, out firstindex);
					if (firstindex != 0)
						HouseScript.DestoryHouse( firstindex );
	
					if (TimeSleepPrefab != null)
					{
						Destroy(TimeSleepPrefab);
						TimeSleepPrefab = null;
					}
	
					ReleaseEvent();
					Destroy(this.gameObject);
					return;
				}
			}

			// 몬스터가 멈추는 물약 등의 기능이 몬스터에 작용
			if (bStop)
			{
				// 튜토리얼의 경우 멈추지 않음
				if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
				{
					// In the tutorial the clip stops once the timer expires, but bStop stays set
					// until the tutorial reaches a kill stage.
					fStopTimer -= Time.smoothDeltaTime;
					if (fStopTimer <= 0.0f)
					{
						AnimationComponent.Stop();
					}

					// At a kill stage the stop ends and the monster walks again.
					if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
						TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
					{
						bStop = false;
						WalkPlay ();
					}
				}
				else
				{
					// Outside the tutorial, timer expiry removes the sleep effect and resumes the
					// paused clip from its saved time.
					fStopTimer -= Time.smoothDeltaTime;
					if (fStopTimer <= 0.0f)
					{
						if (TimeSleepPrefab != null)
						{
							Destroy(TimeSleepPrefab);
							TimeSleepPrefab = null;
						}
						fStopTimer = 0.0f;
						
						bStop = false;
						ResumeAnimation();
					}
				}
			}

			// 몬스터가 공격 당함
			if (bHit)
			{
				// With no hit clip the monster goes back to walking on the next frame.
				if (HitClip == null)
				{
					bHit = false;
					WalkPlay();
				}
				else if (AnimationComponent.IsPlaying( HitClip.name ) == false)
				{
					bHit = false;
					WalkPlay();
				}
			}
			else
			{
				// 몬스터 제자리 공격
				if (MoveColPlay() == true)
				{
					// MoveColPlay returns true only on the frame it clears bMove, so the attack
					// clip starts exactly once.
					if (PoisonMonster == true)	// 오버이트
					{
						PrevAniClip = OvereatClip;
						AnimationComponent.Play( OvereatClip.name );
					}
					else	// 다른 몬스터
					{
						// The chosen index is kept so the end-of-attack check below watches the
						// same clip.
						nAttackAniClip = HouseScript.Rand.Next(0, 2);
						PrevAniClip = AttackClip[nAttackAniClip];
						// Enables the clip's state before playing it.
						AnimationComponent[AttackClip[nAttackAniClip].name].enabled = true;
						AnimationComponent.Play( AttackClip[nAttackAniClip].name );
					}
				}

				// 몬스터가 살아있으며, 움직이는 상태가 아닐대 이동하기 위해 좌표를 잡아줌
				if (!bStop)
				{
					// 오버이트
					if (PoisonMonster == true)
					{
						// 몬스터가 움직이지 않고, 오버이트 애니메이션이 끝나면 집을 지우고, 자신을 지움.
						if (bMove == false && AnimationComponent.IsPlaying(OvereatClip.name) == false)
						{
							// Once the overeat clip has ended, rush mode removes the monster by
							// ID; the other modes destroy the house by its tag index.
							string strName = this.transform.parent.tag.Remove(0, 3);
							int firstindex = 0;
							
							int.TryParse(strName, out firstindex);
							if (firstindex != 0)
							{
								// 러쉬모드?
								if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
								{
									// Rush mode tracks monsters by ID rather than by house index.
									RushHouseScript.DestroyMonster(nMonsterID);
								}
								else
								{
									HouseScript.DestoryHouse( firstindex );
								}
							}
	
							if (TimeSleepPrefab != null)
							{
								Destroy(TimeSleepPrefab);
								TimeSleepPrefab = null;
							}
	
							ReleaseEvent();
							Destroy(this.gameObject);
						}
					}
					// 몬스터가 움직이지 않고, 놈들의 애니메이션이 끝나면 집을 지우고, 자신을 지움.
					else if (bMove == false && AnimationComponent.IsPlaying(AttackClip[nAttackAniClip].name) == false)
					{
						// Same removal for ordinary attackers, once their chosen attack clip has
						// finished.
						string strName = this.transform.parent.tag.Remove(0, 3);
						int firstindex = 0;
						
						int.TryParse(strName, out firstindex);
						if (firstindex != 0)
						{
							// 러쉬모드?
							if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
							{
								RushHouseScript.DestroyMonster(nMonsterID);
							}
							else
							{
								HouseScript.DestoryHouse( firstindex );
							}
						}

						// 튜토리얼 처리 중이라면 실패 처리
						if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
						{
							if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
								TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
							{
								// A monster that finishes its attack during a tutorial kill stage
								// fails the tutorial.
								TutorialScript.enTutorialEvent = TutorialManager.TutorialEvent.TutorialFailed;
							}
						}

						if (TimeSleepPrefab != null)
						{
							Destroy(TimeSleepPrefab);
							TimeSleepPrefab = null;
						}

						ReleaseEvent();
						Destroy(this.gameObject);
					}
				}

				// 몬스터가 공격당해 죽음
				if (bDie)
				{
					// 몬스터 죽는 애니메이션 없을 시
					if (DieClip == null)
					{
						// Without a death clip the monster is removed on the first frame after
						// death.
						string strName = this.transform.parent.tag.Remove(0, 3);
						int firstindex = 0;
						
						int.TryParse(strName, out firstindex);
						if (firstindex != 0)
						{
							// 러쉬모드?
							if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
							{
								RushHouseScript.DestroyMonster(nMonsterID);
							}
							else
							{
								HouseScript.DestoryHouse( firstindex );
							}
						}

						// 튜토리얼 처리
						if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
						{
							// Deaths in the tutorial count down the tutorial's monster total.
							MainRootScript.TutorialMonsterCountDown();
						}

						if (TimeSleepPrefab != null)
						{
							Destroy(TimeSleepPrefab);
							TimeSleepPrefab = null;
						}

						ReleaseEvent();
						Destroy(this.gameObject);
					}
					else
					{
						// 모션이 끝났으면 자신을 지움
						if (AnimationComponent.IsPlaying( DieClip.name ) == false &&
							AnimationComponent.IsPlaying( CriDieClip.name ) == false)
						{
							// Waits until neither death clip is playing; DiePlay or CriDiePlay
							// started one of them, or neither when bDieEffect is set.
							string strName = this.transform.parent.tag.Remove(0, 3);
							int firstindex = 0;

							int.TryParse(strName, out firstindex);
							if (firstindex != 0)
							{
								// 러쉬모드?
								if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
								{
									RushHouseScript.DestroyMonster(nMonsterID);
								}
								else
								{
									HouseScript.DestoryHouse( firstindex );
								}
							}

							// 튜토리얼 처리
							if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
							{
								MainRootScript.TutorialMonsterCountDown();
							}

							if (TimeSleepPrefab != null)
							{
								Destroy(TimeSleepPrefab);
								TimeSleepPrefab = null;
							}

							ReleaseEvent();
							Destroy(this.gameObject);
						}
					}
				}
			}
		}
	}

	// 몬스터가 계속해서 플레이어를 바라봄
	void LateUpdate()
	{
		// Faces the player's full position each frame, after Update has moved the monster.
		transform.LookAt( PlayerObject.transform.position );
	}

	// 몬스터의 이동과 이동후 몬스터 모션 출력
	public bool MoveColPlay()
	{
		// 새로나옴, 공격 당함, 죽을 예정, 공격 모션 중이면 패스
		if (bRevival || bStop || bAttack || bDie || !bMove)
		{
			// While reviving, stopped, attacking, dying or already in range, the monster neither
			// moves nor reports arrival.
			return false;
		}

		Vector3 target = PlayerObject.transform.position;
		// Flattening the target's height keeps movement horizontal.
		target.y = this.transform.position.y;

		// Points from the player to the monster; subtracting it below moves the monster toward the
		// player.
		Vector3 moveDirection = this.transform.position - target;
		
		moveDirection.Normalize();

		// 이동
		float nMoveValue = ZombieWalkSpeed * Time.smoothDeltaTime;
		this.transform.position -= moveDirection * ( nMoveValue );

		// 현재 line에서 플레이어까지 거리를 계산하면 부딪힐 거리가 나옴.
		float statusDistance = (this.transform.position - Vector3.zero).magnitude;
		if (statusDistance <= 7.6f)
		{
			bMove = false;
			return true;
		}

		return false;
	}

	// 밑의 함수들은 몬스터의 움직임(걷기, 돌기, 맞기, 미친듯걷기, 집에 도착해서 공격하기, 죽젹이기)
	// 걷기 모션
	public void WalkPlay()
	{
		// 멈추는 물약을 먹었거나, 공격 중이면 패스
		if (bStop || bAttack)
		{
			// Stopped or attacking monsters keep their current clip.
			return;
		}

		// Walking turns movement back on after a hit.
		bMove = true;
		PrevAniClip = WalkClip[nWalkClip];
		AnimationComponent.Play( WalkClip[nWalkClip].name) ;
	}

	// 생성후 나타남
	public void RevivalPlay()
	{
		// Marks the monster as reviving so MoveColPlay holds it in place until RevivalEndEvent.
		bRevival = true;
		PrevAniClip = RevivalClip;
		AnimationComponent.Play( RevivalClip.name );
	}

	// 플레이어에게 공격당함
	public bool HitPlay(float fDamage)	
	{
		// 공격 당했으나, 공격 중이면 패스
		if (bAttack == true)
		{
			// Returning true here keeps the grenade handler from calling CriDiePlay on an
			// attacking monster.
			return true;
		}

		// 사운드 재생
		if (OptionManagerScript.FX_Play == true)
		{
			// The hit sound plays even when the monster is already dead, as long as effects are
			// enabled.
			audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
			audioSource.loop = false;
			audioSource.Play(); 
		}

		if (MonsterHP > 0.0f)
		{
			// A hit cancels the revival, so the monster can move once walking resumes.
			bRevival = false;
			bHit = true;
			
			// 몬스터 체력 깎기
			MonsterHP -= fDamage;
			
			// 체력이 없으면 맞지 않음.
			if (MonsterHP <= 0.0f)
			{
				// A killing blow skips the hit clip and blood; false tells the caller to play a
				// death.
				return false;
			}
			
			// 공격 모션 출력
			if (HitClip != null)
			{
				PrevAniClip = HitClip;
				AnimationComponent.Play( HitClip.name ) ;
			}
			
			// 파티클 효과 (몬스터 피가 튀는 효과)
			Vector3 vEffectPos = this.transform.position;
			// Blood appears 1.8 units above the pivot and is destroyed after one second.
			vEffectPos.y += 1.8f;
			GameObject BloodInst = (GameObject)Instantiate(BloodPrefab, vEffectPos, this.transform.rotation);
			Destroy(BloodInst, 1.0f);
			
			return true;
		}
		else
		{
			return false;
		}
	}

	// 멈추는 물약을 먹으면 몬스터가 멈춰지는 효과 발생
	public void StopAnimation(float fTimer)
	{
		// A repeated call replaces the remaining time rather than adding to it.
		bStop = true;
		
		fStopTimer = fTimer;

		PauseAnimation();
	}
	#endregion

	#region 애니메이션 일시 정지 & 재생
	void PauseAnimation ()
	{
		if (AnimationComponent != null)
		{
			// Saves the playback time of the recorded clip before stopping, for ResumeAnimation.
			fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
			AnimationComponent.Stop();
		}
	}

	void ResumeAnimation ()
	{
		if ((AnimationComponent != null) && (PrevAniClip != null))
		{
			// Play restarts the clip, so the saved time is set afterwards to continue from the
			// paused point.
			AnimationComponent.Play (PrevAniClip.name);
			AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
		}
	}
	#endregion

	#region 튜로리얼 몬스터가 멈추는 물약을 먹으면 몬스터가 멈춰지는 효과 발생
	// 튜토리얼에선 멈추지 않음(원했던 기획)
	public void StopTutorialAnimation (float fTimer)
	{
		// Sets the flag and timer without pausing; the tutorial branch of Update stops the clip
		// only when the timer runs out.
		bStop = true;
		
		fStopTimer = fTimer;
	}
	#endregion

	#region 몬스터 죽어서 없어지는 효과 출력(플레이어 공격 받았을 시)
	public void DiePlay()
	{
		// A monster whose attack already landed cannot be killed.
		if (bAttack)
		{
			return;
		}

		// The bDie check turns later calls into no-ops, so rewards and counts are applied once.
		if (!bDie)
		{
			// 골드박스가 나와야하는지 처리
			if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode &&
				MainRootScript.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// 골드박스 나올 확률
				if (gambleManagerScript.ProbGambleBoxDropArray[gambleManagerScript.nGambleArrayPos] > 0 &&
					MainRootScript.nCurrentGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].AllGambleBoxDropCount)
				{
					// A box drops when the current slot of the probability array is positive and
					// the level's drop cap is not reached. It is placed at the Monster child named
					// MobObject plus the house index, offset 0.7 along -z.
					string strName = this.transform.parent.tag.Remove(0, 3);
					int firstindex = 0;
					
					int.TryParse(strName, out firstindex);
					
					string MonsterName = "MobObject";
					MonsterName += firstindex.ToString();
					GameObject MonsterSet = GameObject.Find("Monster");
					Transform tMonster = MonsterSet.transform.FindChild(MonsterName);
					
					Vector3 gambleBoxPos = tMonster.position;
					gambleBoxPos.z -= 0.7f;
					
					// 레어 박스가 생겨야 하는지 체크
					int nCheckType = gambleManagerScript.GetBoxType();
					// A rare box, type 1, drops only while the rare count is under the level cap;
					// any other result becomes a normal box, type 0.
					if (nCheckType == 1 &&
						MainRootScript.nCurrentRareGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RareGambleBoxDropCount)
					{
						MainRootScript.nCurrentRareGambleBoxDropCount++;
						nCheckType = 1;
					}
					else
					{
						nCheckType = 0;
					}
					
					// 골드 박스 생성
					mobManager.CreateGambleBoxSetPosition(gambleBoxPos, this.transform.rotation, nCheckType);
					
					MainRootScript.nCurrentGambleBoxDropCount++;
				}
				
				// The slot advances on every death outside rush and tutorial, whether or not a box
				// dropped, and wraps from 100 back to 0.
				gambleManagerScript.nGambleArrayPos ++;
				
				if (gambleManagerScript.nGambleArrayPos >= 100)
				{
					gambleManagerScript.nGambleArrayPos = 0;
				}
			}

			// 튜토리얼, 메인
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene ||
				MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// 몬스터가 죽었으면 집이 닫힘
				string strName = this.transform.parent.tag.Remove(0, 3);
				int firstindex = 0;
				
				int.TryParse(strName, out firstindex);
				// Closes the house image in main and tutorial scenes; rush mode does not.
				HouseScript.DisableHouseImage( firstindex );
			}

			// 충돌 박스 비활성
			MonsterCollider.enabled = false;
			
			// 캐릭터 죽었음
			MonsterHP = 0;
			// Clearing bHit keeps Update from switching a dying monster back to walking.
			bHit = false;
			
			if (bDieEffect)
			{
				// 파티클 효과 (몬스터 피가 튀는 효과)
				Vector3 vDieEffectPos = this.transform.position;
				vDieEffectPos.y += 1.8f;
				// Death particles 1.8 units up, removed after one second.
				GameObject DieEffectInst = (GameObject)Instantiate(DieEffectPrefab, vDieEffectPos, this.transform.rotation);
				Destroy(DieEffectInst, 1.0f);

				if (AmuletEffectPrefab != null)
				{
					vDieEffectPos = this.transform.position;

					GameObject AmuletEffectInst = (GameObject)Instantiate(AmuletEffectPrefab, vDieEffectPos, this.transform.rotation);
					// The amulet effect sits at the monster's feet and lasts 1.5 seconds.
					Destroy(AmuletEffectInst, 1.5f);
				}
			}
			else
			{
				// 몬스터 죽는 모션 출력
				PrevAniClip = DieClip;
				// Update destroys the monster once this clip and CriDieClip have both stopped.
				AnimationComponent.Play( DieClip.name );
	
				// 파티클 효과 (몬스터 피가 튀는 효과)
				Vector3 vEffectPos = this.transform.position;
				vEffectPos.y += 1.8f;
				GameObject BloodInst = (GameObject)Instantiate(BloodPrefab, vEffectPos, this.transform.rotation);
				Destroy(BloodInst, 1.0f);
			}
			
			// 몬스터 죽었으니 캐릭터는 죽임
			bDie = true;

			// 튜토리얼은 여기까지만, 아래는 실제 게임을 위한 것
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// Tutorial deaths give no score or gold and change no game counter.
				return;
			}
			
			// 점수 합
			MainRootScript.CurrentGameTotalScore += (uint)RewardScore;
			
			// 총 합산될 금액 계산
			MainRootScript.CurrentLevelRewardGold += (uint)RewardGold;
			
			// 몬스터 죽였으니 소환 카운트 차감
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
			{
				// Exactly one counter is decremented: rush, bonus or normal, in that order of
				// precedence.
				MainRootScript.RushModeMonsterCountDown();
			}
			// 본밴모드?
			else if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
			{
				MainRootScript.BonusModeMonsterCountDown();
			}
			else
			{
				MainRootScript.MonsterCountDown();
			}
		}
	}
	#endregion

	#region 몬스터 크리 죽어서 없어지는 효과 출력(플레이어 공격 받았을 시)
	/// <summary>
	/// Works like DiePlay, but plays CriDieClip and awards RewardCriScore.
	/// </summary>
	public void CriDiePlay()
	{
		if (bAttack)
		{
			return;
		}

		// Same single-use guard as DiePlay.
		if (!bDie)
		{
			// 골드박스가 나와야하는지 처리
			if (!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode &&
				MainRootScript.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// 골드박스 나올 확률
				if (gambleManagerScript.ProbGambleBoxDropArray[gambleManagerScript.nGambleArrayPos] > 0 &&
					MainRootScript.nCurrentGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].AllGambleBoxDropCount)
				{
					// Same drop rules and placement as in DiePlay.
					string strName = this.transform.parent.tag.Remove(0, 3);
					int firstindex = 0;
					
					int.TryParse(strName, out firstindex);
					
					string MonsterName = "MobObject";
					MonsterName += firstindex.ToString();
					GameObject MonsterSet = GameObject.Find("Monster");
					Transform tMonster = MonsterSet.transform.FindChild(MonsterName);
					
					Vector3 gambleBoxPos = tMonster.position;
					gambleBoxPos.z -= 0.7f;
					
					// 레어 박스가 생겨야 하는지 체크
					int nCheckType = gambleManagerScript.GetBoxType();
					// Same rare-box cap check as in DiePlay.
					if (nCheckType == 1 &&
						MainRootScript.nCurrentRareGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RareGambleBoxDropCount)
					{
						MainRootScript.nCurrentRareGambleBoxDropCount++;
						nCheckType = 1;
					}
					else
					{
						nCheckType = 0;
					}
					
					// 골드 박스 생성
					mobManager.CreateGambleBoxSetPosition(gambleBoxPos, this.transform.rotation, nCheckType);
					
					MainRootScript.nCurrentGambleBoxDropCount++;
				}
				
				// Advances and wraps the shared slot exactly as DiePlay does.
				gambleManagerScript.nGambleArrayPos ++;
				
				if (gambleManagerScript.nGambleArrayPos >= 100)
				{
					gambleManagerScript.nGambleArrayPos = 0;
				}
			}
			
			// 튜토리얼, 메인
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene ||
			    MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// 몬스터가 죽었으면 집이 닫힘
				string strName = this.transform.parent.tag.Remove(0, 3);
				int firstindex = 0;
				
				int.TryParse(strName, out firstindex);
				// Closes the house image only in main and tutorial scenes.
				HouseScript.DisableHouseImage( firstindex );
			}
			
			// 충돌 박스 비활성
			MonsterCollider.enabled = false;
			
			// 캐릭터 죽었음
			MonsterHP = 0;
			// Keeps Update from returning the dying monster to its walk clip.
			bHit = false;

			if (bDieEffect)
			{
				// 파티클 효과 (몬스터 피가 튀는 효과)
				Vector3 vDieEffectPos = this.transform.position;
				vDieEffectPos.y += 1.8f;
				GameObject DieEffectInst = (GameObject)Instantiate(DieEffectPrefab, vDieEffectPos, this.transform.rotation);
				Destroy(DieEffectInst, 1.0f);
				
				if (AmuletEffectPrefab != null)
				{
					vDieEffectPos = this.transform.position;
					
					GameObject AmuletEffectInst = (GameObject)Instantiate(AmuletEffectPrefab, vDieEffectPos, this.transform.rotation);
					Destroy(AmuletEffectInst, 1.5f);
				}
			}
			else
			{
				// 몬스터 죽는 모션 출력
				PrevAniClip = CriDieClip;
				// Update waits for this clip to end before removing the monster.
				AnimationComponent.Play( CriDieClip.name );
				
				// 파티클 효과 (몬스터 피가 튀는 효과)
				Vector3 vEffectPos = this.transform.position;
				vEffectPos.y += 1.8f;
				GameObject BloodInst = (GameObject)Instantiate(BloodPrefab, vEffectPos, this.transform.rotation);
				Destroy(BloodInst, 1.0f);
			}
			
			// 몬스터 죽었으니 캐릭터는 죽임
			bDie = true;
			
			// 튜토리얼은 여기까지만, 아래는 실제 게임을 위한 것
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				// The tutorial stops here without rewards.
				return;
			}
			
			// 점수 합
			MainRootScript.CurrentGameTotalScore += (uint)RewardCriScore;
			
			// 총 합산될 금액 계산
			MainRootScript.CurrentLevelRewardGold += (uint)RewardGold;
			
			// 몬스터 죽였으니 소환 카운트 차감
			if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
			{
				// One of the three counters is decremented, as in DiePlay.
				MainRootScript.RushModeMonsterCountDown();
			}
			// 본밴모드?
			else if (MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)
			{
				MainRootScript.BonusModeMonsterCountDown();
			}
			else
			{
				MainRootScript.MonsterCountDown();
			}
		}
	}
	#endregion

	#region 몬스터 공격했다는 헤드 이벤트 (거의 안사용)
	/// <summary>
	/// Marks the attack as landed and disables the collider, so later hits and grenades have no
	/// effect.
	/// </summary>
	public void AttackHitEvent()
	{
		bAttack = true;
		MonsterCollider.enabled = false;
		
		// Damage and debuffs go to every direct child of the player tagged "Player".
		for (int i = 0; i < PlayerObject.transform.childCount; ++i)
		{
			Transform pChild = PlayerObject.transform.GetChild(i);
			if (pChild.tag == "Player")
			{
				PlayerAnimation PlayerAnim = pChild.GetComponent<PlayerAnimation>();
				PlayerAnim.UpdateHitDamage(MonsterHitDamage);

				// Each enabled debuff lasts DebuffDelaySec with its own rate value.
				if (AttackSpeedDecreaseMonster)
				{
					PlayerAnim.UpdateAttackSpeedDecrease(DebuffDelaySec, SpeedDecreaseRateValue);
				}

				if (HealthDecreaseMonster)
				{
					PlayerAnim.UpdateHealthDecrease(DebuffDelaySec, HelathDecreasePerSecValue);
				}

				if (SlowKeyMonster)
				{
					PlayerAnim.UpdateSlowKeyDecrease(DebuffDelaySec, SlowKeyDecreaseRateValue);
				}
			}
		}
	}
	#endregion

	#region 오바이트 공격
	/// <summary>
	/// Spawns the poison object at the monster and hands it the damage and duration, instead of
	/// hitting the player directly.
	/// </summary>
	public void OvereatHitEvent()
	{
		bAttack = true;
		MonsterCollider.enabled = false;
		
		GameObject newInstance = (GameObject)Instantiate(PoisonPrefab, transform.position, transform.rotation);
		PoisonDamage dmg = newInstance.GetComponent<PoisonDamage>();
		dmg.SetPoisonDamageValue(MonsterHitDamage, DebuffDelaySec);
	}
	#endregion

	// 새로나옴 끝
	public void RevivalEndEvent()
	{
		// Ends the revival; WalkPlay still does nothing if the monster is stopped or attacking.
		bRevival = false;

		WalkPlay();
	}

	#region 몬스터 돌 때 출력되는 소리
	private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
	{
		// Loads the clip from Resources on each call and also keeps it in SoundClip.
		SoundClip = Resources.Load(strPath + SelectClipName.ToString(), typeof(AudioClip)) as AudioClip;

		return SoundClip;
	}
	#endregion
}
