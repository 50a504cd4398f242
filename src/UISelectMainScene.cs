using UnityEngine;

/// <summary>
/// The main shop screen, on "MainShopGUI". DRAVINIA_UIManager calls SetMainSelectPage when the
/// shop clone is made, MainSceneUpdate every frame of MainSelectScene, and DestroySelectMainPage
/// before the clone goes.
/// The four tab components sit on the children of this object; their widgets sit in the clone,
/// one page object a tab (HeroTabPage, ItemTabPage, CashTabPage, KeyTabPage). The tab buttons
/// send to this object and its children, so each handler reaches its tab.
/// </summary>
public class UISelectMainScene : MonoBehaviour
{
	/// <summary>
	/// The tab the shop opens on. The first one is shown after login; every exit to the shop asks
	/// for the key store.
	/// </summary>
	public enum MainSelectTab
	{
		CharacterTab,
		ItemTab,
		CashStoreTab,
		KeyStoreTab,
	}

	/// <summary>
	/// Sprite names, applied through ToString(). Each tab button has its name and its "_on" name
	/// next to it, in MainSelectTab order.
	/// </summary>
	private enum MainShopTextureNameList
	{
		tab_hero,
		tab_hero_on,
		tab_item,
		tab_item_on,
		tab_cash,
		tab_cash_on,
		tab_key,
		tab_key_on,
		play,
		play_off,
		popup_cash,
		popup_key,
		popup_nokey,
		help_hero,
		help_item,
		help_key,
		TotalCount,
	}

	private enum PopupType
	{
		None,
		CashPopup,
		PurchaseKeyPopup,
		NotEnoughKeyPopup,
		HelpPopup,
	}

	[HideInInspector] public MainSelectTab MainCurrentTab;

	/// <summary>
	/// The clone's "Panel_Popup", set by DRAVINIA_UIManager already disabled.
	/// </summary>
	[HideInInspector] public UIPanel PopupPanel;

	// First play help, set by MainRoot for a new user
	[HideInInspector] public bool bStartTutorial;
	[HideInInspector] public bool bFirstGameKeyHelp;
	[HideInInspector] public bool bFirstGameHeroHelp;
	[HideInInspector] public bool bFirstGameItemHelp;
	[HideInInspector] public bool bCreateUser;

	/// <summary>
	/// Gold and cash as shown, set by SqlTableEditor when the account is read. MainSceneUpdate
	/// rolls them toward MainRoot's totals.
	/// </summary>
	[HideInInspector] public uint DrawCurrentTotalGold;
	[HideInInspector] public uint DrawCurrentTotalCash;

	private MainRoot				MainRootScript;
	private PlayerManager			PlayerManagerScript;
	private GUISound				GUISoundScript;
	private UICharacterSelectTab	CharacterTabScript;
	private UIItemStoreTab			ItemTabScript;
	private UICashStoreTab			CashStoreTabScript;
	private UIKeyStoreTab			KeyStoreTabScript;

	private UILabel					TotalGoldLabel;
	private UILabel					TotalCashLabel;
	private GameObject				PlayButtonObject;
	private UISprite				PlayButtonSprite;
	private UISprite[]				TabButtonSprite = new UISprite[4];
	/// <summary>
	/// The clone's tab pages, hidden. A tab works on a fresh copy of its page, so it always starts
	/// from the authored widgets; CurrentTabPage is that copy, null while no tab is open.
	/// </summary>
	private GameObject[]			TabPageTemplate = new GameObject[4];
	private GameObject				CurrentTabPage;

	private UISprite				PopupSprite;
	private GameObject				PopupYesObject;
	private GameObject				PopupNoObject;
	private GameObject				PopupOkObject;
	private PopupType				enPopupType = PopupType.None;

	void Awake()
	{
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		GameObject	PlayerObject = GameObject.Find("Player");
		PlayerManagerScript = PlayerObject.GetComponent<PlayerManager>();
		GameObject	GUISoundObject = GameObject.Find("GUISound");
		GUISoundScript = GUISoundObject.GetComponent<GUISound>();

		CharacterTabScript = GetComponentInChildren<UICharacterSelectTab>();
		ItemTabScript = GetComponentInChildren<UIItemStoreTab>();
		CashStoreTabScript = GetComponentInChildren<UICashStoreTab>();
		KeyStoreTabScript = GetComponentInChildren<UIKeyStoreTab>();
	}

	/// <summary>
	/// Finds the shop frame in the new clone, hides the tab pages, draws the counters and opens
	/// MainCurrentTab. The Play button is found first, since the hero tab sets it while it builds.
	/// </summary>
	public void SetMainSelectPage()
	{
		GameObject	TempObject = GameObject.Find("TotalGoldLabel");
		TotalGoldLabel = TempObject.GetComponent<UILabel>();
		TempObject = GameObject.Find("TotalCashLabel");
		TotalCashLabel = TempObject.GetComponent<UILabel>();
		PlayButtonObject = GameObject.Find("PlayButton");
		PlayButtonSprite = PlayButtonObject.GetComponent<UISprite>();

		string[]	strTabName = { "HeroTab", "ItemTab", "CashTab", "KeyTab" };
		for( int i = 0; i < 4; i++ )
		{
			TempObject = GameObject.Find(strTabName[i] + "Button");
			TabButtonSprite[i] = TempObject.GetComponent<UISprite>();
			TabPageTemplate[i] = GameObject.Find(strTabName[i] + "Page");
		}
		// The pages are hidden only now, after DRAVINIA_UIManager has pointed their buttons here.
		for( int i = 0; i < 4; i++ )
		{
			TabPageTemplate[i].SetActive(false);
		}

		TempObject = GameObject.Find("PopupSprite");
		PopupSprite = TempObject.GetComponent<UISprite>();
		PopupYesObject = GameObject.Find("PopupYesButton");
		PopupNoObject = GameObject.Find("PopupNoButton");
		PopupOkObject = GameObject.Find("PopupOkButton");
		ClosePopup();

		DrawTotalMoney();
		SetPlayButton(true);
		OpenTab(MainCurrentTab);
	}

	public void MainSceneUpdate()
	{
		// The key tab has no Update of its own; its gauge, reward and open-all run from here.
		if( CurrentTabPage != null && MainCurrentTab == MainSelectTab.KeyStoreTab )
		{
			KeyStoreTabScript.KeyStoreTabUpdate();
		}

		// The tabs and the gamble box change only MainRoot's totals; the counters follow them.
		DrawCurrentTotalGold = RollTotal(DrawCurrentTotalGold, MainRootScript.TotalGold);
		DrawCurrentTotalCash = RollTotal(DrawCurrentTotalCash, MainRootScript.TotalCash);
		DrawTotalMoney();
	}

	public void DestroySelectMainPage()
	{
		CloseTab();
		ClosePopup();

		TotalGoldLabel = null;
		TotalCashLabel = null;
		PlayButtonObject = null;
		PlayButtonSprite = null;
		for( int i = 0; i < 4; i++ )
		{
			TabButtonSprite[i] = null;
			TabPageTemplate[i] = null;
		}
		PopupSprite = null;
		PopupYesObject = null;
		PopupNoObject = null;
		PopupOkObject = null;
		PopupPanel = null;
	}

	/// <summary>
	/// False greys Play while a locked hero is previewed.
	/// </summary>
	public void SetPlayButton(bool bEnable)
	{
		PlayButtonObject.collider.enabled = bEnable;
		if( bEnable )
		{
			PlayButtonSprite.spriteName = MainShopTextureNameList.play.ToString();
		}
		else
		{
			PlayButtonSprite.spriteName = MainShopTextureNameList.play_off.ToString();
		}
	}

	/// <summary>
	/// Not enough gold or crystals: Yes goes to the cash store, No closes.
	/// </summary>
	public void OpenCashPopup()
	{
		OpenPopup(PopupType.CashPopup, MainShopTextureNameList.popup_cash);
	}

	/// <summary>
	/// Confirms the key chosen in the key tab: Yes buys it, No closes.
	/// </summary>
	public void OpenPurchaseKeyPopup()
	{
		OpenPopup(PopupType.PurchaseKeyPopup, MainShopTextureNameList.popup_key);
	}

	public void OpenNotEnoughKeyPopup()
	{
		OpenPopup(PopupType.NotEnoughKeyPopup, MainShopTextureNameList.popup_nokey);
	}

	public void OnHeroTabClick()
	{
		SelectTab(MainSelectTab.CharacterTab);
	}

	public void OnItemTabClick()
	{
		SelectTab(MainSelectTab.ItemTab);
	}

	public void OnCashTabClick()
	{
		SelectTab(MainSelectTab.CashStoreTab);
	}

	public void OnKeyTabClick()
	{
		SelectTab(MainSelectTab.KeyStoreTab);
	}

	/// <summary>
	/// Plays with the last owned hero chosen in the hero tab, never a previewed locked one.
	/// </summary>
	public void OnPlayClick()
	{
		if( IsShopBusy() ) return;

		GUISoundScript.PlayMainSceneGUIClickSound();
		MainRootScript.SelectedCharacter = (MainRoot.CharacterList)CharacterTabScript.GetSelectedCharacter();
		PlayerManagerScript.CreateCharacter();
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);
	}

	public void OnPopupYes()
	{
		GUISoundScript.PlayMainSceneGUIClickSound();
		PopupType	enAnswered = enPopupType;
		ClosePopup();
		if( enAnswered == PopupType.CashPopup )
		{
			OpenTab(MainSelectTab.CashStoreTab);
		}
		else if( enAnswered == PopupType.PurchaseKeyPopup )
		{
			KeyStoreTabScript.PurchaseKey();
		}
	}

	public void OnPopupNo()
	{
		GUISoundScript.PlayMainSceneGUIClickSound();
		ClosePopup();
	}

	public void OnPopupOk()
	{
		GUISoundScript.PlayMainSceneGUIClickSound();
		ClosePopup();
	}

	/// <summary>
	/// A pop-up waits for its answer, and a box being opened runs until its reward is committed,
	/// so tab and Play clicks are ignored meanwhile.
	/// </summary>
	private bool IsShopBusy()
	{
		if( PopupPanel.enabled ) return true;
		if( KeyStoreTabScript.bOpenBoxGage || KeyStoreTabScript.bPopupBox || KeyStoreTabScript.bOpenAllBox ) return true;
		return false;
	}

	private void SelectTab(MainSelectTab enTab)
	{
		if( IsShopBusy() || (CurrentTabPage != null && enTab == MainCurrentTab) ) return;

		GUISoundScript.PlayMainSceneGUIClickSound();
		OpenTab(enTab);
	}

	/// <summary>
	/// Tears down the open tab, then builds enTab on a fresh copy of its page. The panels a tab
	/// scrolls or toggles are in the copy, so they are handed over before its Set...Page runs.
	/// </summary>
	private void OpenTab(MainSelectTab enTab)
	{
		CloseTab();

		MainCurrentTab = enTab;
		// Play comes back on every tab change; only a hero preview greys it.
		SetPlayButton(true);
		for( int i = 0; i < 4; i++ )
		{
			int	nSprite = (int)MainShopTextureNameList.tab_hero + i * 2;
			if( i == (int)enTab ) nSprite += 1;
			TabButtonSprite[i].spriteName = ((MainShopTextureNameList)nSprite).ToString();
		}

		GameObject	PageTemplate = TabPageTemplate[(int)enTab];
		CurrentTabPage = (GameObject)Instantiate(PageTemplate, PageTemplate.transform.position, PageTemplate.transform.rotation);
		CurrentTabPage.transform.parent = PageTemplate.transform.parent;
		CurrentTabPage.SetActive(true);

		switch( enTab )
		{
		case MainSelectTab.CharacterTab:
			CharacterTabScript.SetCharacterTabPage();
			if( bFirstGameHeroHelp )
			{
				bFirstGameHeroHelp = false;
				OpenPopup(PopupType.HelpPopup, MainShopTextureNameList.help_hero);
			}
			break;
		case MainSelectTab.ItemTab:
			ItemTabScript.WeaponDragPanel = CurrentTabPage.GetComponentInChildren<UIDraggablePanel>();
			ItemTabScript.SetItemTabPage();
			if( bFirstGameItemHelp )
			{
				bFirstGameItemHelp = false;
				OpenPopup(PopupType.HelpPopup, MainShopTextureNameList.help_item);
			}
			break;
		case MainSelectTab.CashStoreTab:
			CashStoreTabScript.SetCashStoreTabPage();
			break;
		case MainSelectTab.KeyStoreTab:
			KeyStoreTabScript.BoxDragPanel = CurrentTabPage.GetComponentInChildren<UIDraggablePanel>();
			KeyStoreTabScript.OpenBoxPanel = CurrentTabPage.transform.Find("OpenBoxPanel").GetComponent<UIPanel>();
			KeyStoreTabScript.SetKeyStoreTabPage();
			if( bFirstGameKeyHelp )
			{
				bFirstGameKeyHelp = false;
				OpenPopup(PopupType.HelpPopup, MainShopTextureNameList.help_key);
			}
			break;
		}
	}

	private void CloseTab()
	{
		if( CurrentTabPage == null ) return;

		switch( MainCurrentTab )
		{
		case MainSelectTab.CharacterTab:
			CharacterTabScript.DestroyPage();
			break;
		case MainSelectTab.ItemTab:
			ItemTabScript.DestroyItemTabPage();
			break;
		case MainSelectTab.CashStoreTab:
			CashStoreTabScript.DestroyCashStorePage();
			break;
		case MainSelectTab.KeyStoreTab:
			// The opening state is reset while the widgets it touches are still there.
			KeyStoreTabScript.ReleaseOpenBoxData();
			KeyStoreTabScript.DestroyKeyStorePage();
			break;
		}
		Destroy(CurrentTabPage);
		CurrentTabPage = null;
	}

	/// <summary>
	/// A question shows Yes and No, a notice or help only OK.
	/// </summary>
	private void OpenPopup(PopupType enType, MainShopTextureNameList enSprite)
	{
		bool	bQuestion = ( enType == PopupType.CashPopup || enType == PopupType.PurchaseKeyPopup );

		enPopupType = enType;
		PopupSprite.spriteName = enSprite.ToString();
		PopupYesObject.SetActive(bQuestion);
		PopupNoObject.SetActive(bQuestion);
		PopupOkObject.SetActive(!bQuestion);
		PopupPanel.enabled = true;
	}

	private void ClosePopup()
	{
		enPopupType = PopupType.None;
		PopupYesObject.SetActive(false);
		PopupNoObject.SetActive(false);
		PopupOkObject.SetActive(false);
		PopupPanel.enabled = false;
	}

	/// <summary>
	/// Moves a shown total a quarter of the way to the real one, at least 1, so a change counts up
	/// or down over about a second.
	/// </summary>
	private uint RollTotal(uint nDraw, uint nTotal)
	{
		if( nDraw < nTotal )
		{
			nDraw += (nTotal - nDraw + 3) / 4;
		}
		else if( nDraw > nTotal )
		{
			nDraw -= (nDraw - nTotal + 3) / 4;
		}
		return nDraw;
	}

	private void DrawTotalMoney()
	{
		TotalGoldLabel.text = DrawCurrentTotalGold.ToString();
		TotalCashLabel.text = DrawCurrentTotalCash.ToString();
	}
}
