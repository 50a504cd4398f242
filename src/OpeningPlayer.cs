using UnityEngine;

/// <summary>
/// The opening's camera walk, on "Player_CamMove".
/// </summary>
public class OpeningPlayer : MonoBehaviour
{
	/// <summary>
	/// True while the idle animation plays; OpeningCharacter waits for it before the door.
	/// </summary>
	[HideInInspector] public bool bIdlePlay;

	public void OpenDoorPlay()
	{
	}

	public void ResetCamera()
	{
	}

	public void ReleaseCamera()
	{
	}
}
