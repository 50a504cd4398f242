/*
 * Runs a shop tab where the player browses each of five characters' weapons and seven consumable
 * game items, equips what is already owned and buys locked entries with gold or cash.
 * SetItemTabPage has to run first, because it caches every widget by scene name and then repaints
 * locks, prices, equip markers and the detail panel from GameItemDataScript; DestroyItemTabPage
 * drops those cached widgets again. Click handlers store the highlighted character, weapon or item
 * in the Draw* fields, equip the pick if it is owned, and repaint through the shared Selected*
 * refresh methods. The gold and cash buttons choose one of four purchase methods by checking which
 * highlight sprite is visible. Each purchase subtracts the price from MainRoot, sends an UPDATE
 * statement through SqlTableEditor and then marks the entry owned in memory.
 */
using UnityEngine;

/// <summary>
/// One component drives both halves of the tab: a scrolling row of weapon buttons grouped by
/// character, and a row of seven game items. Both halves share one detail panel and one pair of buy
/// buttons.
/// </summary>
public class UIItemStoreTab : MonoBehaviour {
    
    /// <summary>
    /// Sibling components resolved once in Awake. The character tab decides which character equip
    /// markers and purchases act on. The data script holds ownership flags, prices, equipped slots
    /// and stats. MainRoot holds the wallet totals and the user id used in every SQL WHERE clause.
    /// The main scene script opens the top-up popup when funds are short.
    /// </summary>
    private UICharacterSelectTab UICharacterSelectTabScript;
    private GameItemDataScript ItemDataScript;
    private MainRoot MainRootScript;
    private UISelectMainScene UISelectMainSceneScript;
    private SqlTableEditor SqlTableScript;

    // Use this for initialization
    void Awake(){

        // GameObject.Find only returns active objects. If any of these four names is missing or
        // inactive when Awake runs, the GetComponent call on the returned null throws and the
        // later references stay unset.
        GameObject GameRootObject = GameObject.Find("MainRoot");
        MainRootScript = GameRootObject.GetComponent<MainRoot>();
        SqlTableScript = GameRootObject.GetComponent<SqlTableEditor>();
        GameObject GameDataScriptObject =  GameObject.Find("DataScriptObject");
        ItemDataScript = GameDataScriptObject.GetComponent<GameItemDataScript>();
        GameObject CharacterRootObject = GameObject.Find("CharacterTabGUI");
        UICharacterSelectTabScript = CharacterRootObject.GetComponent<UICharacterSelectTab>();
        GameObject MainSceneRootObject = GameObject.Find("MainShopGUI");
        UISelectMainSceneScript = MainSceneRootObject.GetComponent<UISelectMainScene>();

    }

    /// <summary>
    /// Looks up the current Android activity through UnityPlayer.currentActivity and calls its Java
    /// method SetAchievement with the two strings unchanged. This only does anything in an Android
    /// build whose activity defines that method. Nothing in this class calls it.
    /// </summary>
    public void SetGameCenterAchievement(string aID, string aPoint) {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("SetAchievement", aID, aPoint);
    }

    /// <summary>
    /// Horizontal drag panel that holds every character's weapon buttons. Nothing in this class
    /// assigns it, so it has to be set on the component. SetWeaponItemPosition springs it so the
    /// selected character's weapons come into view.
    /// </summary>
    public UIDraggablePanel WeaponDragPanel; //무기아이템가로스크롤바

    /// <summary>
    /// Position within the clicked character's weapon row: 0–2 for Cowboy, Rambo and Lee, 0–5 for
    /// YangYang and Indiana. The purchase methods also use it as the weaponKind index, so it must
    /// stay valid for whichever character the tab has selected.
    /// </summary>
    private int DrawSelectedWeaponLayout; //선택된 무기
    /// <summary>
    /// Ranges 0–6 in the order Dyna, Time, Purge, SpeedUp, Health30, Health50, Health100. It is the
    /// shared index into GameItemObject, GameItemSprite and SkillItemInfomation.
    /// </summary>
    private int DrawSelectedGameItemLayout; //선택된 게임아이템
    /// <summary>
    /// Ranges 0–4 and indexes WeaponInfomation. It can differ from the character picked in the
    /// character tab, because every weapon row can be clicked. SelectedWeaponItemInfo only enables
    /// the buy buttons when the two match.
    /// </summary>
    private int DrawSelectedCharacter; //선택된 캐릭터

    /// <summary>
    /// A value of -1 means the slot is empty. SelectedCharacterWeaponItemEquip reloads both slots
    /// from WeaponInfomation, so the -1 written by the click handlers is replaced before anything
    /// reads it.
    /// </summary>
    [HideInInspector]
    public int SelectedWeapon1Item = -1; //현재 캐릭터의 1번무기 값
    [HideInInspector]
    public int SelectedWeapon2Item = -1; //현재 캐릭터의 2번무기 값
    /// <summary>
    /// Weapon button roots, one array per character, sized to that character's weapon count. Array
    /// index equals the weaponKind index. Their positions are where the selection highlight and the
    /// equip markers are moved.
    /// </summary>
    private GameObject[] CowboyItemObject = new GameObject[3];
    private GameObject[] RamboItemObject = new GameObject[3];
    private GameObject[] YangYangItemObject = new GameObject[6];
    private GameObject[] IndianaItemObject = new GameObject[6];
    private GameObject[] LeeItemObject = new GameObject[3];
    /// <summary>
    /// Icon sprites for every weapon button. Their spriteName switches between the lit enum name
    /// and its _off twin, and SelectedWeaponItemInfo copies the current name into the large
    /// preview.
    /// </summary>
    private UISprite[] CowboyWeaponSprite = new UISprite[3];
    private UISprite[] RamboWeaponSprite = new UISprite[3];
    private UISprite[] YangYangWeaponSprite = new UISprite[6];
    private UISprite[] IndianaWeaponSprite = new UISprite[6];
    private UISprite[] LeeWeaponSprite = new UISprite[3];
    /// <summary>
    /// Price labels under each locked weapon, written as "&gt;" followed by the price. They are
    /// hidden once the weapon is owned.
    /// </summary>
    private UILabel[] CowboyWeaponGoldLabel = new UILabel[3];
    private UILabel[] CowboyWeaponCashLabel = new UILabel[3];
    private UILabel[] RamboWeaponGoldLabel = new UILabel[3];
    private UILabel[] RamboWeaponCashLabel = new UILabel[3];
    private UILabel[] YangYangWeaponGoldLabel = new UILabel[6];
    private UILabel[] YangYangWeaponCashLabel = new UILabel[6];
    private UILabel[] IndianaWeaponGoldLabel = new UILabel[6];
    private UILabel[] IndianaWeaponCashLabel = new UILabel[6];
    private UILabel[] LeeWeaponGoldLabel = new UILabel[3];
    private UILabel[] LeeWeaponCashLabel = new UILabel[3];
    /// <summary>
    /// Lock overlays on the weapon buttons. SelectedCharWeaponItemUnlock hides them only for the
    /// character chosen in the character tab, so the other characters' rows stay covered.
    /// </summary>
    private UISprite[] CowboyWeaponCloseSprite = new UISprite[3];
    private UISprite[] RamboWeaponCloseSprite = new UISprite[3];
    private UISprite[] YangYangWeaponCloseSprite = new UISprite[6];
    private UISprite[] IndianaWeaponCloseSprite = new UISprite[6];
    private UISprite[] LeeWeaponCloseSprite = new UISprite[3];
    /// <summary>
    /// The seven game item widgets share one order with the dyna…hp100 blocks of the texture enum
    /// and with SkillItemInfomation. Reordering any one of these breaks the index arithmetic in
    /// GameItemEnable.
    /// </summary>
    private GameObject[] GameItemObject = new GameObject[7]; // 게임아이템위치
    private UISprite[] GameItemSprite = new UISprite[7]; // 게임아이템이미지
    private UILabel[] GameItemLabel = new UILabel[7]; // 게임아이템 가격
    /// <summary>
    /// Two equip markers per row. Index 0 marks slot 1 and index 1 marks slot 2, and each is moved
    /// onto the button of the equipped entry.
    /// </summary>
    private GameObject[] WeaponEquipObject = new GameObject[2]; // 장착된 무기위치
    private UISprite[] WeaponEquipSprite = new UISprite[2]; // 장착된 무기이미지
    private GameObject[] ItemEquipObject = new GameObject[2]; // 장착된 게임아이템위치
    private UISprite[] ItemEquipSprite = new UISprite[2]; // 장착된 게임아이템이미지
    /// <summary>
    /// Stats of the highlighted weapon. They are recomputed by Release and by
    /// SelectedWeaponItemInfo and also drive the gauge widths.
    /// </summary>
    [HideInInspector]
    public float SelectedDamageIncrease; // 선택된 아이템의 공격력 추가 수치
    [HideInInspector]
    public int SelectedCriChanceIncrease; // 선택된 아이템의 크리티컬 추가 수치
    /// <summary>
    /// Besides drawing the highlight frame, the enabled flags of these two sprites act as the mode
    /// switch the buy buttons read. Exactly one of them is switched on by each Selected*Info call.
    /// </summary>
    private UISprite SelectedWeaponLayoutSprite; // 선택된 무기 테두리
    private UISprite SelectedItemLayoutSprite; // 선택된 게임아이템
    /// <summary>
    /// Parent of the weapon stat widgets. Its child sprites are enabled or disabled as a group when
    /// the detail panel swaps between weapon and item mode.
    /// </summary>
    private GameObject WeaponInfoObject;
    private UISprite SelectedWeaponSprite; // 선택된 무기이미지
    private UISprite WeaponDamageGageSprite; // 공격력 게이지
    private UISprite WeaponCriticalSpriteGageSprite; // 크리티컬 게이지
    /// <summary>
    /// Parent of the game item detail widgets, toggled as a group opposite to WeaponInfoObject.
    /// </summary>
    private GameObject ItemInfoObject;
    private UISprite SelectedItemSprite; // 선택된 게임아이템이미지
    private UISprite SelctedItemInfoSprite; // 선택된 게임아이템설명이미지

    /// <summary>
    /// Shared buy buttons. Their spriteName shows buy_g, buy_c or buy_off, and their collider is
    /// switched off whenever that kind of purchase is not possible, so they cannot be clicked.
    /// </summary>
    private UISprite GoldBuySprite;
    private UISprite CashBuySprite;

    
    /// <summary>
    /// Member names double as atlas sprite names through ToString, so a rename must match the
    /// atlas. The order also matters: dyna_off…hp100_off, dyna…hp100 and dyna_info…hp_info are
    /// reached by adding an index to the first member of each block.
    /// </summary>
    private enum ItemStoreTabTextureNameList {
	    item_shop_back,
	    item_buy_back,
	    skill_item_buy_back,
	    upgrade_number,
	    gold_back,
	    cristal_back,
	    bop_dg_t301_off,
	    bop_dg_t301,
	    bop_dk_u402_off,
	    bop_dk_u402,
	    bop_dw_t707_off,
	    bop_dw_t707,
	    platoon_cobra_7_off,
	    platoon_cobra_7,
	    platoon_rt_870_off,
	    platoon_rt_870,
	    platoon_king_21_off,
	    platoon_king_21,
	    yang_ss_21_off,
	    yang_ss_21,
	    yang_ws_02_off,
	    yang_ws_02,
	    yang_bs_150_off,
	    yang_bs_150,
	    yang_amulet_off,
	    yang_amulet,
	    yang_wamulet_off,
	    yang_wamulet,
	    yang_famulet_off,
	    yang_famulet,
	    jone_glok_e007_off,
	    jone_glok_e007,
	    jone_gold_k04_off,
	    jone_gold_k04,
	    jone_red_bh1_off,
	    jone_red_bh1,
	    jone_lw_327_off,
	    jone_lw_327,
	    jone_sw_106_off,
	    jone_sw_106,
	    jone_cw_807_off,
	    jone_cw_807,
	    lee_chaku_3_off,
	    lee_chaku_3,
	    lee_chaku_rs1_off,
	    lee_chaku_rs1,
	    lee_chaku_bx_off,
	    lee_chaku_bx,
		hero_close,
		item_w_on,
		damage_bar,
		critical_bar,
		item_bar,
		item_i_on,
	    dyna_off,
	    time_off,
	    purge_off,
	    speed_off,
	    hp30_off,
	    hp50_off,
	    hp100_off,
	    dyna,
	    time,
	    purge,
	    speed,
	    hp30,
	    hp50,
	    hp100,
	    dyna_info,
	    time_info,
	    purge_info,
	    speed_info,
	    hp_info,
	    buy_g,
	    buy_g_on,
	    buy_c,
	    buy_c_on,
	    buy_off,
		item_equip,
		skill_equip,
		TotalCount,
    }

    private const string strPath = "Texture/GUI/ItemStoreTab/";

    /// <summary>
    /// Brings the tab state in line with character nCharac without touching any widget. It loads
    /// both equipped slots, points the highlight at an equipped weapon, and caches that weapon's
    /// damage and critical bonus.
    /// </summary>
    public void Release(int nCharac) {
        //캐릭터,무기정보 로드
        SelectedWeapon1Item = ItemDataScript.WeaponInfomation[nCharac].SelectedWeapon1;
        SelectedWeapon2Item = ItemDataScript.WeaponInfomation[nCharac].SelectedWeapon2;
		DrawSelectedCharacter = nCharac;
        DrawSelectedWeaponLayout = 0;
		// The checks run in order, so slot 2 wins when both slots are filled. Example:
		// SelectedWeapon1 1 and SelectedWeapon2 4 give layout 4. With both at -1 the layout stays
		// 0, the first weapon.
		if(SelectedWeapon1Item >= 0)
			DrawSelectedWeaponLayout = SelectedWeapon1Item;
		if(SelectedWeapon2Item >= 0)
			DrawSelectedWeaponLayout = SelectedWeapon2Item;

        // Stats come from the character and layout just chosen. SetItemTabPage then calls
        // SelectedWeaponItemInfo, which recomputes them with the same inputs when drawing the
        // gauges.
        SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(nCharac, DrawSelectedWeaponLayout);
        SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(nCharac, DrawSelectedWeaponLayout);  
    }
	
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, and the following
	/// GetComponent call then throws. An object that exists but has no UISprite yields null
	/// instead.
	/// </summary>
	private UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject RetObject = GameObject.Find(ObjectName);
		return RetObject.GetComponent<UISprite>();
	}

    private UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject RetObject = GameObject.Find(ObjectName);
        return RetObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Every weapon handler follows this pattern: play the click sound, record the clicked slot and
    /// character, equip the weapon if owned, then redraw the equip markers before the detail panel.
    /// </summary>
    public void OnCowboyWeapon1Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 0;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        // The Cowboy handlers write to WeaponInfomation[0] directly. The other handlers reach the
        // same kind of write through DrawSelectedCharacter.
        if( ItemDataScript.WeaponInfomation[0].weaponKind[0].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[0].SelectedWeapon1 = 0;
        DrawSelectedCharacter = 0;
        // The equip markers follow the character chosen in the character tab, while the detail
        // panel follows the clicked character. Clicking another character's owned weapon therefore
        // changes that character's stored slot, but the markers shown stay those of the tab's
        // character.
        SelectedCharacterWeaponItemEquip();
		SelectedWeaponItemInfo();
    }

    public void OnCowboyWeapon2Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 1;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[0].weaponKind[1].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[0].SelectedWeapon1 = 1;
        DrawSelectedCharacter = 0;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnCowboyWeapon3Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[0].weaponKind[2].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[0].SelectedWeapon1 = 2;
        DrawSelectedCharacter = 0;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnRamboWeapon1Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 0;
        DrawSelectedCharacter = 1;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        // An unowned weapon is only highlighted. Its info is still shown, and
        // SelectedWeaponItemInfo decides whether the buy buttons come on.
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnRamboWeapon2Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 1;
        DrawSelectedCharacter = 1;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnRamboWeapon3Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 2;
        DrawSelectedCharacter = 1;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnYangyangWeapon1Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 0;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnYangyangWeapon2Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 1;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnYangyangWeapon3Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 2;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    /// <summary>
    /// For the six-weapon characters, positions 3–5 go into the second slot and 0–2 into the first.
    /// Each character therefore equips one weapon from each half of the row.
    /// </summary>
    public void OnYangyangWeapon4Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 3;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnYangyangWeapon5Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 4;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnYangyangWeapon6Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 5;
        DrawSelectedCharacter = 2;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    /// <summary>
    /// The handlers named Jones act on character 3, which the rest of the class names Indiana, and
    /// they fill the Indiana arrays.
    /// </summary>
    public void OnJonesWeapon1Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 0;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnJonesWeapon2Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 1;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnJonesWeapon3Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 2;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnJonesWeapon4Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 3;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnJonesWeapon5Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 4;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnJonesWeapon6Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 5;
        DrawSelectedCharacter = 3;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon2 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    /// <summary>
    /// Lee has three weapons that all share slot 1, so picking one replaces the last.
    /// </summary>
    public void OnLeeWeapon1Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 0;
        DrawSelectedCharacter = 4;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnLeeWeapon2Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 1;
        DrawSelectedCharacter = 4;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    public void OnLeeWeapon3Object() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedWeaponLayout = 2;
        DrawSelectedCharacter = 4;
        SelectedWeapon1Item = -1;
        SelectedWeapon2Item = -1;
        if( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == true )
            ItemDataScript.WeaponInfomation[DrawSelectedCharacter].SelectedWeapon1 = DrawSelectedWeaponLayout;
        SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
    }

    /// <summary>
    /// Every game item handler plays the click sound and sets the item index. An owned item
    /// (bActive) is handed to EquipSelectedItem. The detail panel is redrawn before the equip
    /// markers, the opposite order to the weapon handlers.
    /// </summary>
    public void OnDynaItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 0;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    public void OnTimeItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 1;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    public void OnPurgeItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 2;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    public void OnSpeedItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 3;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    /// <summary>
    /// The three health items share one info sprite, because SelectedGameItemInfo clamps any index
    /// above 4 down to 4.
    /// </summary>
    public void OnHealth30ItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 4;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    public void OnHealth50ItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 5;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    public void OnHealth100ItemObject() {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
        GUISoundScript.PlayMainSceneGUIEquipClickSound();
        DrawSelectedGameItemLayout = 6;
        if( ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true )
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
        SelectedGameItemInfo();
        SelectedGameItemEquip();
    }

    /// <summary>
    /// Picks the purchase path by panel mode. Once SetItemTabPage has run, one highlight is on and
    /// the other off, so a press buys either the highlighted weapon or the highlighted item, never
    /// both.
    /// </summary>
    public void OnGoldBuyObject() {
        if( SelectedWeaponLayoutSprite.enabled == true ) {
			PurchaseWeaponItemGold();   
		}
		if( SelectedItemLayoutSprite.enabled == true ) {
			PurchaseGameItemGold();
		}
    }

    /// <summary>
    /// Press and release only swap the button art between buy_g_on and buy_g. The purchase itself
    /// runs in OnGoldBuyObject.
    /// </summary>
    public void OnGoldBuyPressObject() {
        GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_g_on.ToString();
    }

    public void OnGoldBuyReleaseObject() {
        GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_g.ToString();
    }

    /// <summary>
    /// Cash counterpart of OnGoldBuyObject, using the same highlight test to choose between weapon
    /// and game item.
    /// </summary>
    public void OnCashBuyObject() {
        if( SelectedWeaponLayoutSprite.enabled == true ) {
			PurchaseWeaponItemCash();   
		}
		if( SelectedItemLayoutSprite.enabled == true ) {
			PurchaseGameItemCash();
		}
    }

    /// <summary>
    /// Visual press feedback for the cash button, mirroring the gold button.
    /// </summary>
    public void OnCashBuyPressObject() {
        CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_c_on.ToString();
    }

    public void OnCashBuyReleaseObject() {
        CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_c.ToString();
    }
	
	/// <summary>
	/// Must run before any other handler, because every widget array starts empty and only gets
	/// filled here by scene-name lookups. A missing name makes that lookup fail, so the names must
	/// match the hierarchy exactly.
	/// </summary>
	public void SetItemTabPage()
	{
	    //캐릭터무기
		CowboyItemObject[0] = GameObject.Find("CowboyWeapon1Object");		
		CowboyItemObject[1] = GameObject.Find("CowboyWeapon2Object");
		CowboyItemObject[2] = GameObject.Find("CowboyWeapon3Object");		
		RamboItemObject[0] = GameObject.Find("RamboWeapon1Object");		
		RamboItemObject[1] = GameObject.Find("RamboWeapon2Object");
		RamboItemObject[2] = GameObject.Find("RamboWeapon3Object");	
		YangYangItemObject[0] = GameObject.Find("YangyangWeapon1Object");		
		YangYangItemObject[1] = GameObject.Find("YangyangWeapon2Object");
		YangYangItemObject[2] = GameObject.Find("YangyangWeapon3Object");
		YangYangItemObject[3] = GameObject.Find("YangyangWeapon4Object");
		YangYangItemObject[4] = GameObject.Find("YangyangWeapon5Object");
		YangYangItemObject[5] = GameObject.Find("YangyangWeapon6Object");
		IndianaItemObject[0] = GameObject.Find("JonesWeapon1Object");		
		IndianaItemObject[1] = GameObject.Find("JonesWeapon2Object");
		IndianaItemObject[2] = GameObject.Find("JonesWeapon3Object");
		IndianaItemObject[3] = GameObject.Find("JonesWeapon4Object");
		IndianaItemObject[4] = GameObject.Find("JonesWeapon5Object");
		IndianaItemObject[5] = GameObject.Find("JonesWeapon6Object");
		LeeItemObject[0] = GameObject.Find("LeeWeapon1Object");		
		LeeItemObject[1] = GameObject.Find("LeeWeapon2Object");
		LeeItemObject[2] = GameObject.Find("LeeWeapon3Object");
		
		CowboyWeaponSprite[0] = GetSpriteObjectComponent("CowboyWeapon1Sprite");
		CowboyWeaponSprite[1] = GetSpriteObjectComponent("CowboyWeapon2Sprite");
		CowboyWeaponSprite[2] = GetSpriteObjectComponent("CowboyWeapon3Sprite");
		CowboyWeaponCloseSprite[0] = GetSpriteObjectComponent("CowboyWeapon1CloseSprite");
		CowboyWeaponCloseSprite[1] = GetSpriteObjectComponent("CowboyWeapon2CloseSprite");
		CowboyWeaponCloseSprite[2] = GetSpriteObjectComponent("CowboyWeapon3CloseSprite");
		RamboWeaponSprite[0] = GetSpriteObjectComponent("RamboWeapon1Sprite");
		RamboWeaponSprite[1] = GetSpriteObjectComponent("RamboWeapon2Sprite");
		RamboWeaponSprite[2] = GetSpriteObjectComponent("RamboWeapon3Sprite");
		RamboWeaponCloseSprite[0] = GetSpriteObjectComponent("RamboWeapon1CloseSprite");
		RamboWeaponCloseSprite[1] = GetSpriteObjectComponent("RamboWeapon2CloseSprite");
		RamboWeaponCloseSprite[2] = GetSpriteObjectComponent("RamboWeapon3CloseSprite");
		YangYangWeaponSprite[0] = GetSpriteObjectComponent("YangyangWeapon1Sprite");
		YangYangWeaponSprite[1] = GetSpriteObjectComponent("YangyangWeapon2Sprite");
		YangYangWeaponSprite[2] = GetSpriteObjectComponent("YangyangWeapon3Sprite");
		YangYangWeaponSprite[3] = GetSpriteObjectComponent("YangyangWeapon4Sprite");
		YangYangWeaponSprite[4] = GetSpriteObjectComponent("YangyangWeapon5Sprite");
		YangYangWeaponSprite[5] = GetSpriteObjectComponent("YangyangWeapon6Sprite");
		YangYangWeaponCloseSprite[0] = GetSpriteObjectComponent("YangyangWeapon1CloseSprite");
		YangYangWeaponCloseSprite[1] = GetSpriteObjectComponent("YangyangWeapon2CloseSprite");
		YangYangWeaponCloseSprite[2] = GetSpriteObjectComponent("YangyangWeapon3CloseSprite");
		YangYangWeaponCloseSprite[3] = GetSpriteObjectComponent("YangyangWeapon4CloseSprite");
		YangYangWeaponCloseSprite[4] = GetSpriteObjectComponent("YangyangWeapon5CloseSprite");
		YangYangWeaponCloseSprite[5] = GetSpriteObjectComponent("YangyangWeapon6CloseSprite");
		IndianaWeaponSprite[0] = GetSpriteObjectComponent("JonesWeapon1Sprite");
		IndianaWeaponSprite[1] = GetSpriteObjectComponent("JonesWeapon2Sprite");
		IndianaWeaponSprite[2] = GetSpriteObjectComponent("JonesWeapon3Sprite");
		IndianaWeaponSprite[3] = GetSpriteObjectComponent("JonesWeapon4Sprite");
		IndianaWeaponSprite[4] = GetSpriteObjectComponent("JonesWeapon5Sprite");
		IndianaWeaponSprite[5] = GetSpriteObjectComponent("JonesWeapon6Sprite");
		IndianaWeaponCloseSprite[0] = GetSpriteObjectComponent("JonesWeapon1CloseSprite");
		IndianaWeaponCloseSprite[1] = GetSpriteObjectComponent("JonesWeapon2CloseSprite");
		IndianaWeaponCloseSprite[2] = GetSpriteObjectComponent("JonesWeapon3CloseSprite");
		IndianaWeaponCloseSprite[3] = GetSpriteObjectComponent("JonesWeapon4CloseSprite");
		IndianaWeaponCloseSprite[4] = GetSpriteObjectComponent("JonesWeapon5CloseSprite");
		IndianaWeaponCloseSprite[5] = GetSpriteObjectComponent("JonesWeapon6CloseSprite");
		LeeWeaponSprite[0] = GetSpriteObjectComponent("LeeWeapon1Sprite");
		LeeWeaponSprite[1] = GetSpriteObjectComponent("LeeWeapon2Sprite");
		LeeWeaponSprite[2] = GetSpriteObjectComponent("LeeWeapon3Sprite");
		LeeWeaponCloseSprite[0] = GetSpriteObjectComponent("LeeWeapon1CloseSprite");
		LeeWeaponCloseSprite[1] = GetSpriteObjectComponent("LeeWeapon2CloseSprite");
		LeeWeaponCloseSprite[2] = GetSpriteObjectComponent("LeeWeapon3CloseSprite");
		
		CowboyWeaponGoldLabel[0] = GetLabelObjectComponent("CowWep1GoldLabel");
		CowboyWeaponGoldLabel[1] = GetLabelObjectComponent("CowWep2GoldLabel");
		CowboyWeaponGoldLabel[2] = GetLabelObjectComponent("CowWep3GoldLabel");
		CowboyWeaponCashLabel[0] = GetLabelObjectComponent("CowWep1CashLabel");
		CowboyWeaponCashLabel[1] = GetLabelObjectComponent("CowWep2CashLabel");
		CowboyWeaponCashLabel[2] = GetLabelObjectComponent("CowWep3CashLabel");
		RamboWeaponGoldLabel[0] = GetLabelObjectComponent("RamboWep1GoldLabel");
		RamboWeaponGoldLabel[1] = GetLabelObjectComponent("RamboWep2GoldLabel");
		RamboWeaponGoldLabel[2] = GetLabelObjectComponent("RamboWep3GoldLabel");
		RamboWeaponCashLabel[0] = GetLabelObjectComponent("RamboWep1CashLabel");
		RamboWeaponCashLabel[1] = GetLabelObjectComponent("RamboWep2CashLabel");
		RamboWeaponCashLabel[2] = GetLabelObjectComponent("RamboWep3CashLabel");
		YangYangWeaponGoldLabel[0] = GetLabelObjectComponent("YangyangWep1GoldLabel");
		YangYangWeaponGoldLabel[1] = GetLabelObjectComponent("YangyangWep2GoldLabel");
		YangYangWeaponGoldLabel[2] = GetLabelObjectComponent("YangyangWep3GoldLabel");
		YangYangWeaponGoldLabel[3] = GetLabelObjectComponent("YangyangWep4GoldLabel");
		YangYangWeaponGoldLabel[4] = GetLabelObjectComponent("YangyangWep5GoldLabel");
		YangYangWeaponGoldLabel[5] = GetLabelObjectComponent("YangyangWep6GoldLabel");
		YangYangWeaponCashLabel[0] = GetLabelObjectComponent("YangyangWep1CashLabel");
		YangYangWeaponCashLabel[1] = GetLabelObjectComponent("YangyangWep2CashLabel");
		YangYangWeaponCashLabel[2] = GetLabelObjectComponent("YangyangWep3CashLabel");
		YangYangWeaponCashLabel[3] = GetLabelObjectComponent("YangyangWep4CashLabel");
		YangYangWeaponCashLabel[4] = GetLabelObjectComponent("YangyangWep5CashLabel");
		YangYangWeaponCashLabel[5] = GetLabelObjectComponent("YangyangWep6CashLabel");
		IndianaWeaponGoldLabel[0] = GetLabelObjectComponent("JoneWep1GoldLabel");
		IndianaWeaponGoldLabel[1] = GetLabelObjectComponent("JoneWep2GoldLabel");
		IndianaWeaponGoldLabel[2] = GetLabelObjectComponent("JoneWep3GoldLabel");
		IndianaWeaponGoldLabel[3] = GetLabelObjectComponent("JoneWep4GoldLabel");
		IndianaWeaponGoldLabel[4] = GetLabelObjectComponent("JoneWep5GoldLabel");
		IndianaWeaponGoldLabel[5] = GetLabelObjectComponent("JoneWep6GoldLabel");
		IndianaWeaponCashLabel[0] = GetLabelObjectComponent("JoneWep1CashLabel");
		IndianaWeaponCashLabel[1] = GetLabelObjectComponent("JoneWep2CashLabel");
		IndianaWeaponCashLabel[2] = GetLabelObjectComponent("JoneWep3CashLabel");
		IndianaWeaponCashLabel[3] = GetLabelObjectComponent("JoneWep4CashLabel");
		IndianaWeaponCashLabel[4] = GetLabelObjectComponent("JoneWep5CashLabel");
		IndianaWeaponCashLabel[5] = GetLabelObjectComponent("JoneWep6CashLabel");
		LeeWeaponGoldLabel[0] = GetLabelObjectComponent("LeeWep1GoldLabel");
		LeeWeaponGoldLabel[1] = GetLabelObjectComponent("LeeWep2GoldLabel");
		LeeWeaponGoldLabel[2] = GetLabelObjectComponent("LeeWep3GoldLabel");
		LeeWeaponCashLabel[0] = GetLabelObjectComponent("LeeWep1CashLabel");
		LeeWeaponCashLabel[1] = GetLabelObjectComponent("LeeWep2CashLabel");
		LeeWeaponCashLabel[2] = GetLabelObjectComponent("LeeWep3CashLabel");
		
		// Element order here fixes what each index 0–6 means for the game item handlers, the data
		// script and the texture enum.
		GameItemObject[0] = GameObject.Find("DynaObject");
		GameItemObject[1] = GameObject.Find("TimeObject");
		GameItemObject[2] = GameObject.Find("PurgeObject");
		GameItemObject[3] = GameObject.Find("SpeedUpObject");
		GameItemObject[4] = GameObject.Find("Health30Object");
		GameItemObject[5] = GameObject.Find("Health50Object");	
		GameItemObject[6] = GameObject.Find("Health100Object");
		GameItemSprite[0] = GetSpriteObjectComponent("DynaSprite");
		GameItemSprite[1] = GetSpriteObjectComponent("TimeSprite");
		GameItemSprite[2] = GetSpriteObjectComponent("PurgeSprite");
		GameItemSprite[3] = GetSpriteObjectComponent("SpeedUpSprite");
		GameItemSprite[4] = GetSpriteObjectComponent("Health30Sprite");
		GameItemSprite[5] = GetSpriteObjectComponent("Health50Sprite");	
		GameItemSprite[6] = GetSpriteObjectComponent("Health100Sprite");
		GameItemLabel[0] = GetLabelObjectComponent("DynaLabel");
		GameItemLabel[1] = GetLabelObjectComponent("TimeLabel");
		GameItemLabel[2] = GetLabelObjectComponent("PurgeLabel");
		GameItemLabel[3] = GetLabelObjectComponent("SpeedUpLabel");
		GameItemLabel[4] = GetLabelObjectComponent("Health30Label");
		GameItemLabel[5] = GetLabelObjectComponent("Health50Label");	
		GameItemLabel[6] = GetLabelObjectComponent("Health100Label");
		
		SelectedWeaponLayoutSprite = GetSpriteObjectComponent("WeaponSelectedLayoutSprite");
		WeaponEquipObject[0] = GameObject.Find("WeaponEquipObject1");
		WeaponEquipObject[1] = GameObject.Find("WeaponEquipObject2");
		WeaponEquipSprite[0] = GetSpriteObjectComponent("WeaponEquipSprite1");
		WeaponEquipSprite[1] = GetSpriteObjectComponent("WeaponEquipSprite2");
		SelectedItemLayoutSprite = GetSpriteObjectComponent("ItemSelectedLayoutSprite");
		ItemEquipObject[0] = GameObject.Find("ItemEquipObject1");
		ItemEquipObject[1] = GameObject.Find("ItemEquipObject2");
		ItemEquipSprite[0] = GetSpriteObjectComponent("ItemEquipSprite1");
		ItemEquipSprite[1] = GetSpriteObjectComponent("ItemEquipSprite2");
		
	    WeaponInfoObject = GameObject.Find("WeaponInfoObject");
		SelectedWeaponSprite = GetSpriteObjectComponent("SelectedWeaponSprite");
		WeaponDamageGageSprite = GetSpriteObjectComponent("DamageSprite");
		WeaponCriticalSpriteGageSprite = GetSpriteObjectComponent("CriticalSprite");
		
		ItemInfoObject = GameObject.Find("ItemInfoObject");
		SelectedItemSprite = GetSpriteObjectComponent("SelectedItemSprite");
		SelctedItemInfoSprite = GetSpriteObjectComponent("ItemInfoSprite");
	
		GoldBuySprite = GetSpriteObjectComponent("ItemGoldBuySprite");
		CashBuySprite = GetSpriteObjectComponent("ItemCrystalBuySprite");
		
		// Order matters. Release sets the Draw* fields from saved slots, and the later calls read
		// them. The enable call passes false so reopening the tab never fires the completion
		// achievement. The detail panel is drawn in weapon mode, and last the drag panel is
		// scrolled to the character.
		Release (UICharacterSelectTabScript.GetSelectedCharacter());
		SelectedCharWeaponItemUnlock();
		SelectedCharacterWeaponItemEnable(false);
		SelectedCharacterWeaponItemEquip();
        SelectedWeaponItemInfo();
        GameItemEnable();
        SelectedGameItemEquip();

        SetWeaponItemPosition();
	}
	
	/// <summary>
	/// Scrolls the weapon row so the chosen character's buttons come into view by springing the
	/// panel from its current local position. Cowboy and Rambo get no move. Example: a panel at x 0
	/// with character Yangyang targets x -498; Indiana targets -995 and Lee -1405.
	/// </summary>
	private void SetWeaponItemPosition() {
		switch( UICharacterSelectTabScript.GetSelectedCharacter() ) {
		case (int)GameCharacterInfo.CharacterInfomation.Yangyang:
			Transform transforTemp = WeaponDragPanel.panel.cachedTransform;
			Vector3 DeltaObject = Vector3.zero;
			DeltaObject.x = 498.0f;
			// Only x of the offset is nonzero, so the x test is the one that changes the target. A
			// panel that cannot move on x (scale.x 0) keeps its current position. The shift is
			// relative to wherever the panel already sits.
			if( WeaponDragPanel.scale.x == 0 )
				DeltaObject.x = 0;
			if( WeaponDragPanel.scale.y == 0 )
				DeltaObject.y = 0;
			if( WeaponDragPanel.scale.z == 0 )
				DeltaObject.z = 0;
			// SpringPanel animates the panel toward the target with strength 13 instead of jumping
			// there.
			SpringPanel.Begin (WeaponDragPanel.gameObject, transforTemp.localPosition - DeltaObject, /*CenterOnRecenterStrength*/13.0f);
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Indiana:
			Transform transforTemp2 = WeaponDragPanel.panel.cachedTransform;
			Vector3 DeltaObject2 = Vector3.zero;
			DeltaObject2.x = 995.0f;
			if( WeaponDragPanel.scale.x == 0 )
				DeltaObject2.x = 0;
			if( WeaponDragPanel.scale.y == 0 )
				DeltaObject2.y = 0;
			if( WeaponDragPanel.scale.z == 0 )
				DeltaObject2.z = 0;
			SpringPanel.Begin (WeaponDragPanel.gameObject, transforTemp2.localPosition - DeltaObject2, /*CenterOnRecenterStrength*/13.0f);
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Lee:
			Transform transforTemp3 = WeaponDragPanel.panel.cachedTransform;
			Vector3 DeltaObject3 = Vector3.zero;
			DeltaObject3.x = 1405.0f;
			if( WeaponDragPanel.scale.x == 0 )
				DeltaObject3.x = 0;
			if( WeaponDragPanel.scale.y == 0 )
				DeltaObject3.y = 0;
			if( WeaponDragPanel.scale.z == 0 )
				DeltaObject3.z = 0;
			SpringPanel.Begin (WeaponDragPanel.gameObject, transforTemp3.localPosition - DeltaObject3, /*CenterOnRecenterStrength*/13.0f);
			break;
		}
		
		
	}
	
	/// <summary>
	/// Removes the lock overlays from the weapons of the character selected in the character tab
	/// only. The other characters' overlays keep whatever state the scene gave them.
	/// </summary>
	public void SelectedCharWeaponItemUnlock()
	{
		switch(UICharacterSelectTabScript.GetSelectedCharacter())
		{
		case (int)GameCharacterInfo.CharacterInfomation.Cowboy:
			for(int i=0;i<3;i++) {
                CowboyWeaponCloseSprite[i].enabled = false;
            } 
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Rambo:
			for(int i=0;i<3;i++) {
                RamboWeaponCloseSprite[i].enabled = false;
            }
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Yangyang:
			for(int i=0;i<6;i++) {
                YangYangWeaponCloseSprite[i].enabled = false;
            }  
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Indiana:
			for(int i=0;i<6;i++) {
                IndianaWeaponCloseSprite[i].enabled = false;
            } 
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Lee:
			for(int i=0;i<3;i++) {
                LeeWeaponCloseSprite[i].enabled = false;
            } 
				
			break;
		}
	}
	
	/// <summary>
	/// Repaints all 21 weapon buttons (3+3+6+6+3). Owned weapons show their lit icon and hide both
	/// price labels. Unowned ones show the _off icon plus "&gt;price" labels. The loop-free layout
	/// tracks whether every weapon is owned so the completion achievement can be reported.
	/// </summary>
	private void SelectedCharacterWeaponItemEnable(bool bPurchase)
	{
		bool allPurchase = true;
		//카우보이
		if( ItemDataScript.WeaponInfomation[0].weaponKind[0].bPurchaseWeaponItem == true ) {
            CowboyWeaponGoldLabel[0].enabled = false;
            CowboyWeaponCashLabel[0].enabled = false;
			CowboyWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.bop_dg_t301.ToString();
		}
		else { 
			allPurchase = false; 
            CowboyWeaponGoldLabel[0].text = ">" + ItemDataScript.WeaponInfomation[0].weaponKind[0].WeaponNeedGold;
            CowboyWeaponCashLabel[0].text = ">" + ItemDataScript.WeaponInfomation[0].weaponKind[0].WeaponNeedCash;
            CowboyWeaponGoldLabel[0].enabled = true;
            CowboyWeaponCashLabel[0].enabled = true;
			CowboyWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.bop_dg_t301_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[0].weaponKind[1].bPurchaseWeaponItem == true ) {
            CowboyWeaponGoldLabel[1].enabled = false;
            CowboyWeaponCashLabel[1].enabled = false;
			CowboyWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.bop_dk_u402.ToString();
		}
		else { 
			allPurchase = false; 
            CowboyWeaponGoldLabel[1].text = ">" + ItemDataScript.WeaponInfomation[0].weaponKind[1].WeaponNeedGold;
            CowboyWeaponCashLabel[1].text = ">" + ItemDataScript.WeaponInfomation[0].weaponKind[1].WeaponNeedCash;
            CowboyWeaponGoldLabel[1].enabled = true;
            CowboyWeaponCashLabel[1].enabled = true;
			CowboyWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.bop_dk_u402_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[0].weaponKind[2].bPurchaseWeaponItem == true ) {
            CowboyWeaponGoldLabel[2].enabled = false;
            CowboyWeaponCashLabel[2].enabled = false;
			CowboyWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.bop_dw_t707.ToString();
		}
		else { 
			// The third Cowboy weapon, like Rambo's and Lee's third and YangYang's and Indiana's
			// third and sixth, only writes and shows its cash label. Its gold label keeps whatever
			// state it already had.
			allPurchase = false; 
            CowboyWeaponCashLabel[2].text = ">" + ItemDataScript.WeaponInfomation[0].weaponKind[2].WeaponNeedCash;
            CowboyWeaponCashLabel[2].enabled = true;
			CowboyWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.bop_dw_t707_off.ToString();
		}
		//람보
		if( ItemDataScript.WeaponInfomation[1].weaponKind[0].bPurchaseWeaponItem == true ) {
            RamboWeaponGoldLabel[0].enabled = false;
            RamboWeaponCashLabel[0].enabled = false;
			RamboWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.platoon_cobra_7.ToString();
		}
		else { 
			allPurchase = false; 
            RamboWeaponGoldLabel[0].text = ">" + ItemDataScript.WeaponInfomation[1].weaponKind[0].WeaponNeedGold;
            RamboWeaponCashLabel[0].text = ">" + ItemDataScript.WeaponInfomation[1].weaponKind[0].WeaponNeedCash;
            RamboWeaponGoldLabel[0].enabled = true;
            RamboWeaponCashLabel[0].enabled = true;
			RamboWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.platoon_cobra_7_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[1].weaponKind[1].bPurchaseWeaponItem == true ) {
            RamboWeaponGoldLabel[1].enabled = false;
            RamboWeaponCashLabel[1].enabled = false;
			RamboWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.platoon_rt_870.ToString();
		}
		else { 
			allPurchase = false; 
            RamboWeaponGoldLabel[1].text = ">" + ItemDataScript.WeaponInfomation[1].weaponKind[1].WeaponNeedGold;
            RamboWeaponCashLabel[1].text = ">" + ItemDataScript.WeaponInfomation[1].weaponKind[1].WeaponNeedCash;
            RamboWeaponGoldLabel[1].enabled = true;
            RamboWeaponCashLabel[1].enabled = true;
			RamboWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.platoon_rt_870_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[1].weaponKind[2].bPurchaseWeaponItem == true ) {
            RamboWeaponGoldLabel[2].enabled = false;
            RamboWeaponCashLabel[2].enabled = false;
			RamboWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.platoon_king_21.ToString();			
		}
		else { 
			allPurchase = false; 
            RamboWeaponCashLabel[2].text = ">" + ItemDataScript.WeaponInfomation[1].weaponKind[2].WeaponNeedCash;
            RamboWeaponCashLabel[2].enabled = true;
			RamboWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.platoon_king_21_off.ToString();
		}
		//브루스리
		if( ItemDataScript.WeaponInfomation[4].weaponKind[0].bPurchaseWeaponItem == true ) {
            LeeWeaponGoldLabel[0].enabled = false;
            LeeWeaponCashLabel[0].enabled = false;
			LeeWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.lee_chaku_3.ToString();
		}
		else { 
			allPurchase = false; 
            LeeWeaponGoldLabel[0].text = ">" + ItemDataScript.WeaponInfomation[4].weaponKind[0].WeaponNeedGold;
            LeeWeaponCashLabel[0].text = ">" + ItemDataScript.WeaponInfomation[4].weaponKind[0].WeaponNeedCash;
            LeeWeaponGoldLabel[0].enabled = true;
            LeeWeaponCashLabel[0].enabled = true;
			LeeWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.lee_chaku_3_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[4].weaponKind[1].bPurchaseWeaponItem == true ) {
            LeeWeaponGoldLabel[1].enabled = false;
            LeeWeaponCashLabel[1].enabled = false;
			LeeWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.lee_chaku_rs1.ToString();
			
		}
		else { 
			allPurchase = false; 
            LeeWeaponGoldLabel[1].text = ">" + ItemDataScript.WeaponInfomation[4].weaponKind[1].WeaponNeedGold;
            LeeWeaponCashLabel[1].text = ">" + ItemDataScript.WeaponInfomation[4].weaponKind[1].WeaponNeedCash;
            LeeWeaponGoldLabel[1].enabled = true;
            LeeWeaponCashLabel[1].enabled = true;
			LeeWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.lee_chaku_rs1_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[4].weaponKind[2].bPurchaseWeaponItem == true ) {
            LeeWeaponGoldLabel[2].enabled = false;
            LeeWeaponCashLabel[2].enabled = false;
			LeeWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.lee_chaku_bx.ToString();
			
		}
		else { 
			allPurchase = false; 
            LeeWeaponCashLabel[2].text = ">" + ItemDataScript.WeaponInfomation[4].weaponKind[2].WeaponNeedCash;
            LeeWeaponCashLabel[2].enabled = true;
			LeeWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.lee_chaku_bx_off.ToString();
		}
		//양양
		if( ItemDataScript.WeaponInfomation[2].weaponKind[0].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[0].enabled = false;
            YangYangWeaponCashLabel[0].enabled = false;
			YangYangWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.yang_ss_21.ToString();
		}
		else { 
			allPurchase = false;
            YangYangWeaponGoldLabel[0].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[0].WeaponNeedGold;
            YangYangWeaponCashLabel[0].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[0].WeaponNeedCash;
            YangYangWeaponGoldLabel[0].enabled = true;
            YangYangWeaponCashLabel[0].enabled = true;
			YangYangWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.yang_ss_21_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[2].weaponKind[1].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[1].enabled = false;
            YangYangWeaponCashLabel[1].enabled = false;
			YangYangWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.yang_ws_02.ToString();
		}
		else { 
			allPurchase = false; 
            YangYangWeaponGoldLabel[1].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[1].WeaponNeedGold;
            YangYangWeaponCashLabel[1].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[1].WeaponNeedCash;
            YangYangWeaponGoldLabel[1].enabled = true;
            YangYangWeaponCashLabel[1].enabled = true;
			YangYangWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.yang_ws_02_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[2].weaponKind[2].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[2].enabled = false;
            YangYangWeaponCashLabel[2].enabled = false;
			YangYangWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.yang_bs_150.ToString();
		}
		else { 
			allPurchase = false; 
            YangYangWeaponCashLabel[2].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[2].WeaponNeedCash;
            YangYangWeaponCashLabel[2].enabled = true;
			YangYangWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.yang_bs_150_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[2].weaponKind[3].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[3].enabled = false;
            YangYangWeaponCashLabel[3].enabled = false;
			YangYangWeaponSprite[3].spriteName = ItemStoreTabTextureNameList.yang_amulet.ToString();
		}
		else { 
			allPurchase = false; 
            YangYangWeaponGoldLabel[3].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[3].WeaponNeedGold;
            YangYangWeaponCashLabel[3].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[3].WeaponNeedCash;
            YangYangWeaponGoldLabel[3].enabled = true;
            YangYangWeaponCashLabel[3].enabled = true;
			YangYangWeaponSprite[3].spriteName = ItemStoreTabTextureNameList.yang_amulet_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[2].weaponKind[4].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[4].enabled = false;
            YangYangWeaponCashLabel[4].enabled = false;
			YangYangWeaponSprite[4].spriteName = ItemStoreTabTextureNameList.yang_wamulet.ToString();
		}
		else { 
			allPurchase = false; 
            YangYangWeaponGoldLabel[4].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[4].WeaponNeedGold;
            YangYangWeaponCashLabel[4].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[4].WeaponNeedCash;
            YangYangWeaponGoldLabel[4].enabled = true;
            YangYangWeaponCashLabel[4].enabled = true;
			YangYangWeaponSprite[4].spriteName = ItemStoreTabTextureNameList.yang_wamulet_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[2].weaponKind[5].bPurchaseWeaponItem == true ) {
            YangYangWeaponGoldLabel[5].enabled = false;
            YangYangWeaponCashLabel[5].enabled = false;
			YangYangWeaponSprite[5].spriteName = ItemStoreTabTextureNameList.yang_famulet.ToString();
		}
		else { 
			allPurchase = false; 
            YangYangWeaponCashLabel[5].text = ">" + ItemDataScript.WeaponInfomation[2].weaponKind[5].WeaponNeedCash;
            YangYangWeaponCashLabel[5].enabled = true;
			YangYangWeaponSprite[5].spriteName = ItemStoreTabTextureNameList.yang_famulet_off.ToString();
		}
		//존스
		if( ItemDataScript.WeaponInfomation[3].weaponKind[0].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[0].enabled = false;
            IndianaWeaponCashLabel[0].enabled = false;
			IndianaWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.jone_glok_e007.ToString();
		}
		else { 
			allPurchase = false; 
            IndianaWeaponGoldLabel[0].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[0].WeaponNeedGold;
            IndianaWeaponCashLabel[0].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[0].WeaponNeedCash;
            IndianaWeaponGoldLabel[0].enabled = true;
            IndianaWeaponCashLabel[0].enabled = true;
			IndianaWeaponSprite[0].spriteName = ItemStoreTabTextureNameList.jone_glok_e007_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[3].weaponKind[1].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[1].enabled = false;
            IndianaWeaponCashLabel[1].enabled = false;
			IndianaWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.jone_gold_k04.ToString();
		}
		else { 
			allPurchase = false; 
            IndianaWeaponGoldLabel[1].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[1].WeaponNeedGold;
            IndianaWeaponCashLabel[1].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[1].WeaponNeedCash;
            IndianaWeaponGoldLabel[1].enabled = true;
            IndianaWeaponCashLabel[1].enabled = true;
			IndianaWeaponSprite[1].spriteName = ItemStoreTabTextureNameList.jone_gold_k04_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[3].weaponKind[2].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[2].enabled = false;
            IndianaWeaponCashLabel[2].enabled = false;
			IndianaWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.jone_red_bh1.ToString();
		}
		else { 
			allPurchase = false; 
            IndianaWeaponCashLabel[2].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[2].WeaponNeedCash;
            IndianaWeaponCashLabel[2].enabled = true;
			IndianaWeaponSprite[2].spriteName = ItemStoreTabTextureNameList.jone_red_bh1_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[3].weaponKind[3].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[3].enabled = false;
            IndianaWeaponCashLabel[3].enabled = false;
			IndianaWeaponSprite[3].spriteName = ItemStoreTabTextureNameList.jone_lw_327.ToString();
		}
		else { 
			allPurchase = false; 
            IndianaWeaponGoldLabel[3].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[3].WeaponNeedGold;
            IndianaWeaponCashLabel[3].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[3].WeaponNeedCash;
            IndianaWeaponGoldLabel[3].enabled = true;
            IndianaWeaponCashLabel[3].enabled = true;
			IndianaWeaponSprite[3].spriteName = ItemStoreTabTextureNameList.jone_lw_327_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[3].weaponKind[4].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[4].enabled = false;
            IndianaWeaponCashLabel[4].enabled = false;
			IndianaWeaponSprite[4].spriteName = ItemStoreTabTextureNameList.jone_sw_106.ToString();
		}
		else { 
			allPurchase = false;
            IndianaWeaponGoldLabel[4].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[4].WeaponNeedGold;
            IndianaWeaponCashLabel[4].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[4].WeaponNeedCash;
            IndianaWeaponGoldLabel[4].enabled = true;
            IndianaWeaponCashLabel[4].enabled = true;
			IndianaWeaponSprite[4].spriteName = ItemStoreTabTextureNameList.jone_sw_106_off.ToString();
		}
		if( ItemDataScript.WeaponInfomation[3].weaponKind[5].bPurchaseWeaponItem == true ) {
            IndianaWeaponGoldLabel[5].enabled = false;
            IndianaWeaponCashLabel[5].enabled = false;
			IndianaWeaponSprite[5].spriteName = ItemStoreTabTextureNameList.jone_cw_807.ToString();
		}
		else { 
			allPurchase = false; 
            IndianaWeaponCashLabel[5].text = ">" + ItemDataScript.WeaponInfomation[3].weaponKind[5].WeaponNeedCash;
            IndianaWeaponCashLabel[5].enabled = true;
            // The last Indiana weapon also switches its icon sprite on in the unowned case.
            IndianaWeaponSprite[5].enabled = true;
			IndianaWeaponSprite[5].spriteName = ItemStoreTabTextureNameList.jone_cw_807_off.ToString();
		}

		// Reports the achievement only when every weapon of every character is owned and the
		// caller passed true. Only the two weapon purchase methods pass true, and they do so right
		// after a successful buy.
		if( allPurchase == true && bPurchase == true ) {
            GoogleGameSenter.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1000d);
        }

	}
	
	/// <summary>
	/// Hides both weapon equip markers, then reloads the tab character's equipped slots and moves a
	/// marker onto each filled slot's button. A slot at -1 leaves its marker hidden.
	/// </summary>
	private void SelectedCharacterWeaponItemEquip()
	{
		WeaponEquipSprite[0].enabled = false;
		WeaponEquipSprite[1].enabled = false;
		// Uses the character tab's choice, not DrawSelectedCharacter, so the markers always
		// describe the character that would enter play.
		int TempSelectedCharacter = UICharacterSelectTabScript.GetSelectedCharacter();
		SelectedWeapon1Item = ItemDataScript.WeaponInfomation[TempSelectedCharacter].SelectedWeapon1;
		SelectedWeapon2Item = ItemDataScript.WeaponInfomation[TempSelectedCharacter].SelectedWeapon2;
		switch(TempSelectedCharacter)
		{
		case (int)GameCharacterInfo.CharacterInfomation.Cowboy:
			if( SelectedWeapon1Item >= 0 )
			{
				WeaponEquipObject[0].transform.position =  CowboyItemObject[SelectedWeapon1Item].transform.position;
				WeaponEquipSprite[0].enabled = true;
			}
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Rambo:
			if( SelectedWeapon1Item >= 0 )
			{
				WeaponEquipObject[0].transform.position = RamboItemObject[SelectedWeapon1Item].transform.position;
				WeaponEquipSprite[0].enabled = true;				
			}
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Yangyang:
			if( SelectedWeapon1Item >= 0 )
			{
				WeaponEquipObject[0].transform.position = YangYangItemObject[SelectedWeapon1Item].transform.position;
				WeaponEquipSprite[0].enabled = true;
			}
			// Only YangYang and Indiana place the second marker, matching the slot-2 assignments
			// made for their weapons 4–6.
			if( SelectedWeapon2Item >= 0 )
			{
				WeaponEquipObject[1].transform.position = YangYangItemObject[SelectedWeapon2Item].transform.position;
				WeaponEquipSprite[1].enabled = true;
			}
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Indiana:
			if( SelectedWeapon1Item >= 0 )
			{
				WeaponEquipObject[0].transform.position = IndianaItemObject[SelectedWeapon1Item].transform.position;
				WeaponEquipSprite[0].enabled = true;
			}
			if( SelectedWeapon2Item >= 0 )
			{
				WeaponEquipObject[1].transform.position = IndianaItemObject[SelectedWeapon2Item].transform.position;
				WeaponEquipSprite[1].enabled = true;
			}
			break;
		case (int)GameCharacterInfo.CharacterInfomation.Lee:
			if( SelectedWeapon1Item >= 0 )
			{
				WeaponEquipObject[0].transform.position = LeeItemObject[SelectedWeapon1Item].transform.position;
				WeaponEquipSprite[0].enabled = true;
			}		
			break;
		}
		
		
	}
	
    /// <summary>
    /// Turns the detail panel into weapon mode by hiding every item info sprite, showing every
    /// weapon info sprite and clearing the item highlight. It then moves the weapon highlight,
    /// previews the icon, fills the two stat gauges and decides which buy buttons may be pressed.
    /// </summary>
    private void SelectedWeaponItemInfo() {
		UISprite[] InfoSprite = ItemInfoObject.GetComponentsInChildren<UISprite>();
		for(int i=0;i<InfoSprite.Length;i++)
			InfoSprite[i].enabled = false;
		UISprite[] InfoSprite2 = WeaponInfoObject.GetComponentsInChildren<UISprite>();
		for(int i=0;i<InfoSprite2.Length;i++)
			InfoSprite2[i].enabled = true;
		SelectedItemLayoutSprite.enabled = false;

        // tempGage and gage_size are declared in case 0, but all switch sections in C# share one
        // scope, so the later cases reuse them. Each case assigns them before reading.
        switch (DrawSelectedCharacter) {
            case 0:
				SelectedWeaponLayoutSprite.transform.position = CowboyItemObject[DrawSelectedWeaponLayout].transform.position;
                // The preview copies the button's current sprite name, so an unowned weapon
                // previews its _off art.
                SelectedWeaponSprite.spriteName = CowboyWeaponSprite[DrawSelectedWeaponLayout].spriteName;
                SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(0, DrawSelectedWeaponLayout);
                SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(0, DrawSelectedWeaponLayout);
                // Gauge width is 140 × value ÷ 20 for damage and 140 × value ÷ 30 for critical.
                // Example: damage 10 gives 0.5 and a width of 70. Critical 15 also gives 70. A
                // damage of 20 fills the full 140.
                float tempGage = SelectedDamageIncrease / (float)20;
                Vector3 gage_size = WeaponDamageGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponDamageGageSprite.transform.localScale = gage_size;
                WeaponDamageGageSprite.enabled = true;
                tempGage = SelectedCriChanceIncrease / (float)30;
                gage_size = WeaponCriticalSpriteGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponCriticalSpriteGageSprite.transform.localScale = gage_size;
                WeaponCriticalSpriteGageSprite.enabled = true;
                break;

            case 1:
                SelectedWeaponLayoutSprite.transform.position = RamboItemObject[DrawSelectedWeaponLayout].transform.position;
                SelectedWeaponSprite.spriteName = RamboWeaponSprite[DrawSelectedWeaponLayout].spriteName;
                SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(1, DrawSelectedWeaponLayout);
                SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(1, DrawSelectedWeaponLayout);
                tempGage = SelectedDamageIncrease / (float)20;
                gage_size = WeaponDamageGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponDamageGageSprite.transform.localScale = gage_size;
                WeaponDamageGageSprite.enabled = true;
                tempGage = SelectedCriChanceIncrease / (float)30;
                gage_size = WeaponCriticalSpriteGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponCriticalSpriteGageSprite.transform.localScale = gage_size;
                WeaponCriticalSpriteGageSprite.enabled = true;
                break;

            case 2:
                SelectedWeaponLayoutSprite.transform.position = YangYangItemObject[DrawSelectedWeaponLayout].transform.position;
                SelectedWeaponSprite.spriteName = YangYangWeaponSprite[DrawSelectedWeaponLayout].spriteName;
                SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(2, DrawSelectedWeaponLayout);
                SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(2, DrawSelectedWeaponLayout);
                tempGage = SelectedDamageIncrease / (float)20;
                gage_size = WeaponDamageGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponDamageGageSprite.transform.localScale = gage_size;
                WeaponDamageGageSprite.enabled = true;
                tempGage = SelectedCriChanceIncrease / (float)30;
                gage_size = WeaponCriticalSpriteGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponCriticalSpriteGageSprite.transform.localScale = gage_size;
                WeaponCriticalSpriteGageSprite.enabled = true;
                break;

            case 3:
                SelectedWeaponLayoutSprite.transform.position = IndianaItemObject[DrawSelectedWeaponLayout].transform.position;
                SelectedWeaponSprite.spriteName = IndianaWeaponSprite[DrawSelectedWeaponLayout].spriteName;
                SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(3, DrawSelectedWeaponLayout);
                SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(3, DrawSelectedWeaponLayout);
                tempGage = SelectedDamageIncrease / (float)20;
                gage_size = WeaponDamageGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponDamageGageSprite.transform.localScale = gage_size;
                WeaponDamageGageSprite.enabled = true;
                tempGage = SelectedCriChanceIncrease / (float)30;
                gage_size = WeaponCriticalSpriteGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponCriticalSpriteGageSprite.transform.localScale = gage_size;
                WeaponCriticalSpriteGageSprite.enabled = true;
                break;

            case 4:
                SelectedWeaponLayoutSprite.transform.position = LeeItemObject[DrawSelectedWeaponLayout].transform.position;
                SelectedWeaponSprite.spriteName = LeeWeaponSprite[DrawSelectedWeaponLayout].spriteName;
                SelectedDamageIncrease = ItemDataScript.GetWeaponDamage(4, DrawSelectedWeaponLayout);
                SelectedCriChanceIncrease = ItemDataScript.GetWeaponCriChance(4, DrawSelectedWeaponLayout);
                tempGage = SelectedDamageIncrease / (float)20;
                gage_size = WeaponDamageGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponDamageGageSprite.transform.localScale = gage_size;
                WeaponDamageGageSprite.enabled = true;
                tempGage = SelectedCriChanceIncrease / (float)30;
                gage_size = WeaponCriticalSpriteGageSprite.transform.localScale;
                gage_size.x = 140.0f * tempGage;
                WeaponCriticalSpriteGageSprite.transform.localScale = gage_size;
                WeaponCriticalSpriteGageSprite.enabled = true;
                break;
        }
		SelectedWeaponLayoutSprite.enabled = true;
        // Both buy buttons are first switched off and greyed, and only re-enabled by the checks
        // that follow. This way a previous selection cannot leave a button live.
        GoldBuySprite.collider.enabled = false;
        CashBuySprite.collider.enabled = false;
        GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
        CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
		// Buying is only offered for the character chosen in the character tab, because the
		// purchase methods index WeaponInfomation by that character. Each currency button comes on
		// only for an unowned weapon whose price in that currency is above zero.
		if( DrawSelectedCharacter == UICharacterSelectTabScript.GetSelectedCharacter() )
		{
	        if ( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == false && ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].WeaponNeedGold > 0) {
	            GoldBuySprite.collider.enabled = true;
	            GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_g.ToString();
	        }
	        if ( ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].bPurchaseWeaponItem == false && ItemDataScript.WeaponInfomation[DrawSelectedCharacter].weaponKind[DrawSelectedWeaponLayout].WeaponNeedCash > 0) {
	            CashBuySprite.collider.enabled = true;
	            CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_c.ToString();
	        }
		}
    }

    /// <summary>
    /// Turns the detail panel into game item mode, the mirror of SelectedWeaponItemInfo. It clears
    /// the weapon highlight, shows the item info sprites and hides the weapon ones, then moves the
    /// item highlight and previews the item.
    /// </summary>
    private void SelectedGameItemInfo() {
		SelectedWeaponLayoutSprite.enabled = false;
		UISprite[] InfoSprite = ItemInfoObject.GetComponentsInChildren<UISprite>();
		for(int i=0;i<InfoSprite.Length;i++)
			InfoSprite[i].enabled = true;
		UISprite[] InfoSprite2 = WeaponInfoObject.GetComponentsInChildren<UISprite>();
		for(int i=0;i<InfoSprite2.Length;i++)
			InfoSprite2[i].enabled = false;

        SelectedItemLayoutSprite.transform.position = GameItemObject[DrawSelectedGameItemLayout].transform.position;
        SelectedItemLayoutSprite.enabled = true;
        SelectedItemSprite.spriteName = GameItemSprite[DrawSelectedGameItemLayout].spriteName;
		// Picks the description sprite by adding the item index to dyna_info, capped at 4.
		// Example: Purge (2) gives purge_info. Health50 (5) is capped to 4 and gives hp_info, as
		// do Health30 and Health100.
		int TempSpriteNameEnum = DrawSelectedGameItemLayout;
        if (TempSpriteNameEnum > 4)
            TempSpriteNameEnum = 4;
		ItemStoreTabTextureNameList ListItem = (ItemStoreTabTextureNameList)( ((int)ItemStoreTabTextureNameList.dyna_info) + TempSpriteNameEnum );
        SelctedItemInfoSprite.spriteName = ListItem.ToString();

        GoldBuySprite.collider.enabled = false;
        CashBuySprite.collider.enabled = false;

        // An active item is re-equipped and both buttons stay greyed with their colliders off, so
        // it cannot be bought again while active. An inactive item offers each currency whose
        // price is above zero.
        if (ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].bActive == true) {
            ItemDataScript.EquipSelectedItem(DrawSelectedGameItemLayout);
            GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
            CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
        }
        else {
            GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
            CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_off.ToString();
            if (ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].ItemNeedGold > 0) {
                GoldBuySprite.collider.enabled = true;
                GoldBuySprite.spriteName = ItemStoreTabTextureNameList.buy_g.ToString();
            }
            if (ItemDataScript.SkillItemInfomation[DrawSelectedGameItemLayout].ItemNeedCash > 0) {
                CashBuySprite.collider.enabled = true;
                CashBuySprite.spriteName = ItemStoreTabTextureNameList.buy_c.ToString();
            }
        }

    }

	/// <summary>
	/// Shows up to two game item equip markers from the data script's SelectedGameItem slots. A
	/// slot is drawn only when its index is at least 0 and that item is still active, so used-up
	/// items drop their marker.
	/// </summary>
	private void SelectedGameItemEquip()
	{
		ItemEquipSprite[0].enabled = false;
		ItemEquipSprite[1].enabled = false;
		if( ItemDataScript.SelectedGameItem[0] >= 0 )
		{
			if( ItemDataScript.SkillItemInfomation[ItemDataScript.SelectedGameItem[0]].bActive == true ) {
				ItemEquipObject[0].transform.position = GameItemObject[ItemDataScript.SelectedGameItem[0]].transform.position;
				ItemEquipSprite[0].enabled = true; 
			}
		}
		if( ItemDataScript.SelectedGameItem[1] >= 0 )
		{
			if( ItemDataScript.SkillItemInfomation[ItemDataScript.SelectedGameItem[1]].bActive == true ) {
				ItemEquipObject[1].transform.position = GameItemObject[ItemDataScript.SelectedGameItem[1]].transform.position;
				ItemEquipSprite[1].enabled = true;
			}
		}
	}

    /// <summary>
    /// Repaints all seven item buttons from stock counts. A count above zero selects the lit sprite
    /// and hides the price. Zero selects the _off sprite and shows the gold price. Example:
    /// Health100 (6) with no stock gives dyna_off + 6 = hp100_off and "&gt;price".
    /// </summary>
    private void GameItemEnable() {
        for (int i = 0; i < 7; i++) {
            if (ItemDataScript.SkillItemInfomation[i].nCount > 0) {
				ItemStoreTabTextureNameList ListItem = (ItemStoreTabTextureNameList)( ((int)ItemStoreTabTextureNameList.dyna) + i );
                GameItemSprite[i].spriteName = ListItem.ToString();
                GameItemLabel[i].enabled = false;
            }
            else {
				ItemStoreTabTextureNameList ListItem = (ItemStoreTabTextureNameList)( ((int)ItemStoreTabTextureNameList.dyna_off) + i );
                GameItemSprite[i].spriteName = ListItem.ToString();
                GameItemLabel[i].enabled = true;
                GameItemLabel[i].text = ">" + ItemDataScript.SkillItemInfomation[i].ItemNeedGold;
            }
        }
    }
	
	/// <summary>
	/// Drops every widget reference cached by SetItemTabPage. After this, any handler that touches
	/// those widgets throws until SetItemTabPage runs again. The Awake references and
	/// WeaponDragPanel are kept.
	/// </summary>
	public void DestroyItemTabPage()
	{
		CowboyItemObject[0] = null;
		CowboyItemObject[1] = null;
		CowboyItemObject[2] = null;
		RamboItemObject[0] = null;
		RamboItemObject[1] = null;
		RamboItemObject[2] = null;
		YangYangItemObject[0] = null;
		YangYangItemObject[1] = null;
		YangYangItemObject[2] = null;
		YangYangItemObject[3] = null;
		YangYangItemObject[4] = null;
		YangYangItemObject[5] = null;
		IndianaItemObject[0] = null;
		IndianaItemObject[1] = null;
		IndianaItemObject[2] = null;
		IndianaItemObject[3] = null;
		IndianaItemObject[4] = null;
		IndianaItemObject[5] = null; 
		LeeItemObject[0] = null; 
		LeeItemObject[1] = null;
		LeeItemObject[2] = null;
		CowboyWeaponSprite[0] = null; 
		CowboyWeaponSprite[1] = null;
		CowboyWeaponSprite[2] = null;
		CowboyWeaponCloseSprite[0] = null; 
		CowboyWeaponCloseSprite[1] = null;
		CowboyWeaponCloseSprite[2] = null;
		RamboWeaponSprite[0] = null; 
		RamboWeaponSprite[1] = null;
		RamboWeaponSprite[2] = null;
		RamboWeaponCloseSprite[0] = null; 
		RamboWeaponCloseSprite[1] = null;
		RamboWeaponCloseSprite[2] = null;
		YangYangWeaponSprite[0] = null; 
		YangYangWeaponSprite[1] = null;
		YangYangWeaponSprite[2] = null;
		YangYangWeaponSprite[3] = null; 
		YangYangWeaponSprite[4] = null; 
		YangYangWeaponSprite[5] = null;
		YangYangWeaponCloseSprite[0] = null; 
		YangYangWeaponCloseSprite[1] = null;
		YangYangWeaponCloseSprite[2] = null;
		YangYangWeaponCloseSprite[3] = null; 
		YangYangWeaponCloseSprite[4] = null; 
		YangYangWeaponCloseSprite[5] = null;
		IndianaWeaponSprite[0] = null; 
		IndianaWeaponSprite[1] = null;
		IndianaWeaponSprite[2] = null;
		IndianaWeaponSprite[3] = null;
		IndianaWeaponSprite[4] = null;
		IndianaWeaponSprite[5] = null;
		IndianaWeaponCloseSprite[0] = null; 
		IndianaWeaponCloseSprite[1] = null;
		IndianaWeaponCloseSprite[2] = null;
		IndianaWeaponCloseSprite[3] = null;
		IndianaWeaponCloseSprite[4] = null;
		IndianaWeaponCloseSprite[5] = null;
		LeeWeaponSprite[0] = null;
		LeeWeaponSprite[1] = null;
		LeeWeaponSprite[2] = null;
		LeeWeaponCloseSprite[0] = null;
		LeeWeaponCloseSprite[1] = null;
		LeeWeaponCloseSprite[2] = null;
		for(int i=0;i<3;i++)
		{
			CowboyWeaponGoldLabel[i] = null;
			CowboyWeaponCashLabel[i] = null;
			RamboWeaponGoldLabel[i] = null;
			RamboWeaponCashLabel[i] = null;
			LeeWeaponGoldLabel[i] = null;
			LeeWeaponCashLabel[i] = null;
		}
		for(int i=0;i<6;i++)
		{
			YangYangWeaponGoldLabel[i] = null;
			YangYangWeaponCashLabel[i] = null;
			IndianaWeaponGoldLabel[i] = null;
			IndianaWeaponCashLabel[i] = null;
		}
		for(int i=0;i<7;i++)
		{
			GameItemObject[i] = null;
			GameItemSprite[i] = null;
			GameItemLabel[i] = null;
		}
			
		SelectedWeaponLayoutSprite = null; 
		WeaponEquipObject[0] = null; 
		WeaponEquipObject[1] = null;
		WeaponEquipSprite[0] = null; 
		WeaponEquipSprite[1] = null;
		SelectedItemLayoutSprite = null; 
		ItemEquipObject[0] = null; 
		ItemEquipObject[1] = null;
		ItemEquipSprite[0] = null; 
		ItemEquipSprite[1] = null;
		WeaponInfoObject = null; 
		SelectedWeaponSprite = null; 
		WeaponDamageGageSprite = null; 
		WeaponCriticalSpriteGageSprite = null;
		ItemInfoObject = null; 
		SelectedItemSprite = null;
		SelctedItemInfoSprite = null;
		GoldBuySprite = null;
		CashBuySprite = null;
	}
	
	/// <summary>
	/// Buys the highlighted weapon for the character tab's character with gold. It subtracts the
	/// price, builds one UPDATE statement for wallet, spend total and ownership column, sends it,
	/// then marks the weapon owned, equips it and repaints the row.
	/// </summary>
	private void PurchaseWeaponItemGold()
	{
		int SelectedCharacter = UICharacterSelectTabScript.GetSelectedCharacter();
						
		// A weapon with no gold price or one already owned falls through to the cancel sound in
		// the final else.
		if( ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].bPurchaseWeaponItem == false && ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedGold > 0 )
		{			
			// Example: TotalGold 5000 and a price of 1200 passes. A TotalGold of 1000 takes the
			// else branch: cancel sound plus the top-up popup.
			if( MainRootScript.TotalGold >= ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedGold )
			{
				bool bExcept = false;
				string m_strSQL = "UPDATE BaseTableInfo, WeaponItemTableInfo"; // UPDATE BaseTableInfo, WeaponItemTableInfo 
				string QueryString = " SET ";// SET BaseTableInfo.TotalGold=? , WeaponItemTableInfo.CowboyWeapon1Ret=1 
				QueryString += "BaseTableInfo.TotalGold"; QueryString += "=";
				// The wallet is changed in memory before the statement is built, so the SQL
				// carries the new totals. Example: TotalGold 5000 minus 1200 writes 3800, and
				// ConsumeGold 300 plus 1200 writes 1500.
				MainRootScript.TotalGold -= (uint)ItemDataScript.WeaponInfomation[SelectedCharacter].weaponKind[DrawSelectedWeaponLayout].WeaponNeedGold;
				QueryString += MainRootScript.TotalGold.ToString();
				QueryString += ", ";
				QueryString += "BaseTableInfo.ConsumeGold";			
				QueryString += "=";
				MainRootScript.ConsumeGold += (uint)ItemDataScript.WeaponInfomation[SelectedCharacter].weaponKind[DrawSelectedWeaponLayout].WeaponNeedGold;
				QueryString += MainRootScript.ConsumeGold.ToString();				
				QueryString += ", ";
				// Column names are 1-based, so position 0 maps to Weapon1Ret and position 4 to
				// Weapon5Ret.
				int NumWeapon = (int)DrawSelectedWeaponLayout + 1;
				switch((int)SelectedCharacter)
				{
				case (int)GameCharacterInfo.CharacterInfomation.Cowboy:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;		
					string Cowboy = string.Format("CowboyWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Cowboy;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Rambo:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					string Rambo = string.Format("RamboWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Rambo;
					break;
				// The character's slot gets the bought weapon immediately, with the same rule as
				// the click handlers: positions 0–2 fill slot 1 and 3–5 fill slot 2. The YangYang
				// columns use the Exorcist prefix and Lee's use BruceLee.
				case (int)GameCharacterInfo.CharacterInfomation.Yangyang:
					if( (int)DrawSelectedWeaponLayout <= 2 )
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					else
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon2 = (int)DrawSelectedWeaponLayout;
					string Exorcist = string.Format("ExorcistWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Exorcist;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Indiana:
					if( (int)DrawSelectedWeaponLayout <= 2 )
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					else
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon2 = (int)DrawSelectedWeaponLayout;
					string Indiana = string.Format("IndianaWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Indiana;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Lee:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					string Lee = string.Format("BruceLeeWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Lee;
					break;
				}
				QueryString += "=1";
				m_strSQL += QueryString;
				string sql = m_strSQL ;
				// Example, Indiana position 4, price 2000, TotalGold 5000, ConsumeGold 0, UserID
				// 7: "UPDATE BaseTableInfo, WeaponItemTableInfo SET BaseTableInfo.TotalGold=3000,
				// BaseTableInfo.ConsumeGold=2000, WeaponItemTableInfo.IndianaWeapon5Ret=1 WHERE
				// BaseTableInfo.UserID=7 AND WeaponItemTableInfo.UserID=7".
				sql += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString() + " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				if( SqlTableScript.UpdateQueryString( sql ) == false ) {
						bExcept = true;
				}
				// A false result from UpdateQueryString only opens MainRoot's popup. Execution
				// continues, and the lines below mark the weapon owned in memory either way.
				if( bExcept == true ) {
					MainRootScript.OpenPopupWindow();
				}
				ItemDataScript.WeaponInfomation[SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].bPurchaseWeaponItem = true;
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.GoldPurchaseSound();
				// Passing true lets the row repaint report the completion achievement if this was
				// the last unowned weapon. The buy buttons are not redrawn here, so a second press
				// reaches the ownership check and only plays the cancel sound.
				SelectedCharacterWeaponItemEnable(true);
				SelectedCharacterWeaponItemEquip();
			}
			else
			{
				// Insufficient gold sends the player to the top-up popup of the main scene script.
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound();				
				UISelectMainSceneScript.OpenCashPopup();
			}
		}
		else 
		{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound();			
		}
	}
	
	/// <summary>
	/// Cash twin of PurchaseWeaponItemGold. It builds the same statement shape but against
	/// TotalCash and ConsumeCash, checks the weapon's cash price and plays the crystal purchase
	/// sound.
	/// </summary>
	private void PurchaseWeaponItemCash()
	{
		int SelectedCharacter = UICharacterSelectTabScript.GetSelectedCharacter();
		
		if( ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].bPurchaseWeaponItem == false && ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedCash > 0 )
		{			
			if( MainRootScript.TotalCash >= ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedCash )
			{				
				bool bExcept = false;
				string m_strSQL = "UPDATE BaseTableInfo, WeaponItemTableInfo"; // UPDATE BaseTableInfo, WeaponItemTableInfo 
				string QueryString = " SET "; // SET BaseTableInfo.TotalCash=? , WeaponItemTableInfo.CowboyWeapon1Ret=1
				QueryString += "BaseTableInfo.TotalCash";
				QueryString += "=";
				// Example: TotalCash 50 and a price of 30 writes TotalCash=20. ConsumeCash 10
				// becomes 40.
				MainRootScript.TotalCash -= (uint)ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedCash;
				QueryString += MainRootScript.TotalCash.ToString();				
				QueryString += ", ";
				QueryString += "BaseTableInfo.ConsumeCash";
				QueryString += "=";
				MainRootScript.ConsumeCash += (uint)ItemDataScript.WeaponInfomation[(int)SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].WeaponNeedCash;
				QueryString += MainRootScript.ConsumeCash.ToString();				
				QueryString += ", ";
				int NumWeapon = (int)DrawSelectedWeaponLayout + 1;
				switch((int)SelectedCharacter)
				{
				case (int)GameCharacterInfo.CharacterInfomation.Cowboy:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;		
					string Cowboy = string.Format("CowboyWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Cowboy;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Rambo:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					string Rambo = string.Format("RamboWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Rambo;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Yangyang:
					if( (int)DrawSelectedWeaponLayout <= 2 )
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					else
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon2 = (int)DrawSelectedWeaponLayout;
					string Exorcist = string.Format("ExorcistWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Exorcist;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Indiana:
					if( (int)DrawSelectedWeaponLayout <= 2 )
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					else
						ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon2 = (int)DrawSelectedWeaponLayout;
					string Indiana = string.Format("IndianaWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Indiana;
					break;
				case (int)GameCharacterInfo.CharacterInfomation.Lee:
					ItemDataScript.WeaponInfomation[SelectedCharacter].SelectedWeapon1 = (int)DrawSelectedWeaponLayout;
					string Lee = string.Format("BruceLeeWeapon{0}Ret", NumWeapon);
					QueryString += "WeaponItemTableInfo." + Lee;
					break;
				}
				QueryString += "=1";
				m_strSQL += QueryString;
				string sql = m_strSQL ;
				sql += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString() + " AND WeaponItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				if( SqlTableScript.UpdateQueryString( sql ) == false ) {
						bExcept = true;
				}
				if( bExcept == true ) {
					MainRootScript.OpenPopupWindow();
				}
				// Here the sound plays before the ownership flag is set, the reverse of the gold
				// path. Nothing between the two reads the flag.
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CrystalPurchaseSound();
				ItemDataScript.WeaponInfomation[SelectedCharacter].weaponKind[(int)DrawSelectedWeaponLayout].bPurchaseWeaponItem = true;
				SelectedCharacterWeaponItemEnable(true);
				SelectedCharacterWeaponItemEquip();
			}
			else
			{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound();
				UISelectMainSceneScript.OpenCashPopup();
			}
		}
		else 
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
		    GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
            GUISoundScript.CancelSound();

		}
	}
	
	/// <summary>
	/// Buys the highlighted game item with gold when it is not active. Short funds open the top-up
	/// popup. Otherwise it pays, persists, then adds one to the stock, activates and equips the
	/// item, and repaints the item row and its markers.
	/// </summary>
	private void PurchaseGameItemGold()
	{
		if( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].bActive == false )
		{
			// The price test comes first, so an item with a zero gold price skips both the popup
			// branch and the purchase branch and lands in the cancel branch.
			if( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedGold > 0  && MainRootScript.TotalGold < ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedGold ) 
			{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound(); 
				UISelectMainSceneScript.OpenCashPopup();
			}
			else if ( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedGold > 0 )
			{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                // The success sound plays before the query is sent, so it is heard even when the
                // update later fails.
                GUISoundScript.GoldPurchaseSound(); 
				bool bExcept = false;
				string m_strSQL = "UPDATE BaseTableInfo, SkillItemTableInfo"; // UPDATE BaseTableInfo, SkillItemTableInfo  
				string QueryString = " SET "; // SET BaseTableInfo.TotalGold=? , SkillItemTableInfo.GrenadeQuantity=1
				QueryString += "BaseTableInfo.TotalGold";
				QueryString += "=";
				MainRootScript.TotalGold -= (uint)ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedGold;
				QueryString += MainRootScript.TotalGold.ToString();				
				QueryString += ", ";
				QueryString += "BaseTableInfo.ConsumeGold";			
				QueryString += "=";
				MainRootScript.ConsumeGold += (uint)ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedGold;
				QueryString += MainRootScript.ConsumeGold.ToString();				
				QueryString += ", ";
				// Maps the item index to its quantity column through the
				// SqlTableEditor.SkillItemTableInfo names. Example: index 4 (Health30) writes
				// FirstHealthPosion and index 1 (Time) writes StopWatchQuantity.
				switch((int)DrawSelectedGameItemLayout)
				{
				case 0: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString();
					break;
				case 1:
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString();		
					break;
				case 2: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString();
					break;
				case 3: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString();
					break;
				case 4: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString();				
					break;
				case 5: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString();				
					break;
				case 6: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString();				
					break;
				}
				// The quantity column is set to 1, while nCount below is incremented in memory.
				// Both agree when the stock was zero beforehand.
				QueryString += "=";
				QueryString +="1";
				m_strSQL += QueryString;
				string sql = m_strSQL ;
				sql += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString() + " AND SkillItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				if( SqlTableScript.UpdateQueryString( sql ) == false ) {
						bExcept = true;
				}
				if( bExcept == true ) {
					MainRootScript.OpenPopupWindow();
				}
				// Stock and activation change only after the query attempt, and regardless of its
				// result. GameItemEnable then switches this item to its lit sprite because nCount
				// is now above zero.
				ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].nCount++;
				ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].bActive = true;
				ItemDataScript.EquipSelectedItem((int)DrawSelectedGameItemLayout);
				GameItemEnable();
				SelectedGameItemEquip(); 
			}	
			else 
			{
				// Reached when the item's gold price is zero, so there is nothing to buy with
				// gold.
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound(); 			
			}
		}
		else
		{
			// An item that is still active cannot be bought again. The press only plays the cancel
			// sound.
			GameObject GUISoundObject = GameObject.Find("GUISound");
		    GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
            GUISoundScript.CancelSound(); 
		}
	}
	
	/// <summary>
	/// Cash twin of PurchaseGameItemGold. It uses the same flow, checks ItemNeedCash, updates
	/// TotalCash and ConsumeCash, and sets the same quantity column to 1.
	/// </summary>
	private void PurchaseGameItemCash()
	{
		if( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].bActive == false )
		{
			if( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedCash > 0  && MainRootScript.TotalCash < ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedCash ) 
			{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound(); 
				UISelectMainSceneScript.OpenCashPopup();
			}
			else if ( ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedCash > 0 )
			{
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CrystalPurchaseSound(); 
				bool bExcept = false;
				string m_strSQL = "UPDATE BaseTableInfo, SkillItemTableInfo"; // UPDATE BaseTableInfo, SkillItemTableInfo 
				string QueryString = " SET "; // SET BaseTableInfo.TotalCash=? , SkillItemTableInfo.GrenadeQuantity=1
				QueryString += "BaseTableInfo.TotalCash";
				QueryString += "=";
				// Example: TotalCash 50 and a price of 5 writes TotalCash=45. ConsumeCash rises by
				// 5.
				MainRootScript.TotalCash -= (uint)ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedCash;
				QueryString += MainRootScript.TotalCash.ToString();				
				QueryString += ", ";
				QueryString += "BaseTableInfo.ConsumeCash";
				QueryString += "=";
				MainRootScript.ConsumeCash += (uint)ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].ItemNeedCash;
				QueryString += MainRootScript.ConsumeCash.ToString();				
				QueryString += ", ";
				switch((int)DrawSelectedGameItemLayout)
				{
				case 0: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.GrenadeQuantity.ToString();
					break;
				case 1:
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.StopWatchQuantity.ToString();		
					break;
				case 2: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.PurgeQuantity.ToString();
					break;
				case 3: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SpeedUpQuantity.ToString();
					break;
				case 4: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.FirstHealthPosion.ToString();				
					break;
				case 5: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.SecondHealthPosion.ToString();				
					break;
				case 6: 
					QueryString += "SkillItemTableInfo." + SqlTableEditor.SkillItemTableInfo.ThirdHealthPosion.ToString();				
					break;
				}
				QueryString += "=";
				QueryString +="1";
				m_strSQL += QueryString;
				string sql = m_strSQL ;
				sql += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString() + " AND SkillItemTableInfo.UserID=" + MainRootScript.UserID.ToString();
				if( SqlTableScript.UpdateQueryString( sql ) == false ) {
						bExcept = true;
				}
				if( bExcept == true ) {
					MainRootScript.OpenPopupWindow();
				}
				// As on the gold path, the item is counted, activated and equipped in memory after
				// the update attempt whatever it returned. It is then repainted.
				ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].nCount++;
				ItemDataScript.SkillItemInfomation[(int)DrawSelectedGameItemLayout].bActive = true;
				ItemDataScript.EquipSelectedItem((int)DrawSelectedGameItemLayout);
				GameItemEnable();
				SelectedGameItemEquip(); 
			}	
			else 
			{
				// A zero cash price lands here and only plays the cancel sound.
				GameObject GUISoundObject = GameObject.Find("GUISound");
		        GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
                GUISoundScript.CancelSound(); 			
			}
		}
		else
		{
			GameObject GUISoundObject = GameObject.Find("GUISound");
		    GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
            GUISoundScript.CancelSound(); 
		}
	}
}
