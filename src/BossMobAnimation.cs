/*
 * Drives a boss monster through a hit, cry, attack, run-away and death cycle, choosing animation
 * clips and reporting outcomes to the house and game root that Start finds by name. Callers feed
 * it through HitPlay, AttackPlay and DiePlay or CriDiePlay, which set the flags bCry, bAttack,
 * bMove and bDie. Update acts only during the main game scene and reads those flags in a fixed
 * priority: death, then running, then crying, then waiting. Each teardown path in Update clears
 * the boss flag of the house whose number comes from the parent tag, destroys that house,
 * unsubscribes and destroys this object. PrevAniClip is kept current on each play so pause and
 * resume can restore the same clip and time.
 */
using UnityEngine;
using System;

public class BossMobAnimation : MonoBehaviour
{
	private bool bDestroy;
	private bool bAttack;
	private bool bDie;
	private bool bMove;
	private bool bSmile;
	private ProbHouseMain HouseScript;
	private MainRoot MainRootScript;
	private GUISound GUISoundScript;
	private GameOptionManager OptionManagerScript;
	public AnimationClip[] DanceClip = new AnimationClip[2];
	public Collider MonsterCollider;
	public AudioSource audioSource;
	public AudioClip MobHitClip;
	public Animation AnimationComponent;
	public AnimationClip IdleClip;
	public AnimationClip RunClip;
	public AnimationClip SmileClip;
	public AnimationClip HitClip;
	public AnimationClip AttackClip;
	public AnimationClip DieClip;
	public AnimationClip CryClip;
	public GameObject BloodPrefab;
	private GameObject ShadowPrefabObject;
	private AnimationClip PrevAniClip;
	private float fPrevAniTime;
	public float MonsterHitDamage;
	public float DefaultCryAttackDelay = 2.5f;
	/// <summary>
	/// Countdown until the boss attacks on its own. It is reset to DefaultCryAttackDelay in Start
	/// and on each hit taken before crying, so steady hits postpone the attack.
	/// </summary>
	private float fCryAttackDelay = 2.5f;
	private bool bCry;
	private int nDanceAni;
	/// <summary>
	/// Seconds the boss runs away before its house is destroyed without a win; Update counts it
	/// down while MovePlay moves the boss.
	/// </summary>
	private float HitRunSec = 1.0f;
	[HideInInspector]
	public float BossMonsterRunAwayDamage;
	[HideInInspector]
	public int HitCount;
	[HideInInspector]
	public int CryHitCount;
	public uint DieGameScore = 200;
	public float ZombieWalkSpeed = 0.2f;

	[HideInInspector]
	private Vector3 MoveDirection = Vector3.zero;

	void Start()
	{
		GameObject HouseObject = GameObject.Find("HouseAnimation");
		HouseScript = HouseObject.GetComponent<ProbHouseMain>();
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		OptionManagerScript = MainRootObject.GetComponent<GameOptionManager>();
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISoundScript = GUISoundObject.GetComponent<GUISound>();

		// Undone in ReleaseEvent, which each teardown path in Update calls before destroying this
		// object.
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

		PrevAniClip = IdleClip;
		AnimationComponent.Play(IdleClip.name);

		bDestroy = false;
		bSmile = false;
		bCry = false;
		HitRunSec = 1.0f;

		fCryAttackDelay = DefaultCryAttackDelay;
	}

	public void ReleaseEvent()
	{
		// Removing a newly built delegate works because delegates compare equal by target and
		// method, so this detaches the handler added in Start.
		MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		if(ShadowPrefabObject != null)
		{
			UnityEngine.Object.Destroy(ShadowPrefabObject);
			ShadowPrefabObject = null;
		}
	}

	private void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		// Scenes other than the four listed leave the animation as it is.
		switch(reason)
		{
			case MainRoot.SceneEventChangeReason.MainGameScene :
			case MainRoot.SceneEventChangeReason.RushMainGameScene :
			case MainRoot.SceneEventChangeReason.TutorialScene : 
				ResumeAnimation();
				break;
			case MainRoot.SceneEventChangeReason.MenuScene :
				PauseAnimation();
				break;
		}
	}

	void Update()
	{
		// Outside the main game scene no state advances, so timers, movement and the death check
		// all wait; the tutorial and rush scenes resume animation but never run this logic.
		if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene)
		{
			if(bDie)
			{
				// Teardown waits for the death clip to finish. The tag loses its first three
				// characters and the rest is parsed as the house number, so "abc4" gives 4; a
				// failed parse leaves 0.
				if(!AnimationComponent.IsPlaying(DieClip.name))
				{
					String HouseName = transform.parent.gameObject.tag.Remove(0, 3);
					int Ret = 0;
					int.TryParse(HouseName, out Ret);
					String HousePartName = String.Format("HouseObject{0}", Ret);
					GameObject HousePartObject = GameObject.Find(HousePartName);
					Transform HouseChildTransform = HousePartObject.transform.GetChild(0);
					HouseProcess HouseScript = HouseChildTransform.GetComponent<HouseProcess>();
					HouseScript.bBossMonster = false;
					this.HouseScript.DestoryHouse(Ret);
					ReleaseEvent();
					UnityEngine.Object.Destroy(gameObject);

					// Only the death path reports success to the game root; running away and
					// attacking end the boss without it.
					MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.Success);
					MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
				}
			}
			else if(MovePlay() == true)
			{
				// With HitRunSec at 1.0 the boss runs for about one second before it and its house
				// are removed.
				HitRunSec -= Time.smoothDeltaTime;
				if(HitRunSec <= 0.0f)
				{
					String HouseName = transform.parent.gameObject.tag.Remove(0, 3);
					int Ret = 0;
					int.TryParse(HouseName, out Ret);
					String HousePartName = String.Format("HouseObject{0}", Ret);
					GameObject HousePartObject = GameObject.Find(HousePartName);
					Transform HouseChildTransform = HousePartObject.transform.GetChild(0);
					HouseProcess HouseScript = HouseChildTransform.GetComponent<HouseProcess>();
					HouseScript.bBossMonster = false;
					this.HouseScript.DestoryHouse(Ret);
					ReleaseEvent();
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else if(bCry == true)
			{
				if(bAttack == true)
				{
					// The attack's damage lands only once the attack clip ends, on each child of
					// the Player object tagged Player; bDestroy then blocks any further
					// AttackPlay.
					if(!AnimationComponent.IsPlaying(AttackClip.name))
					{
						GameObject PlayerRoot = GameObject.Find("Player");
						for(int i = 0; i < PlayerRoot.transform.childCount; ++i)
						{
							Transform PlayerChildTransform = PlayerRoot.transform.GetChild(i);
							if(PlayerChildTransform.tag == "Player")
							{
								PlayerAnimation script = PlayerChildTransform.GetComponent<PlayerAnimation>();
								script.UpdateHitDamage(MonsterHitDamage);
							}
						}

						bAttack = false;
						bDestroy = true;

						String HouseName = transform.parent.gameObject.tag.Remove(0, 3);
						int Ret = 0;
						int.TryParse(HouseName, out Ret);
						String HousePartName = String.Format("HouseObject{0}", Ret);
						GameObject HousePartObject = GameObject.Find(HousePartName);
						Transform HouseChildTransform = HousePartObject.transform.GetChild(0);
						HouseProcess HouseScript = HouseChildTransform.GetComponent<HouseProcess>();
						HouseScript.bBossMonster = false;
						this.HouseScript.DestoryHouse(Ret);
						ReleaseEvent();
						UnityEngine.Object.Destroy(gameObject);
					}
				}
				else
				{
					// While crying, the boss attacks as soon as CheckBossLevelMonster returns
					// false; whenever the hit clip is not playing, the dance picked in HitPlay is
					// started again.
					if(HouseScript.CheckBossLevelMonster() == false)
					{
						AttackPlay();
					}

					if(!AnimationComponent.IsPlaying(HitClip.name))
					{
						PrevAniClip = DanceClip[nDanceAni];
						AnimationComponent[DanceClip[nDanceAni].name].enabled = true;
						AnimationComponent.Play(DanceClip[nDanceAni].name);
					}
				}
			}
			else
			{
				// Before crying, the boss attacks by itself once fCryAttackDelay runs out; with
				// the default 2.5 that is 2.5 seconds of main-game time after Start or after the
				// last hit.
				fCryAttackDelay -= Time.smoothDeltaTime;
				if(fCryAttackDelay <= 0.0f && bCry == false)
				{
					bCry = true;
					AttackPlay();
				}
			}
		}
	}

	void LateUpdate()
	{
		GameObject PlayerObject = GameObject.Find("Player");
		// Runs in every scene, turning the boss to face the Player object each frame after
		// movement.
		transform.LookAt(PlayerObject.transform.position);
	}

	private void PauseAnimation()
	{
		if(AnimationComponent != null)
		{
			// Saves the playback time of the last clip started so ResumeAnimation can continue
			// from that point.
			fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
			AnimationComponent.Stop();
		}
	}

	private void ResumeAnimation()
	{
		if(AnimationComponent != null && PrevAniClip != null)
		{
			AnimationComponent.Play(PrevAniClip.name);
			AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
		}
	}

	public void AttackPlay()
	{
		// Allows one attack at a time and none once an attack has already ended the boss.
		if(bAttack == true || bDestroy == true)
		{
			return;
		}


		bAttack = true;
		AnimationComponent.Stop();
		// Cry and dance states are disabled so they do not blend with the attack clip.
		AnimationComponent[CryClip.name].enabled = false;
		AnimationComponent[DanceClip[nDanceAni].name].enabled = false;
		AnimationComponent[AttackClip.name].enabled = true;
		PrevAniClip = AttackClip;
		AnimationComponent.Play(AttackClip.name);
	}

	public bool MovePlay()
	{
		if(bMove == false)
		{
			return false;
		}

		// For example, speed 0.2 over a 0.016 s frame moves the boss 0.0032 units along
		// MoveDirection.
		float MoveSpeed = ZombieWalkSpeed * Time.smoothDeltaTime;
		transform.position += MoveDirection * MoveSpeed;

		return true;
	}

	private void SetMoveDirection()
	{
		bMove = true;
		GameObject PlayerObject = GameObject.Find("Player");
		// The vector points from the player to the boss, so the boss runs away; it is set once
		// when the run starts and never updated.
		MoveDirection = transform.position - PlayerObject.transform.position;
		MoveDirection.Normalize();
	}

	public bool HitPlay(float fDamage)
	{
		if(OptionManagerScript.FX_Play == true)
		{
			audioSource.clip = MobHitClip;
			audioSource.loop = false;
			audioSource.Play();
		}

		Vector3 BloodPosition = transform.position;
		// Blood appears 1.8 units above the boss and is removed after one second.
		BloodPosition.y += 1.8f;

		GameObject BloodPrefabObject = (GameObject)UnityEngine.Object.Instantiate(BloodPrefab, BloodPosition, transform.rotation);
		UnityEngine.Object.Destroy(BloodPrefabObject, 1.0f);

		// In the first phase, hits only count down CryHitCount. The smile plays on the first hit
		// and again after it has ended, and this branch always returns true.
		if(bCry == false)
		{
			if(bSmile == false)
			{
				bSmile = true;
				AnimationComponent[SmileClip.name].enabled = true;
				PrevAniClip = SmileClip;
				AnimationComponent.Play(SmileClip.name);
				GUISoundScript.BossSkeletonSmileSound();
			}

			fCryAttackDelay = DefaultCryAttackDelay;
			CryHitCount--;
			// Entering the cry needs both the count at zero and the smile finished. If the smile
			// is still playing, the count stays at zero and the next hit tries again.
			if(CryHitCount <= 0)
			{
				CryHitCount = 0;
				if(!AnimationComponent.IsPlaying(SmileClip.name))
				{
					bCry = true;
					// Picks which DanceClip entry loops while crying.
					nDanceAni = HouseScript.Rand.Next(0, 2);

					AnimationComponent.Stop();
					AnimationComponent[CryClip.name].enabled = true;
					PrevAniClip = CryClip;
					AnimationComponent.Play(CryClip.name);

					HouseScript.CreateBossLevelMonster();
				}
			}
			else
			{
				if(!AnimationComponent.IsPlaying(SmileClip.name))
				{
					bSmile = false;
				}
			}

			return true;
		}

		// In the second phase, every hit lowers the boss HP by fDamage and adds 100 points. The
		// result is false once HP is at or below zero, and DiePlay is not called here.
		if(MainRootScript.fCurrentBossMonsterHP > 0.0f)
		{

			if(bMove == false)
			{
				AnimationComponent.Stop();
				AnimationComponent[CryClip.name].enabled = false;
			}

			// For example, with BossMonsterRunAwayDamage at 30 and hits of 10, the first two hits
			// play the hit clip and the third brings it to 0 and starts the run; later hits only
			// reduce HP.
			BossMonsterRunAwayDamage -= fDamage;

			if(BossMonsterRunAwayDamage <= 0.0f)
			{
				MainRootScript.fCurrentBossMonsterHP -= fDamage;
				MainRootScript.CurrentGameTotalScore += 100;

				if(MainRootScript.fCurrentBossMonsterHP <= 0.0f)
				{
					return false;
				}

				if(bMove == false)
				{
					AnimationComponent[DanceClip[nDanceAni].name].enabled = false;
					AnimationComponent[RunClip.name].enabled = true;
					PrevAniClip = RunClip;
					AnimationComponent.Play(RunClip.name);

					SetMoveDirection();
				}
			}
			else
			{
				MainRootScript.fCurrentBossMonsterHP -= fDamage;
				MainRootScript.CurrentGameTotalScore += 100;

				if(MainRootScript.fCurrentBossMonsterHP <= 0.0f)
				{
					return false;
				}

				if(bMove == false)
				{
					AnimationComponent[HitClip.name].enabled = true;
					PrevAniClip = HitClip;
					AnimationComponent.Play(HitClip.name);
				}
			}

			return true;
		}

		return false;
	}

	public void StopAnimation()
	{
	}

	public void DiePlay()
	{
		if(bDie == false)
		{
			// bDie makes this run only once; Update then waits for the death clip before teardown.
			// Zeroing HP and disabling every other state keeps the death clip from blending.
			AnimationComponent.Stop();
			GUISoundScript.BossSkeletonDieSound();
			MainRootScript.fCurrentBossMonsterHP = 0;

			AnimationComponent[HitClip.name].enabled = false;
			AnimationComponent[IdleClip.name].enabled = false;
			AnimationComponent[CryClip.name].enabled = false;
			AnimationComponent[RunClip.name].enabled = false;
			// Both DanceClip entries are indexed, so the array needs at least two clips.
			AnimationComponent[DanceClip[0].name].enabled = false;
			AnimationComponent[DanceClip[1].name].enabled = false;

			AnimationComponent[DieClip.name].enabled = true;
			PrevAniClip = DieClip;
			AnimationComponent.Play(DieClip.name, PlayMode.StopAll);

			bDie = true;

			Instantiate(BloodPrefab, transform.position, transform.rotation);

			// DieGameScore comes on top of the 100 points each damaging hit already gave.
			MainRootScript.CurrentGameTotalScore += DieGameScore;
		}
	}

	public void CriDiePlay()
	{
		// Same sequence as DiePlay, including the score.
		if(bDie == false)
		{
			AnimationComponent.Stop();
			GUISoundScript.BossSkeletonDieSound();
			MainRootScript.fCurrentBossMonsterHP = 0;

			AnimationComponent[HitClip.name].enabled = false;
			AnimationComponent[IdleClip.name].enabled = false;
			AnimationComponent[CryClip.name].enabled = false;
			AnimationComponent[RunClip.name].enabled = false;
			AnimationComponent[DanceClip[0].name].enabled = false;
			AnimationComponent[DanceClip[1].name].enabled = false;

			AnimationComponent[DieClip.name].enabled = true;
			PrevAniClip = DieClip;
			AnimationComponent.Play(DieClip.name, PlayMode.StopAll);

			bDie = true;

			Instantiate(BloodPrefab, transform.position, transform.rotation);

			MainRootScript.CurrentGameTotalScore += DieGameScore;
		}
	}
}
