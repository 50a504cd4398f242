using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The houses of a normal, boss, bonus or tutorial level, on "HouseAnimation". Mobs look it up for
/// the shared Rand and to close their house when they leave it.
/// </summary>
public class ProbHouseMain : MonoBehaviour
{
	[HideInInspector]
	public		System.Random				Rand				= new System.Random();

	/// <summary>
	/// The houses open now; UIMainGame marks those with OpenImage set.
	/// </summary>
	[HideInInspector]
	public		List<OpenHouseData>			OpenHouseDataList	= new List<OpenHouseData>();

	public void DestoryHouse( int nHouseNumber )
	{
	}

	public void DisableHouseImage( int nHouseNumber )
	{
	}

	/// <summary>
	/// True while the boss level's own mobs remain; the boss attacks only when none do.
	/// </summary>
	public bool CheckBossLevelMonster()
	{
		return false;
	}

	public void CreateBossLevelMonster()
	{
	}

	/// <summary>
	/// false starts the tutorial's first round, true its skill round.
	/// </summary>
	public void CreateTutorialMonster( bool bSkillRound )
	{
	}
}
