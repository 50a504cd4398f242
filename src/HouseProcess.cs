using UnityEngine;

/// <summary>
/// One house's door, on the first child of "HouseObjectN".
/// </summary>
public class HouseProcess : MonoBehaviour
{
	/// <summary>
	/// True while the door is opening, open or closing.
	/// </summary>
	[HideInInspector] public bool OpenDoor;

	/// <summary>
	/// True while the boss is in this house; the boss clears it when it leaves.
	/// </summary>
	[HideInInspector] public bool bBossMonster;
}
