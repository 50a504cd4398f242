/*
 * Plays short interface and game sound effects through one shared AudioSource. Start must run
 * first to fetch the option manager from the MainRoot object. After that, each public method
 * returns at once while FX_Play is off; otherwise it loads its clip from Resources by enum name
 * under strPath and plays it. Every call assigns the same source's clip, so a new sound cuts off
 * the one still playing.
 */
using UnityEngine;

public class GUISound : MonoBehaviour
{
	/// <summary>
	/// Resources.Load path prefix. The clip name appended to it is the enum member's text, so the
	/// folder must hold assets with exactly those names.
	/// </summary>
	private const string strPath = "Sound/GUISound/";

	private GameOptionManager OptionManagerScript;

	public AudioSource audioSource;
	/// <summary>
	/// Keeps only the last clip loaded, because SetGUISoundClip overwrites it on every call.
	/// </summary>
	private AudioClip SoundClip;

	/// <summary>
	/// Member names are used verbatim as asset names, so renaming one means renaming the matching
	/// asset. Star_1 to Star_3 must stay consecutive and in this order for ScoreStarSound's offset
	/// arithmetic.
	/// </summary>
	private enum GUISoundNameList
	{
		Rock_Click,
		Rock_EquipClick,
		Maingame_Button_Click,
		ItemGet,
		CancelSound,
		GoldPurchase,
		CrystalPurchase,
		UpgradePurchase,
		OpenGambleBox,
		GetRewardGold,
		GetRewardCrystal,
		NewStamp,
		skeleton_smile,
		bossskeleton_smile,
		skeleton_die,
		SkillCleanse,
		SkillTimer,
		SkillPotion,
		Star_1,
		Star_2,
		Star_3,
	};

	/// <summary>
	/// Every play method needs this lookup done first, so none should be called before Start runs.
	/// </summary>
	void Start () 
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		OptionManagerScript = MainRoot.GetComponent<GameOptionManager>();
	}

	public void PlayMainSceneGUIClickSound()
	{
		// FX_Play is checked on each call, so toggling the effects option takes effect on the next
		// sound.
		if(!OptionManagerScript.FX_Play)
			return;

		audioSource.clip = SetGUISoundClip(GUISoundNameList.Rock_Click);
		audioSource.Play();
	}

	public void PlayMainSceneGUIEquipClickSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.Rock_EquipClick);
		audioSource.Play();
	}

	public void PlayMainGameClickSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;

		audioSource.clip = SetGUISoundClip(GUISoundNameList.Maingame_Button_Click);
		audioSource.Play();
	}

	public void ItemGetSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.ItemGet);
		audioSource.Play();
	}

	public void CancelSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.CancelSound);
		audioSource.Play();
	}

	public void GoldPurchaseSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.GoldPurchase);
		audioSource.Play();
	}

	public void CrystalPurchaseSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.CrystalPurchase);
		audioSource.Play();
	}

	public void UpgradePurchaseSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.UpgradePurchase);
		audioSource.Play();
	}

	public void OpenGambleBoxSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.OpenGambleBox);
		audioSource.Play();
	}

	public void GetRewardGoldSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.GetRewardGold);
		audioSource.Play();
	}

	public void GetRewardCrystalSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.GetRewardCrystal);
		audioSource.Play();
	}

	public void NewStampSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.NewStamp);
		audioSource.Play();
	}
	
	public void SkeletonSmileSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.skeleton_smile);
		audioSource.Play();
	}
	
	public void BossSkeletonSmileSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.bossskeleton_smile);
		audioSource.Play();
	}
	
	public void BossSkeletonDieSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.skeleton_die);
		audioSource.Play();
	}

	/// <summary>
	/// nType is added to Star_1's value, so 0 plays Star_1 and 2 plays Star_3.
	/// </summary>
	public void ScoreStarSound(int nType)
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip((GUISoundNameList)((int)GUISoundNameList.Star_1 + nType));
		audioSource.Play();
	}

	public void SkillCleanseSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillCleanse);
		audioSource.Play();
	}
	
	public void SkillTimerSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillTimer);
		audioSource.Play();
	}
	
	public void SkillPotionSound()
	{
		if(!OptionManagerScript.FX_Play)
			return;
		
		audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillPotion);
		audioSource.Play();
	}

	/// <summary>
	/// Converting the enum to a string gives the member name, so Star_2 loads
	/// Sound/GUISound/Star_2. Nothing is cached per name, and each play reloads the clip through
	/// Resources.
	/// </summary>
	private AudioClip SetGUISoundClip (GUISoundNameList SelectClipName)
	{
		SoundClip = Resources.Load (strPath + SelectClipName, typeof (AudioClip)) as AudioClip;
		return SoundClip;
	}
}
