/*
 * Drives one walking figure that moves across the ground toward the player and turns to face it
 * each frame. Start hooks handlers onto PlayerManager and MainRoot events, and every path that
 * destroys the object calls ReleaseEvent first. The figure ends in one of these ways: arriving
 * within 9 units of the world origin, which destroys its house or frees its rush id; dying through
 * DiePlay, which plays the death clip, spills blood and damages the player, then either spawns a
 * mob in its place or frees the house; or a game or tutorial end event. A stop-timer item freezes
 * movement and animation through bStop and fStopTimer, and PauseAnimation and ResumeAnimation save
 * and restore the clip's playback time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ManAnimation : MonoBehaviour
{
    public Animation AnimationComponent;
    /// <summary>
    /// WalkPlay picks index 0 or 1 at random, so both entries must hold a clip.
    /// </summary>
    public AnimationClip[] WalkClip = new AnimationClip[2];
    public AnimationClip DieClip;
    public GameObject BloodPrefab;
    /// <summary>
    /// When true, a finished death clip spawns a mob here through MobManager instead of freeing the
    /// house.
    /// </summary>
    public bool Revival;

    public float DieDamage = 10f;        // 잡히면 주는 데미지 
    public float ManWalkSpeed = 0.8f;    // 남자 이동속도

    /// <summary>
    /// MoveColPlay moves the man only while bDie is false, bMove is true and bStop is false. bMove
    /// turns false only on arrival, which Update treats as reaching the house.
    /// </summary>
    private bool bDie = false;        // 죽었는가?
    private bool bMove = true;        // 이동중인가?
    private bool bStop = false;       // 정지중인가?
    /// <summary>
    /// Counts down by smoothDeltaTime each frame while bStop is set.
    /// </summary>
    private float fStopTimer = 0f;    // 정지상태 유지후 재시작 타이머

    private ProbHouseMain HouseScript;         // 집 에니메이션을 컨트롤 
    private RushProbHouseMain RushHouseScript; // 집 에니메이션을 컨트롤 
    private MainRoot MainRootScript;
    private TutorialManager TutorialScript;

    private GameObject PlayerObject;           // 플레이어
    private PlayerManager PlayerScript;

    private GameObject TimeSleepPrefab;

    private GameObject ShadowPrefabObject;    // 자동 제거 위한.

    /// <summary>
    /// Set by WalkPlay and DiePlay. PauseAnimation and ResumeAnimation look up the clip's state by
    /// its name.
    /// </summary>
    private AnimationClip PrevAniClip;
    /// <summary>
    /// Playback time saved at pause and written back on resume, so the walk continues mid-cycle
    /// instead of restarting.
    /// </summary>
    private float fPrevAniTime;

    public bool KeyChange;              // 멈추는 몬스터는 키보드 일정시간 변경
    public float KeyChangeSec;          // 변경 유지 시간

    [HideInInspector]
    public int nMonsterID = -1;

    /// <summary>
    /// Finds the house, rush house, MainRoot and Player objects by name. This must finish before
    /// WalkPlay, which draws from HouseScript.Rand.
    /// </summary>
    void Start()
    {  
        GameObject ProbHouse = GameObject.Find("HouseAnimation");
        HouseScript = ProbHouse.GetComponent<ProbHouseMain>();

        GameObject RushProbHouse = GameObject.Find("RushHouseAnimation");
        RushHouseScript = RushProbHouse.GetComponent<RushProbHouseMain>();

        GameObject MainRoot = GameObject.Find("MainRoot");
        MainRootScript = MainRoot.GetComponent<MainRoot>();
        TutorialScript = MainRoot.GetComponent<TutorialManager>();

        PlayerObject = GameObject.Find("Player");
        PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        // Each handler attached here must be removed in ReleaseEvent before the object is
        // destroyed, or these publishers would call into a destroyed component.
        PlayerScript.ActiveGameItemUseEventChanged += Instance_ActiveGameItemUseEventChanged;

        MainRootScript.ActiveMainGameEventChanged += Instance_ActiveMainGameEventChanged;
        MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;

        WalkPlay();
    }

    /// <summary>
    /// Detaches the three handlers attached in Start and destroys the shadow object if one is held.
    /// Every self-destruct path in this class calls it just before Destroy.
    /// </summary>
    public void ReleaseEvent()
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

    /// <summary>
    /// Menu entry freezes the walk clip at its current time, and returning to a play scene restarts
    /// it from that time.
    /// </summary>
    void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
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

    /// <summary>
    /// None, Success and Failed all end the round, so the man removes himself rather than lingering
    /// into the next state.
    /// </summary>
    void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        if (reason == MainRoot.MainGameEventChangeReason.None || 
            reason == MainRoot.MainGameEventChangeReason.Success ||
            reason == MainRoot.MainGameEventChangeReason.Failed)
        {
            // 메인에서 실행된 스크립드 이므로, pause시 문제됨..음 메모리 제거.
            if (this.gameObject != null)
            {
                ReleaseEvent();
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Grenades leave the man unharmed, and item slot 3 does nothing to him. Only the stop timer
    /// affects him.
    /// </summary>
    void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
        if (reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
        {
            // The grenade does not hurt civilians.
        }
        else if (reason == PlayerManager.GameItemUseEventReason.StopTimerUse)
        {
            // The sleep effect is created once. A second stop-timer use while it exists only
            // resets the timer to its full value, without adding to it.
            if (TimeSleepPrefab == null)
            {
                // Create Prefabs
                Vector3 v3Stop = transform.position;
                v3Stop.y += 0.8f;
                TimeSleepPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/STATUS_Sleep"), v3Stop, transform.rotation);
                // Parenting keeps the effect 0.8 units above the man.
                TimeSleepPrefab.transform.parent = this.transform;
            }
            // This call sets bStop, which also halts MoveColPlay until the timer runs out in
            // Update.
            StopAnimation(MainRootScript.fCurrentMobStopTimer);
        }
        else if (reason == PlayerManager.GameItemUseEventReason.ItemSlot3Use)
        {

        }
    }

    /// <summary>
    /// Nothing runs outside the main, rush and tutorial scenes, so in the menu the man neither
    /// moves nor counts down his stop timer.
    /// </summary>
    void Update()
    {
        if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene ||
            MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene ||
            MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
        {
            if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
            {
                if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialFailed ||
                    TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialNPCFailed ||
                    TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKillSuccess ||
                    TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKillSuccess)
                {
                    // The first three characters of the parent's tag are dropped and the rest is
                    // parsed as the house id. For example, three characters followed by 12 give
                    // 12. When parsing fails, TryParse leaves 0, which the next check skips.
                    string sTutorialTag = transform.parent.tag.Remove(0, 3);
                    int nTutorialTagID;
                    int.TryParse(sTutorialTag, out nTutorialTagID);
                    if (nTutorialTagID != 0)
                    {
                        HouseScript.DestoryHouse(nTutorialTagID);
                    }
                    ReleaseEvent();
                    Destroy(this.gameObject);
                    return;
                }
            }

            // The countdown runs before MoveColPlay, so the frame in which the stop ends already
            // moves the man.
            if (bStop)
            {
                if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
                {
                    // In the tutorial, the timer only halts the clip. Calling Stop is repeated
                    // every frame after expiry.
                    fStopTimer -= Time.smoothDeltaTime;
                    if (fStopTimer <= 0)
                    {
                        AnimationComponent.Stop();
                    }
                    // The tutorial stop lasts until the tutorial reaches a monster-kill step, and
                    // walking then restarts with a freshly chosen clip rather than a resumed one.
                    if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
                        TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
                    {
                        bStop = false;
                        WalkPlay();
                    }
                }
                else
                {
                    // Outside the tutorial, expiry removes the sleep effect, clears the stop and
                    // resumes the clip at its saved time.
                    fStopTimer -= Time.smoothDeltaTime;
                    if (fStopTimer <= 0)
                    {
                        if (TimeSleepPrefab != null)
                        {
                            Destroy(TimeSleepPrefab);
                            TimeSleepPrefab = null;
                        }
                        fStopTimer = 0f;
                        bStop = false;
                        ResumeAnimation();
                    }
                }
            }

            MoveColPlay();

            // Reaching the target counts as a hit on the house, unless the man was already killed
            // on the same frame.
            if (bDie == false && bMove == false)
            {
                string sTag = transform.parent.tag.Remove(0, 3);
                int nTagID;
                int.TryParse(sTag, out nTagID);
                if (nTagID != 0)
                {
                    // In the rush scene, arrival frees this man's monster id instead of destroying
                    // a house.
                    if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
                    {
                        RushHouseScript.DestroyMonster(nMonsterID);
                    }
                    else
                    {
                        HouseScript.DestoryHouse(nTagID);
                    }
                }
                // 맨 제거
                if (TimeSleepPrefab != null)
                {
                    Destroy(TimeSleepPrefab);
                    TimeSleepPrefab = null;
                }
                ReleaseEvent();

                Destroy(this.gameObject);
            }

            // The death clip is allowed to finish before the man is removed, because DiePlay only
            // starts it.
            if (bDie == true && AnimationComponent.IsPlaying(DieClip.name) == false)
            {
                // 부활
                if (Revival)
                {
                    GameObject MonsterObject = GameObject.Find("Monster");
                    MobManager MonSpawn = MonsterObject.GetComponent<MobManager>();
                    // The new mob takes the parent's tag, position and rotation, so it continues
                    // from where the man fell.
                    MonSpawn.CreateMobSetPosition(transform.parent.tag, transform.position, transform.rotation);
                    // The risen zombie is no rush mob, so the man's rush id is freed.
                    if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
                        RushHouseScript.DestroyMonster(nMonsterID);

                    // 부모가 남지 않도록 여기서 삭제 수행.
                    ReleaseEvent();
                    Destroy(this.gameObject);
                }
                else
                {
                    // 해당 집 문을 열어준다.
                    string sTag = transform.parent.tag.Remove(0, 3);
                    // Same tag parsing as above. An id of 0 skips the house and rush clean-up.
                    int nTagID;
                    int.TryParse(sTag, out nTagID);
                    if (nTagID != 0)
                    {
                        if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene)
                        {
                            RushHouseScript.DestroyMonster(nMonsterID);
                        }
                        else
                        {
                            HouseScript.DestoryHouse(nTagID);
                        }
                    }

                    // Killing the man during a monster-kill tutorial step fails that step.
                    if (TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialMonsterKill ||
                        TutorialScript.enTutorialEvent == TutorialManager.TutorialEvent.TutorialSkillUsedMonsterKill)
                    {
                        TutorialScript.enTutorialEvent = TutorialManager.TutorialEvent.TutorialNPCFailed;
                    }

                    // 맨 제거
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

    /// <summary>
    /// Runs after Update's movement, so the facing uses this frame's position. Unlike the movement,
    /// it includes the player's height.
    /// </summary>
    void LateUpdate()
    {
        // 카메라 방향 이동
        transform.LookAt(PlayerObject.transform.position);
    }

    // 남자 이동
    public bool MoveColPlay()
    {
        // The function returns true only on the frame the man arrives, and false while he is
        // stopped, dead or already arrived.
        if (bStop == false && bMove == true && bDie == false)
        {
            // 발 밑이 중요해서 Yposition을 맞춘것.
            Vector3 pos = PlayerObject.transform.position;
            // Taking the man's own height keeps the direction horizontal, so he walks across the
            // ground without climbing toward the player.
            pos.y = transform.position.y;
            Vector3 v3Distance = transform.position - pos;
            v3Distance.Normalize();

            // For example, with speed 0.8 and a frame of 0.02 seconds, he moves 0.016 units toward
            // the player.
            float MoveSpeed = ManWalkSpeed * Time.smoothDeltaTime;
            transform.position -= v3Distance * MoveSpeed;

            // Arrival is measured to the world origin, height included, not to the player. At 9
            // units or less, bMove stops all further movement.
            float fTargetDistance = (transform.position - Vector3.zero).magnitude;
            if (fTargetDistance <= 9f)
            {
                bMove = false;
                return true;
            }
        }
        return false;
    }
    // 걷기 에니 실행
    public void WalkPlay()
    {
        // Next(0, 2) excludes the upper bound, so the index is 0 or 1.
        int randomIndex = HouseScript.Rand.Next(0, 2);
        PrevAniClip = WalkClip[randomIndex];
        AnimationComponent.Play(WalkClip[randomIndex].name);
    }

    // 아이템 캐릭터 정지시킴
    public void StopAnimation(float fTimer)
    {
        // Unlike StopTutorialAnimation, this call also pauses the clip immediately.
        bStop = true;
        fStopTimer = fTimer;

        PauseAnimation();
    }

    void PauseAnimation()
    {
        if (AnimationComponent != null)
        {
            // Saves the time before Stop, since stopping resets the clip's playback.
            fPrevAniTime = AnimationComponent[PrevAniClip.name].time;
            AnimationComponent.Stop();
        }
    }

    void ResumeAnimation()
    {
        // Play comes before setting time, so the restored position applies to the clip that is now
        // running.
        if (AnimationComponent != null && PrevAniClip != null)
        {
            AnimationComponent.Play(PrevAniClip.name);
            AnimationComponent[PrevAniClip.name].time = fPrevAniTime;
        }
    }

    /// <summary>
    /// The clip keeps playing. Update's tutorial branch stops it when the timer reaches zero.
    /// </summary>
    public void StopTutorialAnimation(float fTimer)
    {
        bStop = true;
        fStopTimer = fTimer;
    }

    // 남자 죽었음
    public void DiePlay()
    {
        // Guards against a second hit, which would repeat the blood and the player damage.
        if (bDie == false)
        {
            // The house image is disabled only in the main and tutorial scenes. The rush scene
            // frees its id later, when the death clip ends.
            if (MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene ||
                MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
            {
                string sTag = transform.parent.tag.Remove(0, 3);

                int nTagID;
                int.TryParse(sTag, out nTagID);
                HouseScript.DisableHouseImage(nTagID);
            }

            if (this.gameObject != null)
            {
                // Recording the death clip lets a menu pause and resume continue it.
                PrevAniClip = DieClip;
                // StopSameLayer ends the walk clip so that only the death clip plays.
                AnimationComponent.Play(DieClip.name, PlayMode.StopSameLayer);
            }
            bDie = true;

            // 피 뿌림
            if (this.gameObject != null)
            {
                Instantiate(BloodPrefab, transform.position, transform.rotation);
            }

            // 남자와 충돌함.
            for (int i = 0; i < PlayerObject.transform.childCount; ++i)
            {
                // Only direct children of the player tagged Player take the damage and the
                // optional key-change effect.
                Transform ChildTransform = PlayerObject.transform.GetChild(i);
                if (ChildTransform.tag == "Player")
                {
                    PlayerAnimation UpdateScript = ChildTransform.GetComponent<PlayerAnimation>();
                    UpdateScript.UpdateNPCDamage(DieDamage, KeyChange, KeyChangeSec);
                }
            }
        }
    }
}
