/*
 * Drives one gamble box dropped on the field. Start looks up the shared managers, subscribes to
 * the player's item-use and the main game's state events, and plays the drop. A hit either stores
 * BoxType in the first empty slot of the gamble manager's temporary box list and destroys the box,
 * or, when that list is full, plays a cancel animation and shows the box message. Every path that
 * destroys the box first unsubscribes through ReleaseEvent.
 */
using UnityEngine;

public class GambleBoxAnimation : MonoBehaviour 
{
	private MainRoot MainRootScript;
	private GambleManager gambleManagerScript;
	private PlayerManager PlayerScript;
	private GameOptionManager OptionManagerScript;
	private UIMainGame UIMainGameScript;

	public Collider MonsterCollider;
	public Animation AnimationComponent;
	public AnimationClip DropClip;
	public AnimationClip CancelClip;

	public AudioSource audioSource;
	public AudioClip DropBoxSoundClip;

	/// <summary>
	/// True from a hit's cancel animation until Update sees that clip stop, and HitPlay ignores
	/// hits in the meantime.
	/// </summary>
	private bool bCancelAni = false;
	public int BoxType = 1;

	// Use this for initialization
	void Start () 
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		gambleManagerScript = MainRoot.GetComponent<GambleManager>();
		OptionManagerScript = MainRoot.GetComponent<GameOptionManager>();

		GameObject GameGUI = GameObject.Find("MainGameGUI");
		UIMainGameScript = GameGUI.GetComponent<UIMainGame>();

		GameObject PlayerObj = GameObject.Find("Player");	
		PlayerScript = PlayerObj.GetComponent<PlayerManager>();
		PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);

		DropPlay();
	}

	/// <summary>
	/// Removal with fresh delegates works because delegate equality compares target and method.
	/// Without it, the player and main root would keep calling into a destroyed box.
	/// </summary>
	public void ReleaseEvent()
	{
		PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}

	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		// Leaving the level (None), Success and Failed all remove any box still on the field.
		if(reason == MainRoot.MainGameEventChangeReason.None || reason == MainRoot.MainGameEventChangeReason.Success || reason == MainRoot.MainGameEventChangeReason.Failed)
		{
			if(this.gameObject != null)
			{
				ReleaseEvent();
				Destroy(this.gameObject);
			}
		}
	}

	private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
	{
		// On a grenade, the box plays its cancel animation without being collected.
		if(reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
		{
			HitPlay(true);
		}
	}

	void Update () 
	{
		// The collider stays off while the drop clip plays and comes back on once it ends.
		if(MonsterCollider.enabled == false)
		{
			if(!AnimationComponent.IsPlaying(DropClip.name))
				MonsterCollider.enabled = true;
		}

		if(bCancelAni == true)
		{
			if(!AnimationComponent.IsPlaying(CancelClip.name))
				bCancelAni = false;
		}
	}

	public void DropPlay()
	{
		DropBoxItemSound();

		MonsterCollider.enabled = false;
		AnimationComponent.Play(DropClip.name);
	}

	public void HitPlay(bool bGrenade)
	{
		if(!bCancelAni)
		{
			// The grenade path only plays the sound and the cancel clip, and stores nothing.
			if(bGrenade == true)
			{
				DropBoxItemSound();
				AnimationComponent.Play(CancelClip.name);
				return;
			}

			// A zero in TempOwnedBox marks a free slot, and nOwnedBox rises with each slot filled.
			// With MaxGambleBoxCount 3 and two owned, the first zero slot gets BoxType and the
			// count becomes 3.
			if(gambleManagerScript.nOwnedBox < gambleManagerScript.MaxGambleBoxCount)
			{
				for(var i=0; i<gambleManagerScript.MaxGambleBoxCount; i++)
				{
					if(gambleManagerScript.TempOwnedBox[i] == 0)
					{
						gambleManagerScript.TempOwnedBox[i] = BoxType;
						break;
					}
				}

				GameObject GUISound = GameObject.Find("GUISound");
				GUISound guiSoundScript = GUISound.GetComponent<GUISound>();	
				guiSoundScript.ItemGetSound();
				
				gambleManagerScript.nOwnedBox++;
				bCancelAni = true;

				ReleaseEvent();
				Destroy(this.gameObject);
			}
			else
			{
				DropBoxItemSound();
				bCancelAni = true;
				AnimationComponent.Play(CancelClip.name);
				UIMainGameScript.SetBoxMessage();
			}
		}
	}

	public void DropBoxItemSound()
	{
		if(OptionManagerScript.FX_Play)
		{
			audioSource.clip = DropBoxSoundClip;
			audioSource.Play();
		}
	}
}
