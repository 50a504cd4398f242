/*
 * Spawns the selected hero prefab under this object and fills its PlayerAnimation stats from
 * character growth and equipped weapons. It also routes item slot presses to skill effects. Awake
 * caches the MainRoot, DataScriptObject, MainGameGUI and GUISound components and subscribes to
 * MainRoot's main-game events, which it turns into warning events for its own listeners. Until
 * CreateCharacter runs, and after DestoryCharacter, the hero-facing calls skip the hero or return
 * defaults. Skill use spends charges in the shared item data and then asks the main game UI to
 * refresh the item slots.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
	/// <summary>
	/// Prefab names are appended to this path, so the member names of CharacterPrefabNameList must
	/// match asset names under Resources/Prefabs/Player.
	/// </summary>
	private const string strPath = "Prefabs/Player/";
	
	private MainRoot MainRootScript;
	private GameItemDataScript itemDataScript;
	private CharacterStateScript CharacterState;
    private UIMainGame UIMainGameScript;
	private TutorialManager TutorialScript;
	private GUISound GUISoundScript;
	/// <summary>
	/// The spawned hero, or null before CreateCharacter and after DestoryCharacter; each method
	/// that touches the hero checks it first.
	/// </summary>
	private GameObject InstancePlayer = null;
	
	/// <summary>
	/// Only the member names are used, through ToString, so these numeric values need not match the
	/// stat slots used in CreateCharacter.
	/// </summary>
	private enum CharacterPrefabNameList : int {
		PC_Cowboy = 0,
		PC_Bruce = 1,
		PC_Exorcist = 2,
		PC_Rambo = 3,
		PC_Indiana = 4
	}
	
	/// <summary>
	/// Scene objects are found by name, so MainRoot, DataScriptObject, MainGameGUI and GUISound
	/// must exist when this wakes; a missing one throws on the GetComponent call that follows.
	/// </summary>
	void Awake () {
		GameObject objRoot = GameObject.Find("MainRoot");
		MainRootScript = objRoot.GetComponent<MainRoot>();
		TutorialScript = objRoot.GetComponent<TutorialManager>();
		
		GameObject objManager = GameObject.Find("DataScriptObject");
		CharacterState = objManager.GetComponent<CharacterStateScript>();
		itemDataScript = objManager.GetComponent<GameItemDataScript>();
        
        GameObject objMainGameGUI = GameObject.Find("MainGameGUI");
        UIMainGameScript = objMainGameGUI.GetComponent<UIMainGame>();
		
		GameObject objGUISound = GameObject.Find("GUISound");
		GUISoundScript = objGUISound.GetComponent<GUISound>();
		
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}
	
	/// <summary>
	/// Reads MainRoot's current MainGameEventReason rather than the reason argument: a normal wait
	/// start raises DefaultLevel, a rush wait start raises WarningLevel, and any other phase raises
	/// nothing.
	/// </summary>
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartWait)				
			OnActiveWarningEventChanged(WarningEventReason.DefaultLevel);
		else if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushWait)
			OnActiveWarningEventChanged(WarningEventReason.WarningLevel);
	}
	
	/// <summary>
	/// Each case loads the prefab, spawns it at this object's position and rotation as a child,
	/// then fills stats from one character slot. HP is base health plus the health bonus. Damage is
	/// base damage plus the damage bonus plus the equipped weapon damage. Critical chance is base
	/// chance plus weapon chance. A character not listed in the switch creates nothing.
	/// </summary>
	public void CreateCharacter()
	{
		// Stat slots are Cowboy 0, Rambo 1, Exorcist 2, Indiana 3 and BruceLee 4, which differ
		// from the prefab enum values.
		switch(MainRootScript.SelectedCharacter)
		{
		case MainRoot.CharacterList.Cowboy:
			InstancePlayer = Instantiate(Resources.Load(strPath + CharacterPrefabNameList.PC_Cowboy.ToString(), typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			InstancePlayer.transform.parent = transform;
			
			PlayerAnimation CowboyInstance = InstancePlayer.GetComponent<PlayerAnimation>();
			CowboyInstance.DefaultCharacterHP = CharacterState.CharacterState[0].DefaultHealth + CharacterState.GetHealthIncrease(0);
			CowboyInstance.MonsterDamage = CharacterState.CharacterState[0].DefaultDamage + 
																			CharacterState.GetDamageIncrease(0) + 
																			itemDataScript.GetWeaponDamage(0, itemDataScript.WeaponInfomation[0].SelectedWeapon1);
			CowboyInstance.CriticalChance = CharacterState.CharacterState[0].DefaultCriChance + 
																			itemDataScript.GetWeaponCriChance(0, itemDataScript.WeaponInfomation[0].SelectedWeapon1);
			// Cowboy's critical multiplier is 1.4 while the others use 1.5, so a damage of 20
			// gives 28 here and 30 for the rest.
			CowboyInstance.MonsterCriticalDamage = CowboyInstance.MonsterDamage * 1.4f;
			// The speed is the speed-up factor itself, since it is only multiplied by 1.0.
			CowboyInstance.fDefaultSpeed = 1.0f * CharacterState.GetSpeedUpIncrease(0);
			// The three setter calls run only after every stat field on the instance has been
			// assigned.
			CowboyInstance.SetAttackSpeed();
			CowboyInstance.SetMaterialTexture();
			
			CowboyInstance.SetCriChance();
			
			break;
		case MainRoot.CharacterList.Rambo:
			InstancePlayer = Instantiate(Resources.Load(strPath + CharacterPrefabNameList.PC_Rambo.ToString(), typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			InstancePlayer.transform.parent = transform;
			
			PlayerAnimation RamboInstance = InstancePlayer.GetComponent<PlayerAnimation>();
			RamboInstance.DefaultCharacterHP = CharacterState.CharacterState[1].DefaultHealth + CharacterState.GetHealthIncrease(1);
			RamboInstance.MonsterDamage = CharacterState.CharacterState[1].DefaultDamage + CharacterState.GetDamageIncrease(1) +
																			itemDataScript.GetWeaponDamage(1, itemDataScript.WeaponInfomation[1].SelectedWeapon1);
			RamboInstance.CriticalChance = CharacterState.CharacterState[1].DefaultCriChance + 
																			itemDataScript.GetWeaponCriChance(1, itemDataScript.WeaponInfomation[1].SelectedWeapon1);
			RamboInstance.MonsterCriticalDamage = RamboInstance.MonsterDamage * 1.5f;
			RamboInstance.fDefaultSpeed = 1.0f * CharacterState.GetSpeedUpIncrease(1);
			RamboInstance.SetAttackSpeed();
			RamboInstance.SetMaterialTexture();
			
			RamboInstance.SetCriChance();
			
			break;
		case MainRoot.CharacterList.Exorcist:
			InstancePlayer = Instantiate(Resources.Load(strPath + CharacterPrefabNameList.PC_Exorcist.ToString(), typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			InstancePlayer.transform.parent = transform;
			
			PlayerAnimation PriestInstance = InstancePlayer.GetComponent<PlayerAnimation>();
			PriestInstance.DefaultCharacterHP = CharacterState.CharacterState[2].DefaultHealth + CharacterState.GetHealthIncrease(2);
			// Exorcist adds the damage of both weapon slots; for example, base 10, bonus 2 and
			// weapons 5 and 3 give 20.
			PriestInstance.MonsterDamage = CharacterState.CharacterState[2].DefaultDamage + CharacterState.GetDamageIncrease(2) + 
																			itemDataScript.GetWeaponDamage(2, itemDataScript.WeaponInfomation[2].SelectedWeapon1) + 
																			itemDataScript.GetWeaponDamage(2, itemDataScript.WeaponInfomation[2].SelectedWeapon2);
			// Critical chance likewise adds the chances of both weapons.
			PriestInstance.CriticalChance = CharacterState.CharacterState[2].DefaultCriChance +
																			itemDataScript.GetWeaponCriChance(2, itemDataScript.WeaponInfomation[2].SelectedWeapon1) + 
																			itemDataScript.GetWeaponCriChance(2, itemDataScript.WeaponInfomation[2].SelectedWeapon2);
			PriestInstance.MonsterCriticalDamage = PriestInstance.MonsterDamage * 1.5f;				
			PriestInstance.fDefaultSpeed = 1.0f * CharacterState.GetSpeedUpIncrease(2);
			PriestInstance.SetAttackSpeed();
			PriestInstance.SetMaterialTexture();
			
			PriestInstance.SetCriChance();
			break;
		case MainRoot.CharacterList.Indiana:
			InstancePlayer = Instantiate(Resources.Load(strPath + CharacterPrefabNameList.PC_Indiana.ToString(), typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			InstancePlayer.transform.parent = transform;
			
			PlayerAnimation IndianaInstance = InstancePlayer.GetComponent<PlayerAnimation>();
			IndianaInstance.DefaultCharacterHP = CharacterState.CharacterState[3].DefaultHealth + CharacterState.GetHealthIncrease(3);
			// Indiana also carries two weapons, so both slots add damage and critical chance, as
			// with the Exorcist.
			IndianaInstance.MonsterDamage = CharacterState.CharacterState[3].DefaultDamage + CharacterState.GetDamageIncrease(3) +
															itemDataScript.GetWeaponDamage(3, itemDataScript.WeaponInfomation[3].SelectedWeapon1) + 
															itemDataScript.GetWeaponDamage(3, itemDataScript.WeaponInfomation[3].SelectedWeapon2);
			IndianaInstance.CriticalChance = CharacterState.CharacterState[3].DefaultCriChance +
															itemDataScript.GetWeaponCriChance(3, itemDataScript.WeaponInfomation[3].SelectedWeapon1) + 
															itemDataScript.GetWeaponCriChance(3, itemDataScript.WeaponInfomation[3].SelectedWeapon2);
			IndianaInstance.MonsterCriticalDamage = IndianaInstance.MonsterDamage * 1.5f;				
			IndianaInstance.fDefaultSpeed = 1.0f * CharacterState.GetSpeedUpIncrease(3);
			IndianaInstance.SetAttackSpeed();
			IndianaInstance.SetMaterialTexture();
			
			IndianaInstance.SetCriChance();
			break;	
		case MainRoot.CharacterList.BruceLee:
			InstancePlayer = Instantiate(Resources.Load(strPath + CharacterPrefabNameList.PC_Bruce.ToString(), typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			InstancePlayer.transform.parent = transform;
			
			PlayerAnimation BruceInstance = InstancePlayer.GetComponent<PlayerAnimation>();
			BruceInstance.DefaultCharacterHP = CharacterState.CharacterState[4].DefaultHealth + CharacterState.GetHealthIncrease(4);
			BruceInstance.MonsterDamage = CharacterState.CharacterState[4].DefaultDamage + CharacterState.GetDamageIncrease(4) + 
															itemDataScript.GetWeaponDamage(4, itemDataScript.WeaponInfomation[4].SelectedWeapon1);
			BruceInstance.CriticalChance = CharacterState.CharacterState[4].DefaultCriChance + 
															itemDataScript.GetWeaponCriChance(4, itemDataScript.WeaponInfomation[4].SelectedWeapon1);
			BruceInstance.MonsterCriticalDamage = BruceInstance.MonsterDamage * 1.5f;
			BruceInstance.fDefaultSpeed = 1.0f * CharacterState.GetSpeedUpIncrease(4);
			BruceInstance.SetAttackSpeed();
			BruceInstance.SetMaterialTexture();
			
			BruceInstance.SetCriChance();
			break;
		}
	}
	
	/// <summary>
	/// Resets the hero without removing it: Release clears its state and it returns to the default
	/// animation.
	/// </summary>
	public void Release()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			PlayerAni.Release();
			PlayerAni.DefaultAnimation();
		}
	}
	
	/// <summary>
	/// Fully removes the hero: it is released, its events are unhooked, the object is destroyed and
	/// the reference cleared, so a second call does nothing.
	/// </summary>
	public void DestoryCharacter()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			PlayerAni.Release();
			PlayerAni.ReleaseEvent();
			Destroy(InstancePlayer);
			InstancePlayer = null;
		}
	}
	
	/// <summary>
	/// Returns the hero's speed factor, or 1.0 when no hero exists.
	/// </summary>
	public float CharacterSpeed(){
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			return  PlayerAni.fDefaultSpeed;
		}
		return 1.0f;
	}
	
	/// <summary>
	/// Reports the hero's bLose flag; false when no hero exists.
	/// </summary>
	public bool LoseAnimation(){
		if(InstancePlayer != null)
		{	
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			return  PlayerAni.bLose;
		}
		return false;
	}
	
	/// <summary>
	/// Slot 0 fires a skill during a normal or rush game and plays the tutorial skill during the
	/// tutorial game; in any other phase the press is ignored.
	/// </summary>
	public void ItemSlot1Click()
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame  || 
			MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushGame)
			UseSkill(0);
		else if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartTutorialGame)
			UseTutorialSkill();
	}
	
	/// <summary>
	/// Slot 1 has no tutorial use and works only during a normal or rush game.
	/// </summary>
	public void ItemSlot2Click()
	{
		if(MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame || 
			MainRootScript.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartRushGame)
			UseSkill(1);
	}
	
	/// <summary>
	/// These only raise the item-use event; any effect comes from the subscribed listeners.
	/// </summary>
	public void GrenadeUse()
	{
		OnActiveGameItemUseEventChanged(GameItemUseEventReason.GrenadeUse);
	}
	
	public void StopTimerUse()
	{
		OnActiveGameItemUseEventChanged(GameItemUseEventReason.StopTimerUse);
	}
	
	/// <summary>
	/// Tutorial grenade: its damage comes from skill item 0, no charge is spent, and the tutorial
	/// step is marked as used even if the throw is refused or no hero exists.
	/// </summary>
	public void UseTutorialSkill()
	{	
		MainRootScript.fCurrentGrenadeDamage = itemDataScript.SkillItemInfomation[0].Damage;
		
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			PlayerAni.ThrowPlay();
		}
			
			TutorialScript.enTutorialEvent = TutorialManager.TutorialEvent.TutorialSkillUsed;
			UIMainGameScript.SetTutorialUsedItemTexture();
	}
	
	/// <summary>
	/// Uses the item equipped in slot nSkill (the callers pass 0 or 1). SelectedGameItem maps a
	/// slot to an index into SkillItemInfomation, and -1 means empty. The kind of item is decided
	/// by the first matching field, in this order: damage, stop timer, purge, attack speed, health
	/// potion.
	/// </summary>
	public void UseSkill(int nSkill)
	{
		// An empty slot does nothing, not even a texture refresh.
		if(itemDataScript.SelectedGameItem[nSkill] >= 0)
		{
			// An inactive item is not used, but the slot textures are still refreshed below.
			if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].bActive == true)
			{	
				if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].nCount > 0)
				{	
					// The damage is written to MainRoot before ThrowPlay is asked, and it stays
					// written even if the throw is refused.
					if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].Damage > 0){
						MainRootScript.fCurrentGrenadeDamage = itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].Damage;
						
						if(InstancePlayer != null)
						{
							PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
							// A hero still throwing or using the stopwatch refuses it, and the
							// charge is kept.
							if(!PlayerAni.ThrowPlay())
								return;
						}
					}
					else if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].StopTimer > 0){
						// The stop duration goes to MainRoot the same way; a refused stopwatch
						// returns before spending a charge or refreshing textures.
						MainRootScript.fCurrentMobStopTimer = itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].StopTimer;
						
						if(InstancePlayer != null)
						{
							PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
							if(!PlayerAni.StopwatchPlay())
								return;
						}
					}
					else if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].PurgeActive){
						// Purge, attack speed and potion items have no refusal check, so they
						// always spend a charge below, even when no hero exists to receive the
						// effect.
						if(InstancePlayer != null)
						{	
							PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
							PlayerAni.UpdatePurge();
							
							GUISoundScript.SkillCleanseSound();
						}
					}
					else if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].AttackSpeedValue > 0){
						float AttackSpeedValue = itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].AttackSpeedValue;
						if(InstancePlayer != null)
						{
							PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
							PlayerAni.UpdateAttackSpeedIncrease(AttackSpeedValue);
						}
					}
					else if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].HealthPosionRate > 0)
					{
						if(InstancePlayer != null)
						{
							PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
							PlayerAni.PosionRate(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].HealthPosionRate);
							
							GUISoundScript.SkillPotionSound();
						}
					}
					// A charge is spent only on paths that were not refused; for example, 2
					// charges become 1 and the item stays equipped.
					itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].nCount--;
					
					// When the last charge is used, the item is deactivated, its index moves into
					// ReleaseGameItem for the same slot, and the slot is emptied.
					if(itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].nCount <= 0)
					{
						itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].nCount = 0;
						itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].bActive = false;
						
						itemDataScript.ReleaseGameItem[nSkill] = itemDataScript.SelectedGameItem[nSkill];
						itemDataScript.SelectedGameItem[nSkill] = -1;
					}
				}
				else
				{
					// An active item with no charges left is cleared the same way, without any
					// effect being played.
					itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].nCount = 0;
					itemDataScript.SkillItemInfomation[itemDataScript.SelectedGameItem[nSkill]].bActive = false;
					
					itemDataScript.ReleaseGameItem[nSkill] = itemDataScript.SelectedGameItem[nSkill];
					itemDataScript.SelectedGameItem[nSkill] = -1;
				}
			}
			
			// Asks the main game UI to refresh the item slot textures after any path that reaches
			// here.
			UIMainGameScript.SetItemTexture();
		}
	}
	
	/// <summary>
	/// Raises the item-use event; with no subscribers it does nothing.
	/// </summary>
	public void OnActiveGameItemUseEventChanged(GameItemUseEventReason reason){
		if (ActiveGameItemUseEventChanged != null) 
		{
			ActiveGameItemUseEventChanged(this, reason);
		}		
	}
	
	/// <summary>
	/// Raises the warning event the same way, and does nothing when no one has subscribed.
	/// </summary>
	public void OnActiveWarningEventChanged(WarningEventReason reason){
		if (ActiveWarningEventChanged != null) 
		{
			ActiveWarningEventChanged(this, reason);
		}		
	}
	
	/// <summary>
	/// Returns the HP assigned at creation, or 0 when no hero exists.
	/// </summary>
	public float GetDefaultCharacterHP()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			return PlayerAni.DefaultCharacterHP;
		}
		
		return 0.0f;
	}
		
	/// <summary>
	/// Starts the hero's waiting animation when a hero exists.
	/// </summary>
	public void CharacterWaitAniPlay()
	{
		if(InstancePlayer != null)
		{
			PlayerAnimation PlayerAni = InstancePlayer.GetComponent<PlayerAnimation>();
			PlayerAni.WaitPlay();
		}
	}
	
	/// <summary>
	/// Passed to item-use listeners; GrenadeUse and StopTimerUse are raised by the methods of the
	/// same names.
	/// </summary>
	public enum GameItemUseEventReason{
		GrenadeUse,
		StopTimerUse,
		ItemSlot3Use
	}
	
	public delegate void ItemUseEventHandler(object sender,GameItemUseEventReason reason);	
	public event ItemUseEventHandler ActiveGameItemUseEventChanged;
	
	/// <summary>
	/// DefaultLevel is raised at a normal wait start and WarningLevel at a rush wait start.
	/// </summary>
	public enum WarningEventReason{
		DefaultLevel,
		WarningLevel
	}
	
	public delegate void WarningEventHandler(object sender,WarningEventReason reason);	
	public event WarningEventHandler ActiveWarningEventChanged;
	
}
