using UnityEngine;

/// <summary>
/// The logo and loading screen of the opening, on "LoadingObject".
/// </summary>
public class OpeningLoading : MonoBehaviour
{
	/// <summary>
	/// Set by OpeningCharacter once the walk is near the house: a tap then opens the door
	/// instead of showing the logo.
	/// </summary>
	[HideInInspector] public bool bLoadCancel;

	/// <summary>
	/// Set by OpeningCharacter when the logo and loading should show.
	/// </summary>
	[HideInInspector] public bool bLogoImage;

	public UISprite		LogoSprite;

	private bool		bLoadLevel;

	// Update is called once per frame
	void Update () 
	{
		// The logo has had a frame on screen: the main scene is loaded.
		if( bLoadLevel )
		{
			Application.LoadLevel("MainScene");
		}
		else if( bLogoImage )
		{
			bLoadLevel			= true;
			LogoSprite.enabled	= true;
		}
	}
}
