/*
 * Runs the store tab that sells eight crystal packs and eight gold packs, from the button press
 * through to crediting the player. Start resolves the MainRoot, SqlTableEditor and CashStoreScript
 * components, and SetCashStoreTabPage must run before any press handler because it looks up the
 * highlight sprites, pack sprites and labels by name. A click calls BuyItem with an index (0–7
 * crystal, 8–15 gold), which sends a payment request whose callback, Billing, parses the reply and
 * starts cVerification. When the server's answer contains "!ok!", SetPurchaseitem maps the product
 * ID to a pack, and CrystalPurchase or GoldPurchase raises MainRoot's totals and writes them to
 * the BaseTableInfo row.
 */
using UnityEngine;
using System.Collections;

public class UICashStoreTab : MonoBehaviour
{
    /// <summary>
    /// Member names double as sprite names, since ToString returns the member's name:
    /// box_select.ToString() gives "box_select". TotalCount equals the number of members declared
    /// before it (20).
    /// </summary>
    private enum CashStoreTabTextureNameList
    {
        cash_shop_back,
        gold_1,
        gold_2,
        gold_3,
        gold_4,
        gold_5,
        gold_6,
        gold_7,
        gold_8,
        box_select,
        crystal_1,
        crystal_2,
        crystal_3,
        crystal_4,
        crystal_5,
        crystal_6,
        crystal_7,
        crystal_8,
        upgrade_number,
        gold_back,
        cristal_back,
        TotalCount
    }  
    #region Field
    private const string strPath = "Texture/GUI/CashStoreTab/";
    /// <summary>
    /// The two highlight sprites are never shown together, because each press handler disables the
    /// other one before enabling its own.
    /// </summary>
    private UISprite CashSelectedSprite = null;
    private UISprite GoldSelectedSprite = null;
    private CashStoreScript CashDataScript = null;
    private MainRoot MainRootScript = null;
    private SqlTableEditor SqlTableScript = null;
    /* Cash Store Info*/
    [HideInInspector]
    public string[] Crystal_pID = new string[8];
    [HideInInspector]
    public string[] Gold_pID = new string[8];

    /// <summary>
    /// For all four arrays, slot i holds the object whose scene name ends in i+1, as filled in by
    /// SetCashStoreTabPage.
    /// </summary>
    private UILabel[] CashLabel = new UILabel[8];
    private UILabel[] GoldLabel = new UILabel[8];
    private GameObject[] CrystalPurchaseObject = new GameObject[8];
    private GameObject[] GoldPurchaseObject = new GameObject[8];
    #endregion
    #region Unity API
    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so the GetComponent call
    /// right after it would throw. The same local is reused for the second lookup.
    /// </summary>
    void Start()
    {
        /* script */
        GameObject DataScriptObject = GameObject.Find("MainRoot");
        MainRootScript = DataScriptObject.GetComponent<MainRoot>();
        SqlTableScript = DataScriptObject.GetComponent<SqlTableEditor>();
        DataScriptObject = GameObject.Find("DataScriptObject");
        CashDataScript = DataScriptObject.GetComponent<CashStoreScript>();

        Crystal_pID[0] = "0900619955";
        Crystal_pID[1] = "0900621341";
        Crystal_pID[2] = "0900621342";
        Crystal_pID[3] = "0900621343";
        Crystal_pID[4] = "0900621344";
        Crystal_pID[5] = "0900621345";
        Crystal_pID[6] = "0900621346";
        Crystal_pID[7] = "0900621367";
        
        Gold_pID[0] = "0900621371";
        Gold_pID[1] = "0900621372";
        Gold_pID[2] = "0900621373";
        Gold_pID[3] = "0900621376";
        Gold_pID[4] = "0900621377";
        Gold_pID[5] = "0900621379";
        Gold_pID[6] = "0900621380";
        Gold_pID[7] = "0900621382";
    }

    // Use this for initialization
    void Awake()
    {
    }
    #endregion

    #region Method
    /// <summary>
    /// Reaches the current Android activity through UnityPlayer's static currentActivity field and
    /// calls its Java method SetPurchaseQuestion with the two strings. It can only work on Android,
    /// with an activity that defines that method.
    /// </summary>
    public void SetPurchaseQuestion( string item, string price )
    {
        AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
        
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
        
        jo.Call( "SetPurchaseQuestion", item, price );
    }

    /// <summary>
    /// Builds a payload of the form device_item_timestamp, for example "abc_gold5000_1700000000" if
    /// the device ID were "abc" and PayItemID[itemID] were "gold5000". The payload then goes with
    /// the index to the payment request.
    /// </summary>
    void BuyItem(int itemID)
    {
        System.DateTime CurDateTime = System.DateTime.Now;
        System.DateTime initialTime = new System.DateTime( 1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc );

        // Seconds since the Unix epoch. Convert.ToInt32 rounds to the nearest whole second and
        // throws OverflowException once the value passes 2,147,483,647.
        int timeStamp = System.Convert.ToInt32( ( CurDateTime - initialTime ).TotalSeconds );

        string strPayLoad = SystemInfo.deviceUniqueIdentifier + "_" + Google.PayItemID[itemID] + "_" + timeStamp;
            
        // Billing is wrapped in a PayBilling delegate and is called later with the JSON reply
        // string. BuyItem itself returns without waiting for it.
        Google.CallPaymentRequest( itemID, strPayLoad, new PayBilling( Billing ) );
    
    }

    /// <summary>
    /// Json.NET turns the reply into ConsumeData, and only its Signature and PurchaseData go on.
    /// The check runs as a coroutine so the web request doesn't block the frame, which requires
    /// this component to be active.
    /// </summary>
    void Billing( string str )
    {
        Google.ConsumeData cd = Newtonsoft.Json.JsonConvert.DeserializeObject<Google.ConsumeData>( str );
        
        StartCoroutine( cVerification( cd.Signature, cd.PurchaseData ) );
    }

    /// <summary>
    /// Posts Signature and Response as form fields and suspends at the yield until the WWW request
    /// completes.
    /// </summary>
    IEnumerator cVerification( string Signature, string Response )
    {
        string url = "https://billing.example/xe/hvz_1/Google/GoogleBilling.php";
        WWWForm form = new WWWForm();
        form.AddField( "Signature", Signature );
        form.AddField( "Response", Response );
        WWW www = new WWW( url, form );
        yield return www;
        
        // The product ID is read from the Response JSON passed in, not from the server's answer.
        Google.Verification Verification = Newtonsoft.Json.JsonConvert.DeserializeObject<Google.Verification>( Response );
        
        // A pack is credited only when the answer text contains "!ok!". Any other answer ends the
        // coroutine silently, with no message and no retry.
        if( www.isDone && www.text.Contains( "!ok!" ) )
        {
            SetPurchaseitem( Verification.productID);
        }
    }

    /// <summary>
    /// Maps a product ID to a pack slot: "crystal500"–"crystal75000" go to CrystalPurchase(0–7) and
    /// "gold5000"–"gold750000" go to GoldPurchase(0–7). For example, "gold40500" reaches
    /// GoldPurchase(3). An ID that matches none of these changes nothing.
    /// </summary>
    public void SetPurchaseitem(string PurchaseID)
    {
        if(PurchaseID == "crystal500")
            CrystalPurchase(0);

        else if(PurchaseID == "crystal1600")
            CrystalPurchase(1);

        else if(PurchaseID == "crystal2800")
            CrystalPurchase(2);

        else if(PurchaseID == "crystal4050")
            CrystalPurchase(3);

        else if(PurchaseID == "crystal6000")
            CrystalPurchase(4);

        else if(PurchaseID == "crystal12500")
            CrystalPurchase(5);

        else if(PurchaseID == "crystal32500")
            CrystalPurchase(6);

        else if(PurchaseID == "crystal75000")
            CrystalPurchase(7);

        else if(PurchaseID == "gold5000")
            GoldPurchase(0);

        else if(PurchaseID == "gold16000")
            GoldPurchase(1);

        else if(PurchaseID == "gold28000")
            GoldPurchase(2);

        else if(PurchaseID == "gold40500")
            GoldPurchase(3);

        else if(PurchaseID == "gold60000")
            GoldPurchase(4);

        else if(PurchaseID == "gold125000")
            GoldPurchase(5);

        else if(PurchaseID == "gold325000")
            GoldPurchase(6);

        else if(PurchaseID == "gold750000")
            GoldPurchase(7);

    }
    #endregion

    #region Event & UIButtonMessage
    /// <summary>
    /// Adds CrystalData[pos].ChargeMoney to both TotalCash and PurchaseCash in MainRoot, then
    /// writes the two new totals in one UPDATE. For example, TotalCash 1000 plus ChargeMoney 500
    /// gives "UPDATE BaseTableInfo SET BaseTableInfo.TotalCash=1500, ... WHERE
    /// BaseTableInfo.UserID=" followed by the user ID.
    /// </summary>
    private void CrystalPurchase(int pos)
    {
        bool NoneSqlDataSet = false;
        
        string SqlQuery = "UPDATE BaseTableInfo";
        string WorkString = " SET ";

        // The sum is uint arithmetic in an unchecked context, so a total past uint.MaxValue wraps
        // around instead of throwing.
        uint Total = MainRootScript.TotalCash + (uint)CashDataScript.CrystalData[pos].ChargeMoney;
        MainRootScript.TotalCash = Total;
        WorkString += "BaseTableInfo.TotalCash=" + Total;
        Total = MainRootScript.PurchaseCash + (uint)CashDataScript.CrystalData[pos].ChargeMoney;
        MainRootScript.PurchaseCash = Total;
        WorkString += ", BaseTableInfo.PurchaseCash=" + Total;
        
        SqlQuery += WorkString;
        SqlQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID;
        
        // MainRoot's totals were set above and are not restored when this returns false; the only
        // reaction is the popup.
        if(false == SqlTableScript.UpdateQueryString(SqlQuery))
        {
            NoneSqlDataSet = true;
        }
        
        if(NoneSqlDataSet == true)
        {
            MainRootScript.OpenPopupWindow();
        }
    }
    /// <summary>
    /// Same steps as CrystalPurchase, applied to TotalGold and PurchaseGold with
    /// GoldData[pos].ChargeMoney.
    /// </summary>
    private void GoldPurchase(int pos)
    {
        bool NoneSqlDataSet = false;
        
        string SqlQuery = "UPDATE BaseTableInfo";
        string WorkString = " SET ";

        uint Total = MainRootScript.TotalGold + (uint)CashDataScript.GoldData[pos].ChargeMoney;
        MainRootScript.TotalGold = Total;
        WorkString += "BaseTableInfo.TotalGold=" + Total;
        Total = MainRootScript.PurchaseGold + (uint)CashDataScript.GoldData[pos].ChargeMoney;
        MainRootScript.PurchaseGold = Total;
        WorkString += ", BaseTableInfo.PurchaseGold=" + Total;
        
        SqlQuery += WorkString;
        SqlQuery += " WHERE BaseTableInfo.UserID=" + MainRootScript.UserID;
        
        if(false == SqlTableScript.UpdateQueryString(SqlQuery))
        {
            NoneSqlDataSet = true;
        }
        
        if(NoneSqlDataSet == true)
        {
            MainRootScript.OpenPopupWindow();
        }
    }

    /// <summary>
    /// Crystal press handler n hides the gold highlight and moves the crystal highlight onto
    /// CrystalPurchaseObject[n-1]. The sprites are only found by SetCashStoreTabPage, so calling
    /// this earlier throws.
    /// </summary>
    public void PurchaseCashOnPress1()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[0].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;

    }
    public void PurchaseCashOnPress2()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[1].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress3()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[2].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress4()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[3].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress5()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[4].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress6()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[5].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress7()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[6].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    public void PurchaseCashOnPress8()
    {
        GoldSelectedSprite.enabled = false;

        CashSelectedSprite.transform.position = CrystalPurchaseObject[7].transform.position;
        CashSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        CashSelectedSprite.enabled = true;
    }
    /// <summary>
    /// Hides the crystal highlight on release, whichever slot was pressed.
    /// </summary>
    public void PurchaseCashOnRelease()
    {
        CashSelectedSprite.enabled = false;
    }

    /// <summary>
    /// Crystal click handler n calls BuyItem(n-1), so slots 1–8 use payment indexes 0–7.
    /// </summary>
    public void PurchaseCashOnClick1()
    {
        BuyItem(0);
    }
    public void PurchaseCashOnClick2()
    {
        BuyItem(1);
    }
    public void PurchaseCashOnClick3()
    {
        BuyItem(2);
    }
    public void PurchaseCashOnClick4()
    {
        BuyItem(3);
    }
    public void PurchaseCashOnClick5()
    {
        BuyItem(4);
    }

    public void PurchaseCashOnClick6()
    {
        BuyItem(5);
    }

    public void PurchaseCashOnClick7()
    {
        BuyItem(6);
    }

    public void PurchaseCashOnClick8()
    {
        BuyItem(7);
    }

    /// <summary>
    /// Gold press handler n is the mirror of the crystal one: it hides the crystal highlight and
    /// places the gold highlight on GoldPurchaseObject[n-1].
    /// </summary>
    public void PurchaseGoldOnPress1()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[0].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress2()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[1].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress3()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[2].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress4()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[3].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress5()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[4].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress6()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[5].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress7()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[6].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }
    public void PurchaseGoldOnPress8()
    {
        CashSelectedSprite.enabled = false;
        GoldSelectedSprite.transform.position = GoldPurchaseObject[7].transform.position;
        GoldSelectedSprite.spriteName = CashStoreTabTextureNameList.box_select.ToString();
        GoldSelectedSprite.enabled = true;
    }

    /// <summary>
    /// Hides the gold highlight on release, whichever gold slot was pressed.
    /// </summary>
    public void PurchaseGoldOnRelease()
    {
        GoldSelectedSprite.enabled = false;
    }

    /// <summary>
    /// Gold click handler n calls BuyItem(n+7), so gold slot 1 uses index 8 and slot 8 uses index
    /// 15, after the eight crystal indexes.
    /// </summary>
    public void PurchaseGoldOnClick1()
    {
        BuyItem(8);
    }
    public void PurchaseGoldOnClick2()
    {
        BuyItem(9);
    }
    public void PurchaseGoldOnClick3()
    {
        BuyItem(10);
    }
    public void PurchaseGoldOnClick4()
    {
        BuyItem(11);
    }
    public void PurchaseGoldOnClick5()
    {
        BuyItem(12);
    }
    public void PurchaseGoldOnClick6()
    {
        BuyItem(13);
    }
    public void PurchaseGoldOnClick7()
    {
        BuyItem(14);
    }
    public void PurchaseGoldOnClick8()
    {
        BuyItem(15);
    }
    #endregion

    #region Basic
    /// <summary>
    /// Finds the tab's objects by name, so they must be active in the scene when this runs. Names
    /// are the prefix plus i+1: i=0 finds "PurchaseCashSprite1", "PurchaseGoldSprite1",
    /// "PurchaseCashLabel1" and "PurchaseGoldLabel1".
    /// </summary>
    public void SetCashStoreTabPage()
    {
        GameObject Object = GameObject.Find("CashSelectedSprite");
        CashSelectedSprite = Object.GetComponent<UISprite>();

        Object = GameObject.Find("GoldSelectedSprite");
        GoldSelectedSprite = Object.GetComponent<UISprite>();

        GameObject CashGameObject = null;
        for(int i = 0; i < 8; i++)
        {
            string CashSaleSpriteObject = "PurchaseCashSprite";
            CashSaleSpriteObject += (i + 1).ToString();
            CrystalPurchaseObject[i] = GameObject.Find(CashSaleSpriteObject);

            string GoldSaleSpriteObject = "PurchaseGoldSprite";
            GoldSaleSpriteObject += (i + 1).ToString();
            GoldPurchaseObject[i] = GameObject.Find(GoldSaleSpriteObject);
            
            string CashSaleLabelObject = "PurchaseCashLabel";
            CashSaleLabelObject += (i + 1).ToString();
            // CashGameObject is reused for both label lookups, and each label is taken from it
            // before it is reassigned.
            CashGameObject = GameObject.Find( CashSaleLabelObject );
            CashLabel[i] = CashGameObject.GetComponent<UILabel>();

            string GoldSaleLabelObject = "PurchaseGoldLabel";
            GoldSaleLabelObject += (i + 1).ToString();
            CashGameObject = GameObject.Find( GoldSaleLabelObject );
            GoldLabel[i] = CashGameObject.GetComponent<UILabel>();
        }

        // Uses CashDataScript, which Start sets, so this must run after Start. Each label shows
        // ">" followed by the pack's ChargeMoney, for example ">500".
        for (int i = 0; i < 8; i++ )
        {
            CashLabel[ i ].text = ">" + CashDataScript.CrystalData[ i ].ChargeMoney;
            GoldLabel[ i ].text = ">" + CashDataScript.GoldData[ i ].ChargeMoney;
        }
    }

    /// <summary>
    /// Only drops the references; the scene objects themselves are not destroyed. Press and release
    /// handlers throw after this until SetCashStoreTabPage runs again.
    /// </summary>
    public void DestroyCashStorePage()
    {
        CashSelectedSprite = null;
        GoldSelectedSprite = null;
        for (int i = 0; i < 8; i++)
        {
            CrystalPurchaseObject[i] = null;
            GoldPurchaseObject[i] = null;
            CashLabel[i] = null;
            GoldLabel[i] = null;
        }
    }
    #endregion
}
