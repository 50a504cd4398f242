using UnityEngine;

/// <summary>
/// The houses of a rush level, on "RushHouseAnimation". A rush mob calls DestroyMonster with its
/// nMonsterID when it leaves the field.
/// </summary>
public class RushProbHouseMain : MonoBehaviour
{
	public void DestroyMonster( int nMonsterID )
	{
	}
}
