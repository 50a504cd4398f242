/// <summary>
/// Hero indices used by the item store, in the order of MainRoot.CharacterList.
/// </summary>
public class GameCharacterInfo
{
	public enum CharacterInfomation
	{
		Cowboy,
		Rambo,
		Yangyang,
		Indiana,
		Lee
	}
}
