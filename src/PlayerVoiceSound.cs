/*
 * Plays the player's damage voice on the assigned AudioSource, but only while effects are switched
 * on in the game options. Start caches MainRoot and its GameOptionManager and subscribes to scene
 * changes. PlayDamageVoiceSound loads the clip from Resources on every play and keeps the last one
 * in SoundClip.
 */
using UnityEngine;

public class PlayerVoiceSound : MonoBehaviour {
	private const string strPath = "Sound/player/";
	
	private GameOptionManager OptionManagerScript;
	private MainRoot MainRootScript;
	AudioClip SoundClip = null;
	
	/// <summary>
	/// The clip is loaded by member name, so PC_DamageVoice becomes the Resources path
	/// Sound/player/PC_DamageVoice.
	/// </summary>
	private enum PlayerVoiceSoundNameList : int {
		PC_DamageVoice = 0
	}
	public AudioSource audioSource;

	// Use this for initialization
	void Start () {
		GameObject objRoot = GameObject.Find("MainRoot");
		MainRootScript = objRoot.GetComponent<MainRoot>();
		OptionManagerScript = objRoot.GetComponent<GameOptionManager>();
		
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
	}

	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch (reason) {
		// None and the three selection scenes drop the cached clip reference; other scenes keep
		// it.
		case MainRoot.SceneEventChangeReason.None:				
		case MainRoot.SceneEventChangeReason.MainSelectScene:
		case MainRoot.SceneEventChangeReason.ThemaSelectScene:
		case MainRoot.SceneEventChangeReason.LevelSelectScene:
			if(SoundClip != null)
			{
				SoundClip = null;
			}
			break;
		}
	}
	
	public void PlayDamageVoiceSound()
	{
		if(OptionManagerScript.FX_Play)
		{
			audioSource.clip = SetGUISoundClip(PlayerVoiceSoundNameList.PC_DamageVoice);
			audioSource.Play();
		}
	}
	
	AudioClip SetGUISoundClip(PlayerVoiceSoundNameList SelectClipName)		
	{
		SoundClip = Resources.Load(strPath + SelectClipName.ToString(), typeof(AudioClip)) as AudioClip;	
		
		return SoundClip;
	}
}
