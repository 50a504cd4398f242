/*
 * Loads and saves a player's game state in a remote MySQL database through the MySQLWrapper
 * component on the same GameObject. Before each call it points that component at a server script
 * and sends SQL text built here. SelectUserInfomation decides whether this device already has a
 * row, falling back to a match on UserNumber. CreateUserDatabase inserts a new row, and
 * GetUserDatabase copies each table's row into the MainRoot, character, item, gamble and shop UI
 * components found in Awake. The public bLocalMode flag is shared by every method: most failed
 * queries turn it on, which makes GetUserDatabase load guest defaults and the update methods
 * return false. UpdateQueryReconnect can turn it off again by replaying the last UpdateQueryString
 * call.
 */
using System;

using UnityEngine;

/// <summary>

/// SqlTableEdit

/// </summary>
public class SqlTableEditor : MonoBehaviour {

	/// <summary>
	/// Components looked up once in Awake. Every loading method writes its results into them, so
	/// Awake must have run before any query method is called.
	/// </summary>
	private MainRoot MainRootScript;
	private CharacterStateScript CharacterStateData;
	private GambleManager gambleManagerScript;
	private GameItemDataScript itemDataScript;
	private UISelectMainScene UISelectMainSceneScript;
		
	private string server;
	private string database;	
	private string uid;
	private string password;

	private bool bConnect;

	/// <summary>
	/// Starts true and is switched by the query methods. It becomes true after most failed queries
	/// or when the device has no usable identifier, and false after a successful lookup, insert or
	/// reconnect. While it is true, GetUserDatabase loads guest defaults and the update methods
	/// return false without contacting the server.
	/// </summary>
	public bool bLocalMode = true;
	
	private float fConnectWaitSec = 200.0f;

	/// <summary>
	/// Last query text and arguments given to UpdateQueryString, kept so UpdateQueryReconnect can
	/// resend them. An empty string means nothing has been recorded yet.
	/// </summary>
	private string strPrevQuery = string.Empty;
	private object[] PrevQueryValues;

	/// <summary>
	/// Each member name, through ToString(), is the exact column name used in SQL for the table of
	/// the same name, so renaming a member changes the queries. TotalCount equals the number of
	/// members before it, here 16.
	/// </summary>
	public enum BaseTableInfo
	{
		UserID,
		userName,
		UniqueName,
		UserMDN,
		CowboyRet,
		RamboRet,
		ExorcistRet,
		IndianaRet,
		BruceLeeRet,
		PremiumPayment,
		TotalGold,
		TotalCash,
		ConsumeGold,
		ConsumeCash,
		PurchaseGold,
		PurchaseCash,
		TotalCount
	}
	
	/// <summary>
	/// Column names for the weapon table: UserID, then four upgrade levels for each of five
	/// characters (members 1 to 20), then the per-weapon flags (21 to 41). TotalCount is 42.
	/// </summary>
	public enum WeaponItemTableInfo
	{
		UserID,
		
		CowboyDamageLevel,
		CowboyHealthLevel,
		CowboySpeedUpLevel,
		CowboyGoldChanceLevel,
		
		RamboDamageLevel,
		RamboHealthLevel,
		RamboSpeedUpLevel,
		RamboGoldChanceLevel,

		ExorcistDamageLevel,
		ExorcistHealthLevel,
		ExorcistSpeedUpLevel,
		ExorcistGoldChanceLevel,

		IndianaDamageLevel,
		IndianaHealthLevel,
		IndianaSpeedUpLevel,
		IndianaGoldChanceLevel,

		BruceLeeDamageLevel,
		BruceLeeHealthLevel,
		BruceLeeSpeedUpLevel,
		BruceLeeGoldChanceLevel,

		CowboyWeapon1Ret,
		CowboyWeapon2Ret,
		CowboyWeapon3Ret,

		RamboWeapon1Ret,
		RamboWeapon2Ret,
		RamboWeapon3Ret,

		ExorcistWeapon1Ret,
		ExorcistWeapon2Ret,
		ExorcistWeapon3Ret,
		ExorcistWeapon4Ret,
		ExorcistWeapon5Ret,
		ExorcistWeapon6Ret,

		IndianaWeapon1Ret,
		IndianaWeapon2Ret,
		IndianaWeapon3Ret,
		IndianaWeapon4Ret,
		IndianaWeapon5Ret,
		IndianaWeapon6Ret,

		BruceLeeWeapon1Ret,
		BruceLeeWeapon2Ret,
		BruceLeeWeapon3Ret,

		TotalCount
	}
	
	/// <summary>
	/// Column names for the skill item table; the four quantities and three potions put TotalCount
	/// at 8.
	/// </summary>
	public enum SkillItemTableInfo
	{
		UserID,
		
		GrenadeQuantity,
		StopWatchQuantity,
		PurgeQuantity,
		SpeedUpQuantity,
		
		FirstHealthPosion,
		SecondHealthPosion,
		ThirdHealthPosion,
		
		TotalCount
	}
	
	/// <summary>
	/// Column names for the gamble box table: a key count, six box slots in members 2 to 7, and the
	/// reward and used-key totals. TotalCount is 11.
	/// </summary>
	public enum GambleBoxTableInfo
	{
		UserID,
		
		KeyQuantity,
		
		BoxRet0,
		BoxRet1,
		BoxRet2,
		BoxRet3,
		BoxRet4,
		BoxRet5,
		
		TotalRewardGold,
		TotalRewardCash,
		
		UsedKeyCount,
				
		TotalCount
	}

	/// <summary>
	/// Column names for the record table. GetScoreTableInfo spells these names as string literals,
	/// so they must be kept in step with this enum by hand.
	/// </summary>
	public enum BestRecordTableInfo
	{
		UserID,
		
		TotalScore,

		RushLevel,
		RushKillRecord,
		RushTimeRecord,

		BonusLevel,
		BonusKillRecord,
		BonusTimeRecord,

		TotalCount
	}

	/// <summary>
	/// Column names for the event table; TotalCount is 2.
	/// </summary>
	public enum EventTableInfo
	{
		UserID,
		
		HalloweenKillRecord,
	
		TotalCount
	}
	
	//************************************************
	//             Function: Awake
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.16
	//************************************************ 	
	void Awake()
	{
		// GameObject.Find returns null when no active object has the given name. The MainRoot,
		// DataScriptObject and MainShopGUI objects must therefore be active in the scene when
		// Awake runs, or the following GetComponent calls throw.
		GameObject MainRootObject = GameObject.Find("MainRoot");	
		MainRootScript		= MainRootObject.GetComponent<MainRoot>();
		gambleManagerScript = MainRootObject.GetComponent<GambleManager>();
		
		GameObject DataScriptObject = GameObject.Find("DataScriptObject");

		CharacterStateData = DataScriptObject.GetComponent<CharacterStateScript>();
		itemDataScript     = DataScriptObject.GetComponent<GameItemDataScript>();

		GameObject MainShopGUIObject = GameObject.Find("MainShopGUI");	
		UISelectMainSceneScript		= MainShopGUIObject.GetComponent<UISelectMainScene>();		
	}
	
	void Update () {  	

	}

	//************************************************
	//             Function: EscapeSqlValue
	//ClassName: SqlTableEditor    
	//************************************************ 	
	static string EscapeSqlValue( string value )
	{
		// A null value passes through unchanged; string.Format then writes it as nothing between
		// the quotes.
		if( value == null )
		{
			return value;
		}

		// Backslashes are doubled and single quotes are doubled, so the value stays inside the
		// single-quoted literal it is placed in. For example, it's a\b becomes it''s a\\b.
		return value.Replace( "\\", "\\\\" ).Replace( "'", "''" );
	}

	//************************************************
	//             Function: SelectUserInfomation
	//ClassName: SqlTableEditor    
	//LastUpdate: 2015.02.26
	//************************************************ 	
	public bool SelectUserInfomation()
	{
		// An identifier of zero or one character cannot pick out a row, so the method switches to
		// local mode and still reports success.
		if( SystemInfo.deviceUniqueIdentifier.Length <= 1 )
		{
			bLocalMode = true;
			return true;
		}
		
		// MySQLWrapper must be a component on this same GameObject. Each method sets the URL
		// before calling Query or NonQuery because the shared wrapper is pointed at a different
		// server script from call to call.
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectuserwrapper.php");
		
		string TableName = "BaseTableInfo";
		// Counts BaseTableInfo rows whose UniqueName equals this device's identifier; the column
		// names come from the enum members.
		string QueryStr = "SELECT COUNT(" + BaseTableInfo.UniqueName.ToString() +
						   ") FROM cynelor." + TableName +
						  " WHERE " + BaseTableInfo.UniqueName.ToString() +
						  		" = '" + EscapeSqlValue( SystemInfo.deviceUniqueIdentifier ) + "'";

		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );		
		
		// A null record set is handled as an unreachable server: the game continues in local mode,
		// and the call still returns true.
		if( Result == null )
		{
			bLocalMode = true;
			return true;
		}
		
		// The server answered, so the session is treated as online from here.
		bLocalMode = false;
		
		int UserCount = 0;
		
		// The count is read from a field named UserCount. If several rows come back the last one
		// wins, and with no rows the count stays 0.
		while( Result.Read() )
		{
			UserCount = System.Convert.ToInt32(Result.Fields["UserCount"].ToString());
		}

		// An unknown device gets a second lookup that matches UserNumber against UserMDN. That is
		// the only path on which this method returns false. A known device, or a successful
		// relink, gives true.
		if( UserCount == 0 )
		{
			if( !SelectUserNumberInfomation() )
			{
				return false;
			}
		}

		return true;
	}

	//************************************************
	//             Function: SelectUserNumberInfomation
	//ClassName: SqlTableEditor    
	//LastUpdate: 2015.02.26
	//************************************************ 	
	bool SelectUserNumberInfomation()
	{
		// Returns false without querying when UserNumber has zero or one character. No path in
		// this method changes bLocalMode.
		if( MainRootScript.UserNumber.Length <= 1 )
		{
			return false;
		}
		
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectuserwrapper.php");
		
		string TableName = "BaseTableInfo";
		// Counts BaseTableInfo rows whose UserMDN equals UserNumber, using the same UserCount
		// field convention as SelectUserInfomation.
		string QueryStr = "SELECT COUNT(" + BaseTableInfo.UserMDN.ToString() +
						   ") FROM cynelor." + TableName +
						  " WHERE " + BaseTableInfo.UserMDN.ToString() +
						  		" = '" + EscapeSqlValue( MainRootScript.UserNumber ) + "'";

		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );		
		
		if( Result == null )
		{
			return false;
		}

		int UserCount = 0;
		
		while( Result.Read() )
		{
			UserCount = System.Convert.ToInt32(Result.Fields["UserCount"].ToString());
		}

		//      DeviceUdid  Update
		if( UserCount == 0 )
		{
			// No row has this number either, so there is nothing to relink.
			return false;
		}

		// A row with this number exists, so the UPDATE below writes this device's identifier into
		// that row's UniqueName. A later SelectUserInfomation count on the device identifier then
		// finds it.
		var WWWQuery1 = GetComponent<MySQLWrapper>();

		WWWQuery1.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectupdatequerywrapper.php");

		// Every row whose UserMDN matches is updated, not only the first one. Both the identifier
		// and the number are escaped because they sit inside quotes.
		const string strQuery = "UPDATE `cynelor`.`{0}` SET `{1}`='{2}' WHERE `UserMDN`='{3}'";
		
		QueryStr = string.Format( 	strQuery, 
									TableName,
									BaseTableInfo.UniqueName.ToString(), 
									EscapeSqlValue( SystemInfo.deviceUniqueIdentifier ), 
									EscapeSqlValue( MainRootScript.UserNumber ) );
		
		// NonQuery reports failure as -1; any other value is taken as success.
		int iResult = WWWQuery1.NonQuery( "cynelor", QueryStr );
		
		if( iResult == -1 )
		{
			return false;
		}

		return true;
	}

	//************************************************
	//             Function: SelectUserNameCount
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.10
	//************************************************ 	
	public bool SelectUserNameCount( string strName )
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/usernamecountwrapper.php");
		
		string TableName = "BaseTableInfo";
		// Returns true when at least one BaseTableInfo row already uses this userName. A null
		// result also returns false, the same value as a count of zero, and bLocalMode is left as
		// it is.
		string QueryStr = "SELECT COUNT(" + BaseTableInfo.userName.ToString() +
						  ") FROM cynelor." + TableName +
						  " WHERE " + BaseTableInfo.userName.ToString() +
						  		"='" + EscapeSqlValue( strName ) + "'";

		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );
		
		if( Result == null )
		{
			return false;
		}

		int UserCount = 0;
		
		while( Result.Read() )
		{
			UserCount = System.Convert.ToInt32(Result.Fields["UserCount"].ToString());
		}
		
		if( UserCount == 0 )
		{
			return false;
		}
		
		return true;
	}

	//************************************************
	//           Function: CreateUserDatabase
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************ 	
	public void CreateUserDatabase( string strName )
	{
		// Nothing is inserted while in local mode.
		if( bLocalMode )
		{
			return;
		}

		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/createselectuser.php");
		
		// The argument is overwritten, so every row created here starts with the name GuestPlayer
		// whatever the caller passed.
		strName = "GuestPlayer";
		
		string TableName = "BaseTableInfo";
		// Fills only the userName, UniqueName and UserMDN columns of the new row, with the device
		// identifier and UserNumber escaped like the name.
		string strQuery = "INSERT INTO cynelor.{0} ({1}, {2}, {3}) VALUES('{4}', '{5}', '{6}')";
		string QueryStr = string.Format( 	strQuery, 
											TableName,
											BaseTableInfo.userName.ToString(),
											BaseTableInfo.UniqueName.ToString(),
											BaseTableInfo.UserMDN.ToString(),
											EscapeSqlValue( strName ),
											EscapeSqlValue( SystemInfo.deviceUniqueIdentifier ),
											EscapeSqlValue( MainRootScript.UserNumber ) );

		// Query is used rather than NonQuery because the result is read back for a UserAutoID
		// field.
		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		
		// The insert answered, so the session is treated as online.
		bLocalMode = false;

		int UserAutoID = 0;
		
		// The last row read wins. With no rows, UserID is set to 0.
		while( Result.Read() )
		{
			UserAutoID = System.Convert.ToInt32(Result.Fields["UserAutoID"].ToString());
		}
		
		// The gamble, weapon, skill and score loaders and both UpdateQuery overloads select rows
		// by this UserID.
		MainRootScript.UserID = UserAutoID;
	}
 
	//************************************************
	//           Function: GetUserDatabase
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************
	public void GetUserDatabase()
	{
		// Local mode skips the server and sets a guest profile: the guest name, and the cowboy
		// character marked as purchased.
		if( bLocalMode )
		{
			MainRootScript.UserName = "GuestPlayer";
			
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].bCharacterPurchase = true;

			return;
		}

		// GetBaseTableInfo must run first, because it sets MainRootScript.UserID from the device's
		// row and each later loader selects its table by that UserID.
		GetBaseTableInfo();

		GetGambleBoxInfo();

		GetWeaponTableInfo();
		
		GetSkillItemInfo();

		GetScoreTableInfo();						
	}

	//************************************************
	//           Function: GetBaseTableInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************	
	void GetBaseTableInfo()
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/getdatabasetableinfo.php");
		
		string TableName = "BaseTableInfo";
		// Selects the whole row for this device's identifier; each column is then read by the name
		// of its BaseTableInfo member.
		string strQuery = "SELECT * FROM cynelor.{0} WHERE {1} = '{2}'";
		string QueryStr = string.Format( strQuery, TableName, BaseTableInfo.UniqueName.ToString(), EscapeSqlValue( SystemInfo.deviceUniqueIdentifier ) );
	
		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		// A null result switches to local mode and leaves the earlier values in MainRoot and the
		// character states as they were.
		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		 
		// Each field is turned to a string and parsed. Convert.ToUInt32 throws on negative or
		// non-numeric text, so these columns must hold non-negative integers.
		while( Result.Read() )
		{
			MainRootScript.UserID = System.Convert.ToInt32(Result.Fields[BaseTableInfo.UserID.ToString()].ToString());

			MainRootScript.UserName = Result.Fields[BaseTableInfo.userName.ToString()].ToString();
			
			// A character counts as purchased only when the stored value is exactly 1; 0, 2 or any
			// other number gives false.
			uint PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.CowboyRet.ToString()].ToString());
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].bCharacterPurchase = ( PurchaseRet == 1 ) ? true:false;

			PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.RamboRet.ToString()].ToString());
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.RAMBO].bCharacterPurchase = ( PurchaseRet == 1 ) ? true:false;

			PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.ExorcistRet.ToString()].ToString());
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.EXORCIST].bCharacterPurchase = ( PurchaseRet == 1 ) ? true:false;

			PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.IndianaRet.ToString()].ToString());
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.INDIANA].bCharacterPurchase = ( PurchaseRet == 1 ) ? true:false;

			PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.BruceLeeRet.ToString()].ToString());
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.BRUCELEE].bCharacterPurchase = ( PurchaseRet == 1 ) ? true:false;
						
			PurchaseRet = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.PremiumPayment.ToString()].ToString());
			// PremiumPayment follows the same exactly-1 rule but is stored on MainRoot rather than
			// on a character.
			MainRootScript.UserPremiumPayment = ( PurchaseRet == 1 ) ? true:false;
			
			uint TotalGold = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.TotalGold.ToString()].ToString());
			MainRootScript.TotalGold = TotalGold;
			// Gold and cash are also copied into the main scene's draw fields so the displayed
			// totals match what was loaded.
			UISelectMainSceneScript.DrawCurrentTotalGold = MainRootScript.TotalGold;

			uint TotalCash = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.TotalCash.ToString()].ToString());
			MainRootScript.TotalCash = TotalCash;
			UISelectMainSceneScript.DrawCurrentTotalCash = MainRootScript.TotalCash;
			
			// The consume and purchase totals go only to MainRoot and are not displayed here.
			uint ConsumeGold = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.ConsumeGold.ToString()].ToString());
			MainRootScript.ConsumeGold = ConsumeGold;

			uint ConsumeCash = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.ConsumeCash.ToString()].ToString());
			MainRootScript.ConsumeCash = ConsumeCash;
			
			uint PurchaseGold = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.PurchaseGold.ToString()].ToString());
			MainRootScript.PurchaseGold = PurchaseGold;

			uint PurchaseCash = System.Convert.ToUInt32(Result.Fields[BaseTableInfo.PurchaseCash.ToString()].ToString());
			MainRootScript.PurchaseCash = PurchaseCash;
		}
	}
	

	//************************************************
	//           Function: GetGambleBoxInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.25
	//************************************************	
	void GetGambleBoxInfo()
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/getdatabasetableinfo.php");

		string TableName = "GambleBoxTableInfo";
		string strQuery = "SELECT * FROM cynelor.{0} WHERE {1} = '{2}'";
		// Filters by the numeric UserID set earlier by GetBaseTableInfo or CreateUserDatabase,
		// placed inside quotes like the string values.
		string QueryStr = string.Format( strQuery, TableName, GambleBoxTableInfo.UserID.ToString(), MainRootScript.UserID );
	
		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		
		// Each box count is written to OwnedBox and TempOwnedBox at the same index, so the two
		// arrays start out equal.
		while( Result.Read() )
		{
			uint QueryResult = 0;

			// Here Convert.ToUInt32 is given the field object itself rather than its string form,
			// and the result is cast to int for the box arrays.
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet0.ToString()]);
			gambleManagerScript.OwnedBox[0] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[0] = (int)QueryResult;
			
			// nOwnedBox goes up from its current value once for each slot with a nonzero count.
			// Stored counts 3, 0, 1, 0, 0, 2 therefore add 3, not 6.
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet1.ToString()]);
			gambleManagerScript.OwnedBox[1] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[1] = (int)QueryResult;
			
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet2.ToString()]);
			gambleManagerScript.OwnedBox[2] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[2] = (int)QueryResult;
			
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet3.ToString()]);
			gambleManagerScript.OwnedBox[3] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[3] = (int)QueryResult;
			
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet4.ToString()]);
			gambleManagerScript.OwnedBox[4] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[4] = (int)QueryResult;
			
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.BoxRet5.ToString()]);
			gambleManagerScript.OwnedBox[5] = (int)QueryResult;
			gambleManagerScript.TempOwnedBox[5] = (int)QueryResult;
			
			if( QueryResult > 0 )
			{
				gambleManagerScript.nOwnedBox += 1;
			}
	
			// The key, reward and used-key totals stay unsigned and are copied as read.
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.KeyQuantity.ToString()]);
			gambleManagerScript.KeyQuantity = QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.TotalRewardGold.ToString()]);
			gambleManagerScript.TotalRewardGold = QueryResult;
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.TotalRewardCash.ToString()]);
			gambleManagerScript.TotalRewardCash = QueryResult;
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[GambleBoxTableInfo.UsedKeyCount.ToString()]);
			gambleManagerScript.UsedKeyCount = QueryResult;
		}
	}
	
	//************************************************
	//           Function: GetWeaponTableInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.23
	//************************************************	
	void GetWeaponTableInfo()
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/getdatabasetableinfo.php");
		
		string TableName = "WeaponItemTableInfo";
		string strQuery = "SELECT * FROM cynelor.{0} WHERE {1} = '{2}'";
		string QueryStr = string.Format( strQuery, TableName, WeaponItemTableInfo.UserID.ToString(), MainRootScript.UserID );

		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		
		// The 20 level columns feed DamageLevel, HealthLevel, SpeedUpLevel and GoldChanceLevel of
		// the five characters, in the same order as the WeaponItemTableInfo members, each cast to
		// int.
		while( Result.Read() )
		{
			uint QueryResult = 0;
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyDamageLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].DamageLevel = (int)QueryResult;
		
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyHealthLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].HealthLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboySpeedUpLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].SpeedUpLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyGoldChanceLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.COWBOY].GoldChanceLevel = (int)QueryResult;

			// ----------Rambo
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboDamageLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.RAMBO].DamageLevel = (int)QueryResult;
		
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboHealthLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.RAMBO].HealthLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboSpeedUpLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.RAMBO].SpeedUpLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboGoldChanceLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.RAMBO].GoldChanceLevel = (int)QueryResult;

			// ----------Exorcist
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistDamageLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.EXORCIST].DamageLevel = (int)QueryResult;
		
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistHealthLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.EXORCIST].HealthLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistSpeedUpLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.EXORCIST].SpeedUpLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistGoldChanceLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.EXORCIST].GoldChanceLevel = (int)QueryResult;
			
			// ----------Indiana
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaDamageLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.INDIANA].DamageLevel = (int)QueryResult;
		
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaHealthLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.INDIANA].HealthLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaSpeedUpLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.INDIANA].SpeedUpLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaGoldChanceLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.INDIANA].GoldChanceLevel = (int)QueryResult;
			
			// ----------BruceLee
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeDamageLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.BRUCELEE].DamageLevel = (int)QueryResult;
		
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeHealthLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.BRUCELEE].HealthLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeSpeedUpLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.BRUCELEE].SpeedUpLevel = (int)QueryResult;

			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeGoldChanceLevel.ToString()]);
			CharacterStateData.CharacterState[(int)CharacterStateScript.CHARACTER.BRUCELEE].GoldChanceLevel = (int)QueryResult;
			

			// ------------ Cowboy Weapon
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyWeapon1Ret.ToString()]);
			// A weapon counts as purchased only when its stored value is exactly 1. Each purchased
			// weapon overwrites SelectedWeapon1, so the highest owned index wins: with weapons 1
			// and 3 owned, SelectedWeapon1 ends at 2. If none is owned, the selection keeps its
			// earlier value.
			itemDataScript.WeaponInfomation[0].weaponKind[0].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[0].weaponKind[0].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[0].SelectedWeapon1 = 0;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyWeapon2Ret.ToString()]);
			itemDataScript.WeaponInfomation[0].weaponKind[1].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[0].weaponKind[1].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[0].SelectedWeapon1 = 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.CowboyWeapon3Ret.ToString()]);
			itemDataScript.WeaponInfomation[0].weaponKind[2].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[0].weaponKind[2].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[0].SelectedWeapon1 = 2;
			}

			// ------------ Rambo Weapon
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboWeapon1Ret.ToString()]);
			// WeaponInfomation index 1 takes the three Rambo flags under the same highest-owned
			// rule.
			itemDataScript.WeaponInfomation[1].weaponKind[0].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[1].weaponKind[0].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[1].SelectedWeapon1 = 0;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboWeapon2Ret.ToString()]);
			itemDataScript.WeaponInfomation[1].weaponKind[1].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[1].weaponKind[1].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[1].SelectedWeapon1 = 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.RamboWeapon3Ret.ToString()]);
			itemDataScript.WeaponInfomation[1].weaponKind[2].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[1].weaponKind[2].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[1].SelectedWeapon1 = 2;
			}

			// ------------ Exorcist Weapon
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon1Ret.ToString()]);
			// Index 2 has six weapons. Kinds 0 to 2 set SelectedWeapon1 and kinds 3 to 5 set
			// SelectedWeapon2, each again keeping the highest owned index.
			itemDataScript.WeaponInfomation[2].weaponKind[0].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[0].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon1 = 0;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon2Ret.ToString()]);
			itemDataScript.WeaponInfomation[2].weaponKind[1].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[1].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon1 = 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon3Ret.ToString()]);
			itemDataScript.WeaponInfomation[2].weaponKind[2].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[2].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon1 = 2;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon4Ret.ToString()]);
			itemDataScript.WeaponInfomation[2].weaponKind[3].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[3].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon2 = 3;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon5Ret.ToString()]);
			itemDataScript.WeaponInfomation[2].weaponKind[4].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[4].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon2 = 4;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.ExorcistWeapon6Ret.ToString()]);
			itemDataScript.WeaponInfomation[2].weaponKind[5].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[2].weaponKind[5].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[2].SelectedWeapon2 = 5;
			}

			// ------------ Indiana Weapon
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon1Ret.ToString()]);
			// Index 3 uses the same two-slot split as the block above.
			itemDataScript.WeaponInfomation[3].weaponKind[0].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[0].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon1 = 0;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon2Ret.ToString()]);
			itemDataScript.WeaponInfomation[3].weaponKind[1].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[1].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon1 = 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon3Ret.ToString()]);
			itemDataScript.WeaponInfomation[3].weaponKind[2].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[2].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon1 = 2;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon4Ret.ToString()]);
			itemDataScript.WeaponInfomation[3].weaponKind[3].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[3].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon2 = 3;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon5Ret.ToString()]);
			itemDataScript.WeaponInfomation[3].weaponKind[4].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[4].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon2 = 4;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.IndianaWeapon6Ret.ToString()]);
			itemDataScript.WeaponInfomation[3].weaponKind[5].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[3].weaponKind[5].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[3].SelectedWeapon2 = 5;
			}

			// ------------ Bruce Lee Weapon
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeWeapon1Ret.ToString()]);
			// Index 4 has three weapons and sets only SelectedWeapon1.
			itemDataScript.WeaponInfomation[4].weaponKind[0].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[4].weaponKind[0].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[4].SelectedWeapon1 = 0;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeWeapon2Ret.ToString()]);
			itemDataScript.WeaponInfomation[4].weaponKind[1].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[4].weaponKind[1].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[4].SelectedWeapon1 = 1;
			}
			
			QueryResult = System.Convert.ToUInt32(Result.Fields[WeaponItemTableInfo.BruceLeeWeapon3Ret.ToString()]);
			itemDataScript.WeaponInfomation[4].weaponKind[2].bPurchaseWeaponItem = ( QueryResult == 1 )? true:false;
			if( itemDataScript.WeaponInfomation[4].weaponKind[2].bPurchaseWeaponItem )	
			{
				itemDataScript.WeaponInfomation[4].SelectedWeapon1 = 2;
			}
		}
	}
	
	//************************************************
	//           Function: GetSkillItemInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************	
	void GetSkillItemInfo()
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/getdatabasetableinfo.php");
		
		const string TableName = "SkillItemTableInfo";
		string strQuery = "SELECT * FROM cynelor.{0} WHERE {1} = '{2}'";
		string QueryStr = string.Format( strQuery, TableName,
										 SkillItemTableInfo.UserID.ToString(), MainRootScript.UserID );
	
		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		
		while( Result.Read() )
		{
			// Each stored quantity is reduced to 0 or 1, so a count of 5 grenades gives nCount 1.
			// Every item with nCount 1 is marked active and passed to EquipSelectedItem, in the
			// order grenade, stopwatch, scroll, boost, then the three potions.
			uint Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.GrenadeQuantity.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.GRENADE].nCount = ( Count > 0 ) ? 1:0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.GRENADE].nCount > 0 ) 
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.GRENADE].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.GRENADE);
			}
			
			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.StopWatchQuantity.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.STOPWATCH].nCount = ( Count > 0 )? 1 : 0 ;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.STOPWATCH].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.STOPWATCH].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.STOPWATCH);
			}

			// The PurgeQuantity column fills the SCROLL item code, and SpeedUpQuantity below fills
			// BOOST.
			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.PurgeQuantity.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.SCROLL].nCount = (Count > 0 )? 1: 0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.SCROLL].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.SCROLL].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.SCROLL);
			}

			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.SpeedUpQuantity.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.BOOST].nCount = (Count > 0 )? 1: 0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.BOOST].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.BOOST].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.BOOST);
			}

			// The three potion columns map in order to POTION1, POTION2 and POTION3.
			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.FirstHealthPosion.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION1].nCount = (Count > 0 )? 1: 0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION1].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION1].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.POTION1);
			}

			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.SecondHealthPosion.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION2].nCount = (Count > 0 )? 1: 0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION2].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION2].bActive =  true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.POTION2);
			}

			Count = System.Convert.ToUInt32(Result.Fields[SkillItemTableInfo.ThirdHealthPosion.ToString()]);
			itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION3].nCount = (Count > 0 )? 1: 0;
			
			if( itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION3].nCount > 0 )
			{
				itemDataScript.SkillItemInfomation[(int)GameItemDataScript.ItemCode.POTION3].bActive = true;

				itemDataScript.EquipSelectedItem((int)GameItemDataScript.ItemCode.POTION3);
			}
		}
	}

	//************************************************
	//           Function: GetScoreTableInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.11
	//************************************************	
	void GetScoreTableInfo()
	{
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/getdatabasetableinfo.php");
		
		const string TableName = "BestRecordTableInfo";
		string strQuery = "SELECT * FROM cynelor.{0} WHERE {1} = '{2}'";
		string QueryStr = string.Format( strQuery, TableName,
										 BestRecordTableInfo.UserID.ToString(), MainRootScript.UserID );
	
		MSWRecordSet Result = WWWQuery.Query( "cynelor", QueryStr );

		if( Result == null )
		{
			bLocalMode = true;
			return;
		}
		
		while( Result.Read() )
		{
			// TotalScore stays unsigned, while the rush and bonus level, kill and time records are
			// cast to int for MainRoot.
			uint Count = System.Convert.ToUInt32(Result.Fields["TotalScore"]);
			MainRootScript.SumTotalScore = Count;

			Count = System.Convert.ToUInt32(Result.Fields["RushLevel"]);
			MainRootScript.CurrentUserRushLevel = (int)Count;

			Count = System.Convert.ToUInt32(Result.Fields["RushKillRecord"]);
			MainRootScript.CurrentUserRushKillRecord = (int)Count;

			Count = System.Convert.ToUInt32(Result.Fields["RushTimeRecord"]);
			MainRootScript.CurrentUserRushTimeRecord = (int)Count;

			Count = System.Convert.ToUInt32(Result.Fields["BonusLevel"]);
			MainRootScript.CurrentUserBonusLevel = (int)Count;

			Count = System.Convert.ToUInt32(Result.Fields["BonusKillRecord"]);
			MainRootScript.CurrentUserBonusKillRecord = (int)Count;

			Count = System.Convert.ToUInt32(Result.Fields["BonusTimeRecord"]);
			MainRootScript.CurrentUserBonusTimeRecord = (int)Count;
		}
	}
	
	//************************************************
	//           Function: GetEventTableInfo
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.13
	//************************************************	
	void GetEventTableInfo()
	{

	}
	
	//************************************************
	//             Function: UpdateQuery
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************
	public bool UpdateQuery( string tableName, string SetColumn, uint nValue )
	{
		// In local mode no update is sent and false is returned.
		if( bLocalMode )
		{
			return false;
		}
		
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectupdatequerywrapper.php");
		
		// tableName and SetColumn go inside backticks exactly as passed, and nValue is written
		// unquoted as a number. For example, table GambleBoxTableInfo, column KeyQuantity and
		// value 3 give `KeyQuantity`=3 for the current UserID.
		const string strQuery = "UPDATE `cynelor`.`{0}` SET `{1}`={2} WHERE `UserID`='{3}'";
		
		string QueryStr = string.Format( 	strQuery, 
											tableName,
											SetColumn, 
											nValue.ToString(), 
											MainRootScript.UserID.ToString() );
		
		int Result = WWWQuery.NonQuery( "cynelor", QueryStr );
		
		// A -1 from NonQuery switches to local mode, so later updates return false until something
		// clears bLocalMode, such as a successful UpdateQueryReconnect.
		if( Result == -1 )
		{
			bLocalMode = true;
			return false;
		}

		return true;
	}
	
	//************************************************
	//             Function: UpdateQuery
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.09.09
	//************************************************
	public bool UpdateQuery( string tableName, string SetColumn, string strValue )
	{
		if( bLocalMode )
		{
			return false;
		}
		
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectupdatequerywrapper.php");
		
		// Works like the numeric overload except that the value is escaped and quoted, so it's is
		// sent as 'it''s'.
		const string strQuery = "UPDATE `cynelor`.`{0}` SET `{1}`='{2}' WHERE `UserID`='{3}'";
		
		string QueryStr = string.Format( 	strQuery, 
											tableName,
											SetColumn, 
											EscapeSqlValue( strValue ), 
											MainRootScript.UserID.ToString() );
		
		int Result = WWWQuery.NonQuery( "cynelor", QueryStr );

		if( Result == -1 )
		{
			bLocalMode = true;
			return false;
		}
	
		return true;
	}

	//************************************************
	//             Function: UpdateQueryString
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.12.26
	//************************************************
	public bool UpdateQueryString( string query, params object[] values )
	{
		// The query and its arguments are stored before the local-mode check, so a call made while
		// offline can still be replayed later by UpdateQueryReconnect.
		strPrevQuery = query;
		PrevQueryValues = values;

		if( bLocalMode )
		{
			return false;
		}
		
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectupdatequerywrapper.php");
		
		// The values are passed to NonQuery alongside the query text rather than being formatted
		// into it here.
		int Result = WWWQuery.NonQuery( "cynelor", query, values );
		
		if( Result == -1 )
		{
			bLocalMode = true;
			return false;
		}

		return true;
	}

	//************************************************
	//             Function: UpdateQueryReconnect
	//ClassName: SqlTableEditor    
	//LastUpdate: 2014.12.26
	//************************************************
	public bool UpdateQueryReconnect()
	{
		// With no stored query there is nothing to replay, so local mode is simply turned off and
		// success is reported.
		if( strPrevQuery == string.Empty )
		{
			bLocalMode = false;
			return true;	
		}
		
		var WWWQuery = GetComponent<MySQLWrapper>();

		WWWQuery.MySQLCreateURL("http://www.meldaria.com/xe/hvz_1/v10/selectupdatequerywrapper.php");

		// Resends the last UpdateQueryString call with its original arguments. The stored query is
		// not cleared afterwards, so another reconnect sends it again.
		int Result = WWWQuery.NonQuery( "cynelor", strPrevQuery, PrevQueryValues );
		
		if( Result == -1 )
		{
			bLocalMode = true;
			return false;
		}

		// Only a successful replay leaves local mode; a failed one keeps it on.
		bLocalMode = false;
	
		return true;
	}
}
