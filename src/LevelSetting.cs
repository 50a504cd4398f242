/// <summary>
/// Slot and star counts of one theme page on the level select screen. Callers cast the members
/// to int.
/// </summary>
public enum LevelSetting
{
	LevelCount			= 9,
	LevelGoldStarCount	= 3,
}
