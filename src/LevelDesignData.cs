using UnityEngine;
using System;

/// <summary>
/// One level's design, filled in the Inspector (MainRoot.LevelDesign, 45 levels in five themes of
/// nine). OpenLevel and ShowHelpEvent come from the save file at runtime.
/// </summary>
[Serializable]
public class LevelDesignData
{
	[HideInInspector] public bool OpenLevel;
	[HideInInspector] public bool ShowHelpEvent;

	public bool BossMonster;
	public bool RushGameMode;
	public bool BonusGameMode;

	public int LevelMonsterCount;
	public float TimeAttackTimer;				// seconds
	public float BossMonsterHP;
	public float BossMonsterRunAwayDamage;		// damage the boss takes before it runs away

	/// <summary>
	/// File names under Prefabs/Monster/. An empty BossMobPrefabName loads no boss.
	/// </summary>
	public string BossMobPrefabName = "";
	public string[] MobPrefabName = new string[0];
	public string[] NPCManPrefabName = new string[0];
	public string[] NPCWomanPrefabName = new string[0];

	// Rush mode
	public int RM_DefaultMonsterCount;
	public int RM_MonsterIncrease;
	public float RM_MonsterSpeed;
	public float RM_ChineseAnimationSpeed;
	public float RM_SpeedIncrease;
	public float RM_MaxSpeed;
	public float RM_HealthIncrease;

	// Bonus mode
	public float BM_DamageIncrease;
	public int MaxOpenHouse;
	public int MaxOpenHouseIncrease;
	public int OpenHouseCount;
	public int OpenHouseCountIncrease;

	// Gamble box drop caps per level
	public int AllGambleBoxDropCount;
	public int RareGambleBoxDropCount;

	/// <summary>
	/// Sprite names of the wait screen's help pages, in page order. Empty means no help.
	/// </summary>
	public string[] HelpTextureName = new string[0];
}
