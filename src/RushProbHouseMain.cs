using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The houses of a rush level, on "RushHouseAnimation". While the rush game runs it keeps up to
/// MainRoot.RushModeMaxMonster mobs coming from the rush spawn points RushMobObject1..6, each under
/// its own id from 0 up. A rush mob calls DestroyMonster with its nMonsterID when it leaves the
/// field, which frees the id for the next one. RushModeMonsterCountDown raises the cap wave by wave.
/// </summary>
public class RushProbHouseMain : MonoBehaviour
{
	private const int			nRushHouseCount		= 6;

	// Seconds between two mobs coming out
	public		float			CreateDelaySec		= 0.5f;

	// Odds in percent that a man or a woman comes instead of a zombie, when the level has them
	public		int				ManRate				= 10;
	public		int				WomanRate			= 10;

	[HideInInspector]
	public		System.Random	Rand				= new System.Random();

	/// <summary>
	/// The ids of the rush mobs on the field.
	/// </summary>
	[HideInInspector]
	public		List<int>		MonsterIDList		= new List<int>();

	private		MainRoot		MainRootScript;
	private		MobManager		mobManager;

	private		float			fCreateTimer;

	void Awake()
	{
		GameObject	MainRootObj		= GameObject.Find("MainRoot");
		MainRootScript				= MainRootObj.GetComponent<MainRoot>();

		GameObject	MonsterObj		= GameObject.Find("Monster");
		mobManager					= MonsterObj.GetComponent<MobManager>();

		MainRootScript.ActiveMainGameEventChanged	+= Instance_ActiveMainGameEventChanged;
	}

	/// <summary>
	/// The mobs remove themselves when a level starts waiting, ends or is left; their ids go with
	/// them.
	/// </summary>
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if( reason == MainRoot.MainGameEventChangeReason.StartRushWait || reason == MainRoot.MainGameEventChangeReason.None ||
			reason == MainRoot.MainGameEventChangeReason.Success || reason == MainRoot.MainGameEventChangeReason.Failed )
		{
			MonsterIDList.Clear();
			fCreateTimer = 0.0f;
		}
	}

	void Update()
	{
		if( MainRootScript.MainSceneEventReason != MainRoot.SceneEventChangeReason.RushMainGameScene ||
			MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartRushGame )
			return;

		fCreateTimer -= Time.smoothDeltaTime;
		if( fCreateTimer > 0.0f || MonsterIDList.Count >= MainRootScript.RushModeMaxMonster )
			return;

		fCreateTimer = CreateDelaySec;

		// The lowest id not on the field
		int nID = 0;
		while( MonsterIDList.Contains( nID ) )
			nID++;
		MonsterIDList.Add( nID );

		CreateRushMonster( "House" + Rand.Next( 1, nRushHouseCount + 1 ).ToString(), nID );
	}

	/// <summary>
	/// A zombie or, at the civilian rates, a man or a woman at the house's rush spawn point.
	/// </summary>
	private void CreateRushMonster( string strHouseTag, int nID )
	{
		LevelDesignData	Level	= MainRootScript.LevelDesign[MainRootScript.nCurrentLevel];

		int nRand = Rand.Next( 0, 100 );
		if( nRand < ManRate && Level.NPCManPrefabName.Length > 0 )
			mobManager.CreateMan( strHouseTag, nID );
		else if( nRand >= ManRate && nRand < ManRate + WomanRate && Level.NPCWomanPrefabName.Length > 0 )
			mobManager.CreateWoman( strHouseTag, nID );
		else
			mobManager.CreateMob( strHouseTag, nID );
	}

	/// <summary>
	/// Frees the id of a rush mob that has left the field. An id not in use (-1 of a zombie risen
	/// from a civilian, or a repeated call) changes nothing.
	/// </summary>
	public void DestroyMonster( int nMonsterID )
	{
		MonsterIDList.Remove( nMonsterID );
	}
}
