using UnityEngine;

/// <summary>
/// One house's door, on the first child of "HouseObjectN". ProbHouseMain opens it for the mob it
/// lets out and closes it when that mob is gone.
/// </summary>
public class HouseProcess : MonoBehaviour
{
	public Animation		AnimationComponent;
	public AnimationClip	OpenClip;
	public AnimationClip	CloseClip;

	/// <summary>
	/// True while the door is opening, open or closing.
	/// </summary>
	[HideInInspector] public bool OpenDoor;

	/// <summary>
	/// True while the boss is in this house; the boss clears it when it leaves.
	/// </summary>
	[HideInInspector] public bool bBossMonster;

	private bool bCloseDoor;

	void Update()
	{
		// The door counts as open until the close clip has played out; only then can the house
		// open again.
		if(bCloseDoor && !AnimationComponent.IsPlaying(CloseClip.name))
		{
			bCloseDoor = false;
			OpenDoor = false;
		}
	}

	public void OpenDoorPlay()
	{
		OpenDoor = true;
		bCloseDoor = false;
		AnimationComponent.Play(OpenClip.name);
	}

	/// <summary>
	/// Does nothing on a door that is already shut or closing.
	/// </summary>
	public void CloseDoorPlay()
	{
		if(!OpenDoor || bCloseDoor)
			return;

		bCloseDoor = true;
		AnimationComponent.Play(CloseClip.name);
	}

	/// <summary>
	/// Shuts the door at once, without the clip, for a level that ends or restarts.
	/// </summary>
	public void Release()
	{
		AnimationComponent.Stop();
		bCloseDoor = false;
		OpenDoor = false;
		bBossMonster = false;
	}
}
