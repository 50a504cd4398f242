using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The houses of a normal, boss, bonus or tutorial level, on "HouseAnimation". Mobs look it up for
/// the shared Rand and to close their house when they leave it.
/// </summary>
public class ProbHouseMain : MonoBehaviour
{
	private const int			nHouseCount			= 6;

	// Normal levels: houses open at once, houses opened together, and the pause between openings
	public		int				MaxOpenHouse		= 3;
	public		int				OpenHouseCount		= 1;
	public		float			OpenHouseDelaySec	= 2.0f;

	// Odds in percent that a house lets out a man or a woman, when the level has them
	public		int				ManRate				= 10;
	public		int				WomanRate			= 10;

	// Seconds before a boss that left comes back from another house, and the minions it calls
	public		float			BossReturnSec		= 3.0f;
	public		int				BossLevelMonsterCount	= 3;

	[HideInInspector]
	public		System.Random				Rand				= new System.Random();

	/// <summary>
	/// The houses open now; UIMainGame marks those with OpenImage set.
	/// </summary>
	[HideInInspector]
	public		List<OpenHouseData>			OpenHouseDataList	= new List<OpenHouseData>();

	private		MainRoot					MainRootScript;
	private		MobManager					mobManager;
	private		HouseProcess[]				HouseScript			= new HouseProcess[nHouseCount];

	// Houses holding the minions the boss called
	private		List<int>					BossLevelHouseList	= new List<int>();

	private		float						fOpenHouseTimer;
	private		float						fBossReturnTimer;

	void Awake()
	{
		GameObject	MainRootObj		= GameObject.Find("MainRoot");
		MainRootScript				= MainRootObj.GetComponent<MainRoot>();

		GameObject	MonsterObj		= GameObject.Find("Monster");
		mobManager					= MonsterObj.GetComponent<MobManager>();

		// House N is HouseScript[N-1].
		for( int i = 0; i < nHouseCount; i++ )
		{
			GameObject	HouseObj	= GameObject.Find( "HouseObject" + ( i + 1 ).ToString() );
			HouseScript[i]			= HouseObj.transform.GetChild(0).GetComponent<HouseProcess>();
		}

		MainRootScript.ActiveMainGameEventChanged	+= Instance_ActiveMainGameEventChanged;
	}

	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if( reason == MainRoot.MainGameEventChangeReason.StartWait || reason == MainRoot.MainGameEventChangeReason.StartRushWait )
		{
			Release();

			// The level's music starts with its wait screen. Themes 0 to 3 have their own track;
			// the fifth theme mixes every monster and takes one of the four at random.
			int nThema = MainRootScript.nCurrentLevel / 9;
			if( nThema > 3 )
				nThema = Rand.Next( 0, 4 );
			MainRootScript.PlayBGM( nThema );
		}
		else if( reason == MainRoot.MainGameEventChangeReason.StartGame )
		{
			// The first house opens on the first frame of the game, and a boss level's boss with it.
			fOpenHouseTimer		= 0.0f;
			fBossReturnTimer	= 0.0f;
		}
		else if( reason == MainRoot.MainGameEventChangeReason.None ||
				 reason == MainRoot.MainGameEventChangeReason.Success || reason == MainRoot.MainGameEventChangeReason.Failed )
		{
			// The mobs remove themselves on these events, but the boss does not; it goes here.
			Release();
		}
	}

	/// <summary>
	/// Closes every house and removes a boss still standing in one.
	/// </summary>
	private void Release()
	{
		for( int i = 0; i < nHouseCount; i++ )
		{
			Transform	MobTransform	= mobManager.transform.FindChild( "MobObject" + ( i + 1 ).ToString() );
			foreach( Transform child in MobTransform )
			{
				BossMobAnimation	BossMonsterMob = child.GetComponent<BossMobAnimation>();
				if( BossMonsterMob != null )
				{
					BossMonsterMob.ReleaseEvent();
					Destroy( child.gameObject );
				}
			}

			HouseScript[i].Release();
		}

		OpenHouseDataList.Clear();
		BossLevelHouseList.Clear();
	}

	void Update()
	{
		if( MainRootScript.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene ||
			MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartGame )
			return;

		// A house lets its mob out once its door has opened. The list can change while mobs are
		// made, so it is walked on a copy.
		foreach( OpenHouseData OpenHouseInformation in OpenHouseDataList.ToArray() )
		{
			if( OpenHouseInformation.MonsterAlarmSec < 0.0f )
				continue;

			OpenHouseInformation.MonsterAlarmSec -= Time.smoothDeltaTime;
			if( OpenHouseInformation.MonsterAlarmSec <= 0.0f )
			{
				OpenHouseInformation.MonsterAlarmSec = -1.0f;
				CreateHouseMonster( OpenHouseInformation.OpenHouseNumber );
			}
		}

		if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonster )
		{
			// One boss at a time. When it has run away or left after its attack, another comes out
			// of a free house with the HP it had left.
			for( int i = 0; i < nHouseCount; i++ )
			{
				if( HouseScript[i].bBossMonster )
					return;
			}

			fBossReturnTimer -= Time.smoothDeltaTime;
			if( fBossReturnTimer <= 0.0f && MainRootScript.fCurrentBossMonsterHP > 0.0f )
			{
				int nHouse = GetCloseHouse();
				if( nHouse > 0 )
				{
					fBossReturnTimer = BossReturnSec;
					HouseScript[nHouse - 1].bBossMonster = true;
					OpenHouse( nHouse, true );
				}
			}
			return;
		}

		fOpenHouseTimer -= Time.smoothDeltaTime;
		if( fOpenHouseTimer > 0.0f )
			return;

		fOpenHouseTimer = OpenHouseDelaySec;

		// Bonus levels open more houses with each round (MainRoot raises these two values).
		int nMaxOpenHouse	= MaxOpenHouse;
		int nOpenHouseCount	= OpenHouseCount;
		if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode )
		{
			nMaxOpenHouse	= MainRootScript.nBonusMaxOpenHouse;
			nOpenHouseCount	= MainRootScript.nBonusOpenHouseCount;
		}

		for( int i = 0; i < nOpenHouseCount && OpenHouseDataList.Count < nMaxOpenHouse; i++ )
		{
			int nHouse = GetCloseHouse();
			if( nHouse == 0 )
				break;

			OpenHouse( nHouse, true );
		}
	}

	/// <summary>
	/// A random house that is shut, not closing and not the boss's; 0 when there is none.
	/// </summary>
	private int GetCloseHouse()
	{
		List<int> CloseHouseList = new List<int>();
		for( int i = 1; i <= nHouseCount; i++ )
		{
			if( !HouseScript[i - 1].OpenDoor && !HouseScript[i - 1].bBossMonster && !IsOpenHouse( i ) )
				CloseHouseList.Add( i );
		}

		if( CloseHouseList.Count == 0 )
			return 0;

		return CloseHouseList[Rand.Next( 0, CloseHouseList.Count )];
	}

	private bool IsOpenHouse( int nHouseNumber )
	{
		foreach( OpenHouseData OpenHouseInformation in OpenHouseDataList )
		{
			if( OpenHouseInformation.OpenHouseNumber == nHouseNumber )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Opens the door and marks the house; with bAlarm its mob comes out when the door clip ends,
	/// otherwise the caller makes it at once.
	/// </summary>
	private void OpenHouse( int nHouseNumber, bool bAlarm )
	{
		HouseScript[nHouseNumber - 1].OpenDoorPlay();

		OpenHouseData OpenHouseInformation		= new OpenHouseData();
		OpenHouseInformation.OpenHouseNumber	= nHouseNumber;
		OpenHouseInformation.OpenImage			= true;
		if( bAlarm )
			OpenHouseInformation.MonsterAlarmSec = HouseScript[nHouseNumber - 1].OpenClip.length;
		OpenHouseDataList.Add( OpenHouseInformation );
	}

	/// <summary>
	/// The boss in the boss's house, a minion in a house the boss called, else a zombie or, at the
	/// civilian rates, a man or a woman.
	/// </summary>
	private void CreateHouseMonster( int nHouseNumber )
	{
		string			strHouseTag	= "House" + nHouseNumber.ToString();
		LevelDesignData	Level		= MainRootScript.LevelDesign[MainRootScript.nCurrentLevel];

		if( HouseScript[nHouseNumber - 1].bBossMonster )
		{
			mobManager.CreateBossMob( strHouseTag );
			return;
		}

		if( BossLevelHouseList.Contains( nHouseNumber ) )
		{
			mobManager.CreateMob( strHouseTag, -1 );
			return;
		}

		int nRand = Rand.Next( 0, 100 );
		if( nRand < ManRate && Level.NPCManPrefabName.Length > 0 )
			mobManager.CreateMan( strHouseTag, -1 );
		else if( nRand >= ManRate && nRand < ManRate + WomanRate && Level.NPCWomanPrefabName.Length > 0 )
			mobManager.CreateWoman( strHouseTag, -1 );
		else
			mobManager.CreateMob( strHouseTag, -1 );
	}

	/// <summary>
	/// The occupant of house nHouseNumber is gone for good: the house closes. Repeated calls and 0
	/// do nothing.
	/// </summary>
	public void DestoryHouse( int nHouseNumber )
	{
		if( nHouseNumber < 1 || nHouseNumber > nHouseCount )
			return;

		OpenHouseDataList.RemoveAll( OpenHouseInformation => OpenHouseInformation.OpenHouseNumber == nHouseNumber );
		BossLevelHouseList.Remove( nHouseNumber );

		HouseScript[nHouseNumber - 1].CloseDoorPlay();
	}

	/// <summary>
	/// Hides house nHouseNumber's target mark when its mob dies, before the die clip ends.
	/// </summary>
	public void DisableHouseImage( int nHouseNumber )
	{
		foreach( OpenHouseData OpenHouseInformation in OpenHouseDataList )
		{
			if( OpenHouseInformation.OpenHouseNumber == nHouseNumber )
				OpenHouseInformation.OpenImage = false;
		}
	}

	/// <summary>
	/// True while the boss level's own mobs remain; the boss attacks only when none do.
	/// </summary>
	public bool CheckBossLevelMonster()
	{
		return BossLevelHouseList.Count > 0;
	}

	/// <summary>
	/// The crying boss calls its minions out of free houses.
	/// </summary>
	public void CreateBossLevelMonster()
	{
		for( int i = 0; i < BossLevelMonsterCount; i++ )
		{
			int nHouse = GetCloseHouse();
			if( nHouse == 0 )
				break;

			BossLevelHouseList.Add( nHouse );
			OpenHouse( nHouse, true );
		}
	}

	/// <summary>
	/// false starts the tutorial's first round, true its skill round. The first round stands in the
	/// houses the player sees after turning right: a zombie between a man and a woman. The skill
	/// round puts four zombies in front of the grenade. A restart after a failure begins with every
	/// house closed.
	/// </summary>
	public void CreateTutorialMonster( bool bSkillRound )
	{
		Release();

		if( bSkillRound )
		{
			for( int i = 3; i <= nHouseCount; i++ )
			{
				OpenHouse( i, false );
				mobManager.CreateMob( "House" + i.ToString(), -1 );
			}
		}
		else
		{
			OpenHouse( 4, false );
			mobManager.CreateMan( "House4", -1 );
			OpenHouse( 5, false );
			mobManager.CreateMob( "House5", -1 );
			OpenHouse( 6, false );
			mobManager.CreateWoman( "House6", -1 );
		}
	}
}
