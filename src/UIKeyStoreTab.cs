/*
 * Runs a key-store tab with six gamble-box slots and five key-purchase buttons, and plays a
 * per-frame sequence that opens a box and flies its reward label away. SetKeyStoreTabPage must run
 * first, because it finds the scene sprites and labels by object name. After that, outside code
 * calls KeyStoreTabUpdate every frame, and it moves a small state machine forward through the
 * flags bOpenBoxGage, bPopupBox, bReward and bOpenAllBox and the counters nScaleType and nAniType.
 * A box opening starts from SelectedOpenBoxObject for one box, or from OnAllOpen, which walks
 * slots 0 to 5. Buying a key goes PurchaseKeyGold, then a confirmation popup, then PurchaseKey,
 * which changes the totals in memory and writes one SQL UPDATE.
 */
using UnityEngine;

public class UIKeyStoreTab : MonoBehaviour {
	
	// ===========================
	//  Tab Texture Path
	// ---------------------------
	private const string strPath = "Texture/GUI/KeyStoreTab/";
	/// <summary>
	/// Member names are turned into sprite names with ToString(), so renaming a member changes
	/// which sprite is shown.
	/// </summary>
	private enum KeyStoreTabTextureNameList
	{
		shop_number_c_b,
		shop_number_g_b,
		upgrade_number,
		keyshop_back,
		key_on,
		box_n,
		box_in,
		box_in_rare,
		box_select,
		key_1,
		key_2,
		key_3,
		key_4,
		key_5,
		allopen_on,
		allopen_b,
		keybox_select,
		boxopen,
		boxopen_bar,
		cristal_back_L,
		gold_back_L,
		popup_gamblebox,
		TotalCount
	}
	// ===========================

	private GambleManager		gambleManagerScript;
	private MainRoot			MainRootScript;
	private SqlTableEditor		SqlTableScript;
	private KeyStoreScript		KeyDataScript;
	private UISelectMainScene	UISelectMainSceneScript;
	private UIParticleStar		UIStarScript;

	public UIDraggablePanel		BoxDragPanel;
	public UIPanel				OpenBoxPanel;

	private UILabel				KeyCountLabel;
	/// <summary>
	/// Box slots 0 to 5, which line up index for index with gambleManagerScript.OwnedBox;
	/// SetKeyStoreTabPage fills them from the objects BoxSprite1 to BoxSprite6.
	/// </summary>
	private UISprite[]			GambleBoxSprite = new UISprite[6];
	private UISprite			GambleBoxSelectedSprite;
	/// <summary>
	/// Key buttons 0 to 4, which line up with KeyDataScript.KeyData indices 0 to 4.
	/// </summary>
	private UISprite[]			BuyKeySprite = new UISprite[5];
	private UILabel[]			BuyKeyLabel = new UILabel[5];
	private UISprite			KeyStoreSelectedSprite;

	/// <summary>
	/// Slot of the box being opened, or -1 when no box is being opened; it goes back to -1 after
	/// the reward labels finish their flight.
	/// </summary>
	private int					SelectedOpenBox = -1;
	/// <summary>
	/// PurchaseKeyGold sets this before the confirmation popup opens, and PurchaseKey reads it
	/// later.
	/// </summary>
	private int					nSelectedKey;
	
	private UISprite			BoxOpenBarSprite;
	private UISprite			BoxOpenPopup;
	private UISprite			BoxOpenSprite;
	private UILabel				RewardCashLabel;
	private UILabel				RewardGoldLabel;

	/// <summary>
	/// First stage of an opening: true while the open bar fills over one second.
	/// </summary>
	[HideInInspector]	public bool		bOpenBoxGage;
	private float				fOpenTimeSec;
	/// <summary>
	/// Set once the bar is full; the next update uses it to show the reward, and it stays set until
	/// the flight ends.
	/// </summary>
	[HideInInspector]	public bool		bPopupBox;
	/// <summary>
	/// True while the open-all walk is in progress; nOpenAllBoxPos holds the next slot to try.
	/// </summary>
	[HideInInspector]	public bool		bOpenAllBox;
	private GameObject			BoxPanelColler;

	/// <summary>
	/// True from the moment a reward label is shown until it reaches its target; it drives the
	/// scale and flight animation.
	/// </summary>
	private	bool				bReward;
	/// <summary>
	/// Start point of both reward labels; only x and y are applied.
	/// </summary>
	private Vector3				RewardPosition = new Vector3(0.5f, -100.0f, -3.0f);
	private Vector3				RewardDefaultScale = new Vector3(24.0f, 24.0f, 1.0f);
	/// <summary>
	/// Multiplier on the x and y of RewardDefaultScale; each opening starts it at 0.2.
	/// </summary>
	private float				fRewardScale = 0.2f;
	/// <summary>
	/// -1 means the labels are still; 0 means they fly along PosVec.
	/// </summary>
	private int					nAniType = -1;
	private float				fScaleTimeSec;
	private Vector2				PosVec = Vector2.zero;
	private float				fDelayTimeSec;
	/// <summary>
	/// Scale stage: -1 none, 0 grow to 1.2, 1 shrink back to 1.0 and then start the flight, 2
	/// shrink slowly to 0.2 during the flight.
	/// </summary>
	private int					nScaleType = -1;
	private int					nOpenAllBoxPos;

	/// <summary>
	/// Gets the shared scripts from scene objects by name; MainRoot, DataScriptObject and
	/// MainShopGUI must already exist here, or GetComponent is called on a null result.
	/// </summary>
	void	Awake()
	{
		GameObject	GambleObject = GameObject.Find("MainRoot");
		MainRootScript = GambleObject.GetComponent<MainRoot>();
		SqlTableScript = GambleObject.GetComponent<SqlTableEditor>();
		gambleManagerScript = GambleObject.GetComponent<GambleManager>();
		GameObject	DataObject = GameObject.Find("DataScriptObject");
		KeyDataScript = DataObject.GetComponent<KeyStoreScript>();
		GameObject UIObject = GameObject.Find("MainShopGUI");
		UISelectMainSceneScript = UIObject.GetComponent<UISelectMainScene>();
		UIStarScript = GetComponent<UIParticleStar>();
	}
	
	/// <summary>
	/// Stages are checked in order. The bar stage returns early, and the reward stage returns while
	/// its delay runs, so the popup and open-all branches only run once those stages let control
	/// through.
	/// </summary>
	public void KeyStoreTabUpdate () {
		if( KeyCountLabel != null )
		{
			KeyCountLabel.text = gambleManagerScript.KeyQuantity.ToString();
		}

		// Star particles advance on every call, in any stage.
		UIStarScript.ParticleStarUpdate();

		if( bOpenBoxGage == true )
		{
			fOpenTimeSec += Time.smoothDeltaTime;
			Vector3	BarScale = BoxOpenBarSprite.transform.localScale;
			// Bar width grows in a straight line over one second up to 225; for example, after 0.5
			// s the x scale is 225 × 0.5 = 112.5. The next line clamps any overshoot.
			BarScale.x = 225.0f * (fOpenTimeSec / 1.0f);
			if( fOpenTimeSec >= 1.0f ) BarScale.x = 225.0f;
			BoxOpenBarSprite.transform.localScale = BarScale;
			// When the bar is full, the bar hides, the popup shows and nScaleType starts at 0.
			// Because of the return below, the reward labels are set up on the next call.
			if( fOpenTimeSec >= 1.0f )
			{
				BoxOpenBarSprite.enabled = false;
				BoxOpenSprite.enabled = false;
				BoxOpenPopup.enabled = true;
				fOpenTimeSec = 0.0f;
				bOpenBoxGage = false;
				bPopupBox = true;
				nScaleType = 0;
			}
			return;
		}
		else if( bReward == true )
		{
			// fDelayTimeSec counts down the one-second hold set at the end of scale stage 1. While
			// it is above zero, this return also stops the popup and open-all branches.
			fDelayTimeSec -= Time.smoothDeltaTime;
			if( fDelayTimeSec <= 0.0f ) fDelayTimeSec = 0.0f;
			else return;
			if( nAniType == 0 )
			{
				Vector3	BarPosition = RewardGoldLabel.transform.localPosition;
				// Both labels move together from the gold label's position at 2000 units per
				// second along the unit vector PosVec.
				float	MoveSpeed = 2000.0f * Time.smoothDeltaTime;
				BarPosition.x += (PosVec.x * MoveSpeed);
				BarPosition.y += (PosVec.y * MoveSpeed);
				RewardGoldLabel.transform.localPosition = BarPosition;
				RewardCashLabel.transform.localPosition = BarPosition;
				// The flight ends when y reaches 208. The reward is applied, the box sprites are
				// refreshed from OwnedBox, and the popup closes.
				if( BarPosition.y >= 208.0f )
				{
					GambleBoxSelectedSprite.enabled = false;
					bPopupBox = false;
					bReward = false;
					nAniType = -1;
					gambleManagerScript.SetRewardData();
					SetBoxGUI();
					// The slot is kept before SelectedOpenBox is reset, because the scroll check
					// below needs it.
					int	nOpenedBox = SelectedOpenBox;
					SelectedOpenBox = -1;
					ReleaseOpenBoxPopupWindow();
					// If the opened box was in slots 0 to 2, and those three are now empty while
					// any of slots 3 to 5 still hold a box, the panel springs to x = -600 to show
					// them. Any axis where BoxDragPanel.scale is zero is forced to 0.
					if( nOpenedBox < 3 )
					{
						bool	bMove = false;
						if( gambleManagerScript.OwnedBox[0] == 0 &&
							gambleManagerScript.OwnedBox[1] == 0 &&
							gambleManagerScript.OwnedBox[2] == 0 )
						{
							if( gambleManagerScript.OwnedBox[3] > 0 ||
								gambleManagerScript.OwnedBox[4] > 0 ||
								gambleManagerScript.OwnedBox[5] > 0 )
							{
								bMove = true;
							}
						}
						if( bMove == true )
						{
							Vector3 MovePosition = Vector3.zero;
							MovePosition.x = -600.0f;
							if( BoxDragPanel.scale.x == 0 ) MovePosition.x = 0.0f;
							if( BoxDragPanel.scale.y == 0 ) MovePosition.y = 0.0f;
							if( BoxDragPanel.scale.z == 0 ) MovePosition.z = 0.0f;
							SpringPanel.Begin( BoxDragPanel.gameObject, MovePosition, 13 );
						}
					}
				}
			}
			if( nScaleType == 0 )
			{
				// Stage 0 adds 0.05 at most once per call, once more than 0.01 s has built up.
				// Starting from 0.2, it takes about twenty steps to reach 1.2.
				if( fRewardScale >= 1.2f )
				{
					nScaleType = 1;
					fScaleTimeSec = 0.0f;
				}
				else
				{
					fScaleTimeSec += Time.smoothDeltaTime;
					if( fScaleTimeSec > 0.01f )
					{
						fScaleTimeSec = 0.0f;
						fRewardScale += 0.05f;
					}
					Vector3	FontScale = RewardDefaultScale;
					FontScale.x *= fRewardScale;
					FontScale.y *= fRewardScale;
					RewardGoldLabel.transform.localScale = FontScale;
					RewardCashLabel.transform.localScale = FontScale;
				}
			}
			else if( nScaleType == 1 )
			{
				// When stage 1 gets back down to 1.0, the flight is set up. PosVec points from
				// (0.5, -100) to (350, 208): the difference (349.5, 308) has length about 465.9,
				// so it normalizes to about (0.750, 0.661). The motion starts after a one-second
				// hold.
				if( fRewardScale <= 1.0f )
				{
					fScaleTimeSec = 0.0f;
					fRewardScale = 1.0f;
					nScaleType = 2;
					nAniType = 0;
					fDelayTimeSec = 1.0f;
					PosVec = new Vector2( 350.0f, 208.0f ) - new Vector2(RewardPosition.x, RewardPosition.y );
					PosVec.Normalize();
					Vector3	FontScale = RewardDefaultScale;
					FontScale.x *= fRewardScale;
					FontScale.y *= fRewardScale;
					RewardGoldLabel.transform.localScale = FontScale;
					RewardCashLabel.transform.localScale = FontScale;
				}
				else
				{
					fScaleTimeSec += Time.smoothDeltaTime;
					if( fScaleTimeSec > 0.01f )
					{
						fScaleTimeSec = 0.0f;
						fRewardScale -= 0.05f;
					}
					Vector3	FontScale1 = RewardDefaultScale;
					FontScale1.x *= fRewardScale;
					FontScale1.y *= fRewardScale;
					RewardGoldLabel.transform.localScale = FontScale1;
					RewardCashLabel.transform.localScale = FontScale1;
				}
			}
			else if( nScaleType == 2 )
			{
				// Stage 2 takes 0.01 off per step during the flight and stops once the scale is
				// down to 0.2.
				if( fRewardScale <= 0.2f )
				{
					nScaleType = -1;
					fRewardScale = 0.2f;
				}
				fScaleTimeSec += Time.smoothDeltaTime;
				if( fScaleTimeSec > 0.01f )
				{
					fScaleTimeSec = 0.0f;
					fRewardScale -= 0.01f;
				}
				Vector3	FontScale = RewardDefaultScale;
				FontScale.x *= fRewardScale;
				FontScale.y *= fRewardScale;
				RewardGoldLabel.transform.localScale = FontScale;
				RewardCashLabel.transform.localScale = FontScale;
			}
		}
		// This runs once per opening: bReward goes true here, so the block does not repeat while
		// the animation plays.
		if( bPopupBox == true )
		{
			if( bReward == false )
			{
				bReward = true;
				UIStarScript.SetParticleStar( 0.0f, 0.0f, 0 );
				Vector3	FontPosition = RewardGoldLabel.transform.localPosition;
				FontPosition.x = RewardPosition.x;
				FontPosition.y = RewardPosition.y;
				RewardGoldLabel.transform.localPosition = FontPosition;
				FontPosition = RewardCashLabel.transform.localPosition;
				FontPosition.x = RewardPosition.x;
				FontPosition.y = RewardPosition.y;
				RewardCashLabel.transform.localPosition = FontPosition;
				// The return value of GetRewardData for the slot decides which label and sound are
				// used: true shows the gold amount, false shows the cash amount.
				if( gambleManagerScript.GetRewardData( SelectedOpenBox ) == true )
				{
					RewardGoldLabel.text = "> "+gambleManagerScript.CurrentRewardGold.ToString();
					RewardGoldLabel.enabled = true;
					RewardGoldLabel.MakePixelPerfect();
					GameObject	GUISoundObject = GameObject.Find("GUISound");
					GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
					GUISoundScript.GetRewardGoldSound();
				}
				else
				{
					RewardCashLabel.text = "> "+gambleManagerScript.CurrentRewardCash.ToString();
					RewardCashLabel.enabled = true;
					RewardCashLabel.MakePixelPerfect();
					GameObject	GUISoundObject = GameObject.Find("GUISound");
					GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
					GUISoundScript.GetRewardCrystalSound();
				}
			}
		}
		else if( bOpenAllBox == true )
		{
			// Open-all stops when no keys are left or when all six slots have been tried, and the
			// panel collider is turned off.
			if( gambleManagerScript.KeyQuantity <= 0 )
			{
				BoxPanelColler.collider.enabled = false;
				bOpenAllBox = false;
				nOpenAllBoxPos = 0;
			}
			else
			{
				// Waits while gambleManagerScript.bOpenBox is true. This branch is also reached
				// only while bPopupBox is false, so boxes open one at a time.
				if( gambleManagerScript.bOpenBox == true ) return;
				if( nOpenAllBoxPos >= 6 )
				{
					BoxPanelColler.collider.enabled = false;
					bOpenAllBox = false;
					nOpenAllBoxPos = 0;
				}
				else
				{
					// Empty slots are skipped, and nOpenAllBoxPos moves on after every call, so
					// each empty slot uses up one update.
					if( gambleManagerScript.OwnedBox[nOpenAllBoxPos] > 0 )
					{
						SelectedOpenBox = nOpenAllBoxPos;
						GambleBoxSelectedSprite.transform.position = GambleBoxSprite[SelectedOpenBox].transform.position;
						GambleBoxSelectedSprite.enabled = true;
						// Slots 3 to 5 sit on the scrolled page at x = -600, and slots 0 to 2 sit
						// at x = 0.
						if( nOpenAllBoxPos >= 3 )
						{
							Vector3 MovePosition = Vector3.zero;
							MovePosition.x = -600.0f;
							if( BoxDragPanel.scale.x == 0 ) MovePosition.x = 0.0f;
							if( BoxDragPanel.scale.y == 0 ) MovePosition.y = 0.0f;
							if( BoxDragPanel.scale.z == 0 ) MovePosition.z = 0.0f;
							SpringPanel.Begin( BoxDragPanel.gameObject, MovePosition, 13 );
						}
						else
						{
							Vector3 MovePosition = Vector3.zero;
							MovePosition.x = 0.0f;
							if( BoxDragPanel.scale.x == 0 ) MovePosition.x = 0.0f;
							if( BoxDragPanel.scale.y == 0 ) MovePosition.y = 0.0f;
							if( BoxDragPanel.scale.z == 0 ) MovePosition.z = 0.0f;
							SpringPanel.Begin( BoxDragPanel.gameObject, MovePosition, 13 );
						}

						// The same reset as in SelectedOpenBoxObject, so every opening starts from
						// the bar stage with fresh animation values.
						OpenBoxPanel.enabled = true;
						BoxPanelColler.collider.enabled = true;
						bOpenBoxGage = true;
						Vector3	BarScale = BoxOpenBarSprite.transform.localScale;
						BarScale.x = 0.0f;
						BoxOpenBarSprite.transform.localScale = BarScale;
						BoxOpenBarSprite.enabled = true;
						BoxOpenSprite.enabled = true;
						fOpenTimeSec = 0.0f;
						bPopupBox = false;
						bReward = false;
						fRewardScale = 0.2f;
						nAniType = -1;
						PosVec = Vector2.zero;
						fScaleTimeSec = 0.0f;
						fDelayTimeSec = 0.0f;
						nScaleType = -1;
						GameObject	GUISoundObject = GameObject.Find("GUISound");
						GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
						GUISoundScript.OpenGambleBoxSound();
					}
					nOpenAllBoxPos++;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears every opening flag and counter, including bOpenAllBox, and hides the bar. It leaves
	/// the popup, the reward labels and SelectedOpenBox as they are.
	/// </summary>
	public void	ReleaseOpenBoxData()
	{
		OpenBoxPanel.enabled = false;
		BoxPanelColler.collider.enabled = false;
		bOpenBoxGage = false;
		Vector3	BarScale = BoxOpenBarSprite.transform.localScale;
		BarScale.x = 0.0f;
		BoxOpenBarSprite.transform.localScale = BarScale;
		BoxOpenBarSprite.enabled = false;
		BoxOpenSprite.enabled = false;
		fOpenTimeSec = 0.0f;
		bPopupBox = false;
		bReward = false;
		fRewardScale = 0.2f;
		nAniType = -1;
		PosVec = Vector2.zero;
		fScaleTimeSec = 0.0f;
		fDelayTimeSec = 0.0f;
		nScaleType = -1;
		bOpenAllBox = false;
	}

	/// <summary>
	/// Buys the key pack chosen in PurchaseKeyGold, using nSelectedKey. First it changes the gold,
	/// spent-gold and key totals in memory, then it writes all three with one UPDATE across both
	/// tables for MainRootScript.UserID. For example, 1000 gold and a cost of 300 give
	/// TotalGold=700. If UpdateQueryString reports failure, a popup opens, and the values already
	/// set in memory are kept either way.
	/// </summary>
	public void PurchaseKey()
	{
		bool					bError = false;
		string					strQuery = "UPDATE BaseTableInfo, GambleBoxTableInfo";
		string					strTemp = " SET ";

		// The arithmetic is unsigned; PurchaseKeyGold only opens the confirmation when TotalGold
		// is at least the cost.
		uint	nTemp = (MainRootScript.TotalGold - (uint)KeyDataScript.KeyData[nSelectedKey].KeyNeedGold);
		MainRootScript.TotalGold = nTemp;
		strTemp += ("BaseTableInfo.TotalGold=" + nTemp.ToString());
		nTemp = (MainRootScript.ConsumeGold + (uint)KeyDataScript.KeyData[nSelectedKey].KeyNeedGold);
		MainRootScript.ConsumeGold = nTemp;
		strTemp += (", BaseTableInfo.ConsumeGold=" + nTemp.ToString());
		nTemp = (gambleManagerScript.KeyQuantity + (uint)KeyDataScript.KeyData[nSelectedKey].KeyQuantity);
		gambleManagerScript.KeyQuantity = nTemp;
		strTemp += (", GambleBoxTableInfo.KeyQuantity=" + nTemp.ToString());
		
		strQuery += strTemp;
		strQuery += (" WHERE BaseTableInfo.UserID=" + MainRootScript.UserID.ToString() + " AND GambleBoxTableInfo.UserID=" + MainRootScript.UserID.ToString() );
		
		if( !SqlTableScript.UpdateQueryString( strQuery ) )
		{
			bError = true;
		}

		if( bError == true )
		{
			MainRootScript.OpenPopupWindow();
		}
	}

	/// <summary>
	/// A cost of 0 only plays the cancel sound. If the gold covers the cost, the slot is remembered
	/// and the confirmation popup opens. Otherwise the cash popup opens.
	/// </summary>
	private void PurchaseKeyGold( int nPos )
	{
		if( KeyDataScript.KeyData[nPos].KeyNeedGold == 0 )
		{
			GameObject	GUISoundObject = GameObject.Find("GUISound");
			GUISound	GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.CancelSound();
		}
		else if( ( MainRootScript.TotalGold >= (uint)KeyDataScript.KeyData[nPos].KeyNeedGold ) )
		{
			UISelectMainSceneScript.OpenPurchaseKeyPopup();
			nSelectedKey = nPos;
			GameObject	GUISoundObject = GameObject.Find("GUISound");
			GUISound	GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.PlayMainGameClickSound();
		}
		else
		{
			UISelectMainSceneScript.OpenCashPopup();
			GameObject	GUISoundObject = GameObject.Find("GUISound");
			GUISound	GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.CancelSound();
		}
	}

	/// <summary>
	/// An OwnedBox value of 1 shows box_in and 2 shows box_in_rare; any other value, 0 included,
	/// shows box_n.
	/// </summary>
	public void SetBoxGUI()
	{
		for( int i = 0; i < 6; i++ )
		{
			if( gambleManagerScript.OwnedBox[i] == 1 )
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_in.ToString();
			}
			else if( gambleManagerScript.OwnedBox[i] == 2 )
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_in_rare.ToString();
			}
			else
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_n.ToString();
			}
		}
	}

	/// <summary>
	/// Starts open-all only when at least one slot holds a box and a key is left. With boxes but no
	/// keys it shows the not-enough-keys popup, and with no boxes it does nothing.
	/// </summary>
	public void	OnAllOpen()
	{
		bool	bAllBoxOpen = false;
		for( int i = 0; i < 6; i++ )
		{
			if( gambleManagerScript.OwnedBox[i] > 0 )
			{
				bAllBoxOpen = true; break;
			}
		}
		if( bAllBoxOpen == true )
		{
			if( gambleManagerScript.KeyQuantity <= 0 )
			{
				UISelectMainSceneScript.OpenNotEnoughKeyPopup();
			}
			else
			{
				bOpenAllBox = true;
				nOpenAllBoxPos = 0;
			}
		}
	}

	/// <summary>
	/// The five press handlers only move the purchase highlight onto button n and hide the box
	/// highlight; buying starts in the click handlers.
	/// </summary>
	public void	OnBuyKeyPress1()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.transform.position = BuyKeySprite[0].transform.position;
		KeyStoreSelectedSprite.enabled = true;
	}

	public void	OnBuyKeyPress2()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.transform.position = BuyKeySprite[1].transform.position;
		KeyStoreSelectedSprite.enabled = true;
	}
	
	public void	OnBuyKeyPress3()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.transform.position = BuyKeySprite[2].transform.position;
		KeyStoreSelectedSprite.enabled = true;
	}
	
	public void	OnBuyKeyPress4()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.transform.position = BuyKeySprite[3].transform.position;
		KeyStoreSelectedSprite.enabled = true;
	}
	
	public void	OnBuyKeyPress5()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.transform.position = BuyKeySprite[4].transform.position;
		KeyStoreSelectedSprite.enabled = true;
	}
	
	/// <summary>
	/// Click handler n passes KeyData index n - 1.
	/// </summary>
	public void	OnBuyKeyClick1()
	{
		PurchaseKeyGold( 0 );
	}
	
	public void	OnBuyKeyClick2()
	{
		PurchaseKeyGold( 1 );
	}
	
	public void	OnBuyKeyClick3()
	{
		PurchaseKeyGold( 2 );
	}
	
	public void	OnBuyKeyClick4()
	{
		PurchaseKeyGold( 3 );
	}
	
	public void	OnBuyKeyClick5()
	{
		PurchaseKeyGold( 4 );
	}
	
	/// <summary>
	/// Box highlights are filtered by the slot's current sprite name, so a slot showing box_n
	/// cannot be highlighted.
	/// </summary>
	public void	OnBoxPress1()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[0].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[0].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	public void	OnBoxPress2()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[1].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[1].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	public void	OnBoxPress3()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[2].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[2].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	public void	OnBoxPress4()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[3].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[3].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	public void	OnBoxPress5()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[4].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[4].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	public void	OnBoxPress6()
	{
		KeyStoreSelectedSprite.enabled = false;
		if( GambleBoxSprite[5].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			GambleBoxSelectedSprite.transform.position = GambleBoxSprite[5].transform.position;
			GambleBoxSelectedSprite.enabled = true;
		}
	}
	
	/// <summary>
	/// Does nothing while the manager reports an open box or when the slot holds no box. With no
	/// keys left it shows a popup; otherwise it starts the bar stage for this slot with fresh
	/// animation values.
	/// </summary>
	private void	SelectedOpenBoxObject(int nBox)
	{
		if( gambleManagerScript.bOpenBox == true ) return;
		if( gambleManagerScript.OwnedBox[nBox] <= 0 ) return;
		if( gambleManagerScript.KeyQuantity <= 0 )
		{
			UISelectMainSceneScript.OpenNotEnoughKeyPopup();		//열쇠가 부족하다
		}
		else
		{
			SelectedOpenBox = nBox;
			OpenBoxPanel.enabled = true;
			BoxPanelColler.collider.enabled = true;
			bOpenBoxGage = true;
			Vector3	BarScale = BoxOpenBarSprite.transform.localScale;
			BarScale.x = 0.0f;
			BoxOpenBarSprite.transform.localScale = BarScale;
			BoxOpenBarSprite.enabled = true;
			BoxOpenSprite.enabled = true;
			fOpenTimeSec = 0.0f;
			bPopupBox = false;
			bReward = false;
			fRewardScale = 0.2f;
			nAniType = -1;
			PosVec = Vector2.zero;
			fScaleTimeSec = 0.0f;
			fDelayTimeSec = 0.0f;
			nScaleType = -1;
			GameObject	GUISoundObject = GameObject.Find("GUISound");
			GUISound GUISoundScript = GUISoundObject.GetComponent<GUISound>();
			GUISoundScript.OpenGambleBoxSound();
		}
	}

	/// <summary>
	/// Clears both the box highlight and the key highlight.
	/// </summary>
	public void	OnSelectedRelease()
	{
		GambleBoxSelectedSprite.enabled = false;
		KeyStoreSelectedSprite.enabled = false;
	}
	
	/// <summary>
	/// Each click checks the sprite name first, and SelectedOpenBoxObject then checks OwnedBox
	/// again.
	/// </summary>
	public void	OnBoxClick1()
	{
		if( GambleBoxSprite[0].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 0 );
		}
	}
	
	public void	OnBoxClick2()
	{
		if( GambleBoxSprite[1].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 1 );
		}
	}
	
	public void	OnBoxClick3()
	{
		if( GambleBoxSprite[2].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 2 );
		}
	}
	
	public void	OnBoxClick4()
	{
		if( GambleBoxSprite[3].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 3 );
		}
	}
	
	public void	OnBoxClick5()
	{
		if( GambleBoxSprite[4].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 4 );
		}
	}
	
	public void	OnBoxClick6()
	{
		if( GambleBoxSprite[5].spriteName != KeyStoreTabTextureNameList.box_n.ToString() )
		{
			SelectedOpenBoxObject( 5 );
		}
	}
	
	/// <summary>
	/// Must run before KeyStoreTabUpdate or any handler is used. The objects BoxSprite1 to 6,
	/// BuyKeySprite1 to 5, BuyKeyLabel1 to 5 and the named popup parts must all exist in the scene.
	/// </summary>
	public void	SetKeyStoreTabPage()
	{
		for( int i = 0 ; i < 6; i++ )
		{
			string	strObjectName = "BoxSprite";
			strObjectName += (i+1).ToString();
			GameObject BoxSpriteObject = GameObject.Find(strObjectName);
			GambleBoxSprite[i] = BoxSpriteObject.GetComponent<UISprite>();
			if( gambleManagerScript.OwnedBox[i] == 1 )
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_in.ToString();
			}
			else if( gambleManagerScript.OwnedBox[i] == 2 )
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_in_rare.ToString();
			}
			else
			{
				GambleBoxSprite[i].spriteName = KeyStoreTabTextureNameList.box_n.ToString();
			}
		}

		GameObject	BuyKeySpriteObject = null;
		GameObject	BuyKeyLabelObject = null;
		for( int i = 0 ; i < 5; i++ )
		{
			string	strObjectName = "BuyKeySprite";
			strObjectName += (i+1).ToString();
			BuyKeySpriteObject = GameObject.Find(strObjectName);
			BuyKeySprite[i] = BuyKeySpriteObject.GetComponent<UISprite>();
			strObjectName = "BuyKeyLabel";
			strObjectName += (i+1).ToString();
			BuyKeyLabelObject = GameObject.Find(strObjectName);
			BuyKeyLabel[i] = BuyKeyLabelObject.GetComponent<UILabel>();
		}

		for( int i = 0 ; i < 5; i++ )
		{
			// Each button label shows ">" followed by that pack's gold cost from KeyData.
			BuyKeyLabel[i].text = ">" + KeyDataScript.KeyData[i].KeyNeedGold.ToString();
		}

		BuyKeyLabelObject = GameObject.Find("KeyCountLabel");
		KeyCountLabel = BuyKeyLabelObject.GetComponent<UILabel>();
		KeyCountLabel.text = gambleManagerScript.KeyQuantity.ToString();

		GameObject SelectedSpriteObject = GameObject.Find("BoxSelectedSprite");
		GambleBoxSelectedSprite = SelectedSpriteObject.GetComponent<UISprite>();
		GameObject BuyKeySelectedSpriteObject = GameObject.Find("BuyKeySelectedSprite");
		KeyStoreSelectedSprite = BuyKeySelectedSpriteObject.GetComponent<UISprite>();

		GameObject	BoxOpenSpriteObject = GameObject.Find("BoxOpenBarSprite");
		BoxOpenBarSprite = BoxOpenSpriteObject.GetComponent<UISprite>();
		BoxOpenSpriteObject = GameObject.Find("BoxOpenPopup");
		BoxOpenPopup = BoxOpenSpriteObject.GetComponent<UISprite>();
		BoxOpenSpriteObject = GameObject.Find("BoxOpenSprite");
		BoxOpenSprite = BoxOpenSpriteObject.GetComponent<UISprite>();
		BoxOpenSpriteObject = GameObject.Find("RewardCashLabel");
		RewardCashLabel = BoxOpenSpriteObject.GetComponent<UILabel>();
		BoxOpenSpriteObject = GameObject.Find("RewardGoldLabel");
		RewardGoldLabel = BoxOpenSpriteObject.GetComponent<UILabel>();
		BoxPanelColler = GameObject.Find("BoxPanelColler");

		// Starts with the popup hidden.
		ReleaseOpenBoxPopupWindow();
	}

	/// <summary>
	/// Hides the popup parts and sets both labels back to RewardDefaultScale for the next opening.
	/// The BoxPanelColler collider stays on while open-all is still running.
	/// </summary>
	private void	ReleaseOpenBoxPopupWindow()
	{
		OpenBoxPanel.enabled = false;
		BoxOpenBarSprite.enabled = false;
		BoxOpenPopup.enabled = false;
		BoxOpenSprite.enabled = false;
		RewardCashLabel.transform.localScale = RewardDefaultScale;
		RewardCashLabel.enabled = false;
		RewardGoldLabel.transform.localScale = RewardDefaultScale;
		RewardGoldLabel.enabled = false;
		if( bOpenAllBox == false )
		{
			BoxPanelColler.collider.enabled = false;
		}
		else
		{
			BoxPanelColler.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Stops the star particles and drops every scene reference; SetKeyStoreTabPage has to run
	/// again before the tab is updated or clicked.
	/// </summary>
	public void	DestroyKeyStorePage()
	{
		UIStarScript.DestroyParticleStar();

		for( int i = 0; i < 6; i++ )
		{
			GambleBoxSprite[i] = null;
		}
		for( int i = 0; i < 5; i++ )
		{
			BuyKeySprite[i] = null;
			BuyKeyLabel[i] = null;
		}
		GambleBoxSelectedSprite = null;
		KeyStoreSelectedSprite = null;
		KeyCountLabel = null;
		BoxOpenBarSprite = null;
		BoxOpenPopup = null;
		BoxOpenSprite = null;
		RewardCashLabel = null;
		RewardGoldLabel = null;
		BoxPanelColler = null;
	}
}
