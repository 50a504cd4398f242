using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gamble boxes and keys, on "MainRoot". OwnedBox holds the boxes kept in the account and
/// TempOwnedBox the copy a match adds to; a slot is 0 empty, 1 normal or 2 rare.
/// </summary>
public class GambleManager : MonoBehaviour
{
	public int MaxGambleBoxCount = 6;

	[HideInInspector] public int[] OwnedBox = new int[6];
	[HideInInspector] public int[] TempOwnedBox = new int[6];
	[HideInInspector] public int nOwnedBox;

	[HideInInspector] public uint KeyQuantity;
	[HideInInspector] public uint TotalRewardGold;
	[HideInInspector] public uint TotalRewardCash;
	[HideInInspector] public uint UsedKeyCount;

	/// <summary>
	/// Drop table walked one slot per kill; the mobs wrap nGambleArrayPos at 100. A slot above 0
	/// drops a box.
	/// </summary>
	[HideInInspector] public int[] ProbGambleBoxDropArray = new int[100];
	[HideInInspector] public int nGambleArrayPos;

	// Boxes in every 100 kills, and the percent of boxes that ask to be rare
	public int GambleBoxDropCount = 10;
	public int RareGambleBoxRate = 20;

	/// <summary>
	/// What a box may give, picked at random: crystals with the box's cash chance in percent,
	/// otherwise gold. A rare box draws from its own, richer lists.
	/// </summary>
	public uint[] NormalRewardGold = new uint[] { 300, 500, 1000 };
	public uint[] NormalRewardCash = new uint[] { 5, 10 };
	public int NormalCashChance = 10;
	public uint[] RareRewardGold = new uint[] { 2000, 3000, 5000 };
	public uint[] RareRewardCash = new uint[] { 20, 30 };
	public int RareCashChance = 30;

	// The reward of the box being opened
	[HideInInspector] public uint CurrentRewardGold;
	[HideInInspector] public uint CurrentRewardCash;
	/// <summary>
	/// True from GetRewardData until SetRewardData has committed that reward.
	/// </summary>
	[HideInInspector] public bool bOpenBox;

	private MainRoot MainRootScript;
	private SqlTableEditor SqlTableScript;
	private int nRewardBox = -1;
	private bool bRewardGold;

	void Awake()
	{
		MainRootScript = GetComponent<MainRoot>();
		SqlTableScript = GetComponent<SqlTableEditor>();
	}

	void Start()
	{
		SetGambleBoxDropArray();
	}

	/// <summary>
	/// Marks GambleBoxDropCount distinct slots of the 100-slot table, so every 100 kills in a row
	/// drop that many boxes, and starts the walk at a random slot.
	/// </summary>
	private void SetGambleBoxDropArray()
	{
		for(int i = 0; i < ProbGambleBoxDropArray.Length; i++)
		{
			ProbGambleBoxDropArray[i] = 0;
		}

		for(int i = 0; i < GambleBoxDropCount && i < ProbGambleBoxDropArray.Length; i++)
		{
			int nSlot = Random.Range(0, ProbGambleBoxDropArray.Length);
			while(ProbGambleBoxDropArray[nSlot] > 0)
			{
				nSlot = Random.Range(0, ProbGambleBoxDropArray.Length);
			}
			ProbGambleBoxDropArray[nSlot] = 1;
		}

		nGambleArrayPos = Random.Range(0, ProbGambleBoxDropArray.Length);
	}

	/// <summary>
	/// 1 asks for a rare box, anything else a normal one; RareGambleBoxRate percent ask for rare.
	/// </summary>
	public int GetBoxType()
	{
		if(Random.Range(0, 100) < RareGambleBoxRate)
			return 1;

		return 0;
	}

	/// <summary>
	/// Picks the reward of box nBox; true for gold, false for cash.
	/// </summary>
	public bool GetRewardData(int nBox)
	{
		bOpenBox = true;
		nRewardBox = nBox;
		CurrentRewardGold = 0;
		CurrentRewardCash = 0;

		if( OwnedBox[nBox] == 2 )
		{
			if( Random.Range(0, 100) < RareCashChance )
				CurrentRewardCash = RareRewardCash[Random.Range(0, RareRewardCash.Length)];
			else
				CurrentRewardGold = RareRewardGold[Random.Range(0, RareRewardGold.Length)];
		}
		else
		{
			if( Random.Range(0, 100) < NormalCashChance )
				CurrentRewardCash = NormalRewardCash[Random.Range(0, NormalRewardCash.Length)];
			else
				CurrentRewardGold = NormalRewardGold[Random.Range(0, NormalRewardGold.Length)];
		}

		bRewardGold = ( CurrentRewardCash == 0 );
		return bRewardGold;
	}

	/// <summary>
	/// Commits the reward picked by GetRewardData: the key is spent, the box slot emptied and the
	/// reward added to MainRoot's total, all in memory first and then in one UPDATE of the absolute
	/// values, as the shop's purchases do. A failed write opens the reconnect pop-up.
	/// </summary>
	public void SetRewardData()
	{
		bool	bError = false;
		string	strQuery = "UPDATE BaseTableInfo, GambleBoxTableInfo";
		string	strTemp = " SET ";
		List<object> Values = new List<object>();

		if( bRewardGold == true )
		{
			MainRootScript.TotalGold += CurrentRewardGold;
			TotalRewardGold += CurrentRewardGold;
			strTemp += "BaseTableInfo.TotalGold=?";
			strTemp += ", GambleBoxTableInfo." + SqlTableEditor.GambleBoxTableInfo.TotalRewardGold.ToString() + "=?";
			Values.Add( MainRootScript.TotalGold );
			Values.Add( TotalRewardGold );
		}
		else
		{
			MainRootScript.TotalCash += CurrentRewardCash;
			TotalRewardCash += CurrentRewardCash;
			strTemp += "BaseTableInfo.TotalCash=?";
			strTemp += ", GambleBoxTableInfo." + SqlTableEditor.GambleBoxTableInfo.TotalRewardCash.ToString() + "=?";
			Values.Add( MainRootScript.TotalCash );
			Values.Add( TotalRewardCash );
		}

		// The slot is emptied in the account and in the copy a match adds to.
		KeyQuantity--;
		UsedKeyCount++;
		OwnedBox[nRewardBox] = 0;
		TempOwnedBox[nRewardBox] = 0;
		nOwnedBox--;
		// BoxRet0 to BoxRet5 follow each other in the enum, in slot order.
		SqlTableEditor.GambleBoxTableInfo BoxColumn = (SqlTableEditor.GambleBoxTableInfo)( (int)SqlTableEditor.GambleBoxTableInfo.BoxRet0 + nRewardBox );
		strTemp += ", GambleBoxTableInfo." + SqlTableEditor.GambleBoxTableInfo.KeyQuantity.ToString() + "=?";
		strTemp += ", GambleBoxTableInfo." + BoxColumn.ToString() + "=?";
		strTemp += ", GambleBoxTableInfo." + SqlTableEditor.GambleBoxTableInfo.UsedKeyCount.ToString() + "=?";
		Values.Add( KeyQuantity );
		Values.Add( 0 );
		Values.Add( UsedKeyCount );

		strQuery += strTemp;
		strQuery += " WHERE BaseTableInfo.UserID=? AND GambleBoxTableInfo.UserID=?";
		Values.Add( MainRootScript.UserID );
		Values.Add( MainRootScript.UserID );

		nRewardBox = -1;
		bOpenBox = false;

		if( !SqlTableScript.UpdateQueryString( strQuery, Values.ToArray() ) )
		{
			bError = true;
		}

		if( bError == true )
		{
			MainRootScript.OpenPopupWindow();
		}
	}
}
