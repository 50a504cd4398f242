using UnityEngine;

/// <summary>
/// The opening's camera walk, on "Player_CamMove".
/// </summary>
public class OpeningPlayer : MonoBehaviour
{
	private OpeningCharacter	CharacterScript;

	public Animation		AnimationComponent;
	public AnimationClip	IdleClip;
	public AnimationClip	OpenDoorClip;

	/// <summary>
	/// True while the idle animation plays; OpeningCharacter waits for it before the door.
	/// </summary>
	[HideInInspector] public bool bIdlePlay;

	private bool			bOpenDoorPlay;
	private bool			bHoldCamera = true;

	// Use this for initialization
	void Start () 
	{
		GameObject		CharacterObj	= GameObject.Find("OpeningCharacter");
		CharacterScript					= CharacterObj.GetComponent<OpeningCharacter>();
	}

	// Update is called once per frame
	void Update () 
	{
		// Once the door clip has ended the character walks into the house.
		if( bOpenDoorPlay && !AnimationComponent.IsPlaying(OpenDoorClip.name) )
		{
			bOpenDoorPlay				= false;
			CharacterScript.bInHouse	= true;
		}
	}

	void LateUpdate() 
	{
		// The camera keeps the character in view until ReleaseCamera.
		if( bHoldCamera )
			this.transform.LookAt(CharacterScript.transform.position);
	}

	public void OpenDoorPlay()
	{
		bIdlePlay		= false;
		bOpenDoorPlay	= true;
		AnimationComponent.Play(OpenDoorClip.name);
	}

	public void ResetCamera()
	{
		// Back to the idle animation, ready for the next action.
		AnimationComponent.Play(IdleClip.name);
		bIdlePlay		= true;
	}

	public void ReleaseCamera()
	{
		bHoldCamera		= false;
	}
}
