using UnityEngine;

/// <summary>
/// The main shop screen, on "MainShopGUI". DRAVINIA_UIManager calls SetMainSelectPage when the
/// shop clone is made, MainSceneUpdate every frame of MainSelectScene, and DestroySelectMainPage
/// before the clone goes.
/// </summary>
public class UISelectMainScene : MonoBehaviour
{
	/// <summary>
	/// The tab the shop opens on. Every exit to the shop asks for the key store.
	/// </summary>
	public enum MainSelectTab
	{
		KeyStoreTab,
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
	/// Gold and cash as shown, set by SqlTableEditor when the account is read.
	/// </summary>
	[HideInInspector] public uint DrawCurrentTotalGold;
	[HideInInspector] public uint DrawCurrentTotalCash;

	public void SetMainSelectPage()
	{
	}

	public void MainSceneUpdate()
	{
	}

	public void DestroySelectMainPage()
	{
		PopupPanel = null;
	}

	public void SetPlayButton(bool bEnable)
	{
	}

	public void OpenCashPopup()
	{
	}

	public void OpenPurchaseKeyPopup()
	{
	}

	public void OpenNotEnoughKeyPopup()
	{
	}
}
