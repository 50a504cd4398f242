/*
 * Runs a hero tab where the player picks one of five heroes, buys locked heroes with cash, and
 * buys damage, health and attack-speed upgrades for owned heroes with gold or cash. Awake caches
 * the shared data scripts. SetCharacterTabPage must run before the other UI methods, because it
 * looks up every sprite, label and object they write to; DestroyPage drops those references again.
 * Hero clicks go through UpdateSelectedCharacterEquip. A successful buy-button click changes the
 * wallet and level values held on MainRoot and CharacterStateScript, writes the same values to the
 * database in one UPDATE string, and then redraws through UpdatePurchaseCheck and
 * UpdateUpgradeValue. SelectedCharacter, CloseSelectedCharacter, SelectedStats and
 * bCloseCharacEquip are the shared state that decides which hero, which stat and which buy buttons
 * are live.
 */
using UnityEngine;

public class UICharacterSelectTab : MonoBehaviour {
	/// <summary>
	/// Holds the player's TotalGold, TotalCash, ConsumeGold, ConsumeCash and UserID. The purchase
	/// methods read these values and write them back, and they use its OpenPopupWindow when a
	/// database update fails.
	/// </summary>
	private MainRoot				MainRootScript;
	/// <summary>
	/// Runs the UPDATE strings built by the purchase methods. UpdateQueryString returning false is
	/// the only failure signal this class checks.
	/// </summary>
	private SqlTableEditor			SqlTableScript;
	/// <summary>
	/// Per-hero state indexed 0 to 4 in the order cowboy, rambo, yangyang, jones, lee. It holds
	/// ownership, unlock cost, current stat levels and per-level cost tables, and every index in
	/// this class is used against it.
	/// </summary>
	private CharacterStateScript	characterStateScript;
	private GameItemDataScript		itemDataScript;
	/// <summary>
	/// Scene script whose play button and cash popup this tab switches on and off.
	/// </summary>
	private UISelectMainScene		UISelectMainSceneScript;
	
	/// <summary>
	/// Highlight frame that is moved onto whichever hero icon is currently shown.
	/// </summary>
	private UISprite				SelectedUISprite;
	/// <summary>
	/// Marker that is moved onto the chosen stat button; it is hidden whenever a hero is
	/// (re)selected, because SelectedStats is reset then.
	/// </summary>
	private UISprite				UpgradeSelectedUISpirte;
	private UISprite				NameUISprite;
	private UISprite				LargeEquipUISprite;
	private UISprite				GoldBuySprite;
	private UISprite				CrystalBuySprite;
	
	private UISprite				CowboySprite;
	private UISprite				RamboSprite;
	private UISprite				YangyangSprite;
	private UISprite				JonesSprite;
	private UISprite				LeeSprite;
	
	/// <summary>
	/// Cost labels under the four purchasable heroes; the cowboy has no label, so hero 0 never
	/// shows an unlock price here.
	/// </summary>
	private UILabel					RamboLabel;
	private UILabel					YangyangLabel;
	private UILabel					JonesLabel;
	private UILabel					LeeLabel;
	
	/// <summary>
	/// Each stat has a current-value bar and a "Next" bar that previews the value after one more
	/// upgrade level; both are stretched along x by UpdateUpgradeValue.
	/// </summary>
	private UISprite				DamageSprite;
	private UISprite				DamageNextSprite;
	private UISprite				HealthSprite;
	private UISprite				HealthNextSprite;
	private UISprite				AttackSpeedSprite;
	private UISprite				AttackSpeedNextSprite;
	
	/// <summary>
	/// Cost labels for the next level of each stat; attack speed shows only its cash cost.
	/// </summary>
	private UILabel					DamageGoldLabel;
	private UILabel					DamageCashLabel;
	private UILabel					HealthGoldLabel;
	private UILabel					HealthCashLabel;
	private UILabel					AttackSpeedLabel;
	
	/// <summary>
	/// The stat buttons' colliders are switched on only while an owned hero is shown, so a locked
	/// hero's stats cannot be clicked.
	/// </summary>
	private GameObject				DamageObject;
	private GameObject				HealthObject;
	private GameObject				SpeedUpObject;
	private GameObject				UpgradeSelectedObject;
	private GameObject				CowboyObject;
	private GameObject				RamboObject;
	private GameObject				YangyangObject;
	private GameObject				JonesObject;
	private GameObject				LeeObject;
	private GameObject				SelectedObject;
	private GameObject				HeroEquipObject;
	/// <summary>
	/// Buy buttons whose colliders and sprites are toggled together by UpdatePurchaseCheck.
	/// </summary>
	private GameObject				GoldBuyObject;
	private GameObject				CashBuyObject;
	
	/// <summary>
	/// Member names are used through ToString() as NGUI sprite names, so renaming a member changes
	/// which atlas sprite is drawn.
	/// </summary>
	enum CharacterTabTextureNameList
	{
		upgrade_back,
		hero_shop_back,
		hero_shop_back_shadow,
		gagebar,
		gagebar_up,
		upgrade_number,
		cristal_back,
		bob_c_on,
		platoon_c_off,
		platoon_c_on,
		yang_c_off,
		yang_c_on,
		jones_c_off,
		jones_c_on,
		lee_c_off,
		lee_c_on,
		select_purchase,
		bop_e,
		platoon_e,
		yang_e,
		jones_e,
		lee_e,
		bop_name,
		platoon_name,
		yang_name,
		jones_name,
		lee_name,
		upgrade,
		damage_b,
		health_b,
		speed_up,
		stats_b_on,
		buy_g,
		buy_g_on,
		buy_c,
		buy_c_on,
		buy_off,
		hero_equip,
		/// <summary>
		/// Marks the count of sprite names; it is not a sprite itself.
		/// </summary>
		TotalCount,
	}
	
	/// <summary>
	/// Index of the owned hero whose stats the upgrade purchases act on.
	/// </summary>
	private int		SelectedCharacter;
	/// <summary>
	/// Index of the hero most recently shown, whether owned or locked; the hero-unlock purchase
	/// acts on this one.
	/// </summary>
	private int		CloseSelectedCharacter;
	/// <summary>
	/// Chosen stat: 0 damage, 1 health, 2 attack speed, -1 none. Purchases do nothing but play the
	/// cancel sound while it is negative.
	/// </summary>
	private int		SelectedStats;
	
	/// <summary>
	/// Bonus values recomputed for the shown hero and added to its defaults before the bars are
	/// drawn.
	/// </summary>
	private float	SelectedDamageIncrease;
	private int		SelectedGoldChanceIncrease;
	private float	SelectedHealthIncrease;
	private float	SelectedSpeedUpIncrease;
	
	/// <summary>
	/// True while the shown hero is not owned; starts true so the tab opens in the locked-hero
	/// button layout until a hero is resolved.
	/// </summary>
	private bool	bCloseCharacEquip = true;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Runs before Start, so these shared scripts are ready before SetCharacterTabPage or any click
	/// handler uses them. The three named objects must exist in the scene or the lookups below
	/// fail.
	/// </summary>
	void Awake() {
		// Obtain component and code
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = (MainRoot)MainRootObject.GetComponent(typeof(MainRoot));
		SqlTableScript = (SqlTableEditor)MainRootObject.GetComponent(typeof(SqlTableEditor));
		
		GameObject	DataScriptObject = GameObject.Find("DataScriptObject");
		characterStateScript = (CharacterStateScript)DataScriptObject.GetComponent(typeof(CharacterStateScript));
		itemDataScript = (GameItemDataScript)DataScriptObject.GetComponent(typeof(GameItemDataScript));
		
		GameObject	objectMainShop = GameObject.Find("MainShopGUI");
		UISelectMainSceneScript = (UISelectMainScene)objectMainShop.GetComponent("UISelectMainScene");
	}
	
	/// <summary>
	/// Calls a SetAchievement method on the current Android activity through JNI, passing the id
	/// and point value as strings.
	/// </summary>
	public void SetGameCenterAchievement(string aID, string aPoint)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityObj = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		activityObj.Call("SetAchievement", aID, aPoint);
	}
	
	/// <summary>
	/// Releases every UI reference taken by SetCharacterTabPage; SetCharacterTabPage has to run
	/// again before any redraw or click handler is used.
	/// </summary>
	public void DestroyPage() {
		SelectedUISprite = null;
		UpgradeSelectedUISpirte = null;
		NameUISprite = null;
		LargeEquipUISprite = null;
		GoldBuySprite = null;
		CrystalBuySprite = null;
		
		CowboySprite = null;
		RamboSprite = null;
		YangyangSprite = null;
		JonesSprite = null;
		LeeSprite = null;
		
		DamageSprite = null;
		DamageNextSprite = null;
		HealthSprite = null;
		HealthNextSprite = null;
		AttackSpeedSprite = null;
		AttackSpeedNextSprite = null;
		
		RamboLabel = null;
		YangyangLabel = null;
		JonesLabel = null;
		LeeLabel = null;
		
		DamageGoldLabel = null;
		DamageCashLabel = null;
		HealthGoldLabel = null;
		HealthCashLabel = null;
		AttackSpeedLabel = null;
		
		DamageObject = null;
		HealthObject = null;
		SpeedUpObject = null;
		UpgradeSelectedObject = null;
		CowboyObject = null;
		RamboObject = null;
		YangyangObject = null;
		JonesObject = null;
		LeeObject = null;
		SelectedObject = null;
		HeroEquipObject = null;
		GoldBuyObject = null;
		CashBuyObject = null;
	}
	
	/// <summary>
	/// Redraws cost labels and stat bars for hero nDrawCharac from CharacterStateScript and the
	/// Selected*Increase fields, so those fields must be refreshed for that hero first.
	/// </summary>
	private void UpdateUpgradeValue(int nDrawCharac) {
		// Preview bars start hidden and are shown again below only when a next level adds
		// something and the hero is owned.
		DamageNextSprite.enabled = false;
		HealthNextSprite.enabled = false;
		AttackSpeedNextSprite.enabled = false;
		
		// Damage
		if (characterStateScript.CharacterState[nDrawCharac].DamageLevel + 1 >=
			characterStateScript.CharacterState[nDrawCharac].stateDamage.Length) {
			// At the last level there is no next entry, so the cost shows as "0". For example,
			// with stateDamage.Length 5 and DamageLevel 4, 4 + 1 >= 5 takes this branch.
			DamageGoldLabel.text = "0";
			DamageCashLabel.text = "0";
		}
		else {
			// The price shown is the entry for the next level (current level + 1), which is what a
			// purchase would pay.
			DamageGoldLabel.text = characterStateScript.CharacterState[nDrawCharac].stateDamage[
				characterStateScript.CharacterState[nDrawCharac].DamageLevel + 1].DamageNeedGold.ToString();
			DamageCashLabel.text = characterStateScript.CharacterState[nDrawCharac].stateDamage[
				characterStateScript.CharacterState[nDrawCharac].DamageLevel + 1].DamageNeedCash.ToString();
		}
		
		// Health
		if (characterStateScript.CharacterState[nDrawCharac].HealthLevel + 1 >=
			characterStateScript.CharacterState[nDrawCharac].stateHealth.Length) {
			HealthGoldLabel.text = "0";
			HealthCashLabel.text = "0";
		}
		else {
			HealthGoldLabel.text = characterStateScript.CharacterState[nDrawCharac].stateHealth[
				characterStateScript.CharacterState[nDrawCharac].HealthLevel + 1].HealthNeedGold.ToString();
			HealthCashLabel.text = characterStateScript.CharacterState[nDrawCharac].stateHealth[
				characterStateScript.CharacterState[nDrawCharac].HealthLevel + 1].HealthNeedCash.ToString();
		}
		
		// AttackSpeed
		if (characterStateScript.CharacterState[nDrawCharac].SpeedUpLevel + 1 >=
			characterStateScript.CharacterState[nDrawCharac].stateSpeedUp.Length) {
			// Attack speed has a single cost label, which shows the cash price.
			AttackSpeedLabel.text = "0";
		}
		else {			
			// Only the cash price of the next speed level is shown; its gold price is not
			// displayed, although PurchaseUpgradeGold can still charge it.
			AttackSpeedLabel.text = characterStateScript.CharacterState[nDrawCharac].stateSpeedUp[
				characterStateScript.CharacterState[nDrawCharac].SpeedUpLevel + 1].SpeedUpNeedCash.ToString();
		}
		
		// Bars are scaled, not resized: x scale = 128 * value / max, clamped to 1. Damage and
		// health use a max of 150, and speed uses 2.5.
		float	Temp_Float = 0;
		Vector3	Temp_Vector;
		
		// Damage
		Temp_Float = characterStateScript.CharacterState[nDrawCharac].DefaultDamage + SelectedDamageIncrease;
		// The preview is computed from the raw (not yet normalised) total, so the next increase is
		// added before dividing by 150.
		float	Temp_NextFloat = 0;
		// GetNextDamageIncrease is called twice here; the preview appears only when it is positive
		// and the hero is owned.
		if (characterStateScript.GetNextDamageIncrease(nDrawCharac) > 0 && !bCloseCharacEquip) {
			Temp_NextFloat = (Temp_Float + characterStateScript.GetNextDamageIncrease(nDrawCharac)) / 150.0f;
			// Clamped so a value past the cap draws a full 128-wide bar rather than overrunning
			// it.
			if (Temp_NextFloat > 1.0f)
				Temp_NextFloat = 1.0f;
			
			Temp_Vector = DamageNextSprite.transform.localScale;
			Temp_Vector.x = 128.0f * Temp_NextFloat;
			DamageNextSprite.transform.localScale = Temp_Vector;
			DamageNextSprite.enabled = true;
		}
		
		// Example: DefaultDamage 60 plus SelectedDamageIncrease 15 gives 75, 75 / 150 = 0.5, and
		// the bar x scale becomes 64.
		Temp_Float = Temp_Float / 150.0f;
		if (Temp_Float > 1.0f)
			Temp_Float = 1.0f;
		
		Temp_Vector = DamageSprite.transform.localScale;
		Temp_Vector.x = 128.0f * Temp_Float;
		DamageSprite.transform.localScale = Temp_Vector;
		
		// Health
		Temp_Float = characterStateScript.CharacterState[nDrawCharac].DefaultHealth + SelectedHealthIncrease;
		// Same preview rule as damage, using the health table.
		if (characterStateScript.GetNextHealthIncrease(nDrawCharac) > 0 && !bCloseCharacEquip) {
			Temp_NextFloat = (Temp_Float + characterStateScript.GetNextHealthIncrease(nDrawCharac)) / 150.0f;
			if (Temp_NextFloat > 1.0f)
				Temp_NextFloat = 1.0f;
			
			Temp_Vector = HealthNextSprite.transform.localScale;
			Temp_Vector.x = 128.0f * Temp_NextFloat;
			HealthNextSprite.transform.localScale = Temp_Vector;
			HealthNextSprite.enabled = true;
		}
		
		// Health uses the same 150 cap as damage.
		Temp_Float = Temp_Float / 150.0f;
		if (Temp_Float > 1.0f)
			Temp_Float = 1.0f;
		
		Temp_Vector = HealthSprite.transform.localScale;
		Temp_Vector.x = 128.0f * Temp_Float;
		HealthSprite.transform.localScale = Temp_Vector;
		
		// AttackSpeed
		Temp_Float = SelectedSpeedUpIncrease;
		// Attack speed has no default term; its bar is driven by the accumulated increase alone.
		if (characterStateScript.GetNextSpeedUpIncrease(nDrawCharac) > 0 && !bCloseCharacEquip) {
			Temp_NextFloat = (Temp_Float + characterStateScript.GetNextSpeedUpIncrease(nDrawCharac)) / 2.5f;
			if (Temp_NextFloat > 1.0f)
				Temp_NextFloat = 1.0f;
			
			Temp_Vector = AttackSpeedNextSprite.transform.localScale;
			Temp_Vector.x = 128.0f * Temp_NextFloat;
			AttackSpeedNextSprite.transform.localScale = Temp_Vector;
			AttackSpeedNextSprite.enabled = true;
		}
		
		// Example: SelectedSpeedUpIncrease 1.0 gives 1.0 / 2.5 = 0.4, and x scale 51.2; a value of
		// 2.5 or more fills the bar.
		Temp_Float = Temp_Float / 2.5f;
		if (Temp_Float > 1.0f)
			Temp_Float = 1.0f;
		
		Temp_Vector = AttackSpeedSprite.transform.localScale;
		Temp_Vector.x = 128.0f * Temp_Float;
		AttackSpeedSprite.transform.localScale = Temp_Vector;
	}
	
	/// <summary>
	/// Sets the gold and cash buy buttons for the current hero and stat: the collider decides
	/// clickability, and the sprite shows buy_off, buy_g or buy_c to match.
	/// </summary>
	private void UpdatePurchaseCheck() {
		// Both buttons are first forced off so that every branch below starts from a known state
		// and only has to turn buttons on.
		GoldBuyObject.collider.enabled = false;
		GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
		CashBuyObject.collider.enabled = false;
		CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
		
		// For a locked hero, gold is never offered; cash is offered only for an unowned hero with
		// a nonzero unlock price.
		if (bCloseCharacEquip) {
			// The play button stays off while a locked hero is shown.
			UISelectMainSceneScript.SetPlayButton(false);
			
			GoldBuyObject.collider.enabled = false;
			GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
			
			// An already owned hero in this state keeps both buttons off.
			if (!characterStateScript.CharacterState[CloseSelectedCharacter].bCharacterPurchase) {
				if (characterStateScript.CharacterState[CloseSelectedCharacter].CharacNeedCash == 0) {
					CashBuyObject.collider.enabled = false;
					CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
				}
				else {
					CashBuyObject.collider.enabled = true;
					CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c.ToString();
				}
			}
		}
		else {
			// An owned hero enables play, and the buttons follow the chosen stat's next-level
			// prices.
			UISelectMainSceneScript.SetPlayButton(true);
						
			// SelectedStats -1 (no stat chosen) falls to the default case and leaves both buttons
			// off.
			switch(SelectedStats) {
					case 0:
						// At the top level there is nothing to buy, so both currencies are
						// disabled.
						if (characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateDamage.Length) {
							GoldBuyObject.collider.enabled = false;
							GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							
							CashBuyObject.collider.enabled = false;
							CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
						}
						else {
							// A zero price in the table means that currency is not offered for
							// this level, so each currency is checked on its own; a level can be
							// gold-only, cash-only or both.
							if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
							    characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedGold == 0) {
								GoldBuyObject.collider.enabled = false;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								GoldBuyObject.collider.enabled = true;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_g.ToString();
							}
							
							if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
							    characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedCash == 0) {
								CashBuyObject.collider.enabled = false;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								CashBuyObject.collider.enabled = true;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c.ToString();
							}
						}
						break;
					case 1:
						if (characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateHealth.Length) {
							GoldBuyObject.collider.enabled = false;
							GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							
							CashBuyObject.collider.enabled = false;
							CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
						}
						else {
							if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
							    characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedGold == 0) {
								GoldBuyObject.collider.enabled = false;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								GoldBuyObject.collider.enabled = true;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_g.ToString();
							}
							
							if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
							    characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedCash == 0) {
								CashBuyObject.collider.enabled = false;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								CashBuyObject.collider.enabled = true;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c.ToString();
							}
						}
						break;
					case 2:
						if (characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1 >=
							characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp.Length) {
							GoldBuyObject.collider.enabled = false;
							GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							
							CashBuyObject.collider.enabled = false;
							CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
						}
						else {
							if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
							    characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedGold == 0) {
								GoldBuyObject.collider.enabled = false;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								GoldBuyObject.collider.enabled = true;
								GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_g.ToString();
							}
							
							if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
							    characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedCash == 0) {
								CashBuyObject.collider.enabled = false;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
							}
							else {
								CashBuyObject.collider.enabled = true;
								CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c.ToString();
							}
						}
						break;
					// Covers -1 and any other value outside 0 to 2.
					default:
						GoldBuyObject.collider.enabled = false;
						GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
						
						CashBuyObject.collider.enabled = false;
						CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_off.ToString();
						break;
				}
		}
	}
	
	/// <summary>
	/// Unlocks CloseSelectedCharacter for cash. On success it updates MainRoot, the database and
	/// the ownership flag, and then refreshes the hero row; every refused path only plays the
	/// cancel sound.
	/// </summary>
	private void PurchaseCharacCash()
	{
		// Upgrades go through PurchaseUpgradeCash instead; an owned or unlocked view gets only the
		// cancel sound here.
		if (bCloseCharacEquip) {
			if (!characterStateScript.CharacterState[CloseSelectedCharacter].bCharacterPurchase) {
				// A zero unlock price is treated as not for sale.
				if (characterStateScript.CharacterState[CloseSelectedCharacter].CharacNeedCash == 0) {
					GameObject	objectGUI = GameObject.Find("GUISound");
					GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
					guiSounds.CancelSound();
				}
				else if (characterStateScript.CharacterState[CloseSelectedCharacter].CharacNeedCash >
						(long)MainRootScript.TotalCash) {
					// Not enough cash opens the cash popup. No state changes, so the subtraction
					// below never runs with a price above TotalCash.
					UISelectMainSceneScript.OpenCashPopup();
					
					GameObject	objectGUI = GameObject.Find("GUISound");
					GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
					guiSounds.CancelSound();
				}
				else {
					// Builds one UPDATE for the player's base row that sets the new cash total,
					// the new spent-cash total and the hero's ownership column to 1.
					bool		bError = false;
					string		TempQuery = "UPDATE BaseTableInfo";
					string		TempValue = " SET ";
					uint		TempUINT;
					
					// Because the price is at most TotalCash here, the difference is non-negative.
					// Example: TotalCash 500 and price 120 give 380, and ConsumeCash 30 becomes
					// 150.
					TempUINT = (uint)(MainRootScript.TotalCash - (uint)characterStateScript.CharacterState[
						CloseSelectedCharacter].CharacNeedCash);
					MainRootScript.TotalCash = TempUINT;
					TempValue += "BaseTableInfo.TotalCash=" + TempUINT.ToString();
					TempUINT = (uint)(MainRootScript.ConsumeCash + (uint)characterStateScript.CharacterState[CloseSelectedCharacter].CharacNeedCash);
					MainRootScript.ConsumeCash = TempUINT;
					TempValue += ", BaseTableInfo.ConsumeCash=" + TempUINT.ToString();
					
					// Maps hero index to its ownership column; an index outside 0 to 4 adds no
					// column and the query only moves cash.
					switch(CloseSelectedCharacter) {
					case 0:
						TempValue += ", BaseTableInfo." + SqlTableEditor.BaseTableInfo.CowboyRet.ToString() + "=1";
						break;
					case 1:
						TempValue += ", BaseTableInfo." + SqlTableEditor.BaseTableInfo.RamboRet.ToString() + "=1";
						break;
					case 2:
						TempValue += ", BaseTableInfo." + SqlTableEditor.BaseTableInfo.ExorcistRet.ToString() + "=1";
						break;
					case 3:
						TempValue += ", BaseTableInfo." + SqlTableEditor.BaseTableInfo.IndianaRet.ToString() + "= 1";
						break;
					case 4:
						TempValue += ", BaseTableInfo." + SqlTableEditor.BaseTableInfo.BruceLeeRet.ToString() + "= 1";
						break;
					}
					
					// Resulting shape: "UPDATE BaseTableInfo SET BaseTableInfo.TotalCash=380,
					// BaseTableInfo.ConsumeCash=150, BaseTableInfo.<column>=1 WHERE
					// BaseTableInfo.UserID=<id>".
					TempQuery += TempValue;
					TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString();
					
					// The in-memory totals were already changed above, and a failed update only
					// opens MainRoot's popup; the steps below still run.
					if (!SqlTableScript.UpdateQueryString(TempQuery)) {
						bError = true;
					}
					
					if (bError) {
						MainRootScript.OpenPopupWindow();
					}
					
					// The flag is set before CharacPurchaseUpdate so that the refresh sees this
					// hero as owned; it then reselects CloseSelectedCharacter and switches the
					// view to the owned-hero layout.
					characterStateScript.CharacterState[CloseSelectedCharacter].bCharacterPurchase = true;
					CharacPurchaseUpdate(true);
					
					GameObject	objectGUI = GameObject.Find("GUISound");
					GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
					guiSounds.UpgradePurchaseSound();
				}
			}
			else {
				// Hero already owned: nothing to buy.
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
		}
		else {
			// Reached when an owned hero is shown; unlocking does not apply.
			GameObject	objectGUI = GameObject.Find("GUISound");
			GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
			guiSounds.CancelSound();
		}
	}
	
	/// <summary>
	/// Buys one level of the chosen stat for SelectedCharacter with gold. It refuses at max level,
	/// at a zero gold price or on too little gold, and otherwise deducts gold, raises the level and
	/// writes both to the database.
	/// </summary>
	private void PurchaseUpgradeGold() {
		// SelectedStats outside 0 to 2 matches no case and does nothing, not even a sound;
		// OnGoldBuyClick filters out negative values first.
		switch(SelectedStats) {
		case 0:
			// No next level exists, so the purchase is refused.
			if (characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateDamage.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedGold == 0) {
				// A zero gold price marks this level as not buyable with gold.
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedGold >
				(long)MainRootScript.TotalGold) {
				// Lacking gold opens the cash popup rather than a gold-specific one.
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				// Two-table UPDATE: the wallet totals live in BaseTableInfo and the stat levels in
				// WeaponItemTableInfo, both matched on the same UserID.
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				// The price of level DamageLevel + 1 is at most TotalGold here, so the new total
				// is non-negative. Example: 1000 gold and a 250 price leave 750.
				TempUINT = (uint)(MainRootScript.TotalGold - (uint)characterStateScript.CharacterState[SelectedCharacter].stateDamage[
					characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedGold);
				MainRootScript.TotalGold = TempUINT;
				TempValue += "BaseTableInfo.TotalGold=" + TempUINT.ToString();
				// ConsumeGold grows by the same price, keeping a running total of gold spent.
				TempUINT = (uint)(MainRootScript.ConsumeGold + (uint)characterStateScript.CharacterState[SelectedCharacter].stateDamage[
					characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedGold);
				MainRootScript.ConsumeGold = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeGold=" + TempUINT.ToString();
				
				// The level is raised in memory before the query runs; PurchaseUpgradeUpdate and
				// UpdatePurchaseCheck called after this method depend on the new value.
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel = TempInt;
				// Picks the damage-level column for the hero index; an index outside 0 to 4 writes
				// only the gold columns.
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboyDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				// The WHERE clause ties both tables to the player's UserID.
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				
				// A false result only opens the popup; the new gold total and level stay in
				// memory.
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				// Success sound; it is played even when the database update failed.
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		case 1:
			// Health follows the same steps as damage, using the stateHealth table and the
			// HealthLevel columns.
			if (characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateHealth.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedGold == 0) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedGold >
				(long)MainRootScript.TotalGold) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				TempUINT = (uint)(MainRootScript.TotalGold - (uint)characterStateScript.CharacterState[SelectedCharacter].stateHealth[
					characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedGold);
				MainRootScript.TotalGold = TempUINT;
				TempValue += "BaseTableInfo.TotalGold=" + TempUINT.ToString();
				TempUINT = (uint)(MainRootScript.ConsumeGold + (uint)characterStateScript.CharacterState[SelectedCharacter].stateHealth[
					characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedGold);
				MainRootScript.ConsumeGold = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeGold=" + TempUINT.ToString();
				
				// HealthLevel becomes the level just paid for.
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel = TempInt;
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboyHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();	
				
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		case 2:
			// Attack speed follows the same steps, using stateSpeedUp and its gold price.
			if (characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedGold == 0) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedGold >
				(long)MainRootScript.TotalGold) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				// The gold price of the speed level is charged here even though the tab only
				// displays its cash price.
				TempUINT = (uint)(MainRootScript.TotalGold - (uint)characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
					characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedGold);
				MainRootScript.TotalGold = TempUINT;
				TempValue += "BaseTableInfo.TotalGold=" + TempUINT.ToString();
				TempUINT = (uint)(MainRootScript.ConsumeGold + (uint)characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
					characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedGold);
				MainRootScript.ConsumeGold = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeGold=" + TempUINT.ToString();
				
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel = TempInt;
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboySpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();	
				
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		}
	}
	
	/// <summary>
	/// Cash counterpart of PurchaseUpgradeGold, with the same refusal rules and query shape, but it
	/// uses the *NeedCash prices and TotalCash/ConsumeCash.
	/// </summary>
	private void PurchaseUpgradeCash() {
		switch(SelectedStats) {
		case 0:
			if (characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateDamage.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedCash == 0) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateDamage[
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedCash >
				(long)MainRootScript.TotalCash) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				// Same two-table UPDATE as the gold path; only the wallet columns differ.
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				// The price is at most TotalCash here. Example: 80 cash and a 30 price leave 50,
				// and ConsumeCash rises by 30.
				TempUINT = (uint)(MainRootScript.TotalCash - (uint)characterStateScript.CharacterState[SelectedCharacter].stateDamage[
					characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedCash);
				MainRootScript.TotalCash = TempUINT;
				TempValue += "BaseTableInfo.TotalCash=" + TempUINT.ToString();
				TempUINT = (uint)(MainRootScript.ConsumeCash + (uint)characterStateScript.CharacterState[SelectedCharacter].stateDamage[
					characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1].DamageNeedCash);
				MainRootScript.ConsumeCash = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeCash=" + TempUINT.ToString();
				
				// The level is raised in memory before the database write.
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].DamageLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].DamageLevel = TempInt;
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboyDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeDamageLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		case 1:
			// Health purchase for cash; it reads the next entry of stateHealth.
			if (characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateHealth.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedCash == 0) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateHealth[
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedCash >
				(long)MainRootScript.TotalCash) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				TempUINT = (uint)(MainRootScript.TotalCash - (uint)characterStateScript.CharacterState[SelectedCharacter].stateHealth[
					characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedCash);
				MainRootScript.TotalCash = TempUINT;
				TempValue += "BaseTableInfo.TotalCash=" + TempUINT.ToString();
				TempUINT = (uint)(MainRootScript.ConsumeCash + (uint)characterStateScript.CharacterState[SelectedCharacter].stateHealth[
					characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1].HealthNeedCash);
				MainRootScript.ConsumeCash = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeCash=" + TempUINT.ToString();
				
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].HealthLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].HealthLevel = TempInt;
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboyHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeHealthLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();	
				
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		case 2:
			// Attack-speed purchase for cash; this matches the price shown on AttackSpeedLabel.
			if (characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1 >=
				characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp.Length) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedCash == 0) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
			}
			else if (characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedCash >
				(long)MainRootScript.TotalCash) {
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.CancelSound();
				
				UISelectMainSceneScript.OpenCashPopup();
			}
			else {
				bool		bError = false;
				string		TempQuery = "UPDATE BaseTableInfo, WeaponItemTableInfo";
				string		TempValue = " SET ";
				uint		TempUINT;
				
				TempUINT = (uint)(MainRootScript.TotalCash - (uint)characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
					characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedCash);
				MainRootScript.TotalCash = TempUINT;
				TempValue += "BaseTableInfo.TotalCash=" + TempUINT.ToString();
				TempUINT = (uint)(MainRootScript.ConsumeCash + (uint)characterStateScript.CharacterState[SelectedCharacter].stateSpeedUp[
					characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1].SpeedUpNeedCash);
				MainRootScript.ConsumeCash = TempUINT;
				TempValue += ", BaseTableInfo.ConsumeCash=" + TempUINT.ToString();
				
				int		TempInt = characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel + 1;
				characterStateScript.CharacterState[SelectedCharacter].SpeedUpLevel = TempInt;
				switch(SelectedCharacter) {
				case 0:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.CowboySpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 1:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.RamboSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 2:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.ExorcistSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 3:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.IndianaSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				case 4:
					TempValue += ", WeaponItemTableInfo." + SqlTableEditor.WeaponItemTableInfo.BruceLeeSpeedUpLevel.ToString() + "=" + TempInt.ToString();
					break;
				}
				
				TempQuery += TempValue;
				TempQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString()
							+ " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();	
				
				if (!SqlTableScript.UpdateQueryString(TempQuery)) {
					bError = true;
				}
				
				if (bError) {
					MainRootScript.OpenPopupWindow();
				}
				
				GameObject	objectGUI = GameObject.Find("GUISound");
				GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
				guiSounds.UpgradePurchaseSound();
			}
			break;
		}
	}
	
	/// <summary>
	/// Recomputes the bonus fields for SelectedCharacter after a purchase attempt and redraws the
	/// bars and labels through UpdateUpgradeValue.
	/// </summary>
	private void PurchaseUpgradeUpdate() {
		switch(SelectedCharacter) {
		case 0:
			// Damage bonus = stat-upgrade bonus + the damage of the weapon in slot 1 of this
			// hero's WeaponInfomation entry.
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(SelectedCharacter) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[0].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(SelectedCharacter);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(SelectedCharacter);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(SelectedCharacter);
			UpdateUpgradeValue(SelectedCharacter);
			break;
		case 1:
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(SelectedCharacter) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[1].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(SelectedCharacter);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(SelectedCharacter);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(SelectedCharacter);
			UpdateUpgradeValue(SelectedCharacter);
			break;
		case 2:
			// Heroes 2 and 3 add the damage of a second weapon slot; the other heroes use only
			// slot 1.
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(SelectedCharacter) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[2].SelectedWeapon1) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[2].SelectedWeapon2);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(SelectedCharacter);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(SelectedCharacter);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(SelectedCharacter);
			UpdateUpgradeValue(SelectedCharacter);
			break;
		case 3:
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(SelectedCharacter) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[3].SelectedWeapon1) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[3].SelectedWeapon2);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(SelectedCharacter);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(SelectedCharacter);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(SelectedCharacter);
			UpdateUpgradeValue(SelectedCharacter);
			break;
		case 4:
			// An index outside 0 to 4 matches no case, and nothing is recomputed or redrawn.
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(SelectedCharacter) +
										itemDataScript.GetWeaponDamage(
										SelectedCharacter, itemDataScript.WeaponInfomation[4].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(SelectedCharacter);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(SelectedCharacter);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(SelectedCharacter);
			UpdateUpgradeValue(SelectedCharacter);
			break;
		}
	}
	
	/// <summary>
	/// Refreshes the five hero icons and price labels from ownership, and then shows a hero. With
	/// bSelectedCharacUpdate false, SelectedCharacter is left as it was.
	/// </summary>
	public void CharacPurchaseUpdate(bool bSelectedCharacUpdate)
	{
		// Stays true only if all five heroes are owned; any unowned hero clears it.
		bool	bCheckCharacPurchase = true;
				
		// When the flag is set, each owned hero overwrites SelectedCharacter in turn, so the
		// highest owned index wins unless the check near the end replaces it. Example: heroes 0
		// and 2 owned selects 2.
		if (characterStateScript.CharacterState[0].bCharacterPurchase) {
			// Unowned icons keep whatever sprite they already have; only owned ones are switched
			// to their "on" sprite.
			if (bSelectedCharacUpdate)
				SelectedCharacter = 0;
			
			// Sprite references are null-checked here, but the labels below are written without a
			// check.
			if (CowboySprite != null)
				CowboySprite.spriteName = CharacterTabTextureNameList.bob_c_on.ToString();
		}
		else {
			bCheckCharacPurchase = false;
		}
		
		if (characterStateScript.CharacterState[1].bCharacterPurchase) {
			if (bSelectedCharacUpdate)
				SelectedCharacter = 1;
			
			if (RamboSprite != null)
				RamboSprite.spriteName = CharacterTabTextureNameList.platoon_c_on.ToString();
			
			// An owned hero hides its price label.
			RamboLabel.enabled = false;
		}
		else {
			bCheckCharacPurchase = false;
			// An unowned hero shows its unlock cash price after a ">" prefix.
			RamboLabel.text = ">" + characterStateScript.CharacterState[1].CharacNeedCash.ToString();
			RamboLabel.enabled = true;
		}
		
		if (characterStateScript.CharacterState[2].bCharacterPurchase) {
			if (bSelectedCharacUpdate)
				SelectedCharacter = 2;
			
			if (YangyangSprite != null)
				YangyangSprite.spriteName = CharacterTabTextureNameList.yang_c_on.ToString();
			
			YangyangLabel.enabled = false;
		}
		else {
			bCheckCharacPurchase = false;
			YangyangLabel.text = ">" + characterStateScript.CharacterState[2].CharacNeedCash.ToString();
			YangyangLabel.enabled = true;
		}
		
		if (characterStateScript.CharacterState[3].bCharacterPurchase) {
			if (bSelectedCharacUpdate)
				SelectedCharacter = 3;
			
			if (JonesSprite != null)
				JonesSprite.spriteName = CharacterTabTextureNameList.jones_c_on.ToString();
			
			JonesLabel.enabled = false;
		}
		else {
			bCheckCharacPurchase = false;
			JonesLabel.text = ">" + characterStateScript.CharacterState[3].CharacNeedCash.ToString();
			JonesLabel.enabled = true;
		}
		
		// Lee is index 4, so with the flag set an owned Lee overrides every earlier pick.
		if (characterStateScript.CharacterState[4].bCharacterPurchase) {
			if (bSelectedCharacUpdate)
				SelectedCharacter = 4;
			
			if (LeeSprite != null)
				LeeSprite.spriteName = CharacterTabTextureNameList.lee_c_on.ToString();
			
			LeeLabel.enabled = false;
		}
		else {
			bCheckCharacPurchase = false;
			LeeLabel.text = ">" + characterStateScript.CharacterState[4].CharacNeedCash.ToString();
			LeeLabel.enabled = true;
		}
		
		// The achievement update fires only when every hero is owned and this call came from a
		// purchase path that asked for reselection.
		if (bCheckCharacPurchase && bSelectedCharacUpdate) {
			GoogleGameSenter.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1000.0);
		}
		
		// Prefers the hero the player last looked at if it is owned, so after unlocking a hero the
		// view stays on it.
		if (characterStateScript.CharacterState[CloseSelectedCharacter].bCharacterPurchase && bSelectedCharacUpdate)
			SelectedCharacter = CloseSelectedCharacter;
		
		// Always redraws the shown hero, even when SelectedCharacter was not changed above.
		UpdateSelectedCharacterEquip(SelectedCharacter);
	}
	
	/// <summary>
	/// Shows hero nDrawCharac. It sets the owned or locked mode, resets the stat choice, recomputes
	/// bonuses, moves the highlight and name/equipment art, and redraws buttons and bars.
	/// </summary>
	private void UpdateSelectedCharacterEquip(int nDrawCharac) {
		// A locked hero changes only CloseSelectedCharacter. SelectedCharacter keeps the last
		// owned hero, so upgrade purchases never target a locked one.
		if (!characterStateScript.CharacterState[nDrawCharac].bCharacterPurchase) {
			bCloseCharacEquip = true;
			
			// Remembered so that PurchaseCharacCash and UpdatePurchaseCheck know which hero to
			// unlock.
			CloseSelectedCharacter = nDrawCharac;
			nDrawCharac = CloseSelectedCharacter;
			
			// Clearing the stat choice and disabling the stat colliders stops any upgrade path
			// until an owned hero is shown.
			SelectedStats = -1;
			DamageObject.collider.enabled = false;
			HealthObject.collider.enabled = false;
			SpeedUpObject.collider.enabled = false;
			
			// The stat marker is hidden because no stat is chosen.
			UpgradeSelectedUISpirte.enabled = false;
		}
		else {
			// For an owned hero, both indices move together, so a later purchase refresh
			// (CharacPurchaseUpdate) keeps this hero selected.
			bCloseCharacEquip = false;
			
			SelectedCharacter = nDrawCharac;
			CloseSelectedCharacter = nDrawCharac;
			nDrawCharac = SelectedCharacter;
			
			// Switching heroes always drops the previous stat choice, so the buy buttons start off
			// until a stat is clicked.
			SelectedStats = -1;
			DamageObject.collider.enabled = true;
			HealthObject.collider.enabled = true;
			SpeedUpObject.collider.enabled = true;
			
			UpgradeSelectedUISpirte.enabled = false;
		}
		
		// Runs after the mode flag and SelectedStats are set, because it reads both.
		UpdatePurchaseCheck();
		
		// The bonus fields are computed here for the hero being drawn, whether owned or not, so
		// the bars reflect that hero.
		switch(nDrawCharac) {
		case 0:
			// Same damage formula as PurchaseUpgradeUpdate, with the weapon slot taken from this
			// hero's WeaponInfomation entry.
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(nDrawCharac) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(nDrawCharac);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(nDrawCharac);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(nDrawCharac);
			
			// The highlight sprite is hidden while it is moved onto the hero icon and shown again
			// afterwards.
			SelectedUISprite.enabled = false;
			SelectedObject.transform.position = CowboyObject.transform.position;
			SelectedUISprite.enabled = true;
			// The equip marker follows only owned heroes, so it stays on the last owned hero while
			// a locked one is viewed.
			if (!bCloseCharacEquip) {
				HeroEquipObject.transform.position = CowboyObject.transform.position;
			}
			
			// The name and large equipment art switch to this hero's sprites from the texture-name
			// enum.
			NameUISprite.spriteName = CharacterTabTextureNameList.bop_name.ToString();
			LargeEquipUISprite.spriteName = CharacterTabTextureNameList.bop_e.ToString();
			break;
		case 1:
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(nDrawCharac) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(nDrawCharac);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(nDrawCharac);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(nDrawCharac);
			
			SelectedUISprite.enabled = false;
			SelectedObject.transform.position = RamboObject.transform.position;
			SelectedUISprite.enabled = true;
			if (!bCloseCharacEquip) {
				HeroEquipObject.transform.position = RamboObject.transform.position;
			}
			
			NameUISprite.spriteName = CharacterTabTextureNameList.platoon_name.ToString();
			LargeEquipUISprite.spriteName = CharacterTabTextureNameList.platoon_e.ToString();
			break;
		case 2:
			// Yangyang, like Jones, sums two equipped weapons into the damage bonus.
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(nDrawCharac) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon1) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon2);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(nDrawCharac);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(nDrawCharac);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(nDrawCharac);
			
			SelectedUISprite.enabled = false;
			SelectedObject.transform.position = YangyangObject.transform.position;
			SelectedUISprite.enabled = true;
			if (!bCloseCharacEquip) {
				HeroEquipObject.transform.position = YangyangObject.transform.position;
			}
			
			NameUISprite.spriteName = CharacterTabTextureNameList.yang_name.ToString();
			LargeEquipUISprite.spriteName = CharacterTabTextureNameList.yang_e.ToString();
			break;
		case 3:
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(nDrawCharac) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon1) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon2);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(nDrawCharac);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(nDrawCharac);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(nDrawCharac);
			
			SelectedUISprite.enabled = false;
			SelectedObject.transform.position = JonesObject.transform.position;
			SelectedUISprite.enabled = true;
			if (!bCloseCharacEquip) {
				HeroEquipObject.transform.position = JonesObject.transform.position;
			}
			
			NameUISprite.spriteName = CharacterTabTextureNameList.jones_name.ToString();
			LargeEquipUISprite.spriteName = CharacterTabTextureNameList.jones_e.ToString();
			break;
		case 4:
			SelectedDamageIncrease = characterStateScript.GetDamageIncrease(nDrawCharac) +
										itemDataScript.GetWeaponDamage(
										nDrawCharac, itemDataScript.WeaponInfomation[nDrawCharac].SelectedWeapon1);
			SelectedGoldChanceIncrease = characterStateScript.GetGoldChanceIncrease(nDrawCharac);
			SelectedSpeedUpIncrease = characterStateScript.GetSpeedUpIncrease(nDrawCharac);
			SelectedHealthIncrease = characterStateScript.GetHealthIncrease(nDrawCharac);
			
			SelectedUISprite.enabled = false;
			SelectedObject.transform.position = LeeObject.transform.position;
			SelectedUISprite.enabled = true;
			if (!bCloseCharacEquip) {
				HeroEquipObject.transform.position = LeeObject.transform.position;
			}
			
			NameUISprite.spriteName = CharacterTabTextureNameList.lee_name.ToString();
			LargeEquipUISprite.spriteName = CharacterTabTextureNameList.lee_e.ToString();
			break;
		}
		
		// Runs last, so the bars use the bonus fields and the bCloseCharacEquip value set above; a
		// locked hero gets no preview bars.
		UpdateUpgradeValue(nDrawCharac);
	}
	
	/// <summary>
	/// Each hero button plays the click sound and shows its fixed index: cowboy 0, rambo 1,
	/// yangyang 2, jones 3, lee 4.
	/// </summary>
	public void OnClickCowboyObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		UpdateSelectedCharacterEquip(0);
	}
	
	public void OnClickRamboObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		UpdateSelectedCharacterEquip(1);
	}
	
	public void OnClickYangyangObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		UpdateSelectedCharacterEquip(2);
	}
	
	public void OnClickJonesObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		UpdateSelectedCharacterEquip(3);
	}
	
	public void OnClickLeeObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		UpdateSelectedCharacterEquip(4);
	}
	
	/// <summary>
	/// Stat buttons set SelectedStats (damage 0, health 1, speed 2), move the marker and recompute
	/// which buy buttons are live.
	/// </summary>
	public void OnClickDamageObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		// These buttons are only clickable for an owned hero, because their colliders are off
		// otherwise.
		SelectedStats = 0;
		// The marker is hidden during the move and re-enabled at the new button position.
		UpgradeSelectedUISpirte.enabled = false;
		UpgradeSelectedUISpirte.transform.position = DamageObject.transform.position;
		UpgradeSelectedUISpirte.enabled = true;
		
		// Needed so the gold and cash buttons reflect the newly chosen stat's next-level prices.
		UpdatePurchaseCheck();
	}
	
	public void OnClickHealthObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		SelectedStats = 1;
		UpgradeSelectedUISpirte.enabled = false;
		UpgradeSelectedUISpirte.transform.position = HealthObject.transform.position;
		UpgradeSelectedUISpirte.enabled = true;
		
		UpdatePurchaseCheck();
	}
	
	public void OnClickAttackSpeedObject() {
		GameObject	objectGUI = GameObject.Find("GUISound");
		GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
		guiSounds.PlayMainSceneGUIEquipClickSound();
		
		SelectedStats = 2;
		UpgradeSelectedUISpirte.enabled = false;
		UpgradeSelectedUISpirte.transform.position = SpeedUpObject.transform.position;
		UpgradeSelectedUISpirte.enabled = true;
		
		UpdatePurchaseCheck();
	}
	
	/// <summary>
	/// Pressed-state sprite for the cash button; OnCashBuyRelease swaps it back.
	/// </summary>
	public void OnCashBuyPress() {
		CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c_on.ToString();
	}

	/// <summary>
	/// One cash button serves both modes: an owned hero buys a stat level, and a locked hero is
	/// unlocked.
	/// </summary>
	public void OnCashBuyClick() {
		// With no stat chosen on an owned hero, the click does nothing, not even the cancel sound.
		if (!bCloseCharacEquip) {
			if (SelectedStats >= 0)
			{
				PurchaseUpgradeCash();
				
				// Runs even when the purchase was refused, and simply redraws from the unchanged
				// or updated levels.
				PurchaseUpgradeUpdate();
				
				// Called after the level change so a hero that just reached max level gets both
				// buttons disabled.
				UpdatePurchaseCheck();
			}
		}
		else {
			// Unlock path; CharacPurchaseUpdate inside it handles the redraw on success.
			PurchaseCharacCash();
		}
	}

	/// <summary>
	/// Restores the normal cash sprite on release.
	/// </summary>
	public void OnCashBuyRelease() {
		CrystalBuySprite.spriteName = CharacterTabTextureNameList.buy_c.ToString();
	}
	
	/// <summary>
	/// Pressed and released sprites for the gold button.
	/// </summary>
	public void OnGoldBuyPress() {
		GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_g_on.ToString();
	}
	
	public void OnGoldBuyRelease() {
		GoldBuySprite.spriteName = CharacterTabTextureNameList.buy_g.ToString();
	}
	
	/// <summary>
	/// Gold only buys stat levels. With no stat chosen (always the case while a locked hero is
	/// shown, since showing a hero resets SelectedStats to -1), it plays the cancel sound.
	/// </summary>
	public void OnGoldBuyClick() {
		if (SelectedStats >= 0)
		{
			// Purchase first, then recompute bonuses and redraw, then refresh the buttons; this
			// order lets the redraw see the new level.
			PurchaseUpgradeGold();
			
			PurchaseUpgradeUpdate();
			
			UpdatePurchaseCheck();
		}
		else {
			GameObject	objectGUI = GameObject.Find("GUISound");
			GUISound	guiSounds = (GUISound)objectGUI.GetComponent("GUISound");
			guiSounds.CancelSound();
		}
	}

	/// <summary>
	/// Binds every UI reference by scene object name and then draws the tab. Any missing object
	/// makes the GetComponent call on it fail, so all these objects must exist when this runs.
	/// </summary>
	public void SetCharacterTabPage() {
		// The highlight object and its sprite are kept separately: the object is moved and the
		// sprite is toggled.
		SelectedObject = GameObject.Find("HeroSelectedSprite");
		SelectedUISprite = (UISprite)SelectedObject.GetComponent(typeof(UISprite));
		
		UpgradeSelectedObject = GameObject.Find("UpgradeSelectedSprite");
		UpgradeSelectedUISpirte = (UISprite)UpgradeSelectedObject.GetComponent(typeof(UISprite));
		
		GameObject	TempObject = GameObject.Find("HeroNameUISprite");
		NameUISprite = (UISprite)TempObject.GetComponent(typeof(UISprite));
		TempObject = GameObject.Find("HeroLargeEquipSprite");
		LargeEquipUISprite = (UISprite)TempObject.GetComponent(typeof(UISprite));
		
		DamageObject = GameObject.Find("DamageObject");
		HealthObject = GameObject.Find("HealthObject");
		SpeedUpObject = GameObject.Find("AttackSpeedObject");
		CowboyObject = GameObject.Find("CowboySprite");
		RamboObject = GameObject.Find("RamboSprite");
		YangyangObject = GameObject.Find("YangYangSprite");
		JonesObject = GameObject.Find("JonesSprite");
		LeeObject = GameObject.Find("LeeSprite");
		HeroEquipObject = GameObject.Find("HeroEquipObject");
		GoldBuyObject = GameObject.Find("HeroGoldBuySprite");
		CashBuyObject = GameObject.Find("HeroCrystalBuySprite");
		
		CowboySprite = (UISprite)CowboyObject.GetComponent(typeof(UISprite));
		RamboSprite = (UISprite)RamboObject.GetComponent(typeof(UISprite));
		YangyangSprite = (UISprite)YangyangObject.GetComponent(typeof(UISprite));
		JonesSprite = (UISprite)JonesObject.GetComponent(typeof(UISprite));
		LeeSprite = (UISprite)LeeObject.GetComponent(typeof(UISprite));
		
		TempObject = GameObject.Find("RamboLabel");
		RamboLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("YangyangLabel");
		YangyangLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		// The Jones price label is found under the object name "HunterLabel".
		TempObject = GameObject.Find("HunterLabel");
		JonesLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("LeeLabel");
		LeeLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		
		// Price labels start hidden; CharacPurchaseUpdate shows the ones for unowned heroes.
		RamboLabel.enabled = false;
		YangyangLabel.enabled = false;
		JonesLabel.enabled = false;
		LeeLabel.enabled = false;
		
		GoldBuySprite = (UISprite)GoldBuyObject.GetComponent(typeof(UISprite));
		CrystalBuySprite = (UISprite)CashBuyObject.GetComponent(typeof(UISprite));
		
		GameObject	DamageBar = GameObject.Find("DamageBar");
		GameObject	DamageNextBar = GameObject.Find("DamageNextBar");
		DamageSprite = (UISprite)DamageBar.GetComponent(typeof(UISprite));
		DamageNextSprite = (UISprite)DamageNextBar.GetComponent(typeof(UISprite));
		
		GameObject	HealthBar = GameObject.Find("HealthBar");
		GameObject	HealthNextBar = GameObject.Find("HealthNextBar");
		HealthSprite = (UISprite)HealthBar.GetComponent(typeof(UISprite));
		HealthNextSprite = (UISprite)HealthNextBar.GetComponent(typeof(UISprite));
		
		GameObject	AttackSpeedBar = GameObject.Find("AttackSpeedBar");
		GameObject	AttackSpeedNextBar = GameObject.Find("AttackSpeedNextBar");
		AttackSpeedSprite = (UISprite)AttackSpeedBar.GetComponent(typeof(UISprite));
		AttackSpeedNextSprite = (UISprite)AttackSpeedNextBar.GetComponent(typeof(UISprite));
		
		TempObject = GameObject.Find("DamageGoldLabel");
		DamageGoldLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("DamageCashLabel");
		DamageCashLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("HealthGoldLabel");
		HealthGoldLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("HealthCashLabel");
		HealthCashLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		TempObject = GameObject.Find("AttackSpeedLabel");
		AttackSpeedLabel = (UILabel)TempObject.GetComponent(typeof(UILabel));
		
		// False keeps the current SelectedCharacter (0 on first open), but it still refreshes
		// icons and labels and draws that hero through UpdateSelectedCharacterEquip.
		CharacPurchaseUpdate(false);
		
		// Repeats the button update already done inside UpdateSelectedCharacterEquip, using the
		// same state.
		UpdatePurchaseCheck();
		
		// Redraws the bars for SelectedCharacter; if the last shown hero was locked, this differs
		// from the hero just drawn, which was CloseSelectedCharacter.
		UpdateUpgradeValue(SelectedCharacter);
	}
	
	/// <summary>
	/// Returns the owned hero last used for upgrades, not a locked hero the player may be viewing.
	/// </summary>
	public int GetSelectedCharacter()
	{
		return SelectedCharacter;
	}
}
