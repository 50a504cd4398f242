/*
 * Preloads one inactive template instance for each monster, NPC and gamble-box prefab that the
 * current level names. It then spawns active clones of those templates at numbered spawn-point
 * children of this object. MainRoot's main-game event drives the cache: the wait states rebuild it
 * through Release and then SetMonsterPrefab, while the None, Success and Failed states only empty
 * it. The Create methods turn a tag into a house number, pick the spawn child, choose a template
 * at random from the level's list and adjust speed, HP or damage for rush and bonus play; tutorial
 * play loads its prefabs straight from Resources instead. HitMob routes a hit to the animation
 * component that matches the target's tag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MobManager : MonoBehaviour {

	/// <summary>
	/// Resources-relative folder put in front of every prefab name; the joined string is the path
	/// handed to Resources.Load.
	/// </summary>
	private const string		strPath					= "Prefabs/Monster/";

	/// <summary>
	/// Both box names are prefab names under strPath and also the dictionary keys that
	/// CreateGambleBoxSetPosition looks up. They must differ from every level prefab name, or Add
	/// in SetMonsterPrefab throws on the existing key.
	/// </summary>
	public string				GambleboxPrefabName;
	public string				GambleboxRarePrefabName;

	private MainRoot			MainRootScript;
	private TutorialManager		TutorialScript;
	private UIMainGameWait		UIMainGameWaitScript;
	private DRAVINIA_UIManager       UIManagerScript;

	/// <summary>
	/// Parent for every cached template; templates stay inactive under it and only their clones are
	/// shown.
	/// </summary>
	private GameObject			PreLoadingObject;

	[HideInInspector]
	public		System.Random							Rand				= new System.Random();
	/// <summary>
	/// Maps a prefab name to its inactive template instance; the Create methods clone these
	/// instances rather than the assets themselves.
	/// </summary>
	private		Dictionary<string, GameObject>			DicGameMonsterPrefab= new Dictionary<string, GameObject>();

	//======================================================================================================================
	void Start () {
        // The UI manager is cached in Start, not Awake, so SetMonsterPrefab can only hide the
        // loading panel once Start has run.
        var UIManager = GameObject.Find("MainGUIObject");
        UIManagerScript = UIManager.GetComponent<DRAVINIA_UIManager>();
        // Destroys any templates already cached and leaves the dictionary empty.
        Release();
	}

	void Awake () {
		// 스크립트 연결
		GameObject	MainRootObj			= GameObject.Find("MainRoot");
		PreLoadingObject				= GameObject.Find("PreLoadingObject");
		MainRootScript					= MainRootObj.GetComponent<MainRoot>();
		TutorialScript					= MainRootObj.GetComponent<TutorialManager>();

		GameObject	UIMainGameWaitObj	= GameObject.Find("MainGameWaitGUI");
		UIMainGameWaitScript			= UIMainGameWaitObj.GetComponent<UIMainGameWait>();

		// Ties cache rebuilds to MainRoot's event; reasons not handled below, such as
		// StartTutorialGame, leave the cache as it is.
		MainRootScript.ActiveMainGameEventChanged	+= Instance_ActiveMainGameEventChanged;
	}

	// MainGame Event 가 바뀌는 Callback
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)  
	{
		// MainGame 으로 들어가서 Play 상태인 경우는 MainManager 에서 처리해준다
		if( reason == MainRoot.MainGameEventChangeReason.StartGame )
		{
		}
		else if( reason == MainRoot.MainGameEventChangeReason.StartWait || reason == MainRoot.MainGameEventChangeReason.StartRushWait )
		{
			// Release runs first so the dictionary is empty; the boss and box Add calls in
			// SetMonsterPrefab have no ContainsKey guard and rely on this.
			Release();
			SetMonsterPrefab();
		}
		else if( reason == MainRoot.MainGameEventChangeReason.None ||
				 reason == MainRoot.MainGameEventChangeReason.Success || reason == MainRoot.MainGameEventChangeReason.Failed )
			Release();
	}

	/// <summary>
	/// Destroys each cached template and empties the map; clones already spawned from them are
	/// separate objects and are not touched here.
	/// </summary>
	private void Release() {
		foreach( KeyValuePair<string, GameObject> entry in DicGameMonsterPrefab )
		{
			if( entry.Value != null )
				Destroy( entry.Value );
		}

		DicGameMonsterPrefab.Clear();
	}	
		

	/// <summary>
	/// Reads the LevelDesign entry at nCurrentLevel. For each name it loads the prefab from
	/// strPath, instantiates it, deactivates it, parents it under PreLoadingObject and stores it by
	/// name. When all are cached it tells the wait UI that monsters are loaded and hides the
	/// loading panel.
	/// </summary>
	private void SetMonsterPrefab() {
	
		// 보스몹
		if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMobPrefabName.Length > 0 )
		{
			string			BossMobFullPath	= strPath + MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMobPrefabName;
			GameObject		BossMonster		= Instantiate( Resources.Load( BossMobFullPath ) ) as GameObject;
			BossMonster.SetActive( false );
			BossMonster.transform.parent			= PreLoadingObject.transform;
			DicGameMonsterPrefab.Add( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMobPrefabName, BossMonster );
		}
		
		// 좀비
		int		nMobPrefabLength	= MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName.Length;
		if( nMobPrefabLength > 0 )
		{
			// Mob, man and woman names share one dictionary, so a name already cached is skipped,
			// whether it is listed twice or also appears in another list or as the boss. For
			// example, MobPrefabName {A, A, B} caches two templates, yet Rand still picks A two
			// times in three when spawning.
			for( int i=0; i< nMobPrefabLength; i++  )
			{
				if( DicGameMonsterPrefab.ContainsKey(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[i]) == false ) 
				{
					string			MobFullPath		= strPath + MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[i];
					GameObject		ZombieObject	= Instantiate( Resources.Load( MobFullPath ) ) as GameObject;
					ZombieObject.SetActive( false );
					ZombieObject.transform.parent	= PreLoadingObject.transform;
					DicGameMonsterPrefab.Add( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[i], ZombieObject );
				}
			}
		}

		// 남자
		nMobPrefabLength	= MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName.Length;
		if( nMobPrefabLength > 0 )
		{
			for( int i=0; i< nMobPrefabLength; i++  )
			{
				if( DicGameMonsterPrefab.ContainsKey(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName[i]) == false )
				{
					string			MobFullPath		= strPath + MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName[i];
					GameObject		NPCObj			= Instantiate( Resources.Load( MobFullPath ) ) as GameObject;
					NPCObj.SetActive( false );
					NPCObj.transform.parent			= PreLoadingObject.transform;
					DicGameMonsterPrefab.Add( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName[i], NPCObj );
				}
			}
		}
		
		// 여자
		nMobPrefabLength	= MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName.Length;
		if( nMobPrefabLength > 0 )
		{
			for( int i=0; i< nMobPrefabLength; i++  )
			{
				if( DicGameMonsterPrefab.ContainsKey(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName[i]) == false )
				{
					string			MobFullPath		= strPath + MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName[i];
					GameObject		NPCObj			= Instantiate( Resources.Load( MobFullPath ) ) as GameObject;
					NPCObj.SetActive( false );
					NPCObj.transform.parent			= PreLoadingObject.transform;
					DicGameMonsterPrefab.Add( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName[i], NPCObj );
				}
			}
		}

		//상자들..
		string			GambleboxPath	= strPath + GambleboxPrefabName;
		GameObject		GambleboxObj	= Instantiate( Resources.Load( GambleboxPath ) ) as GameObject;
		GambleboxObj.SetActive( false );
		GambleboxObj.transform.parent		= PreLoadingObject.transform;
		DicGameMonsterPrefab.Add( GambleboxPrefabName, GambleboxObj );


		string			GambleboxRarePath	= strPath + GambleboxRarePrefabName;
		GameObject		GambleboxRareObj	= Instantiate( Resources.Load( GambleboxRarePath ) ) as GameObject;
		GambleboxRareObj.SetActive( false );
		GambleboxRareObj.transform.parent		= PreLoadingObject.transform;
		DicGameMonsterPrefab.Add( GambleboxRarePrefabName, GambleboxRareObj );

		UIMainGameWaitScript.SetMonsterLoadGame();

        (UIManagerScript.LoadingPanel).enabled = false;
	}

//======================================================================================================================
// 지뢰
	public void CreateDynamite( string tagName ) {
	}

	public void DestoryDynamite( int nHouseNumber ) {
	}


//======================================================================================================================

	public void CreateMan( string tagName, int nID ) {

		// 원소 몇번에 몹을 만들지 확인
		string	strHouseNumber	= tagName.Remove( 0, 5 );

		int nHouseNumber = 0;
		// The characters after the first five of tagName must parse as an integer, or nothing
		// spawns; Remove needs tagName to have at least five characters. For example, a remainder
		// of "3" with nID -1 selects child MobObject3, while any other nID selects RushMobObject3.
		if( Int32.TryParse( strHouseNumber, out nHouseNumber) == true )
		{
			string		SpawnObj;

			if( nID == -1 )
				SpawnObj = "MobObject";
			else
				SpawnObj = "RushMobObject";

			SpawnObj+= nHouseNumber.ToString();
			// FindChild searches only direct children; the named spawn point must exist, because
			// its position and rotation are read right after.
			Transform		MobTransform	= this.transform.FindChild( SpawnObj );
			Vector3			MobPosition		= MobTransform.position;


			// Tutorial spawns skip the cache and the random pick. The prefab named by
			// TutorialManager is loaded directly, and the method returns before any rush tuning.
			if( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame )
			{
				string			ManFullPath	= strPath + TutorialScript.ManPrefabName;		
				GameObject		ManObject	= Instantiate( Resources.Load( ManFullPath ), MobPosition, MobTransform.rotation) as GameObject;
				ManObject.SetActive(true);
				ManObject.transform.parent = MobTransform;

				ManAnimation	MonsterMob = ManObject.GetComponent<ManAnimation>();
				MonsterMob.nMonsterID = nID;
				MonsterMob.StopTutorialAnimation(0.5f);
				return;
			}

			int nCurLevel = MainRootScript.nCurrentLevel;

			if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode )
				nCurLevel = MainRootScript.nBonusGameLevel;
			
			// Next excludes its upper bound, so RandNumber runs from 0 to Length-1. The array must
			// be nonempty, because Next(0, 0) returns 0 and indexing then fails. The name used as
			// the key is the same one SetMonsterPrefab cached.
			int RandNumber = Rand.Next( 0, MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName.Length );			


			GameObject		ManObj	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCManPrefabName[RandNumber]], MobPosition, MobTransform.rotation) as GameObject;
			// Templates are inactive, so each clone starts inactive and has to be switched on.
			ManObj.SetActive(true);
			ManObj.transform.parent = MobTransform;

			ManAnimation	NPCMan = ManObj.GetComponent<ManAnimation>();
			
			// Only non-negative IDs get the rush walk speed; -1 keeps the prefab's own speed.
			if( nID > -1 )
				NPCMan.ManWalkSpeed			= MainRootScript.fRushModeMonsterSpeed;
			
			NPCMan.nMonsterID = nID;
		}
	}

//======================================================================================================================
	
	public void CreateWoman( string tagName, int nID ) {

		// 원소 몇번에 몹을 만들지 확인
		string	strHouseNumber	= tagName.Remove( 0, 5 );

		int nHouseNumber = 0;
		// Uses the same house-number parse and spawn-point choice as CreateMan.
		if( Int32.TryParse( strHouseNumber, out nHouseNumber) == true )
		{
			string		SpawnObj;
			
			if( nID == -1 )
				SpawnObj = "MobObject";
			else
				SpawnObj = "RushMobObject";

			SpawnObj+= nHouseNumber.ToString();
			Transform	MobTransform = this.transform.FindChild( SpawnObj );

			Vector3		MobPosition = MobTransform.position;


			// 튜토리얼
			if( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame )
			{
				// The tutorial path mirrors CreateMan's, using the woman prefab named by
				// TutorialManager.
				string			WomanFullPath	= strPath + TutorialScript.WomanPrefabName;	
				GameObject		WomanObject		= Instantiate( Resources.Load( WomanFullPath ), MobPosition, MobTransform.rotation) as GameObject;
				WomanObject.SetActive(true);
				WomanObject.transform.parent = MobTransform;

				WomanAnimation	TutorialWoman = WomanObject.GetComponent<WomanAnimation>();
				TutorialWoman.nMonsterID = nID;
				// The tutorial's woman does not rise: her death fails the round, as the man's does.
				TutorialWoman.Revival = false;
				TutorialWoman.StopTutorialAnimation(0.5f);
				return;
			}


			int nCurLevel = MainRootScript.nCurrentLevel;

			if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode )
				nCurLevel = MainRootScript.nBonusGameLevel;
			// Picks over NPCWomanPrefabName under the same nonempty rule as the man pick.
			int RandNumber = Rand.Next( 0, MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName.Length );

			GameObject		ObjectWoman	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].NPCWomanPrefabName[RandNumber]], MobPosition, MobTransform.rotation) as GameObject;
			ObjectWoman.SetActive(true);
			ObjectWoman.transform.parent = MobTransform;

			WomanAnimation	ObjectMonster = ObjectWoman.GetComponent<WomanAnimation>();
			
			// As for men, only non-negative IDs take fRushModeMonsterSpeed.
			if( nID > -1 )
				ObjectMonster.WomanWalkSpeed			= MainRootScript.fRushModeMonsterSpeed;			
				
			ObjectMonster.nMonsterID = nID;
		}
	}
	
//======================================================================================================================
	
	public void CreateMob( string tagName, int nID ) {

		// 원소 몇번에 몹을 만들지 확인
		string	strHouseNumber	= tagName.Remove( 0, 5 );

		int nHouseNumber = 0;
		// Uses the same five-character tag parse and MobObject or RushMobObject choice as the
		// other Create methods.
		if( Int32.TryParse( strHouseNumber, out nHouseNumber) == true )
		{
			string		SpawnObj;
			
			if( nID == -1 )
				SpawnObj = "MobObject";
			else
				SpawnObj = "RushMobObject";

			SpawnObj+= nHouseNumber.ToString();
			Transform	MobTransform = this.transform.FindChild( SpawnObj );
			Vector3		MobPosition = MobTransform.position;


			if( MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame )
			{
				// The tutorial zombie also starts its walk animation before the tutorial stop is
				// set.
				string			MobFullPath = strPath + TutorialScript.ZombiePrefabName;
				GameObject		MobObj = Instantiate( Resources.Load( MobFullPath ), MobPosition, MobTransform.rotation) as GameObject;
				MobObj.SetActive(true);
				MobObj.transform.parent = MobTransform;
				
				MobAnimation	MonsterMob = MobObj.GetComponent<MobAnimation>();
				MonsterMob.WalkPlay();
				MonsterMob.nMonsterID = nID;
				MonsterMob.StopTutorialAnimation(0.5f);
				return;
			}

			int nCurLevel = MainRootScript.nCurrentLevel;

			if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode )
				nCurLevel = MainRootScript.nBonusGameLevel;

			// RandNumber is drawn once and indexes MobPrefabName in both branches below.
			int RandNumber = Rand.Next( 0, MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName.Length );

			// 길막있는 몹은 바로 소환..
			if( nID == -1 )
			{
				// With nID -1 the mob spawns exactly on the spawn point, with no offset.
				GameObject		MobObj	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[RandNumber]], MobPosition, MobTransform.rotation) as GameObject;
				MobObj.SetActive(true);
				MobObj.transform.parent = MobTransform;   // 이동로드가 만들어지는곳에 부모를 정해준다.

				// The clone's tag decides which animation component is fetched: "MobChinese" uses
				// ChineseMobAnimation, and every other tag uses MobAnimation.
				if( MobObj.transform.tag == "MobChinese" )
				{
					ChineseMobAnimation	MonsterMob = MobObj.GetComponent<ChineseMobAnimation>();

					// The default walk speed is copied from the prefab's walk speed, and the
					// animation speed is reset to 1, before any bonus change.
					MonsterMob.ZombieDefaultWalkSpeed	= MonsterMob.ZombieWalkSpeed;
					MonsterMob.ZombieAnimationSpeed = 1f;

					// Bonus tuning applies only when the level is in bonus mode and
					// nBonusGameLevel equals nCurrentLevel; damage then rises by fDamageIncrease
					// on top of the prefab's value.
					if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode && MainRootScript.nBonusGameLevel == MainRootScript.nCurrentLevel )
					{
						MonsterMob.ZombieAnimationSpeed = MainRootScript.fRushModeChineseAnimationSpeed;
						MonsterMob.ZombieDefaultWalkSpeed	= MonsterMob.ZombieWalkSpeed;
						MonsterMob.MonsterHitDamage		+= MainRootScript.fDamageIncrease;
					}
					MonsterMob.nMonsterID = nID;
				}
				else
				{
					MobAnimation	MonsterMob = MobObj.GetComponent<MobAnimation>();
					
					if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode && MainRootScript.nBonusGameLevel == MainRootScript.nCurrentLevel )
					{
						MonsterMob.ZombieWalkSpeed		= MainRootScript.fRushModeMonsterSpeed;
						MonsterMob.MonsterHitDamage		+= MainRootScript.fDamageIncrease;
					}
					
					MonsterMob.nMonsterID = nID;
				}
			}
			else // 길을 막지 않는 몹은 약간 위치를 옆으로 이동..
			{
				// 몹 위치를 옆으로 가늘게 이동..
				int		nRand = Rand.Next( -9, 9 );  // 10은 안터짐....
				float	fRand = 0f;

				// nRand runs from -9 to 8 and becomes the tenths digit. For example, 5 gives "0.5"
				// and -3 gives "-0.3", so the x shift lies between -0.9 and 0.8 in steps of 0.1.
				// InvariantCulture keeps the dot as the decimal separator in any locale.
				if( nRand >= 0 )
				{
					string	strRand = string.Format("0.{0}", nRand);
					fRand = float.Parse(strRand, CultureInfo.InvariantCulture);
				}
				else
				{
					string	strRand = string.Format("-0.{0}", nRand*-1);
					fRand = float.Parse(strRand, CultureInfo.InvariantCulture);
				}

				// Only x moves; y, z and the rotation stay those of the spawn point.
				MobPosition.x += fRand;
				// 여기까지 몹 위치를 바꾸는 코드...

				GameObject		MobObj	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[RandNumber]], MobPosition, MobTransform.rotation) as GameObject;
				MobObj.SetActive(true);
				MobObj.transform.parent = MobTransform;  // 이동로드가 만들어지는곳에 부모를 정해준다.

				if( MobObj.transform.tag == "MobChinese" )
				{
					ChineseMobAnimation	MonsterMob		= MobObj.GetComponent<ChineseMobAnimation>();
					// Rush Chinese mobs always take the rush animation speed, not only in bonus
					// mode.
					MonsterMob.ZombieAnimationSpeed		= MainRootScript.fRushModeChineseAnimationSpeed;

					// Levels below 9 add 0.2 to the rush speed, and level 9 and later add 0.8. For
					// example, fRushModeMonsterSpeed 1.0 gives 1.2 or 1.8.
					if( MainRootScript.nCurrentLevel < 9 )
						MonsterMob.ZombieDefaultWalkSpeed	= MainRootScript.fRushModeMonsterSpeed + 0.2f;
					else
						MonsterMob.ZombieDefaultWalkSpeed	= MainRootScript.fRushModeMonsterSpeed + 0.8f;

					// Rush mobs gain fHealthIncrease on top of the prefab's HP, where bonus mobs
					// on the blocking path gain damage instead.
					MonsterMob.MonsterHP				+= MainRootScript.fHealthIncrease;
					MonsterMob.nMonsterID = nID;
				}
				else
				{
					MobAnimation	MonsterMob			= MobObj.GetComponent<MobAnimation>();
					MonsterMob.ZombieWalkSpeed			= MainRootScript.fRushModeMonsterSpeed;
					MonsterMob.MonsterHP				+= MainRootScript.fHealthIncrease;
					MonsterMob.nMonsterID = nID;
				}
			}
		}
	}

	
//======================================================================================================================

	public void CreateMobSetPosition( string tagName, Vector3 position, Quaternion rotation ) {

		// 원소 몇번에 몹을 만들지 확인
		string	strHouseNumber	= tagName.Remove( 0, 3 );

		// Here only the first three characters are dropped, and the child is always MobObject plus
		// the number. The mob is placed at the given position and rotation, not at the child's.
		int nHouseNumber = 0;
		if( Int32.TryParse( strHouseNumber, out nHouseNumber) == true )
		{
			string		SpawnObj	= "MobObject";
			SpawnObj+= nHouseNumber.ToString();

			int nCurLevel = MainRootScript.nCurrentLevel;

			if( MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BonusGameMode )
				nCurLevel = MainRootScript.nBonusGameLevel;

			int RandNumber = Rand.Next( 0, MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName.Length );

			GameObject		MobObj	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].MobPrefabName[RandNumber]], position, rotation ) as GameObject;

			MobObj.SetActive(true);

			Transform	MobTransform = this.transform.FindChild( SpawnObj );
			// If FindChild finds no child, assigning null leaves the clone at the scene root.
			MobObj.transform.parent = MobTransform;  // 이동로드가 만들어지는곳에 부모를 정해준다.

			if( MobObj.transform.tag == "MobChinese" )
			{
				ChineseMobAnimation	MonsterMob = MobObj.GetComponent<ChineseMobAnimation>();

				MonsterMob.ZombieAnimationSpeed = 1f;
				MonsterMob.ZombieDefaultWalkSpeed	= MonsterMob.ZombieWalkSpeed;
				// Clones made through this method are flagged with bRevival, for both component
				// types.
				MonsterMob.bRevival = true;
			}
			else
			{
				MobAnimation	MonsterMob = MobObj.GetComponent<MobAnimation>();
				MonsterMob.bRevival = true;
			}

		}
	}

//======================================================================================================================
	
	public void CreateGambleBoxSetPosition( Vector3 position, Quaternion rotation, int nBoxType ) {

		// nBoxType 0 spawns the common box, and any other value spawns the rare one. The clone is
		// given no parent.
		if( nBoxType == 0 )
		{
			GameObject		GambleBoxObj = Instantiate( DicGameMonsterPrefab[GambleboxPrefabName], position, rotation ) as GameObject;
			GambleBoxObj.SetActive(true);
		}
		else
		{
			GameObject		GambleBoxObj = Instantiate( DicGameMonsterPrefab[GambleboxRarePrefabName], position, rotation ) as GameObject;
			GambleBoxObj.SetActive(true);
		}


	}


//======================================================================================================================

	public void AttackBossMob()
	{
	}
	
//======================================================================================================================
	
	public bool CreateBossMob( string tagName ) {

		// 원소 몇번에 몹을 만들지 확인
		string	strHouseNumber	= tagName.Remove( 0, 5 );

		int nHouseNumber = 0;
		// Uses the same five-character tag parse, but always the MobObject child. The lookup needs
		// the level's BossMobPrefabName to have been cached by SetMonsterPrefab.
		if( Int32.TryParse( strHouseNumber, out nHouseNumber) == true )
		{
			string		SpawnObj	= "MobObject";
			SpawnObj+= nHouseNumber.ToString();
			Transform	MobTransform = this.transform.FindChild( SpawnObj );
			
			Vector3		MobPosition = MobTransform.position;
			
			GameObject		MobObj	= Instantiate( DicGameMonsterPrefab[MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMobPrefabName], MobPosition, MobTransform.rotation) as GameObject;
			MobObj.SetActive(true);
			MobObj.transform.parent = MobTransform;
			
			BossMobAnimation BossMonsterMob = MobObj.GetComponent<BossMobAnimation>();
			// Copies the per-level run-away damage from LevelDesign onto the boss.
			BossMonsterMob.BossMonsterRunAwayDamage = MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].BossMonsterRunAwayDamage;
			
			// Next(2, 6) gives a value from 2 to 5.
			BossMonsterMob.CryHitCount = Rand.Next( 2, 6 );  //보스몹에게 처음 소리지르는 판정이 나온다...


		}

		// Returns true in every case, including when the tag does not parse.
		return true;
	}
//======================================================================================================================	
	
	public bool HitMob( Transform MonsterTrans, float fDamage, bool bCri ) {

		// Returns true only when a zombie, Chinese mob or boss reports true from HitPlay; every
		// other path returns false.
		if( MonsterTrans == null )
			return false;

		// Men and women ignore fDamage and always play their death animation, and the box plays
		// its hit animation.
		if( MonsterTrans.tag == "MobMan" )
		{	
			ManAnimation MonsterMob = MonsterTrans.GetComponent<ManAnimation>();			

			MonsterMob.DiePlay();
			return false;
		}
		else if( MonsterTrans.tag == "MobWoman" )
		{	
			WomanAnimation MonsterMob = MonsterTrans.GetComponent<WomanAnimation>();
			MonsterMob.DiePlay();
			
			return false;
		}
		else if( MonsterTrans.tag == "MobGamblebox" )
		{			
			GambleBoxAnimation MonsterMob = MonsterTrans.GetComponent<GambleBoxAnimation>();
			MonsterMob.HitPlay(false);

			return false;
		}
		else if( MonsterTrans.tag == "MobBoss" )
		{			
			BossMobAnimation BossMonsterMob = MonsterTrans.GetComponent<BossMobAnimation>();

			// The boss branch tests the shared fCurrentBossMonsterHP on MainRoot, not a field of
			// the boss component. While that HP is above zero, HitPlay gets the damage, and a
			// false result ends in the critical or normal death chosen by bCri.
			if( MainRootScript.fCurrentBossMonsterHP > 0 )
			{
				if( BossMonsterMob.HitPlay(fDamage) == true )
					return true;
				
				if( bCri )
					BossMonsterMob.CriDiePlay();
				else
					BossMonsterMob.DiePlay();

				return false;
			}
			else if( bCri )
				BossMonsterMob.CriDiePlay();
			else
				BossMonsterMob.DiePlay();
				
			return false;
			
		}
		else if( MonsterTrans.tag == "MobChinese" )
		{
			ChineseMobAnimation ChineseMobAnimationScript = MonsterTrans.GetComponent<ChineseMobAnimation>();
			// If HP is already at 0 or below, the hit skips HitPlay and goes straight to the death
			// animation chosen by bCri.
			if( ChineseMobAnimationScript.MonsterHP > 0 )
			{	
				if( ChineseMobAnimationScript.HitPlay(fDamage) == true )
					return true;
			
				if( bCri )
					ChineseMobAnimationScript.CriDiePlay();
				else
					ChineseMobAnimationScript.DiePlay();
				return false;
			}
			else if( bCri )
				ChineseMobAnimationScript.CriDiePlay();
			else
				ChineseMobAnimationScript.DiePlay();

			return false;
		}
		else if( MonsterTrans.tag == "MobZombie" )
		{			
			MobAnimation MonsterMob = MonsterTrans.GetComponent<MobAnimation>();
			// Follows the same rule as the Chinese branch, checked against MobAnimation.MonsterHP.
			if( MonsterMob.MonsterHP > 0 )
			{	
				if( MonsterMob.HitPlay(fDamage) == true )
					return true;
				
				if( bCri )
					MonsterMob.CriDiePlay();
				else
					MonsterMob.DiePlay();
				return false;
			}
			else if( bCri )
				MonsterMob.CriDiePlay();
			else
				MonsterMob.DiePlay();
			
			return false;
		}
		else
			return false;
	}
}
