using UnityEngine;

/// <summary>
/// A second interface AudioSource, next to GUISound's, for the looping gold count of the result
/// screens. It runs under GUISound's one-shot sounds without being cut off by them.
/// </summary>
public class AddGUISound : MonoBehaviour
{
	private const string strPath = "Sound/GUISound/";

	private GameOptionManager OptionManagerScript;

	public AudioSource audioSource;
	private AudioClip SoundClip;

	/// <summary>
	/// Each member name is also the clip file name under strPath.
	/// </summary>
	private enum AddGUISoundNameList
	{
		GoldScoring,
	};

	void Start () 
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		OptionManagerScript = MainRoot.GetComponent<GameOptionManager>();
	}

	/// <summary>
	/// Loops until GoldScoringStopSound. Nothing plays while FX_Play is off.
	/// </summary>
	public void GoldScoringPlaySound()
	{
		if(!OptionManagerScript.FX_Play)
			return;

		audioSource.clip = SetAddGUISoundClip(AddGUISoundNameList.GoldScoring);
		audioSource.loop = true;
		audioSource.Play();
	}

	/// <summary>
	/// Safe to call when nothing is playing.
	/// </summary>
	public void GoldScoringStopSound()
	{
		audioSource.Stop();
		audioSource.loop = false;
	}

	private AudioClip SetAddGUISoundClip (AddGUISoundNameList SelectClipName)
	{
		SoundClip = Resources.Load (strPath + SelectClipName, typeof (AudioClip)) as AudioClip;
		return SoundClip;
	}
}
