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
}
