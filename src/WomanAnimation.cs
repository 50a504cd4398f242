/*
 * Drives a walking woman who, each frame, steps toward the player until she is within 9 units of
 * the world origin, then plays one of two randomly chosen attack clips. When that clip ends she
 * may add reward gold, frees her house or rush id, and destroys herself. Start finds the house,
 * rush house, main root, tutorial and player objects by name and subscribes to their events, and
 * ReleaseEvent undoes this before each self-destroy. A stop-timer item pauses her clip until a
 * countdown ends, and scene changes pause or resume it. DiePlay starts the death, and once the die
 * clip ends she either spawns a mob in her place or frees her house.
 */
using UnityEngine;
using System;

public class WomanAnimation : MonoBehaviour 
{
	/// <summary>
	/// True while she is still walking; MoveColPlay clears it on arrival and nothing sets it back,
	/// so the attack is started only once.
	/// </summary>
	bool	bMove = true;
	/// <summary>
	/// Set once by DiePlay; it blocks a second death and makes Update wait for the die clip.
	/// </summary>
	bool	bDie;
	
	public	Animation 		AnimationComponent;
	/// <summary>
	/// Indexed by nEventType, which is drawn as 0 or 1, so both slots must be filled; only slot 0
	/// pays GetRewardGold.
	/// </summary>
	public	AnimationClip[] AttackClip = new AnimationClip[2];
	public	AnimationClip 	WalkClip;
	public	AnimationClip	DieClip;
	public	GameObject		BloodPrefab;
	/// <summary>
	/// Passed, together with KeyChange and KeyChangeSec, to each Player-tagged child of the player
	/// object when she dies.
	/// </summary>
	public	float			DieDamage = 10f;
	/// <summary>
	/// Units per second. MoveColPlay scales it by smoothDeltaTime, so 0.8 at 0.02 s per frame moves
	/// 0.016 units.
	/// </summary>
	public	float			WomanWalkSpeed = 0.8f;
	public	int				GetRewardGold = 100;
	/// <summary>
	/// When set, the end of the die clip spawns a mob at her spot instead of freeing her house.
	/// </summary>
	public	bool			Revival;
	public	bool			KeyChange;
	public	float			KeyChangeSec;
	
	[HideInInspector]
	public	int				nMonsterID = -1;

	GameObject	ShadowPrefabObject;
	
	/// <summary>
	/// True while a stop timer holds her; it blocks walking, the finish branch, and scene-driven
	/// pause and resume.
	/// </summary>
	bool		bStop;
	/// <summary>
	/// Sleep effect created as her child by a stop-timer item; it is reused if it is already
	/// present.
	/// </summary>
	GameObject	TimeSleepPrefab;
	
	ProbHouseMain		HouseScript;
	RushProbHouseMain	RushHouseScript;
	MainRoot 			MainRootScript;
	
	GameObject		PlayerObject;
	PlayerManager	PlayerScript;
	TutorialManager	TutorialScript;
	
	
	/// <summary>
	/// Clip and time saved by PauseAnimation, so that ResumeAnimation restarts the same clip where
	/// it stopped.
	/// </summary>
	AnimationClip	PrevAniClip;
	float			fPrevAniTime;
	
	/// <summary>
	/// Seconds left in the stop, counted down by Update using smoothDeltaTime.
	/// </summary>
	float			fStopTimer;
	
	/// <summary>
	/// Attack index, 0 or 1, drawn on arrival from the house script's random source.
	/// </summary>
	int				nEventType;
	
	/// <summary>
	/// Each object found by name must exist with its component, or the lookup that follows throws.
	/// </summary>
	void Start () 
	{
		GameObject HouseObject = GameObject.Find("HouseAnimation");
		HouseScript = HouseObject.GetComponent<ProbHouseMain>();

		GameObject RushHouseObject = GameObject.Find("RushHouseAnimation");
		RushHouseScript = RushHouseObject.GetComponent<RushProbHouseMain>();

		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		TutorialScript = MainRootObject.GetComponent<TutorialManager>();
		
		PlayerObject = GameObject.Find("Player");
		PlayerScript = PlayerObject.GetComponent<PlayerManager>();
		
		PlayerScript.ActiveGameItemUseEventChanged += 
			new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);

		MainRootScript.ActiveMainGameEventChanged += 
			new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);

		MainRootScript.ActiveSceneEventChanged += 
			new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		
		// Starts the walk clip and records it as the clip to resume after a pause.
		WalkPlay();
	}
	
	/// <summary>
	/// Removing new delegate instances works because removal matches target and method. Every path
	/// that destroys her calls this first, so the publishers stop calling into her.
	/// </summary>
	public void ReleaseEvent()
	{
		PlayerScript.ActiveGameItemUseEventChanged -= 
			new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);

		MainRootScript.ActiveMainGameEventChanged -= 
			new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		
		MainRootScript.ActiveSceneEventChanged -= 
			new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
		
		if(ShadowPrefabObject != null)
		{
			Destroy(ShadowPrefabObject);
			ShadowPrefabObject = null;
		}
	}
	
	/// <summary>
	/// A pause saves the clip time, so returning to any game scene continues the clip from that
	/// point.
	/// </summary>
	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
			case MainRoot.SceneEventChangeReason.TutorialScene:
			case MainRoot.SceneEventChangeReason.MainGameScene:
			case MainRoot.SceneEventChangeReason.RushMainGameScene:
				// While the stop timer holds the clip, the menu leaves it stopped; the stop's end
				// resumes it.
				if(!bStop) ResumeAnimation();
				break;
			case MainRoot.SceneEventChangeReason.MenuScene:
				if(!bStop) PauseAnimation();
				break;
		}
	}

	/// <summary>
	/// None, Success and Failed all end her at once; any other reason is ignored.
	/// </summary>
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(reason == MainRoot.MainGameEventChangeReason.None
			|| reason == MainRoot.MainGameEventChangeReason.Success
			|| reason == MainRoot.MainGameEventChangeReason.Failed)
		{
			if(this.gameObject != null)
			{	
				ReleaseEvent();
				Destroy(this.gameObject);
			}
		}
	}	
	
	/// <summary>
	/// Only StopTimerUse has an effect; the other reasons are accepted and ignored.
	/// </summary>
	void Instance_ActiveGameItemUseEventChanged (object sender, PlayerManager.GameItemUseEventReason reason)
	{
		if(reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
		{
			// The grenade does not hurt civilians.
		}
		else if(reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
		{
			if(TimeSleepPrefab == null)
			{
				Vector3 v = transform.position;
				v.y += 0.8f;
				
				TimeSleepPrefab = 
					(GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Sleep"),
						v, transform.rotation);

				// Parenting makes the effect follow her and go away when she is destroyed.
				TimeSleepPrefab.transform.parent = transform;
			}
			
			// A repeated stop restarts the countdown from the main root's current duration and
			// keeps the existing effect.
			StopAnimation(MainRootScript.fCurrentMobStopTimer);
		}
		else if(reason == PlayerManager.GameItemUseEventReason.ItemSlot3Use)
		{
		}
	}
	
	/// <summary>
	/// Runs only in the three game scenes, so in the menu nothing here moves or counts down.
	/// </summary>
	void Update () 
	{
		if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene
			|| MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene
			|| MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				if(TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialFailed
					|| TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialNPCFailed
					|| TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKillSuccess
					|| TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKillSuccess)
				{
					// The parent tag without its first three characters is the building id: a tag
					// like abc7 gives 7. A non-numeric rest leaves 0 and skips the house call, and
					// a tag shorter than three characters makes Remove throw.
					string	strBuildingID = transform.parent.tag.Remove(0, 3);
					int		nBuildingID = 0;

					int.TryParse(strBuildingID, out nBuildingID);
					if(nBuildingID != 0){
						HouseScript.DestoryHouse(nBuildingID);
					}

					ReleaseEvent();
					Destroy(this.gameObject);
					
					return;
				}
			}

			// In the tutorial, the clip is only stopped once the timer runs out, and she waits for
			// a kill step to release her. Other scenes release her as soon as the timer expires.
			if(bStop)
			{
				if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
				{
					fStopTimer -= Time.smoothDeltaTime;
					
					if(fStopTimer <= 0f)
					{
						AnimationComponent.Stop();
					}

					if(TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill
						|| TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
					{
						// Restarts the walk clip from its start rather than resuming the saved
						// time.
						bStop = false;
						
						WalkPlay();
					}
				}
				else
				{
					fStopTimer -= Time.smoothDeltaTime;
					
					if(fStopTimer <= 0f)
					{
						if(TimeSleepPrefab != null)
						{
							Destroy(TimeSleepPrefab);
							TimeSleepPrefab = null;
						}
						
						// Clamps the leftover negative time to zero before the saved clip resumes.
						fStopTimer = 0f;
						bStop = false;
						
						ResumeAnimation();
					}
				}
			}

			// MoveColPlay returns true only on the arriving frame, because it clears bMove, so the
			// attack is drawn once. Next(0, 2) excludes 2 and yields 0 or 1.
			if(MoveColPlay() && !AnimationComponent.IsPlaying(DieClip.name))
			{
				nEventType = HouseScript.Rand.Next(0, 2);
				
				PrevAniClip = AttackClip[nEventType];
				AnimationComponent.Play(AttackClip[nEventType].name);
			}
	
			// Runs after she has arrived and the chosen attack clip has ended, not while the stop
			// timer holds the clip.
			if(bDie == false && bMove == false && bStop == false && AnimationComponent.IsPlaying(AttackClip[nEventType].name) == false)
			{

				// Only attack 0 pays: with GetRewardGold 100 the level reward grows by 100, while
				// attack 1 adds nothing.
				if(nEventType == 0)	MainRootScript.CurrentLevelRewardGold += (uint)GetRewardGold;

				string	strBuildingID = transform.parent.tag.Remove(0, 3);
				int		nBuildingID = 0;

				int.TryParse(strBuildingID, out nBuildingID);
				if(nBuildingID != 0)
				{
					// In rush mode she frees her rush id instead of destroying the house.
					if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
					{
						RushHouseScript.DestroyMonster(nMonsterID);
					}
					else
					{
						HouseScript.DestoryHouse(nBuildingID);
					}
				}
				
				if(TimeSleepPrefab != null)
				{
					Destroy(TimeSleepPrefab);
					TimeSleepPrefab = null;
				}

				ReleaseEvent();
				Destroy(this.gameObject);
			}
			
			// Waits until the die clip has finished playing.
			if(bDie == true && AnimationComponent.IsPlaying(DieClip.name) == false)
			{
				if(Revival)
				{
					GameObject MonsterObject = GameObject.Find("Monster");
					MobManager mgr = MonsterObject.GetComponent<MobManager>();
					// The mob is created under her parent's tag, at her position and rotation.
					mgr.CreateMobSetPosition(transform.parent.tag, transform.position, transform.rotation);
					// The risen zombie is no rush mob, so the woman's rush id is freed.
					if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
						RushHouseScript.DestroyMonster(nMonsterID);

					ReleaseEvent();
					Destroy(this.gameObject);
				}
				else
				{
					string	strBuildingID = transform.parent.tag.Remove(0, 3);
					int		nBuildingID = 0;
					
					int.TryParse(strBuildingID, out nBuildingID);
					if(nBuildingID != 0)
					{
						if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
						{
							RushHouseScript.DestroyMonster(nMonsterID);
						}
						else
						{
							HouseScript.DestoryHouse(nBuildingID);
						}
					}
					
					// Dying during a tutorial kill step turns that step into an NPC failure.
					if(TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill
						|| TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
					{
						TutorialScript.enTutorialEvent = TutorialManager.TutorialEvent.TutorialNPCFailed;
					}
				
					if(TimeSleepPrefab != null)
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
	
	/// <summary>
	/// Turns her to face the player each frame after movement, including during a stop and during
	/// death.
	/// </summary>
	void LateUpdate () 
	{
		transform.LookAt(PlayerObject.transform.position);
	}
	
	/// <summary>
	/// Steps her straight toward the player on her own height, since the player's y is replaced by
	/// hers.
	/// </summary>
	public bool MoveColPlay()
	{		
		if(bStop || !bMove || bDie) return false;

		Vector3 vPlayerPos = PlayerObject.transform.position;
		vPlayerPos.y = transform.position.y;
		
		Vector3 vDirection= transform.position - vPlayerPos;
		vDirection.Normalize();
		
		float fMoveDistance = WomanWalkSpeed * Time.smoothDeltaTime;
		transform.position -= vDirection * fMoveDistance;
		
		// Arrival is measured from the world origin, not from the player: at 9.01 units out, a
		// 0.016 step lands her at 8.994, and she stops.
		Vector3 vDistance = (transform.position - Vector3.zero);
		float fDistance = vDistance.magnitude;
		if(fDistance <= 9f)
		{
			bMove = false;
			return true;
		}

		return false;
	}

	public void WalkPlay()
	{
		PrevAniClip = WalkClip;
		AnimationComponent.Play(WalkClip.name);
	}

	/// <summary>
	/// Used by the stop item: it saves and halts the current clip at once, and Update counts fTimer
	/// down.
	/// </summary>
	public void StopAnimation(float fTimer)
	{
		bStop = true;
		
		fStopTimer = fTimer;
		PauseAnimation();
	}
	
	/// <summary>
	/// Saves the clip time before Stop, since Stop rewinds the clip; PrevAniClip must already be
	/// set.
	/// </summary>
	void PauseAnimation()
	{
		if(AnimationComponent != null)
		{
			fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
			AnimationComponent.Stop();
		}
	}
	
	/// <summary>
	/// Play restarts the clip, then setting its time jumps back to the saved point.
	/// </summary>
	void ResumeAnimation()
	{
		if(AnimationComponent != null && PrevAniClip != null)
		{
			AnimationComponent.Play(PrevAniClip.name);
			AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
		}
	}
	
	/// <summary>
	/// Unlike StopAnimation, it neither pauses nor creates a sleep effect, so the clip keeps
	/// playing until the timer reaches zero.
	/// </summary>
	public void StopTutorialAnimation(float fTimer)
	{
		bStop = true;
		fStopTimer = fTimer;
	}

	/// <summary>
	/// Runs once. The house image is disabled only in the main and tutorial scenes, so rush mode
	/// skips it.
	/// </summary>
	public void DiePlay()
	{
		if(bDie == false)
		{
			if(MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene
				|| MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
			{
				string strTag = transform.parent.tag.Remove(0, 3);
				int nHouseID = 0;

				int.TryParse(strTag, out nHouseID);
				HouseScript.DisableHouseImage(nHouseID);
			}
			
			PrevAniClip = DieClip;
			// StopSameLayer stops the walk or attack clip on that layer before the die clip
			// starts.
			AnimationComponent.Play(DieClip.name, PlayMode.StopSameLayer);
			bDie = true;
			
			Instantiate(BloodPrefab, transform.position, transform.rotation);
			
			// Only direct children of the player object are scanned, and each one tagged Player
			// must carry a PlayerAnimation.
			foreach(Transform trans in PlayerObject.transform)
			{
				if(trans.tag == "Player")
				{
					PlayerAnimation script = trans.GetComponent<PlayerAnimation>();
					script.UpdateNPCDamage(DieDamage, KeyChange, KeyChangeSec);
				}
			}
		}
	}
}
