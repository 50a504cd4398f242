using UnityEngine;
using System;

/// <summary>
/// One weapon's stats and prices, filled in the Inspector. KindID and the purchase flag are hidden
/// there and set at runtime.
/// </summary>
[Serializable]
public class WeaponKind
{
	[HideInInspector]public int KindID;
	[HideInInspector]public bool bPurchaseWeaponItem;
	public float DamageValue;
	public int CriticalChanceValue;
	public int WeaponNeedCash;		// 캐시가격
	public int WeaponNeedGold;		// Gold가격
}

[Serializable]
public class WeaponInfomationData
{
	/// <summary>
	/// -1 means the slot holds no weapon.
	/// </summary>
	[HideInInspector] public int SelectedWeapon1 = -1;
	[HideInInspector] public int SelectedWeapon2 = -1;
	public WeaponKind[] weaponKind = new WeaponKind[6];
}

[Serializable]
public class GameItemInfomationData
{
	[HideInInspector] public int ItemID;
	[HideInInspector] public bool bActive = false;
	[HideInInspector] public int nCount = 0;
	
	public float Damage;               // 데미지
	public float StopTimer;            // 재생시간
	public float AttackSpeedValue;     // 공격속도
	public bool PurgeActive;           // Purge 기능 넣는 플래그
	public int HealthPosionRate;

	public int ItemNeedCash;		// 캐시가격
	public int ItemNeedGold;		// Gold가격
}

public class GameItemDataScript : MonoBehaviour
{
	/// <summary>
	/// Index into SkillItemInfomation, in the order of the SkillItemTableInfo quantity columns.
	/// </summary>
	public enum ItemCode
	{
		GRENADE,
		STOPWATCH,
		SCROLL,
		BOOST,
		POTION1,
		POTION2,
		POTION3
	}

	private MainRoot MainRootScript;
	private SqlTableEditor SqlTableScript;

	public WeaponInfomationData[] WeaponInfomation = new WeaponInfomationData[5];
	public GameItemInfomationData[] SkillItemInfomation = new GameItemInfomationData[7];

	/// <summary>
	/// Two equip slots. -1 marks an empty slot and is set in Awake.
	/// </summary>
	[HideInInspector] public int [] SelectedGameItem = new int [2];
	/// <summary>
	/// Values 0 to 6 pick the quantity column cleared in ReleaseGameItemQuery. Any other value,
	/// such as -1, clears nothing for that slot.
	/// </summary>
	public int [] ReleaseGameItem = new int[2];	// 해제 스킬아이템 인덱스
	private int nClickCount;

	// Use this for initialization
	void Start () 
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		SqlTableScript = MainRoot.GetComponent<SqlTableEditor>();
	}

	/// <summary>
	/// Awake runs before Start. This replaces the default zeros, which would otherwise read as item
	/// 0 equipped, or as a grenade used up and to be cleared.
	/// </summary>
	void Awake()
	{
		SelectedGameItem [0] = -1;
		SelectedGameItem [1] = -1;
		ReleaseGameItem [0] = -1;
		ReleaseGameItem [1] = -1;
	}

	public float GetWeaponDamage(int nCharac, int nWeaponID)
	{
		// A negative ID is an empty slot and adds nothing.
		if(nWeaponID < 0)
			return 0.0f;

		return WeaponInfomation[nCharac].weaponKind[nWeaponID].DamageValue;
	}

	public int GetWeaponCriChance(int nCharac, int nWeaponID)
	{
		if(nWeaponID < 0)
			return 0;

		return WeaponInfomation[nCharac].weaponKind[nWeaponID].CriticalChanceValue;
	}

	/// <summary>
	/// An item already equipped is ignored. Empty slots fill first. With both slots full,
	/// replacements alternate between slot 0 and slot 1, starting at 0.
	/// </summary>
	public void EquipSelectedItem(int nID)
	{
		if(SelectedGameItem[0] == nID || SelectedGameItem[1] == nID)
			return;

		if(SelectedGameItem[0] == -1)
		{
			SelectedGameItem [0] = nID;
		}
		else if(SelectedGameItem[1] == -1)
		{
			SelectedGameItem[1] = nID;
		}
		else
		{
			SelectedGameItem[nClickCount] = nID;	
			
			nClickCount++;		
			if(nClickCount >= 2)
				nClickCount = 0;
		}
	}

	/// <summary>
	/// Builds one UPDATE that zeroes the quantity columns for both release indices, limited to the
	/// current user. A failed update opens the popup window. Nothing is sent when neither slot names
	/// a column.
	/// </summary>
	public void ReleaseGameItemQuery()
	{
		bool bError = false;

		string strTemp = "UPDATE SkillItemTableInfo";
		string strFind = " SET ";
		switch(ReleaseGameItem[0])
		{
		case 0:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString() + "=0";
			break;
		case 1:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString() + "=0";
			break;
		case 2:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString() + "=0";
			break;
		case 3:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString() + "=0";
			break;
		case 4:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString() + "=0";
			break;
		case 5:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString() + "=0";
			break;
		case 6:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString() + "=0";
			break;
		}

		// The separator is added only when both slots name a column.
		if(ReleaseGameItem[0] >= 0 && ReleaseGameItem[1] >= 0)
			strFind += ", ";

		switch(ReleaseGameItem[1])
		{
		case 0:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString() + "=0";
			break;
		case 1:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString() + "=0";
			break;
		case 2:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString() + "=0";
			break;
		case 3:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString() + "=0";
			break;
		case 4:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString() + "=0";
			break;
		case 5:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString() + "=0";
			break;
		case 6:
			strFind += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString() + "=0";
			break;
		}

		// Both indices are reset before the query runs, so they are spent even if the update
		// fails.
		ReleaseGameItem[0] = -1;
		ReleaseGameItem[1] = -1;

		// With no item used up there is nothing to write.
		if(strFind == " SET ")
			return;

		strTemp += strFind;
		strTemp += " WHERE SkillItemTableInfo.UserID=" + MainRootScript.UserID;

		if(!SqlTableScript.UpdateQueryString(strTemp))
		{
			bError = true;
		}

		if(bError == true)
		{
			MainRootScript.OpenPopupWindow();
		}
	}
}
