/*
 * Runs the level-failed screen. SetFailedPage looks up the screen's widgets, picks the time-over
 * or mission-failed title, and saves the reward gold along with zeroed quantities for the skill
 * items named in ReleaseGameItem. After that, FailedUpdate is called once per frame and drives
 * everything else. Each frame it counts the reward label up, swings the skull, allows a skip of
 * the count, advances the button animation and, once no animation runs and the count is done,
 * performs the chosen navigation. The three buttons enter one after another and leave in the same
 * order after any click, all sharing one set of position and scale fields.
 */
using UnityEngine;
using System;


/// <summary>
/// SetFailedPage must run before FailedUpdate or any click handler. Those methods dereference the
/// widget fields it fills, and the fields are null before it runs and again after
/// DestroyFailedPage.
/// </summary>
public class UIFailed : MonoBehaviour
{
    /// <summary>
    /// These are cached in Awake from named scene objects. MainRootScript supplies the timer, the
    /// level reward, the stored gold total and the user id, and it receives the new gold total
    /// written by FailedQuery.
    /// </summary>
    MainRoot MainRootScript;
    SqlTableEditor SqlTableScript;
    UIMainGame UIMainGameScript;
    UISelectMainScene UISelectMainSceneScript;
    GameItemDataScript itemDataScript;
    DRAVINIA_UIManager UIManagerScript;

    /// <summary>
    /// Filled by SetFailedPage and cleared by DestroyFailedPage. FailedSprite also marks whether
    /// the page is already built, because SetFailedPage tests only that field before doing its
    /// work.
    /// </summary>
    UILabel FailedRewardGoldLabel;
    UISprite FailedReturnAgainSprite;
    UISprite FailedReturnLevelSprite;
    UISprite FailedReturnShopSprite;
    UISprite FailedSkullSprite;
    UISprite FailedSprite;
    /// <summary>
    /// A highlight that is drawn over a button by copying that button's local position and scale.
    /// It therefore sits wherever the button currently is in its animation, at whatever size the
    /// pulse has reached.
    /// </summary>
    UISprite SelectedFailedSprite;

    /// <summary>
    /// The destination chosen by a click or by Escape. ClickEventUpdate acts on it only after the
    /// exit animation has finished and the count is done. None means no navigation is pending.
    /// </summary>
    private enum ClickEvent
    {
        None,
        TryAgain,
        ReturnShop,
        ReturnStage,
    }

    /// <summary>
    /// Member names are used as sprite names through ToString, so renaming a member changes which
    /// sprite is looked up. TotalCount is a count, not a sprite.
    /// </summary>
    private enum FailedTextureNameList
    {
        mission_failed,
        timeover_failed,
        failed_skull_R1,
        failed_skull_R2,
        failed_skull01,
        failed_skull02,
        UI_Success_level,
        UI_Success_tryagain,
        UI_Success_shop,
        UI_Success_button_on,
        UI_Pause_Black,
        UI_score_number,
        UI_Success_gold,
        TotalCount
    }

    /// <summary>
    /// The steps of the button animation. Entry runs AniTryAgain, AniReturnShop, AniReturnStage and
    /// then AniNone. Exit runs ExitTryAgain, ExitReturnShop, ExitReturnStage and then AniNone, so
    /// every button leaves whichever one was clicked.
    /// </summary>
    private enum ObjectAniEvent
    {
        ObjectAniNone,
        ObjectAniTryAgain,
        ObjectAniReturnShop,
        ObjectAniReturnStage,
        ObjectExitTryAgain,
        ObjectExitReturnShop,
        ObjectExitReturnStage,
    }

    /// <summary>
    /// Any value of enAniEvent other than ObjectAniNone makes the click handlers return early. New
    /// input is therefore accepted only between the end of the entry chain and the first click.
    /// </summary>
    ClickEvent enClickEvent = ClickEvent.None;
    ObjectAniEvent enAniEvent = ObjectAniEvent.ObjectAniNone;
    /// <summary>
    /// Holds the last step that SetAniEvent set up. A difference between this and enAniEvent is
    /// what triggers the one-time setup of the new step.
    /// </summary>
    ObjectAniEvent enPrevAniEvent = ObjectAniEvent.ObjectAniNone;

    /// <summary>
    /// nAniCount flips between 0 and 1, switching skull frames, each time the fAniUpdate countdown
    /// runs out. The first countdown is 0.2 s and later ones are 0.15 s. fAniPosX holds the skull's
    /// x position, and bLeftPos is true while it moves toward negative x.
    /// </summary>
    int nAniCount = 0;
    float fAniUpdate = 0.2f;
    float fAniPosX = -145f;
    bool bLeftPos = true;

    /// <summary>
    /// bAllUpdateScoring becomes true when the label reaches the full reward or the player skips.
    /// Skipping is allowed only after fScoreTabSkipSec has run down to 0. fScoreUpdateDeltaTime
    /// gathers frame time between 7-gold steps.
    /// </summary>
    bool bAllUpdateScoring = false;
    float fScoreTabSkipSec = 0.5f;
    float fScoreUpdateDeltaTime = 0f;
    int nUpdateRewardScore = 0;

    //  ani
    bool bStartAni = false;
    /// <summary>
    /// Shared by whichever button is animating: current and target coordinates, plus a scale factor
    /// applied to a base size of 82 (0.8 gives 65.6, 1.2 gives 98.4). nScaleType is the phase: 0
    /// grows, 1 shrinks, 2 is settled or, on exit, sliding away. bStartAni, declared above, tells
    /// FailedAniUpdate whether any step is running.
    /// </summary>
    float fCurrentPosX = 0f;
    float fCurrentPosY = 0f;
    float fObjectPosX = 0f;
    float fObjectPosY = 0f;
    float fCurrentScaleFactor = 0f;
    int nScaleType = 0;



    /// <summary>
    /// Each named object must exist and be active when Awake runs. If it is not, GameObject.Find
    /// returns null and the GetComponent call on the next line throws a NullReferenceException.
    /// </summary>
    void Awake()
    {
        GameObject MainRootObject = GameObject.Find("MainRoot");
        MainRootScript = MainRootObject.GetComponent<MainRoot>();
        SqlTableScript = MainRootObject.GetComponent<SqlTableEditor>();

        GameObject GUIObject = GameObject.Find("MainGUIObject");
        UIManagerScript = GUIObject.GetComponent<DRAVINIA_UIManager>();

        GameObject ScriptObject = GameObject.Find("DataScriptObject");
        itemDataScript = ScriptObject.GetComponent<GameItemDataScript>();

        GameObject MainSelectGUI = GameObject.Find("MainShopGUI");
        UISelectMainSceneScript = MainSelectGUI.GetComponent<UISelectMainScene>();

        GameObject MainGameUIObject = GameObject.Find("MainGameGUI");
        UIMainGameScript = MainGameUIObject.GetComponent<UIMainGame>();
    }


    /// <summary>
    /// Destroys the failed page.
    /// </summary>
    public void DestroyFailedPage()
    {
        // Clearing FailedSprite is what lets the next SetFailedPage pass its early return and look
        // the widgets up again. The scene objects themselves are left in place; only the
        // references are dropped.
        FailedRewardGoldLabel = null;
        FailedReturnAgainSprite = null;
        FailedReturnLevelSprite = null;
        FailedReturnShopSprite = null;
        FailedSkullSprite = null;
        FailedSprite = null;
        SelectedFailedSprite = null;
    }

    /// <summary>
    /// Gets the sprite object component.
    /// </summary>
    /// <returns>The sprite object component.</returns>
    /// <param name="ObjectName">Object name.</param>
    UISprite GetSpriteObjectComponent(string ObjectName)
    {
        // Throws a NullReferenceException when no active object has this name. If the object
        // exists but has no UISprite, the result is null and the failure comes later at the
        // caller.
        GameObject spriteObject = GameObject.Find(ObjectName);
        return spriteObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Gets the label object component.
    /// </summary>
    /// <returns>The label object component.</returns>
    /// <param name="ObjectName">Object name.</param>
    UILabel GetLabelObjectComponent(string ObjectName)
    {
        // Same lookup as GetSpriteObjectComponent, but for a UILabel. The local is named
        // spriteObject even though it holds the label's object.
        GameObject spriteObject = GameObject.Find(ObjectName);
        return spriteObject.GetComponent<UILabel>();
    }


    /// <summary>
    /// Raises the selected release event.
    /// </summary>
    public void OnSelectedRelease()
    {
        // Only hides the highlight. Any pending click event and any running animation step are
        // left as they are.
        SelectedFailedSprite.enabled = false;
    }

    /// <summary>
    /// Press handlers only move and show the highlight. The navigation choice and the animation
    /// state are set only by the click handlers and by Escape.
    /// </summary>
    public void OnAgainPress()
    {
        SelectedFailedSprite.transform.localPosition = FailedReturnAgainSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnAgainSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }

    /// <summary>
    /// Raises the again mouse click event.
    /// </summary>
    public void OnAgainClick()
    {
        // The click is ignored while any entry or exit step is set. This blocks a second click
        // during the exit and prevents the entry animation from being cut short.
        if (enAniEvent != ObjectAniEvent.ObjectAniNone)
        {
            return;
        }
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainGameClickSound();

        // Every click starts the exit chain at its first step, and that chain carries all three
        // buttons off screen in turn. Only enClickEvent records which screen to go to afterwards.
        enAniEvent = ObjectAniEvent.ObjectExitTryAgain;
        enClickEvent = ClickEvent.TryAgain;
        SelectedFailedSprite.transform.localPosition = FailedReturnAgainSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnAgainSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }

    public void OnLevelPress()
    {
        SelectedFailedSprite.transform.localPosition = FailedReturnLevelSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnLevelSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }


    /// <summary>
    /// Raises the level mouse click event.
    /// </summary>
    public void OnLevelClick()
    {
        if (enAniEvent != ObjectAniEvent.ObjectAniNone)
        {
            return;
        }
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainGameClickSound();

        // Starts the same first exit step as the other buttons. Only the ReturnStage destination
        // on the next line differs.
        enAniEvent = ObjectAniEvent.ObjectExitTryAgain;
        enClickEvent = ClickEvent.ReturnStage;
        SelectedFailedSprite.transform.localPosition = FailedReturnLevelSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnLevelSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }


    public void OnShopPress()
    {
        SelectedFailedSprite.transform.localPosition = FailedReturnShopSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnShopSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }


    /// <summary>
    /// Raises the shop mouse click event.
    /// </summary>
    public void OnShopClick()
    {
        if (enAniEvent != ObjectAniEvent.ObjectAniNone)
        {
            return;
        }
        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainGameClickSound();

        // As with the other buttons, the exit chain begins at its first step, and ReturnShop
        // selects the destination.
        enAniEvent = ObjectAniEvent.ObjectExitTryAgain;
        enClickEvent = ClickEvent.ReturnShop;
        SelectedFailedSprite.transform.localPosition = FailedReturnShopSprite.transform.localPosition;
        SelectedFailedSprite.transform.localScale = FailedReturnShopSprite.transform.localScale;
        SelectedFailedSprite.enabled = true;
    }


    /// <summary>
    /// Sets the failed page. A second FailedScene of the same level (resume from the pause menu)
    /// finds the page set and changes nothing, so the level pays once.
    /// </summary>
    public void SetFailedPage()
    {
        if (FailedSprite != null)
        {
            return;
        }

        // These name lookups need all seven widgets to be active in the scene at this point. Any
        // missing one throws inside the helper.
        FailedRewardGoldLabel = GetLabelObjectComponent("FailedRewardGoldLabel");
        FailedReturnAgainSprite = GetSpriteObjectComponent("FailedReturnAgainSprite");
        FailedReturnLevelSprite = GetSpriteObjectComponent("FailedReturnLevelSprite");
        FailedReturnShopSprite = GetSpriteObjectComponent("FailedReturnShopSprite");
        FailedSkullSprite = GetSpriteObjectComponent("FailedSkullSprite");
        FailedSprite = GetSpriteObjectComponent("FailedSprite");
        SelectedFailedSprite = GetSpriteObjectComponent("SelectedFailedSprite");
        // The highlight starts hidden until a button is pressed or clicked.
        SelectedFailedSprite.enabled = false;

        //  miss/time_over 
        if (MainRootScript.fMainGameTimer <= 0)
        {
            // A timer at or below zero shows the time-over title. Every other failure shows the
            // mission-failed title.
            FailedSprite.spriteName = FailedTextureNameList.timeover_failed.ToString();
        }
        else
        {
            FailedSprite.spriteName = FailedTextureNameList.mission_failed.ToString();
        }

        // Turns the main game's buttons off while this page is shown.
        UIMainGameScript.MainGameButtonEnable(false);

        GameObject SoundObject = GameObject.Find("GUISound");
        GUISound GameSoundScript = SoundObject.GetComponent<GUISound>();
        GameSoundScript.SkeletonSmileSound();
        // The counting sound starts only when there is gold to count. UdpateRewardGoldScore stops
        // it when the count reaches the reward, and AllUpdateScore stops it on a skip.
        if (MainRootScript.CurrentLevelRewardGold > 0)
        {
            GameObject AddSoundObject = GameObject.Find("AddGUISound");
            AddGUISound AddScript = AddSoundObject.GetComponent<AddGUISound>();
            AddScript.GoldScoringPlaySound();
        }

        enClickEvent = ClickEvent.None;
        // Queues the entry animation. Because enPrevAniEvent is reset to differ from it,
        // SetAniEvent sets the entry up on the first FailedUpdate.
        enAniEvent = ObjectAniEvent.ObjectAniTryAgain;
        enPrevAniEvent = ObjectAniEvent.ObjectAniNone;

        //  All update score
        bAllUpdateScoring = false;
        // Restarts the count from 0 and restores the 0.5 s wait before the count can be skipped.
        fScoreTabSkipSec = 0.5f;
        fScoreUpdateDeltaTime = 0f;
        nUpdateRewardScore = 0;

        // The skull restarts at x -145 with bLeftPos true. Its first step takes it just past -145,
        // which turns it toward positive x.
        bLeftPos = true;
        fAniPosX = -145f;

        // Writes the gold and item changes right away, before any of the counting or animation is
        // shown.
        FailedQuery();
    }

    /// <summary>
    /// Failedqueries this instance.
    /// </summary>
    void FailedQuery()
    {
        bool bErrorStatement = false;

        // Builds one UPDATE over BaseTableInfo, adding SkillItemTableInfo when an item column is
        // set. Example: TotalGold 500, reward 120 and ReleaseGameItem {1, -1} give UPDATE
        // BaseTableInfo, SkillItemTableInfo SET BaseTableInfo.TotalGold=620,
        // SkillItemTableInfo.StopWatchQuantity=0 WHERE BaseTableInfo.UserID=id AND
        // SkillItemTableInfo.UserID=id.
        string SqlQry = "UPDATE BaseTableInfo";
        string UpQuery = " SET ";

        // The in-memory total is raised before the query runs and is not lowered again if the
        // update fails.
        uint Total = MainRootScript.TotalGold + MainRootScript.CurrentLevelRewardGold;
        MainRootScript.TotalGold = Total;
        UpQuery += "BaseTableInfo." + "TotalGold" + "=" + Total;

        // Set when either slot adds a skill column. The table list and the WHERE clause then name
        // SkillItemTableInfo only when SET refers to it.
        bool bFindSkillTable = false;

        //  First Item check
        switch (itemDataScript.ReleaseGameItem[0])
        {
            case 0:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString();
                UpQuery += "=0";
                break;
            case 1:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString();
                UpQuery += "=0";
                break;
            case 2:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString();
                UpQuery += "=0";
                break;
            case 3:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString();
                UpQuery += "=0";
                break;
            case 4:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString();
                UpQuery += "=0";
                break;

            case 5:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString();
                UpQuery += "=0";
                break;

            case 6:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString();
                UpQuery += "=0";
                break;

            default:
                break;

        }


        //  Second Item check
        switch (itemDataScript.ReleaseGameItem[1])
        {
            case 0:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString();
                UpQuery += "=0";
                break;
            case 1:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString();
                UpQuery += "=0";
                break;
            case 2:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString();
                UpQuery += "=0";
                break;
            case 3:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString();
                UpQuery += "=0";
                break;
            case 4:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString();
                UpQuery += "=0";
                break;

            case 5:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString();
                UpQuery += "=0";
                break;

            case 6:
                bFindSkillTable = true;
                UpQuery += ", SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString();
                UpQuery += "=0";
                break;

            default:
                break;

        }



        // Marks both slots empty, so a later call adds no item columns until something fills the
        // slots again.
        itemDataScript.ReleaseGameItem[0] = -1;
        itemDataScript.ReleaseGameItem[1] = -1;

        if (bFindSkillTable)
        {
            SqlQry += ", SkillItemTableInfo";
        }
        SqlQry += UpQuery;
        // Both tables are limited to rows with the same user id.
        SqlQry += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID;
        if (bFindSkillTable)
        {
            SqlQry += " AND SkillItemTableInfo.UserID=" + MainRootScript.UserID;
        }

        // A false return from UpdateQueryString is the only failure checked. The popup is the only
        // reaction; the query is not retried.
        if (SqlTableScript.UpdateQueryString(SqlQry) == false)
        {
            bErrorStatement = true;
        }
        
        if (bErrorStatement)
        {
            MainRootScript.OpenPopupWindow();
        }
    }

    /// <summary>
    /// Updates the failed page.
    /// </summary>
    public void FailedUpdate()
    {

        // The count and the BGM fade run every frame, even while buttons animate or a click is
        // waiting for the exit chain.
        UdpateRewardGoldScore();

        MainRootScript.UpdateFadeOutBGM();

        //  skull sprite ani
        if (nAniCount == 0)
        {
            // Each expiry of the countdown switches to the other frame of a pair. R1 and R2 are
            // used while moving toward negative x, and 01 and 02 while moving toward positive x.
            fAniUpdate -= Time.smoothDeltaTime;
            if (fAniUpdate <= 0f)
            {
                fAniUpdate = 0.15f;
                nAniCount = 1;
                if (bLeftPos)
                {
                    FailedSkullSprite.spriteName = FailedTextureNameList.failed_skull_R2.ToString();
                }
                else
                {
                    FailedSkullSprite.spriteName = FailedTextureNameList.failed_skull02.ToString();
                }
            }
        }
        else
        {
            fAniUpdate -= Time.smoothDeltaTime;
            if (fAniUpdate <= 0f)
            {
                fAniUpdate = 0.15f;
                nAniCount = 0;
                if (bLeftPos)
                {
                    FailedSkullSprite.spriteName = FailedTextureNameList.failed_skull_R1.ToString();
                }
                else
                {
                    FailedSkullSprite.spriteName = FailedTextureNameList.failed_skull01.ToString();
                }
            }

        }

        //  skull sprite pos ani
        if (bLeftPos)
        {
            // Moves 400 units per second, about 6.7 units per frame at 60 fps, so the 290-unit run
            // between -145 and 145 takes about 0.73 s. Direction flips only after a bound is
            // passed, so x can overshoot it by one frame's step.
            float fAddPosX = 400f * Time.smoothDeltaTime;
            fAniPosX -= fAddPosX;
            if (fAniPosX < -145f)
            {
                bLeftPos = false;
            }

            Vector3 PosDir = FailedSkullSprite.transform.localPosition;
            PosDir.x = fAniPosX;
            FailedSkullSprite.transform.localPosition = PosDir;
        }
        else
        {
            float fAddPosX = 400f * Time.smoothDeltaTime;
            fAniPosX += fAddPosX;
            if (fAniPosX > 145f)
            {
                bLeftPos = true;
            }

            Vector3 PosDir = FailedSkullSprite.transform.localPosition;
            PosDir.x = fAniPosX;
            FailedSkullSprite.transform.localPosition = PosDir;
        }


        if (bAllUpdateScoring == false)
        {
            // Skipping becomes possible only after the 0.5 s wait. After that, a release of the
            // Fire1 input jumps the count to the full reward.
            fScoreTabSkipSec -= Time.smoothDeltaTime;
            if (fScoreTabSkipSec <= 0)
            {
                // Clamped at 0 so the countdown stays put while the page waits for input.
                fScoreTabSkipSec = 0;
                if (Input.GetButtonUp("Fire1"))
                {
                    AllUpdateScore();
                }

            }
        }


        // Must run before FailedAniUpdate, so that a step changed by a click or by the previous
        // frame's animation is set up before it is animated this frame.
        SetAniEvent();

        // FailedAniUpdate returns false while any step runs. Navigation and Escape therefore wait
        // until the whole entry or exit chain has finished.
        if(FailedAniUpdate() == false)
        {
            return;
        }

        // Navigation also waits for the gold count to finish or be skipped, so the reward is always
        // shown in full before the screen leaves.
        if (bAllUpdateScoring == true)
        {
        
            // ClickEventUpdate returns true after switching screens. Returning at that point keeps
            // this page from also reading Escape in the same frame.
            if (ClickEventUpdate())
            {
                return;
            }

            //ESC 키로 Stage을 제어한다
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Escape acts like the level button: the same sound, the same exit chain and the
                // ReturnStage destination. No enAniEvent check is needed, because FailedAniUpdate
                // returns true only after the event is back at ObjectAniNone.
                GameObject SoundObject = GameObject.Find("GUISound");
                GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
                GUISoundScript.PlayMainGameClickSound();

                enAniEvent = ObjectAniEvent.ObjectExitTryAgain;
                enClickEvent = ClickEvent.ReturnStage;
                SelectedFailedSprite.transform.localPosition = FailedReturnLevelSprite.transform.localPosition;
                SelectedFailedSprite.transform.localScale = FailedReturnLevelSprite.transform.localScale;
                SelectedFailedSprite.enabled = true;
            }

        }

    }

    void AllUpdateScore()
    {
        // Setting this first also makes UdpateRewardGoldScore and the skip check do nothing on
        // later frames.
        bAllUpdateScoring = true;
        // Skipping jumps the counter and the label to the full reward.
        nUpdateRewardScore = (int)MainRootScript.CurrentLevelRewardGold;
        FailedRewardGoldLabel.text = nUpdateRewardScore.ToString();

        GameObject AddSoundObject = GameObject.Find("AddGUISound");
        AddGUISound AddScript = AddSoundObject.GetComponent<AddGUISound>();
        AddScript.GoldScoringStopSound();
    }



    /// <summary>
    /// Updates the reward gold score.
    /// </summary>
    void UdpateRewardGoldScore()
    {
        // Does nothing once counting is done. With a reward of 0, the first call already meets the
        // >= test, so the label shows 0 and counting ends on the first frame.
        if (bAllUpdateScoring == false)
        {
            if (nUpdateRewardScore >= MainRootScript.CurrentLevelRewardGold)
            {

                GameObject AddSoundObject = GameObject.Find("AddGUISound");
                AddGUISound AddScript = AddSoundObject.GetComponent<AddGUISound>();
                AddScript.GoldScoringStopSound();

                nUpdateRewardScore = (int)MainRootScript.CurrentLevelRewardGold;
                FailedRewardGoldLabel.text = nUpdateRewardScore.ToString();
                bAllUpdateScoring = true;
            }
            else
            {
                // Uses Time.deltaTime, while the skull and buttons use smoothDeltaTime. At most
                // one 7-gold step happens per frame and the leftover time is dropped, so below 50
                // fps the count advances once per frame rather than every 0.02 s.
                fScoreUpdateDeltaTime += Time.deltaTime;
                if (fScoreUpdateDeltaTime > 0.02f)
                {
                    fScoreUpdateDeltaTime = 0f;
                    // Counts up 7 gold at most once per 0.02 s of frame time. For example, a
                    // reward of 100 reaches 105 after 15 steps, about 0.3 s; the label stops at 100
                    // and the branch above then ends the count.
                    nUpdateRewardScore += 7;
                    FailedRewardGoldLabel.text = Math.Min(nUpdateRewardScore, (int)MainRootScript.CurrentLevelRewardGold).ToString();
                }
            }
        }
    }

    /// <summary>
    /// Carries out the pending navigation and returns true when it did. enClickEvent is not cleared
    /// here; it stays set until SetFailedPage resets it.
    /// </summary>
    private bool ClickEventUpdate()
    {
        switch (enClickEvent)
        {
            case ClickEvent.None:
                break;

            case ClickEvent.TryAgain:
                // Try again restarts at nCurrentLevel. It skips the BGM switch and scene events
                // that the other two destinations perform.
                MainRootScript.SetStartGame(MainRootScript.nCurrentLevel);
                UIManagerScript.ReleaseMainGame();
                return true;

            case ClickEvent.ReturnShop:
                // The shop return also destroys the player character and unloads unused assets
                // before switching scenes. KeyStoreTab is selected before the scene event fires.
                MainRootScript.Release();
                MainRootScript.PlayGUIBGM();
                UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;

                // Requires an active object named Player with a PlayerManager component. Otherwise
                // GameObject.Find returns null and the next line throws.
                GameObject Player = GameObject.Find("Player");
                PlayerManager GetPlayerManager = Player.GetComponent<PlayerManager>();
                GetPlayerManager.DestoryCharacter();

                Resources.UnloadUnusedAssets();

                MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
                MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
                return true;

            case ClickEvent.ReturnStage:
                // Does the same release and BGM switch as the shop path, but does not destroy the
                // player or unload assets, and goes to the level select scene instead.
                MainRootScript.Release();
                MainRootScript.PlayGUIBGM();
                MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
                MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);
                return true;
        }


        return false;
    }


    /// <summary>
    /// Updates the button animation.
    /// </summary>
    /// <returns><c>true</c>, if no animation is running, <c>false</c> otherwise.</returns>
    public bool FailedAniUpdate()
    {
        // With no step running, the caller may go on. Every running step falls through to the
        // final return false, including the frame on which the chain ends.
        if (bStartAni == false)
        {
            return true;
        }

        switch (enAniEvent)
        {
            case ObjectAniEvent.ObjectAniNone:
                break;

            case ObjectAniEvent.ObjectAniTryAgain:
                {
                    // Slides right at 2500 units per second from -460 to -134, which is 326 units
                    // or about 0.13 s. It then grows from 0.8 to 1.2 and settles at 1.0 at 3 per
                    // second, taking about 0.13 s and then 0.07 s, before handing over to the shop
                    // button.
                    float fAddPosX = 2500f * Time.smoothDeltaTime;
                    fCurrentPosX += fAddPosX;
                    if (fCurrentPosX >= fObjectPosX)
                    {
                        fCurrentPosX = fObjectPosX;
                        if (nScaleType == 0)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor += ScaleRatio;
                            if (fCurrentScaleFactor >= 1.2f)
                            {
                                fCurrentScaleFactor = 1.2f;
                                nScaleType = 1;
                            }
                        }
                        else if (nScaleType == 1)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor -= ScaleRatio;
                            if (fCurrentScaleFactor <= 1f)
                            {
                                fCurrentScaleFactor = 1f;
                                nScaleType = 2;
                                // Changing enAniEvent hands over to the next button. SetAniEvent
                                // sets that button up on the next frame.
                                enAniEvent = ObjectAniEvent.ObjectAniReturnShop;
                            }
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnAgainSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnAgainSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnAgainSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnAgainSprite.transform.localScale = AgainScaleDir;
                }
                break;

            case ObjectAniEvent.ObjectAniReturnShop:
                {
                    // Shop entry mirrors the again button, but slides left from 460 to 134.
                    float fAddPosX = 2500f * Time.smoothDeltaTime;
                    fCurrentPosX -= fAddPosX;
                    if (fCurrentPosX <= fObjectPosX)
                    {
                        fCurrentPosX = fObjectPosX;
                        if (nScaleType == 0)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor += ScaleRatio;
                            if (fCurrentScaleFactor >= 1.2f)
                            {
                                fCurrentScaleFactor = 1.2f;
                                nScaleType = 1;
                            }
                        }
                        else if (nScaleType == 1)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor -= ScaleRatio;
                            if (fCurrentScaleFactor <= 1f)
                            {
                                fCurrentScaleFactor = 1f;
                                nScaleType = 2;
                                enAniEvent = ObjectAniEvent.ObjectAniReturnStage;
                            }
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnShopSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnShopSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnShopSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnShopSprite.transform.localScale = AgainScaleDir;
                }
                break;

            case ObjectAniEvent.ObjectAniReturnStage:
                {
                    // Level entry moves on y from -280 up to -120. Finishing it ends the chain by
                    // clearing both enAniEvent and bStartAni.
                    float fAddPosY = 2500f * Time.smoothDeltaTime;
                    fCurrentPosY += fAddPosY;
                    if (fCurrentPosY >= fObjectPosY)
                    {
                        fCurrentPosY = fObjectPosY;
                        if (nScaleType == 0)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor += ScaleRatio;
                            if (fCurrentScaleFactor >= 1.2f)
                            {
                                fCurrentScaleFactor = 1.2f;
                                nScaleType = 1;
                            }
                        }
                        else if (nScaleType == 1)
                        {
                            float ScaleRatio = 3f * Time.smoothDeltaTime;
                            fCurrentScaleFactor -= ScaleRatio;
                            if (fCurrentScaleFactor <= 1f)
                            {
                                fCurrentScaleFactor = 1f;
                                nScaleType = 2;
                                enAniEvent = ObjectAniEvent.ObjectAniNone;
                                bStartAni = false;
                            }
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnLevelSprite.transform.localPosition;
                    AgainPositionDir.y = fCurrentPosY;
                    FailedReturnLevelSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnLevelSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnLevelSprite.transform.localScale = AgainScaleDir;
                }
                break;

            case ObjectAniEvent.ObjectExitTryAgain:
                {
                    // Exit steps pulse first, from 1.0 up to 1.2 and down to 0.8, and only then
                    // slide the button off. For this button the slide goes left to -460.
                    if (nScaleType == 0)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor += ScaleRatio;
                        if (fCurrentScaleFactor >= 1.2f)
                        {
                            fCurrentScaleFactor = 1.2f;
                            nScaleType = 1;
                        }
                    }
                    else if (nScaleType == 1)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor -= ScaleRatio;
                        if (fCurrentScaleFactor <= 0.8f)
                        {
                            fCurrentScaleFactor = 0.8f;
                            nScaleType = 2;
                        }
                    }
                    else if (nScaleType == 2)
                    {
                        float fAddPosX = 2500f * Time.smoothDeltaTime;
                        fCurrentPosX -= fAddPosX;
                        if (fCurrentPosX <= fObjectPosX)
                        {
                            fCurrentPosX = fObjectPosX;
                            enAniEvent = ObjectAniEvent.ObjectExitReturnShop;
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnAgainSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnAgainSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnAgainSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnAgainSprite.transform.localScale = AgainScaleDir;

                    // Keeps the highlight on the clicked button as it pulses and moves, so the
                    // highlight leaves the screen with it.
                    if(enClickEvent == ClickEvent.TryAgain)
                    {
                        SelectedFailedSprite.transform.localPosition = FailedReturnAgainSprite.transform.localPosition;
                        SelectedFailedSprite.transform.localScale = FailedReturnAgainSprite.transform.localScale;
                        SelectedFailedSprite.enabled = true;
                    }
                }
                break;

            case ObjectAniEvent.ObjectExitReturnShop:
                {
                    // Shop exit uses the same pulse, then slides right to 460.
                    if (nScaleType == 0)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor += ScaleRatio;
                        if (fCurrentScaleFactor >= 1.2f)
                        {
                            fCurrentScaleFactor = 1.2f;
                            nScaleType = 1;
                        }
                    }
                    else if (nScaleType == 1)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor -= ScaleRatio;
                        if (fCurrentScaleFactor <= 0.8f)
                        {
                            fCurrentScaleFactor = 0.8f;
                            nScaleType = 2;
                        }
                    }
                    else if (nScaleType == 2)
                    {
                        float fAddPosX = 2500f * Time.smoothDeltaTime;
                        fCurrentPosX += fAddPosX;
                        if (fCurrentPosX >= fObjectPosX)
                        {
                            fCurrentPosX = fObjectPosX;
                            enAniEvent = ObjectAniEvent.ObjectExitReturnStage;
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnShopSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnShopSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnShopSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnShopSprite.transform.localScale = AgainScaleDir;

                    if (enClickEvent == ClickEvent.ReturnShop)
                    {
                        SelectedFailedSprite.transform.localPosition = FailedReturnShopSprite.transform.localPosition;
                        SelectedFailedSprite.transform.localScale = FailedReturnShopSprite.transform.localScale;
                        SelectedFailedSprite.enabled = true;
                    }
                }
                break;

            case ObjectAniEvent.ObjectExitReturnStage:
                {
                    // Level exit uses the same pulse, then slides down to -280. Reaching that
                    // point ends the chain, and ClickEventUpdate can run on the next FailedUpdate.
                    if (nScaleType == 0)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor += ScaleRatio;
                        if (fCurrentScaleFactor >= 1.2f)
                        {
                            fCurrentScaleFactor = 1.2f;
                            nScaleType = 1;
                        }
                    }
                    else if (nScaleType == 1)
                    {
                        float ScaleRatio = 3f * Time.smoothDeltaTime;
                        fCurrentScaleFactor -= ScaleRatio;
                        if (fCurrentScaleFactor <= 0.8f)
                        {
                            fCurrentScaleFactor = 0.8f;
                            nScaleType = 2;
                        }
                    }
                    else if (nScaleType == 2)
                    {
                        float fAddPosY = 2500f * Time.smoothDeltaTime;
                        fCurrentPosY -= fAddPosY;
                        if (fCurrentPosY <= fObjectPosY)
                        {
                            fCurrentPosY = fObjectPosY;
                            enAniEvent = ObjectAniEvent.ObjectAniNone;
                            bStartAni = false;
                        }
                    }

                    Vector3 AgainPositionDir = FailedReturnLevelSprite.transform.localPosition;
                    AgainPositionDir.y = fCurrentPosY;
                    FailedReturnLevelSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnLevelSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnLevelSprite.transform.localScale = AgainScaleDir;

                    if (enClickEvent == ClickEvent.ReturnStage)
                    {
                        SelectedFailedSprite.transform.localPosition = FailedReturnLevelSprite.transform.localPosition;
                        SelectedFailedSprite.transform.localScale = FailedReturnLevelSprite.transform.localScale;
                        SelectedFailedSprite.enabled = true;
                    }
                }
                break;
        }


        return false;
    }

    /// <summary>
    /// Sets the ani event.
    /// </summary>
    void SetAniEvent()
    {

        // Runs a step's one-time setup when enAniEvent differs from enPrevAniEvent. It places the
        // button at its start, sets its target, resets the phase and scale, and records the step
        // so it is not set up again. Returning to ObjectAniNone leaves enPrevAniEvent unchanged.
        switch (enAniEvent)
        {
            case ObjectAniEvent.ObjectAniNone:
                break;

            case ObjectAniEvent.ObjectAniTryAgain:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;
                    // Entry steps start at scale 0.8 off the screen and enable their button's
                    // sprite. The again button enters from the left, the shop button from the
                    // right and the level button from below.
                    fCurrentPosX = -460;
                    fObjectPosX = -134;
                    nScaleType = 0;
                    fCurrentScaleFactor = 0.8f;
                    Vector3 AgainPositionDir = FailedReturnAgainSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnAgainSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnAgainSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnAgainSprite.transform.localScale = AgainScaleDir;
                    FailedReturnAgainSprite.enabled = true;
                    enPrevAniEvent = enAniEvent;
                }
                break;

            case ObjectAniEvent.ObjectAniReturnShop:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;
                    fCurrentPosX = 460;
                    fObjectPosX = 134;
                    nScaleType = 0;
                    fCurrentScaleFactor = 0.8f;
                    Vector3 AgainPositionDir = FailedReturnShopSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnShopSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnShopSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnShopSprite.transform.localScale = AgainScaleDir;
                    FailedReturnShopSprite.enabled = true;
                    enPrevAniEvent = enAniEvent;
                }
                break;

            case ObjectAniEvent.ObjectAniReturnStage:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;
                    fCurrentPosY = -280;
                    fObjectPosY = -120;
                    nScaleType = 0;
                    fCurrentScaleFactor = 0.8f;
                    Vector3 AgainPositionDir = FailedReturnLevelSprite.transform.localPosition;
                    AgainPositionDir.y = fCurrentPosY;
                    FailedReturnLevelSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnLevelSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnLevelSprite.transform.localScale = AgainScaleDir;
                    FailedReturnLevelSprite.enabled = true;
                    enPrevAniEvent = enAniEvent;
                }
                break;


            case ObjectAniEvent.ObjectExitTryAgain:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;

                    // Exit steps start from the entry targets at scale 1.0 and swap start and
                    // target. They rely on the entry having finished, which the click guard
                    // ensures, and the sprites stay enabled after leaving.
                    fCurrentPosX = -134f;
                    fObjectPosX = -460f;
                    nScaleType = 0;
                    fCurrentScaleFactor = 1f;
                    Vector3 AgainPositionDir = FailedReturnAgainSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnAgainSprite.transform.localPosition = AgainPositionDir;
            
                    Vector3 AgainScaleDir = FailedReturnAgainSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnAgainSprite.transform.localScale = AgainScaleDir;
                    enPrevAniEvent = enAniEvent;
                }
                break;

            case ObjectAniEvent.ObjectExitReturnShop:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;

                    fCurrentPosX = 134;
                    fObjectPosX = 460;
                    nScaleType = 0;
                    fCurrentScaleFactor = 1f;
                    Vector3 AgainPositionDir = FailedReturnShopSprite.transform.localPosition;
                    AgainPositionDir.x = fCurrentPosX;
                    FailedReturnShopSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnShopSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnShopSprite.transform.localScale = AgainScaleDir;
                    enPrevAniEvent = enAniEvent;
                }
                break;

            case ObjectAniEvent.ObjectExitReturnStage:
                if (enPrevAniEvent != enAniEvent)
                {
                    bStartAni = true;

                    fCurrentPosY = -120;
                    fObjectPosY = -280;
                    nScaleType = 0;
                    fCurrentScaleFactor = 1f;
                    Vector3 AgainPositionDir = FailedReturnLevelSprite.transform.localPosition;
                    AgainPositionDir.y = fCurrentPosY;
                    FailedReturnLevelSprite.transform.localPosition = AgainPositionDir;

                    Vector3 AgainScaleDir = FailedReturnLevelSprite.transform.localScale;
                    AgainScaleDir.x = 82f * fCurrentScaleFactor;
                    AgainScaleDir.y = 82f * fCurrentScaleFactor;
                    FailedReturnLevelSprite.transform.localScale = AgainScaleDir;
                    enPrevAniEvent = enAniEvent;
                }
                break;
        }


    }
}
