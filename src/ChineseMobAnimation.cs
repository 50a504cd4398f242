/*
 * Runs one monster from spawn to removal. It hops toward the player, takes hits and the grenade
 * and stop-timer items, attacks when it gets close to the world origin, and on death pays score
 * and gold, may drop a gamble box and reports the death to MainRoot. Start finds the scene objects
 * by name and subscribes to PlayerManager and MainRoot events, and each later Destroy of this
 * object is preceded by ReleaseEvent to remove those handlers. Update reads flags that
 * MoveColPlay, HitPlay, the die methods and the animation-event methods set, and removes the mob
 * once its attack or death clip has finished. The parent's tag, minus its first three characters,
 * is parsed as the house number used for the house callbacks.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ChineseMobAnimation : MonoBehaviour
{
    /// <summary>
    /// Passed to RushHouseScript.DestroyMonster when this mob is removed in the rush scene; it
    /// stays -1 unless something outside this class sets it.
    /// </summary>
    [HideInInspector]
    public int nMonsterID = -1;

	const string strPath = "Sound/Monster/";
    /// <summary>
    /// Each member name is also a file name: SetMonsterSoundClip loads strPath plus the name, so
    /// Monster_Hit loads "Sound/Monster/Monster_Hit".
    /// </summary>
    enum MonsterSoundList 
    { 
        Monster_Hit = 0,
        Monster_walk = 1,
        Monster_die = 2,
    }

    /// <summary>
    /// Added to the total score by DiePlay; CriDiePlay adds RewardCriScore instead.
    /// </summary>
    public int RewardScore = 100;
	public int RewardCriScore = 150;

    /// <summary>
    /// Set by HitPlay and cleared by Update once the hit clip stops; while it is set, Update skips
    /// movement and the removal checks.
    /// </summary>
    bool bHit = false;
    /// <summary>
    /// Set when the death payout is done; it makes a second DiePlay or CriDiePlay call do nothing.
    /// </summary>
    bool bDie = false;
    /// <summary>
    /// True while the stop-timer item holds the mob; it blocks walking, delays removal and keeps
    /// scene changes from resuming the animation.
    /// </summary>
    bool bStop = false;
    /// <summary>
    /// Set by the attack events; afterwards hits, deaths, walking and the item handlers all do
    /// nothing.
    /// </summary>
    bool bAttack = false;
    /// <summary>
    /// Cleared on the frame the mob arrives, which also makes MoveColPlay return false from then
    /// on.
    /// </summary>
    bool bMove = true;
    [HideInInspector]
    public bool bRevival = false;

    ProbHouseMain HouseScript;
    RushProbHouseMain RushHouseScript;

    MainRoot MainRootScript;
    GameObject PlayerObject;
    MobManager mobManager;
    PlayerManager PlayerScript;
    GambleManager gambleManagerScript;
    GameOptionManager OptionManagerScript;

    public Collider MonsterCollider;

    //data
    public AudioSource audioSource;
    AudioClip SoundClip;

    //Animation
    public Animation  AnimationComponent;

    public AnimationClip WalkClip;
    public AnimationClip RevivalClip;
    public AnimationClip HitClip;
    public AnimationClip AttackClip;
    public AnimationClip OvereatClip;
    public AnimationClip DieClip;
    public AnimationClip CriDieClip;

    public bool bDieEffect = false;
    public GameObject DieEffectPrefab;
    public GameObject AmuletEffectPrefab;
    public GameObject BloodPrefab;
    public GameObject PoisonPrefab;
    /// <summary>
    /// Holds the spawned sleep-effect instance, not a prefab; it is destroyed when the stop ends or
    /// the mob is removed.
    /// </summary>
    GameObject TimeSleepPrefab;
    GameObject ShadowPrefabObject;

    /// <summary>
    /// PrevAniClip and fPrevAniTime record which clip was playing and how far it had got, so
    /// PauseAnimation and ResumeAnimation can continue it.
    /// </summary>
    AnimationClip PrevAniClip;
    float fPrevAniTime;
    /// <summary>
    /// Seconds of stop left; Update counts it down.
    /// </summary>
    float fStopTimer = 0.0f;

    // item Debuff
    public float DebuffDelaySec = 0f;
    /// <summary>
    /// Switches the attack to the overeat clip and poison spawn, and makes Update wait on
    /// OvereatClip instead of AttackClip.
    /// </summary>
    public bool PoisonMonster = false;
    public bool AttackSpeedDecreaseMonster = false;
    public float SpeedDecreaseRateValue = 0f;
    public bool HealthDecreaseMonster = false;
    public float HelathDecreasePerSecValue = 0f;
    public bool SlowKeyMonster = false;
    public float SlowKeyDecreaseRateValue = 0f;

    //reward monster 전용
    public int RewardGold = 0;

    /// <summary>
    /// MoveColPlay overwrites this with default speed times animation speed during each hop.
    /// </summary>
    public float ZombieWalkSpeed = 1.4f;
    /// <summary>
    /// At or below zero, HitPlay returns false at once. The grenade handler then goes straight to
    /// CriDiePlay.
    /// </summary>
    public float MonsterHP = 0.0f;
    /// <summary>
    /// Damage passed to the player in AttackHitEvent and to the poison object in OvereatHitEvent.
    /// </summary>
    public float MonsterHitDamage = 10.0f;
    [HideInInspector]
    public float ZombieDefaultWalkSpeed = 0.0f;
    [HideInInspector]
    public float ZombieAnimationSpeed = 1.0f;
    /// <summary>
    /// bJump marks a hop animation in progress. bWalk marks the part of it between JumpStartEvent
    /// and JumpEndEvent, when the mob actually moves.
    /// </summary>
    bool bJump = false;
    bool bWalk = false;
    /// <summary>
    /// fDeltaTime counts the rest time between hops; a new hop starts once it reaches fWalkTime.
    /// </summary>
    float fDeltaTime = 0.0f;
    float fWalkTime = 0.0f;
    
    void Start()
    {
        GameObject FXValueObject = GameObject.Find("HouseAnimation");
		HouseScript = FXValueObject.GetComponent<ProbHouseMain>();

        // Next(1, 3) gives 1 or 2 and Next(1, 10) gives 1 to 9. Below, they become the two digits
        // of the rest time between hops.
        int nRandTime = HouseScript.Rand.Next(1, 3);
        int nRandTimeTwo = HouseScript.Rand.Next(1, 10);

        GameObject FXValueObjectTwo = GameObject.Find("RushHouseAnimation");
        RushHouseScript = FXValueObjectTwo.GetComponent<RushProbHouseMain>();

		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
        gambleManagerScript = MainRootObject.GetComponent<GambleManager>();
        OptionManagerScript = MainRootObject.GetComponent<GameOptionManager>();

		PlayerObject = GameObject.Find("Player");

		GameObject ManagerObject = GameObject.Find("Monster");
		mobManager = ManagerObject.GetComponent<MobManager>();

		PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);


		// In the rush scene the rest time is zero, so a new hop starts on the first frame after
		// the previous one ends.
		if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene){
			fWalkTime = 0.0f;
		}else{
			// For example, 2 and 7 give "0.27", so the mob rests 0.27 s between hops; the range is
			// 0.11 to 0.29 s. InvariantCulture keeps '.' as the decimal point in every locale.
			string strBuffer = string.Format("0.{0}{1}", nRandTime, nRandTimeTwo);
			fWalkTime = float.Parse(strBuffer, CultureInfo.InvariantCulture);
		}

        if (bRevival)
        {
            RevivalPlay();
        }
        else
        {
            WalkPlay();
        }
    }
	
	/// <summary>
	/// Removing a newly built delegate works because delegates compare equal when they have the
	/// same target and method. This must run before the object is destroyed, or the events keep
	/// calling into it.
	/// </summary>
	public void ReleaseEvent(){
		PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

        if (ShadowPrefabObject != null)
        {
            Destroy(ShadowPrefabObject);
            ShadowPrefabObject = null;
        }
    }

	private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason){
		switch(reason){
		case (MainRoot.SceneEventChangeReason.TutorialScene) :
		case (MainRoot.SceneEventChangeReason.MainGameScene) :
		case (MainRoot.SceneEventChangeReason.RushMainGameScene) :
			// While the stop timer holds the clip, the menu leaves it stopped; the stop's end
			// resumes it.
			if(!bStop) ResumeAnimation();
			break;
		case (MainRoot.SceneEventChangeReason.MenuScene) :
			// Stopping rewinds the clip, so PauseAnimation saves its time first, and
			// ResumeAnimation on return to a game scene puts it back.
			if(!bStop) PauseAnimation();
			break;
		default :
			break;
		}
	}

	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason){
		// Leaving the level (None), failure or success clears every remaining mob without any score or drop.
		if((reason == MainRoot.MainGameEventChangeReason.None) || (reason == MainRoot.MainGameEventChangeReason.Failed) || (reason == MainRoot.MainGameEventChangeReason.Success)){
            if (this.gameObject != null)
            {
                ReleaseEvent();
                Destroy(this.gameObject);
            }
		}
	}

    /// <summary>
    /// For a grenade, HitPlay applies the damage. A false result means this hit took HP to zero or
    /// below, and the mob gets the critical death. For example, 30 HP and 50 damage leave -20, so
    /// CriDiePlay runs.
    /// </summary>
    private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
        if (reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
        {
            if (!bAttack)
            {
                if (MonsterHP > 0)
                {
                    bool bOneShotDieCheck = HitPlay(MainRootScript.fCurrentGrenadeDamage);
                    if (!bOneShotDieCheck)
                    {
                        CriDiePlay();
                    }
                }
                else
                {
                    CriDiePlay();
                }
            }
        }
        else if (reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
        {
            if (!bAttack)
            {
                // Only one sleep effect is made per mob. It sits 0.8 above the mob and is parented
                // so it moves with it.
                if (TimeSleepPrefab == null)
                {
                    Vector3 Position = transform.position;
                    Position.y = Position.y + 0.8f;
                    TimeSleepPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Sleep"), Position, transform.rotation);
                    TimeSleepPrefab.transform.parent = transform;
                }
                // Each use sets the remaining stop time to the current value, so repeated uses
                // refresh the stop rather than adding to it.
                StopAnimation(MainRootScript.fCurrentMobStopTimer);
            }
        }
    }


    void Update()
    {

        // Outside the main and rush game scenes nothing here runs, so timers, movement and removal
        // all wait.
        if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene || MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene) {

            if (bStop)
            {
                // For example, a 3 s stop ends after about 3 s of frames. The sleep effect is then
                // removed and the saved clip continues from its saved time.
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

            if (bHit)
            {
                // Without a HitClip the hit state lasts only until the next frame.
                if (HitClip == null)
                {
                    bHit = false;
                }
                else
                {
                    if (!AnimationComponent.IsPlaying(HitClip.name))
                    {
                        bHit = false;
                    }
                }
            }
            else
            {

                // MoveColPlay returns true only on the arrival frame, because it clears bMove
                // then, so the attack or overeat clip starts once.
                if (MoveColPlay())
                {
					if(PoisonMonster){
						PrevAniClip = OvereatClip;
						AnimationComponent.Play(OvereatClip.name);
					}else{
						AnimationComponent[AttackClip.name].enabled = true;
						PrevAniClip = AttackClip;
						AnimationComponent.Play(AttackClip.name);	
					}
                }

				// While stopped, removal waits. After arrival, once the attack or overeat clip is
				// no longer playing, the mob tells its house and destroys itself.
				if(!bStop){
					if(PoisonMonster){
						if(!bMove && !AnimationComponent.IsPlaying(OvereatClip.name))
						{
							// Remove(0, 3) needs a tag of at least three characters. Text after
							// them that is not a number leaves nHouse at 0, which skips the house
							// call.
							string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
							int nHouse = 0;
							int.TryParse(strTagBuffer, out nHouse);
							if(nHouse != 0){
								// The rush scene reports by monster id; other scenes report by
								// house number.
								if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene){
									RushHouseScript.DestroyMonster(nMonsterID);
								}else{
									HouseScript.DestoryHouse(nHouse);
								}
							}
							
							if(TimeSleepPrefab != null){
								Destroy(TimeSleepPrefab);
								TimeSleepPrefab = null;
							}
							
							ReleaseEvent();
							Destroy(gameObject);
						}
					}else{
						if( !bMove && !AnimationComponent.IsPlaying(AttackClip.name) )
						{
							string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
							int nHouse = 0;
							int.TryParse(strTagBuffer, out nHouse);
							if(nHouse != 0){
								if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene){
									RushHouseScript.DestroyMonster(nMonsterID);
								}else{
									HouseScript.DestoryHouse(nHouse);
								}
							}
							
							if(TimeSleepPrefab != null){
								Destroy(TimeSleepPrefab);
								TimeSleepPrefab = null;
							}
							
							ReleaseEvent();
							Destroy(gameObject);
						}
					}
				}
                // With no DieClip the mob is removed on the next frame. Otherwise it waits until
                // neither death clip is playing, which is also at once when bDieEffect skipped the
                // clip.
                if (bDie)
                {

                    if (DieClip == null)
                    {
                        string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
                        int nHouse = 0;
                        int.TryParse(strTagBuffer, out nHouse);
                        if (nHouse != 0)
                        {
                            if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
                            {
                                RushHouseScript.DestroyMonster(nMonsterID);
                            }
                            else
                            {
                                HouseScript.DestoryHouse(nHouse);
                            }
                        }

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();
                        Destroy(gameObject);
                    }
                    else if (!AnimationComponent.IsPlaying(DieClip.name) && !AnimationComponent.IsPlaying(CriDieClip.name))
                    {
                        string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
                        int nHouse = 0;
                        int.TryParse(strTagBuffer, out nHouse);
                        if (nHouse != 0)
                        {
                            if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
                            {
                                RushHouseScript.DestroyMonster(nMonsterID);
                            }
                            else
                            {
                                HouseScript.DestoryHouse(nHouse);
                            }
                        }

                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }

                        ReleaseEvent();
                        Destroy(gameObject);
                    }
                }

            }
        }
    }

    void LateUpdate()
    {
        // Runs after Update's movement and keeps the mob facing the player every frame, even while
        // stopped or dying.
        transform.LookAt(PlayerObject.transform.position);
    }
    /// <summary>
    /// Returns true only on the frame the mob comes within 8 units of the world origin. It also
    /// drives the hop cycle: WalkPlay starts a hop, the mob moves only while bWalk is set, and when
    /// the walk clip ends it rests for fWalkTime before the next WalkPlay.
    /// </summary>
    public bool MoveColPlay() 
    {
        if (bRevival || bStop || bAttack || bDie || !bMove)
        {
            return false;
        }

        if (bJump)
        {
            if (bWalk)
            {
                // The player's position is flattened to the mob's height, so movement stays
                // horizontal. The direction points from player to mob and is subtracted, which
                // moves the mob toward the player.
                Vector3 Position = PlayerObject.transform.position;
                Position.y = transform.position.y;

                Vector3 Direction = transform.position - Position;
                Direction.Normalize();

                // For example, a default speed of 2 and an animation speed of 1.5 give 3 units per
                // second.
                ZombieWalkSpeed = ZombieDefaultWalkSpeed * ZombieAnimationSpeed;
                float fWalkSpeed = ZombieWalkSpeed * Time.smoothDeltaTime;

                transform.position -= Direction * fWalkSpeed;
            }

            // A playing hit keeps the hop from ending even after the walk clip stops.
            if (!bHit && !AnimationComponent.IsPlaying(WalkClip.name))
            {
                fDeltaTime = 0.0f;
                bJump = false;
            }
        }
        else
        {
            fDeltaTime += Time.smoothDeltaTime;
            if (fDeltaTime >= fWalkTime)
            {
                WalkPlay();
            }
        }

        // Arrival is measured to the world origin, not to the player.
        float fDistance = (transform.position - Vector3.zero).magnitude;
        if (fDistance <= 8.0f)
        {
            bMove = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing while stopped or attacking. The walk clip's speed is set to
    /// ZombieAnimationSpeed, the same factor MoveColPlay applies to movement.
    /// </summary>
    public void WalkPlay()
    {
        if (bStop || bAttack)
            return;

        bJump = true;
        bWalk = false;
        fDeltaTime = 0.0f;
        AnimationComponent[WalkClip.name].speed = ZombieAnimationSpeed;
        PrevAniClip = WalkClip;

        AnimationComponent.Play(WalkClip.name);
    }

    /// <summary>
    /// Returns true when the mob survives the hit or is attacking and ignores it. Returns false
    /// when the HP was already zero or this hit took it to zero or below. On false the caller must
    /// run a die method. For example, 100 HP and 30 damage leave 70, play the hit clip and blood,
    /// and return true. The hit sound plays in every case except while attacking.
    /// </summary>
    public bool HitPlay(float fDamage)
    {
        if (bAttack)
            return true;

        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetMonsterSoundClip(MonsterSoundList.Monster_Hit);
            audioSource.loop = false;
            audioSource.Play();
        }

        if (MonsterHP > 0.0f)
        {
            // A hit ends the revival hold, and clearing bWalk stops movement for the rest of the
            // current hop.
            bRevival = false;
            bHit = true;
            bWalk = false;
            MonsterHP -= fDamage;

            if (MonsterHP <= 0.0f)
            {
                return false;
            }
            else
            {
                if (HitClip != null)
                {
                    PrevAniClip = HitClip;
                    AnimationComponent.Play(HitClip.name);
                }
            }
			
			Vector3 Position = transform.position;
			Position.y += 1.8f;
			
			// Blood appears only for a hit the mob survives; the blood object is destroyed after 1
			// s.
			GameObject BloodEffectObject = (GameObject)Instantiate(BloodPrefab, Position, transform.rotation);
			Destroy(BloodEffectObject, 1.0f);

            return true;
        }

        return false;
    }

    /// <summary>
    /// The remaining stop time is replaced, not added to.
    /// </summary>
    public void StopAnimation(float fTimer)
    {
        bStop = true;
        fStopTimer = fTimer;
        
        PauseAnimation();
    }
    /// <summary>
    /// Needs PrevAniClip to be set, which Start ensures through WalkPlay or RevivalPlay. The time
    /// is read before Stop because stopping rewinds the clip.
    /// </summary>
    private void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
            fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
            AnimationComponent.Stop();
        }
    }
    private void ResumeAnimation()
    {
        if (AnimationComponent != null && PrevAniClip != null)
        {
            // Play starts the clip from zero, so the saved time is applied after it.
            AnimationComponent.Play(PrevAniClip.name);
            AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
        }
    }

    /// <summary>
    /// Pays out once; bDie makes later calls do nothing, and it is ignored once the mob has
    /// attacked. Outside rush levels, a death may drop a gamble box. That happens when the drop
    /// table entry at the shared cursor is positive and the level's box cap is not yet reached.
    /// </summary>
    public void DiePlay()
    {
        if (bAttack)
            return;

        if (!bDie)
        {
			//보상형 몬스터가 보상을 드랍 했다고 계산을 하면 플레이와 관련된 아이템이 먹히지 않기 때문에 어떠한 예외 사항도 넣지 않는중
			if(!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode){
				if (gambleManagerScript.ProbGambleBoxDropArray[gambleManagerScript.nGambleArrayPos] > 0 && MainRootScript.nCurrentGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].AllGambleBoxDropCount)
				{
					string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
					int nHouse = 0;
					int.TryParse(strTagBuffer, out nHouse);
					string BobObject = "MobObject";
					BobObject += nHouse.ToString();

					GameObject MonsterDummyObject = GameObject.Find("Monster");
					// The box is placed at the MobObject child named for this mob's house, moved
					// 0.7 toward -z.
					Transform MobObject = MonsterDummyObject.transform.FindChild(BobObject);

					Vector3 pos = MobObject.position;	
					pos.z -=0.7f;

					int nResult = gambleManagerScript.GetBoxType();
					//총갯수 한계, 레어 박스 하계 조건.
					if (nResult == 1 && MainRootScript.nCurrentRareGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RareGambleBoxDropCount)
					{
						MainRootScript.nCurrentRareGambleBoxDropCount++;
						nResult = 1;
					}
					else
						nResult = 0;
					mobManager.CreateGambleBoxSetPosition(pos, transform.rotation, nResult);
					MainRootScript.nCurrentGambleBoxDropCount++;
				}
				
				// The cursor advances on every non-rush death, drop or not, and wraps at 100: for
				// example, 99 becomes 100 and then 0.
				gambleManagerScript.nGambleArrayPos++;
				if(gambleManagerScript.nGambleArrayPos >= 100)gambleManagerScript.nGambleArrayPos = 0;
			}

			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene){
				string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
				int nHouse = 0;
				int.TryParse(strTagBuffer, out nHouse);
				HouseScript.DisableHouseImage(nHouse);
			}
			
            // HP is set to zero, so a later grenade goes straight to CriDiePlay, which bDie then
            // ignores.
            MonsterCollider.enabled = false;

            MonsterHP = 0.0f;
            bHit = false;

            // With bDieEffect the particle effect replaces the die clip. Because no clip plays,
            // Update removes the mob on the next frame.
            if (bDieEffect)
            {
				Vector3 Position = transform.position;
				Position.y += 1.8f;

				GameObject DieEffectObject = (GameObject)Instantiate(DieEffectPrefab, Position, transform.rotation);
				Destroy(DieEffectObject, 1.0f);

                if (AmuletEffectPrefab != null)
                {
                    Position = transform.position;
                    GameObject AmuletEffectObject = (GameObject)Instantiate(AmuletEffectPrefab, Position, transform.rotation);
                    Destroy(AmuletEffectObject, 1.5f);
                }
            }
            else
            {
                PrevAniClip = DieClip;
                AnimationComponent.Play(DieClip.name, PlayMode.StopSameLayer);

				Vector3 Position = transform.position;
				Position.y += 1.8f;

				GameObject BloodEffectObject = (GameObject)Instantiate(BloodPrefab, Position, transform.rotation);
				Destroy(BloodEffectObject, 1.0f);
            }

            bDie = true;
            MainRootScript.CurrentGameTotalScore += (UInt32)RewardScore;
			MainRootScript.CurrentLevelRewardGold += (UInt32)RewardGold;

			// Exactly one countdown runs: the rush one in the rush scene, otherwise the bonus one
			// for bonus levels, otherwise the normal one.
			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene){
				MainRootScript.RushModeMonsterCountDown();
			}else{
				if((MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)){
					MainRootScript.BonusModeMonsterCountDown();
				}else{
					MainRootScript.MonsterCountDown();
				}
			}
        }
    }

    /// <summary>
    /// Same steps as DiePlay, but it plays CriDieClip and awards RewardCriScore. Grenade kills use
    /// this method.
    /// </summary>
    public void CriDiePlay()
    {
        if (bAttack)
            return;

        if (!bDie)
        {

			//보상형 몬스터가 보상을 드랍 했다고 계산을 하면 플레이와 관련된 아이템이 먹히지 않기 때문에 어떠한 예외 사항도 넣지 않는중
			if(!MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode){
				
				if (gambleManagerScript.ProbGambleBoxDropArray[gambleManagerScript.nGambleArrayPos] > 0 && MainRootScript.nCurrentGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].AllGambleBoxDropCount)
				{
					string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
					int nHouse = 0;
					int.TryParse(strTagBuffer, out nHouse);
					string BobObject = "MobObject";
					BobObject += nHouse.ToString();

					GameObject MonsterDummyObject = GameObject.Find("Monster");
					Transform MobObject = MonsterDummyObject.transform.FindChild(BobObject);

					Vector3 pos = MobObject.position;	
					pos.z -=0.7f;

					int nResult = gambleManagerScript.GetBoxType();
					//총갯수 한계, 레어 박스 하계 조건.
					if (nResult == 1 && MainRootScript.nCurrentRareGambleBoxDropCount < MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RareGambleBoxDropCount)
					{
						MainRootScript.nCurrentRareGambleBoxDropCount++;
						nResult = 1;
					}
					else
						nResult = 0;
					mobManager.CreateGambleBoxSetPosition(pos, transform.rotation, nResult);
					MainRootScript.nCurrentGambleBoxDropCount++;
				}
				
				gambleManagerScript.nGambleArrayPos++;
				if(gambleManagerScript.nGambleArrayPos >= 100)gambleManagerScript.nGambleArrayPos = 0;
			}
			
			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene){
				string strTagBuffer = gameObject.transform.parent.tag.Remove(0, 3);
				int nHouse = 0;
				int.TryParse(strTagBuffer, out nHouse);
				HouseScript.DisableHouseImage(nHouse);
			}

            MonsterCollider.enabled = false;

            MonsterHP = 0.0f;
            bHit = false;

            if (bDieEffect)
            {
				 // As in DiePlay, the effect path skips the death clip, so the mob is removed on
				 // the next frame.
				 Vector3 Position = transform.position;
				 Position.y += 1.8f;

				 GameObject DieEffectObject = (GameObject)Instantiate(DieEffectPrefab, Position, transform.rotation);
				 Destroy(DieEffectObject, 1.0f);

                if (AmuletEffectPrefab != null)
                {
                    Position = transform.position;

                    GameObject AmuletEffectObject = (GameObject)Instantiate(AmuletEffectPrefab, Position, transform.rotation);
                    Destroy(AmuletEffectObject, 1.5f);
                }
            }
            else
            {
                PrevAniClip = CriDieClip;
                AnimationComponent.Play(CriDieClip.name, PlayMode.StopSameLayer);

				Vector3 Position = transform.position;
				Position.y += 1.8f;

				GameObject BloodEffectObject = (GameObject)Instantiate(BloodPrefab, Position, transform.rotation);
				Destroy(BloodEffectObject, 1.0f);
            }

            bDie = true;
			// The critical score replaces the normal one rather than being added to it.
			MainRootScript.CurrentGameTotalScore += (UInt32)RewardCriScore;
			MainRootScript.CurrentLevelRewardGold += (UInt32)RewardGold;
			
			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene){
				MainRootScript.RushModeMonsterCountDown();
			}else{
				if((MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode)){
					MainRootScript.BonusModeMonsterCountDown();
				}else{
					MainRootScript.MonsterCountDown();
				}
			}
        }
    }

    public void RevivalPlay()
    {
        // bRevival blocks movement until the RevivalEndEvent animation event or a hit.
        bRevival = true;

        // PrevAniClip is set so a pause during revival resumes the revival clip.
        PrevAniClip = RevivalClip;
        AnimationComponent.Play(RevivalClip.name);
    }

    //애님 이벤트 전용
    public void AttackHitEvent()
    {
		// After this the mob ignores hits, deaths and items; Update removes it once the attack
		// clip ends.
		bAttack = true;
		MonsterCollider.enabled = false;
		
		// Damage and the enabled debuffs go to every direct child of the player object tagged
		// "Player".
		for(int i = 0 ; i < PlayerObject.transform.childCount ; i++){
			Transform MyTransform = PlayerObject.transform.GetChild(i);
			if(MyTransform.tag ==  "Player"){
				PlayerAnimation MyPlayAnimation = MyTransform.GetComponent<PlayerAnimation>();
				MyPlayAnimation.UpdateHitDamage(MonsterHitDamage);

				if(AttackSpeedDecreaseMonster){
					MyPlayAnimation.UpdateAttackSpeedDecrease(DebuffDelaySec, SpeedDecreaseRateValue);
				}

                if (HealthDecreaseMonster)
                {
					MyPlayAnimation.UpdateHealthDecrease(DebuffDelaySec, HelathDecreasePerSecValue);
				}

                if (SlowKeyMonster)
                {
					MyPlayAnimation.UpdateSlowKeyDecrease(DebuffDelaySec, SlowKeyDecreaseRateValue);
				}
			}
		}
    }

	public void OvereatHitEvent(){
		// The poison variant of the attack: it locks the mob the same way but spawns the poison
		// object and hands it the damage and delay.
		bAttack = true;
		MonsterCollider.enabled = false;
		
		GameObject PoisonObject = (GameObject)Instantiate(PoisonPrefab, transform.position, transform.rotation);
		PoisonDamage MyPoisonDamage = PoisonObject.GetComponent<PoisonDamage>(); 
		MyPoisonDamage.SetPoisonDamageValue(MonsterHitDamage, DebuffDelaySec);
	}

    //애님 이벤트 전용
    public void RevivalEndEvent()
    {
        // Ends the revival hold and starts the first hop.
        bRevival = false;
        WalkPlay();
    }

    //애님 이벤트 전용
    public void JumpStartEvent()
    {
        // Opens the part of the hop in which MoveColPlay moves the mob; JumpEndEvent closes it.
        bWalk = true;
    }

    //애님 이벤트 전용
    public void JumpEndEvent()
    {
        bWalk = false;
    }

    private AudioClip SetMonsterSoundClip(MonsterSoundList SelectClipName)
    {
        // The clip is loaded from Resources on each call; SoundClip keeps only the most recent
        // one.
        SoundClip =  (AudioClip)Resources.Load(strPath + SelectClipName.ToString(), typeof(AudioClip));

        return SoundClip;
    }
}
