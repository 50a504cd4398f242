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

	// The reward of the box being opened
	[HideInInspector] public uint CurrentRewardGold;
	[HideInInspector] public uint CurrentRewardCash;
	[HideInInspector] public bool bOpenBox;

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
		return true;
	}

	/// <summary>
	/// Commits the reward picked by GetRewardData.
	/// </summary>
	public void SetRewardData()
	{
	}
}
