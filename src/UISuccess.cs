using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the success screen, the sibling of UIFailed. DRAVINIA_UIManager calls SetSuccessPage on
/// every SuccessScene, SuccessUpdate every frame of it, and DestroySuccessPage before the clone
/// goes. SetSuccessPage also keeps what the won level earned, which nothing else saves: the next
/// level opened, stars, high score and records in the data file, the rush and bonus records, and
/// the gold and the boxes of the level on the server. Rush and bonus levels end only by the
/// player's death, which MainRoot scores as a success.
/// </summary>
public class UISuccess : MonoBehaviour
{
	MainRoot MainRootScript;
	SqlTableEditor SqlTableScript;
	GambleManager GambleManagerScript;
	UIMainGame UIMainGameScript;
	UISelectMainScene UISelectMainSceneScript;
	GameItemDataScript itemDataScript;
	DRAVINIA_UIManager UIManagerScript;

	// Share of the level's clock still left at the win that earns the second and the third star
	public float fTwoStarTimeRate = 0.25f;
	public float fThreeStarTimeRate = 0.5f;

	UILabel SuccessRewardGoldLabel;
	UILabel SuccessScoreLabel;
	UILabel SuccessKillLabel;
	UILabel SuccessTimeMinLabel;
	UILabel SuccessTimeSecLabel;
	UISprite SuccessSprite;
	UISprite SuccessTimeColonSprite;
	UISprite SuccessNewScoreSprite;
	UISprite SuccessNewTimeSprite;
	UISprite SuccessNewKillSprite;
	UISprite SuccessReturnAgainSprite;
	UISprite SuccessReturnLevelSprite;
	UISprite SuccessReturnShopSprite;
	UISprite SuccessNextSprite;
	UISprite SelectedSuccessSprite;
	UISprite[] SuccessStarSprite = new UISprite[(int)LevelSetting.LevelGoldStarCount];

	private enum ClickEvent
	{
		None,
		TryAgain,
		ReturnStage,
		ReturnShop,
		Next,
	}

	private enum ObjectAniEvent
	{
		ObjectAniNone,
		ObjectAniEnter,
		ObjectAniExit,
	}

	ClickEvent enClickEvent = ClickEvent.None;
	ObjectAniEvent enAniEvent = ObjectAniEvent.ObjectAniNone;

	//  record
	int nStarCount = 0;
	int nDrawStarCount = 0;
	float fStarDelaySec = 0f;
	bool bNewScore = false;
	bool bNewTimeRecord = false;
	bool bNewKillRecord = false;
	bool bDrawStamp = false;

	bool bAllUpdateScoring = false;
	float fScoreTabSkipSec = 0.5f;
	float fScoreUpdateDeltaTime = 0f;
	int nUpdateRewardScore = 0;

	//  ani
	// The buttons slide in one after another in the order again, level, shop, next, and leave in
	// the same order. Each one comes from fOutPosX at the screen edge to fInPosX in the row.
	UISprite[] AniButtonSprite = new UISprite[4];
	float[] fInPosX = { -201f, -67f, 67f, 201f };
	float[] fOutPosX = { -460f, -460f, 460f, 460f };
	int nAniButtonCount = 4;
	int nAniButton = 0;
	int nSelectedButton = -1;
	bool bStartAni = false;
	float fCurrentPosX = 0f;
	float fObjectPosX = 0f;
	float fCurrentScaleFactor = 0f;
	int nScaleType = 0;


	void Awake()
	{
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		SqlTableScript = MainRootObject.GetComponent<SqlTableEditor>();
		GambleManagerScript = MainRootObject.GetComponent<GambleManager>();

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
	/// Destroys the success page. The next SetSuccessPage then sets a new one up.
	/// </summary>
	public void DestroySuccessPage()
	{
		SuccessRewardGoldLabel = null;
		SuccessScoreLabel = null;
		SuccessKillLabel = null;
		SuccessTimeMinLabel = null;
		SuccessTimeSecLabel = null;
		SuccessSprite = null;
		SuccessTimeColonSprite = null;
		SuccessNewScoreSprite = null;
		SuccessNewTimeSprite = null;
		SuccessNewKillSprite = null;
		SuccessReturnAgainSprite = null;
		SuccessReturnLevelSprite = null;
		SuccessReturnShopSprite = null;
		SuccessNextSprite = null;
		SelectedSuccessSprite = null;
		for (int i = 0; i < SuccessStarSprite.Length; i++)
		{
			SuccessStarSprite[i] = null;
		}
		for (int i = 0; i < AniButtonSprite.Length; i++)
		{
			AniButtonSprite[i] = null;
		}
	}

	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject spriteObject = GameObject.Find(ObjectName);
		return spriteObject.GetComponent<UISprite>();
	}

	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject spriteObject = GameObject.Find(ObjectName);
		return spriteObject.GetComponent<UILabel>();
	}


	public void OnSelectedRelease()
	{
		SelectedSuccessSprite.enabled = false;
	}

	void SetSelectedButton(int nButton)
	{
		SelectedSuccessSprite.transform.localPosition = AniButtonSprite[nButton].transform.localPosition;
		SelectedSuccessSprite.transform.localScale = AniButtonSprite[nButton].transform.localScale;
		SelectedSuccessSprite.enabled = true;
	}

	/// <summary>
	/// Every button starts the same exit chain; enClickEvent keeps the choice, which ClickEventUpdate
	/// carries out when the chain has ended. Clicks are refused while the buttons move.
	/// </summary>
	void ClickButton(int nButton, ClickEvent enClick)
	{
		if (enAniEvent != ObjectAniEvent.ObjectAniNone)
		{
			return;
		}
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainGameClickSound();

		enClickEvent = enClick;
		nSelectedButton = nButton;
		SetSelectedButton(nButton);
		SetAniEvent(ObjectAniEvent.ObjectAniExit);
	}

	public void OnAgainPress()
	{
		SetSelectedButton(0);
	}

	public void OnAgainClick()
	{
		ClickButton(0, ClickEvent.TryAgain);
	}

	public void OnLevelPress()
	{
		SetSelectedButton(1);
	}

	public void OnLevelClick()
	{
		ClickButton(1, ClickEvent.ReturnStage);
	}

	public void OnShopPress()
	{
		SetSelectedButton(2);
	}

	public void OnShopClick()
	{
		ClickButton(2, ClickEvent.ReturnShop);
	}

	public void OnNextPress()
	{
		SetSelectedButton(3);
	}

	public void OnNextClick()
	{
		ClickButton(3, ClickEvent.Next);
	}


	/// <summary>
	/// Sets the success page up and keeps the level's results. A second SuccessScene of the same
	/// level (two last monsters dying in one frame) finds the page set and changes nothing, so the
	/// level pays once.
	/// </summary>
	public void SetSuccessPage()
	{
		if (SuccessSprite != null)
		{
			return;
		}

		SuccessRewardGoldLabel = GetLabelObjectComponent("SuccessRewardGoldLabel");
		SuccessScoreLabel = GetLabelObjectComponent("SuccessScoreLabel");
		SuccessKillLabel = GetLabelObjectComponent("SuccessKillLabel");
		SuccessTimeMinLabel = GetLabelObjectComponent("SuccessTimeMinLabel");
		SuccessTimeSecLabel = GetLabelObjectComponent("SuccessTimeSecLabel");
		SuccessSprite = GetSpriteObjectComponent("SuccessSprite");
		SuccessTimeColonSprite = GetSpriteObjectComponent("SuccessTimeColonSprite");
		SuccessNewScoreSprite = GetSpriteObjectComponent("SuccessNewScoreSprite");
		SuccessNewTimeSprite = GetSpriteObjectComponent("SuccessNewTimeSprite");
		SuccessNewKillSprite = GetSpriteObjectComponent("SuccessNewKillSprite");
		SuccessReturnAgainSprite = GetSpriteObjectComponent("SuccessReturnAgainSprite");
		SuccessReturnLevelSprite = GetSpriteObjectComponent("SuccessReturnLevelSprite");
		SuccessReturnShopSprite = GetSpriteObjectComponent("SuccessReturnShopSprite");
		SuccessNextSprite = GetSpriteObjectComponent("SuccessNextSprite");
		SelectedSuccessSprite = GetSpriteObjectComponent("SelectedSuccessSprite");
		for (int i = 0; i < SuccessStarSprite.Length; i++)
		{
			SuccessStarSprite[i] = GetSpriteObjectComponent("SuccessStarSprite" + (i + 1));
			SuccessStarSprite[i].enabled = false;
		}
		AniButtonSprite[0] = SuccessReturnAgainSprite;
		AniButtonSprite[1] = SuccessReturnLevelSprite;
		AniButtonSprite[2] = SuccessReturnShopSprite;
		AniButtonSprite[3] = SuccessNextSprite;
		SelectedSuccessSprite.enabled = false;
		SuccessNewScoreSprite.enabled = false;
		SuccessNewTimeSprite.enabled = false;
		SuccessNewKillSprite.enabled = false;

		// The last level has no next one: the next button stays out of the row and cannot be touched.
		nAniButtonCount = 4;
		if (MainRootScript.nCurrentLevel + 1 >= MainRootScript.LevelDesign.Length)
		{
			nAniButtonCount = 3;
		}
		SuccessNextSprite.collider.enabled = nAniButtonCount == 4;

		UIMainGameScript.MainGameButtonEnable(false);

		if (MainRootScript.CurrentLevelRewardGold > 0)
		{
			GameObject AddSoundObject = GameObject.Find("AddGUISound");
			AddGUISound AddScript = AddSoundObject.GetComponent<AddGUISound>();
			AddScript.GoldScoringPlaySound();
		}

		enClickEvent = ClickEvent.None;
		nSelectedButton = -1;
		SetAniEvent(ObjectAniEvent.ObjectAniEnter);

		bAllUpdateScoring = false;
		fScoreTabSkipSec = 0.5f;
		fScoreUpdateDeltaTime = 0f;
		nUpdateRewardScore = 0;
		SuccessRewardGoldLabel.text = "0";

		nStarCount = GetStarCount();
		nDrawStarCount = 0;
		fStarDelaySec = 0.3f;
		bDrawStamp = false;

		SuccessSaveProgress();
		SuccessQuery();

		// The rush and bonus records of the account go to the server column by column. In local
		// mode they stay in memory.
		LevelDesignData Level = MainRootScript.LevelDesign[MainRootScript.nCurrentLevel];
		if (Level.RushGameMode)
		{
			MainRootScript.SetRushRecord();
		}
		else if (Level.BonusGameMode)
		{
			MainRootScript.SetBonusRecord();
		}

		DrawRecord(Level.RushGameMode || Level.BonusGameMode);
	}

	/// <summary>
	/// A level won against the clock earns one star, a second with fTwoStarTimeRate of the clock
	/// left and a third with fThreeStarTimeRate. Rush and bonus levels have no clock to beat and
	/// earn none.
	/// </summary>
	int GetStarCount()
	{
		LevelDesignData Level = MainRootScript.LevelDesign[MainRootScript.nCurrentLevel];
		if (Level.RushGameMode || Level.BonusGameMode)
		{
			return 0;
		}

		int nStar = 1;
		float fTimeRate = MainRootScript.fMainGameTimer / Level.TimeAttackTimer;
		if (fTimeRate >= fTwoStarTimeRate)
		{
			nStar++;
		}
		if (fTimeRate >= fThreeStarTimeRate)
		{
			nStar++;
		}
		return nStar;
	}

	/// <summary>
	/// The progress kept on the phone, in MainRoot and in HVZ_dataScript.xml: the next level opens,
	/// and a better star count, score, time or kill count replaces the old one.
	/// </summary>
	void SuccessSaveProgress()
	{
		int nLevel = MainRootScript.nCurrentLevel;

		if (nLevel + 1 < MainRootScript.LevelDesign.Length && MainRootScript.LevelDesign[nLevel + 1].OpenLevel == false)
		{
			MainRootScript.LevelDesign[nLevel + 1].OpenLevel = true;
			MainRootScript.ModifyXml("/root/Level", "OpenLevel" + (nLevel + 1), 1);
		}

		if (nStarCount > MainRootScript.GameStarCount[nLevel])
		{
			MainRootScript.GameStarCount[nLevel] = nStarCount;
			MainRootScript.ModifyXml("/root/Star", "StarCount" + nLevel, nStarCount);
		}

		bNewScore = MainRootScript.CurrentGameTotalScore > MainRootScript.GameHighScore[nLevel];
		if (bNewScore)
		{
			MainRootScript.GameHighScore[nLevel] = MainRootScript.CurrentGameTotalScore;
			// A uint would take the float overload, whose text ReadXml's uint.Parse cannot read back.
			MainRootScript.ModifyXml("/root/Score", "HighScore" + nLevel, (int)MainRootScript.CurrentGameTotalScore);
		}

		// UIMainGame raises the time and kill records in memory during the run, a frame behind;
		// the final values are taken here.
		bNewTimeRecord = false;
		bNewKillRecord = false;
		LevelDesignData Level = MainRootScript.LevelDesign[nLevel];
		if (Level.RushGameMode || Level.BonusGameMode)
		{
			bNewTimeRecord = UIMainGameScript.bNewTimeRecord || (int)MainRootScript.fMainGameTimer > MainRootScript.GameTimeRecord[nLevel];
			if (bNewTimeRecord)
			{
				MainRootScript.GameTimeRecord[nLevel] = MainRootScript.fMainGameTimer;
				MainRootScript.ModifyXml("/root/Score", "TimeRecord" + nLevel, MainRootScript.fMainGameTimer);
			}

			bNewKillRecord = UIMainGameScript.bNewKillRecord || MainRootScript.MonsterDeadCount > MainRootScript.GameKillRecord[nLevel];
			if (bNewKillRecord)
			{
				MainRootScript.GameKillRecord[nLevel] = MainRootScript.MonsterDeadCount;
				MainRootScript.ModifyXml("/root/Score", "KillRecord" + nLevel, MainRootScript.MonsterDeadCount);
			}
		}
	}

	/// <summary>
	/// The account on the server, in one statement as UIFailed writes it: the gold with the level's
	/// reward, the boxes picked up in the level, and the items used up.
	/// </summary>
	void SuccessQuery()
	{
		string SqlQry = "UPDATE BaseTableInfo, GambleBoxTableInfo";

		uint Total = MainRootScript.TotalGold + MainRootScript.CurrentLevelRewardGold;
		MainRootScript.TotalGold = Total;
		string UpQuery = " SET BaseTableInfo.TotalGold=?";
		List<object> Values = new List<object> { Total };

		// The match added its boxes to TempOwnedBox, the copy SetStartGame made; the account keeps
		// them now.
		for (int i = 0; i < GambleManagerScript.MaxGambleBoxCount; i++)
		{
			GambleManagerScript.OwnedBox[i] = GambleManagerScript.TempOwnedBox[i];
			UpQuery += ", GambleBoxTableInfo." + (SqlTableEditor.GambleBoxTableInfo.BoxRet0 + i).ToString() + "=?";
			Values.Add(GambleManagerScript.OwnedBox[i]);
		}

		// Item codes 0 to 6 follow the quantity columns from GrenadeQuantity on; -1 is no item.
		bool bFindSkillTable = false;
		for (int i = 0; i < itemDataScript.ReleaseGameItem.Length; i++)
		{
			int nItem = itemDataScript.ReleaseGameItem[i];
			if (nItem >= 0 && nItem <= (int)GameItemDataScript.ItemCode.POTION3)
			{
				bFindSkillTable = true;
				UpQuery += ", SkillItemTableInfo." + (SqlTableEditor.SkillItemTableInfo.GrenadeQuantity + nItem).ToString() + "=?";
				Values.Add(0);
			}
			itemDataScript.ReleaseGameItem[i] = -1;
		}

		if (bFindSkillTable)
		{
			SqlQry += ", SkillItemTableInfo";
		}
		SqlQry += UpQuery;
		SqlQry += " WHERE BaseTableInfo.UserID=? AND GambleBoxTableInfo.UserID=?";
		Values.Add(MainRootScript.UserID);
		Values.Add(MainRootScript.UserID);
		if (bFindSkillTable)
		{
			SqlQry += " AND SkillItemTableInfo.UserID=?";
			Values.Add(MainRootScript.UserID);
		}

		if (SqlTableScript.UpdateQueryString(SqlQry, Values.ToArray()) == false)
		{
			MainRootScript.OpenPopupWindow();
		}
	}

	/// <summary>
	/// The score for every level; the run's time and kills for rush and bonus levels, whose clock
	/// counts up.
	/// </summary>
	void DrawRecord(bool bRecordLevel)
	{
		SuccessScoreLabel.text = MainRootScript.CurrentGameTotalScore.ToString();

		SuccessKillLabel.enabled = bRecordLevel;
		SuccessTimeMinLabel.enabled = bRecordLevel;
		SuccessTimeSecLabel.enabled = bRecordLevel;
		SuccessTimeColonSprite.enabled = bRecordLevel;

		int nTime = (int)MainRootScript.fMainGameTimer;
		SuccessKillLabel.text = MainRootScript.MonsterDeadCount.ToString();
		SuccessTimeMinLabel.text = (nTime / 60).ToString();
		SuccessTimeSecLabel.text = (nTime % 60).ToString("00");
	}


	public void SuccessUpdate()
	{
		UdpateRewardGoldScore();

		MainRootScript.UpdateFadeOutBGM();

		if (bAllUpdateScoring == false)
		{
			// The tap that ended the game must not skip the count, so taps count after 0.5 s.
			fScoreTabSkipSec -= Time.smoothDeltaTime;
			if (fScoreTabSkipSec <= 0)
			{
				fScoreTabSkipSec = 0;
				if (Input.GetButtonUp("Fire1"))
				{
					AllUpdateScore();
				}
			}
		}
		else
		{
			StarUpdate();
		}

		if (SuccessAniUpdate() == false)
		{
			return;
		}

		if (bAllUpdateScoring == true)
		{
			if (ClickEventUpdate())
			{
				return;
			}

			if (Input.GetKeyUp(KeyCode.Escape))
			{
				ClickButton(1, ClickEvent.ReturnStage);
			}
		}
	}

	/// <summary>
	/// After the gold count the stars light one by one, then the stamps of the new records.
	/// </summary>
	void StarUpdate()
	{
		if (bDrawStamp)
		{
			return;
		}

		fStarDelaySec -= Time.smoothDeltaTime;
		if (fStarDelaySec > 0f)
		{
			return;
		}
		fStarDelaySec = 0.3f;

		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		if (nDrawStarCount < nStarCount)
		{
			SuccessStarSprite[nDrawStarCount].enabled = true;
			GUISoundScript.ScoreStarSound(nDrawStarCount);
			nDrawStarCount++;
			return;
		}

		bDrawStamp = true;
		SuccessNewScoreSprite.enabled = bNewScore;
		SuccessNewTimeSprite.enabled = bNewTimeRecord;
		SuccessNewKillSprite.enabled = bNewKillRecord;
		if (bNewScore || bNewTimeRecord || bNewKillRecord)
		{
			GUISoundScript.NewStampSound();
		}
	}

	void AllUpdateScore()
	{
		bAllUpdateScoring = true;
		nUpdateRewardScore = (int)MainRootScript.CurrentLevelRewardGold;
		SuccessRewardGoldLabel.text = nUpdateRewardScore.ToString();

		GameObject AddSoundObject = GameObject.Find("AddGUISound");
		AddGUISound AddScript = AddSoundObject.GetComponent<AddGUISound>();
		AddScript.GoldScoringStopSound();
	}

	/// <summary>
	/// Counts the reward up 7 gold at most every 0.02 s, then shows it exactly.
	/// </summary>
	void UdpateRewardGoldScore()
	{
		if (bAllUpdateScoring == false)
		{
			fScoreUpdateDeltaTime += Time.deltaTime;
			if (fScoreUpdateDeltaTime > 0.02f)
			{
				fScoreUpdateDeltaTime = 0f;
				nUpdateRewardScore += 7;
			}

			if (nUpdateRewardScore >= MainRootScript.CurrentLevelRewardGold)
			{
				AllUpdateScore();
			}
			else
			{
				SuccessRewardGoldLabel.text = nUpdateRewardScore.ToString();
			}
		}
	}

	/// <summary>
	/// Carries out the chosen button; true once the scene has been changed.
	/// </summary>
	private bool ClickEventUpdate()
	{
		switch (enClickEvent)
		{
			case ClickEvent.None:
				break;

			// The level is set before the game screens are released, because the wait screen's
			// Release reads nCurrentLevel.
			case ClickEvent.TryAgain:
				MainRootScript.SetStartGame(MainRootScript.nCurrentLevel);
				UIManagerScript.ReleaseMainGame();
				return true;

			case ClickEvent.Next:
				MainRootScript.SetStartGame(MainRootScript.nCurrentLevel + 1);
				UIManagerScript.ReleaseMainGame();
				return true;

			case ClickEvent.ReturnShop:
				MainRootScript.Release();
				MainRootScript.PlayGUIBGM();
				UISelectMainSceneScript.MainCurrentTab = UISelectMainScene.MainSelectTab.KeyStoreTab;

				GameObject Player = GameObject.Find("Player");
				PlayerManager GetPlayerManager = Player.GetComponent<PlayerManager>();
				GetPlayerManager.DestoryCharacter();
				Resources.UnloadUnusedAssets();

				MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
				MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
				return true;

			case ClickEvent.ReturnStage:
				MainRootScript.Release();
				MainRootScript.PlayGUIBGM();
				MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.None);
				MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.LevelSelectScene);
				return true;
		}

		return false;
	}


	/// <summary>
	/// Starts the entry or the exit chain at its first button.
	/// </summary>
	void SetAniEvent(ObjectAniEvent enEvent)
	{
		enAniEvent = enEvent;
		bStartAni = true;
		SetButtonAni(0);
	}

	/// <summary>
	/// Entering, a button appears at the edge at 0.8 of its size; leaving, it starts in the row at
	/// full size.
	/// </summary>
	void SetButtonAni(int nButton)
	{
		nAniButton = nButton;
		nScaleType = 0;
		if (enAniEvent == ObjectAniEvent.ObjectAniEnter)
		{
			fCurrentPosX = fOutPosX[nButton];
			fObjectPosX = fInPosX[nButton];
			fCurrentScaleFactor = 0.8f;
			AniButtonSprite[nButton].enabled = true;
		}
		else
		{
			fCurrentPosX = fInPosX[nButton];
			fObjectPosX = fOutPosX[nButton];
			fCurrentScaleFactor = 1f;
		}
		DrawButtonAni();
	}

	void DrawButtonAni()
	{
		UISprite Button = AniButtonSprite[nAniButton];

		Vector3 PositionDir = Button.transform.localPosition;
		PositionDir.x = fCurrentPosX;
		Button.transform.localPosition = PositionDir;

		Vector3 ScaleDir = Button.transform.localScale;
		ScaleDir.x = 82f * fCurrentScaleFactor;
		ScaleDir.y = 82f * fCurrentScaleFactor;
		Button.transform.localScale = ScaleDir;

		if (nAniButton == nSelectedButton)
		{
			SetSelectedButton(nAniButton);
		}
	}

	/// <summary>
	/// Slides the current button toward fObjectPosX; true once it is there.
	/// </summary>
	bool MoveButtonPosX(float fAddPosX)
	{
		if (fCurrentPosX < fObjectPosX)
		{
			fCurrentPosX += fAddPosX;
			if (fCurrentPosX >= fObjectPosX)
			{
				fCurrentPosX = fObjectPosX;
			}
		}
		else
		{
			fCurrentPosX -= fAddPosX;
			if (fCurrentPosX <= fObjectPosX)
			{
				fCurrentPosX = fObjectPosX;
			}
		}
		return fCurrentPosX == fObjectPosX;
	}

	/// <summary>
	/// Moves the current button one frame: entering it slides in at 2500 units/s and pulses 0.8 to
	/// 1.2 to 1; leaving it pulses 1 to 1.2 to 0.8 and slides out. Returns true only when no button
	/// moves.
	/// </summary>
	public bool SuccessAniUpdate()
	{
		if (bStartAni == false)
		{
			return true;
		}

		float fAddPosX = 2500f * Time.smoothDeltaTime;
		float ScaleRatio = 3f * Time.smoothDeltaTime;
		bool bDone = false;

		if (enAniEvent == ObjectAniEvent.ObjectAniEnter)
		{
			if (MoveButtonPosX(fAddPosX))
			{
				if (nScaleType == 0)
				{
					fCurrentScaleFactor += ScaleRatio;
					if (fCurrentScaleFactor >= 1.2f)
					{
						fCurrentScaleFactor = 1.2f;
						nScaleType = 1;
					}
				}
				else
				{
					fCurrentScaleFactor -= ScaleRatio;
					if (fCurrentScaleFactor <= 1f)
					{
						fCurrentScaleFactor = 1f;
						bDone = true;
					}
				}
			}
		}
		else
		{
			if (nScaleType == 0)
			{
				fCurrentScaleFactor += ScaleRatio;
				if (fCurrentScaleFactor >= 1.2f)
				{
					fCurrentScaleFactor = 1.2f;
					nScaleType = 1;
				}
			}
			else if (nScaleType == 1)
			{
				fCurrentScaleFactor -= ScaleRatio;
				if (fCurrentScaleFactor <= 0.8f)
				{
					fCurrentScaleFactor = 0.8f;
					nScaleType = 2;
				}
			}
			else if (MoveButtonPosX(fAddPosX))
			{
				bDone = true;
			}
		}

		DrawButtonAni();

		// The chain ends after the last button of the row; ClickEventUpdate acts the next frame.
		if (bDone)
		{
			if (nAniButton + 1 < nAniButtonCount)
			{
				SetButtonAni(nAniButton + 1);
			}
			else
			{
				enAniEvent = ObjectAniEvent.ObjectAniNone;
				bStartAni = false;
			}
		}

		return false;
	}
}
