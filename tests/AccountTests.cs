// The online account on the game server stand-in (MariaDB at GAME_DB): login, creation, bonus, writes, reconnect.
using System;
using UnityEngine;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// Port 1 on this machine has no database listening, so every query made through this string
	/// fails.
	/// </summary>
	public const string DeadServer = "Server=127.0.0.1;Port=1;User ID=game;Password=game;Database=cynelor";

	/// <summary>
	/// Converted to long, so asserts can compare with long literals such as 1L whatever the column
	/// type is.
	/// </summary>
	static object Column(string table, string column, object userId)
	{
		return Convert.ToInt64(Db.Scalar("SELECT `" + column + "` FROM " + table + " WHERE UserID=@p0", userId));
	}

	static long IdOf(string device)
	{
		return Convert.ToInt64(Db.Scalar("SELECT UserID FROM BaseTableInfo WHERE UniqueName=@p0", device));
	}

	// An account made as an earlier run of the game would have left it.
	static long Account(string device, string phone, long gold, int premium)
	{
		// The updates change only rows that already exist for the new UserID; the returning-device
		// test reads all of these values back.
		long id = Convert.ToInt64(Db.Scalar("INSERT INTO BaseTableInfo (userName, UniqueName, UserMDN, TotalGold, TotalCash, RamboRet, PremiumPayment)"
			+ " VALUES ('Old', @p0, @p1, @p2, 35, 1, @p3); SELECT LAST_INSERT_ID()", device, phone, gold, premium));
		Db.Scalar("UPDATE WeaponItemTableInfo SET CowboyDamageLevel=2, RamboWeapon2Ret=1 WHERE UserID=@p0;"
			+ " UPDATE SkillItemTableInfo SET GrenadeQuantity=3 WHERE UserID=@p0;"
			+ " UPDATE GambleBoxTableInfo SET BoxRet1=1, KeyQuantity=4 WHERE UserID=@p0;"
			+ " UPDATE BestRecordTableInfo SET RushLevel=2, RushKillRecord=50 WHERE UserID=@p0", id);
		return id;
	}

	[Fact]
	public void NewDeviceGetsAGuestAccountWithThePremiumBonus()
	{
		string device = "new-" + Guid.NewGuid().ToString("N");
		using (GameRun run = new GameRun(online: true, device: device))
		{
			long id = IdOf(device);
			Assert.Equal(id, run.Root.UserID);
			Assert.Equal("GuestPlayer", Db.Scalar("SELECT userName FROM BaseTableInfo WHERE UserID=@p0", id));
			Assert.Equal(1L, Column("BaseTableInfo", "PremiumPayment", id));
			Assert.Equal(22000L, Column("BaseTableInfo", "TotalGold", id));
			Assert.Equal(0L, Column("SkillItemTableInfo", "GrenadeQuantity", id));
			Assert.Equal(22000u, run.Root.TotalGold);
			Assert.Equal("0", run.Root.UserNumber);
			Assert.True(run.Root.ConnectDatabase);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
			Assert.True(GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[0].bCharacterPurchase);
			UISelectMainScene shop = GameRun.Get<UISelectMainScene>("MainShopGUI");
			Assert.True(shop.bStartTutorial && shop.bFirstGameKeyHelp && shop.bFirstGameItemHelp && !shop.bFirstGameHeroHelp);
		}
	}

	[Fact]
	public void ReturningDeviceLoadsItsAccountAndGetsTheBonusOnce()
	{
		string device = "old-" + Guid.NewGuid().ToString("N");
		long id = Account(device, "", 500, 0);
		using (GameRun run = new GameRun(online: true, device: device))
		{
			MainRoot root = run.Root;
			Assert.Equal(id, root.UserID);
			Assert.Equal("Old", root.UserName);
			// The 500 gold set in Account plus the 20000 bonus gives 20500, and the database holds
			// the same sum.
			Assert.Equal(20500u, root.TotalGold);
			Assert.Equal(35u, root.TotalCash);
			Assert.Equal(20500L, Column("BaseTableInfo", "TotalGold", id));
			Assert.Equal(1L, Column("BaseTableInfo", "PremiumPayment", id));
			Assert.False(GameRun.Get<UISelectMainScene>("MainShopGUI").bCreateUser);
			CharacterStateScript heroes = GameRun.Get<CharacterStateScript>("DataScriptObject");
			Assert.True(heroes.CharacterState[1].bCharacterPurchase);
			Assert.Equal(2, heroes.CharacterState[0].DamageLevel);
			GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
			Assert.True(items.WeaponInfomation[1].weaponKind[1].bPurchaseWeaponItem);
			Assert.Equal(1, items.SkillItemInfomation[(int)GameItemDataScript.ItemCode.GRENADE].nCount);
			GambleManager gamble = GameRun.Get<GambleManager>("MainRoot");
			Assert.Equal(1, gamble.OwnedBox[1]);
			Assert.Equal(4u, gamble.KeyQuantity);
			Assert.Equal(2, root.CurrentUserRushLevel);
			Assert.Equal(50, root.CurrentUserRushKillRecord);
		}
		// A second login with the same device must still read 20500, so the bonus, marked by
		// PremiumPayment, is paid only once.
		using (GameRun again = new GameRun(online: true, device: device))
		{
			Assert.Equal(20500u, again.Root.TotalGold);
			Assert.Equal(20500L, Column("BaseTableInfo", "TotalGold", id));
		}
	}

	[Fact]
	public void UnknownDeviceWithAKnownPhoneNumberTakesTheAccountOver()
	{
		// A random number, so this test does not meet an account left in the shared database by an
		// earlier run.
		string phone = "010" + new System.Random().Next(10000000, 99999999);
		long id = Account("lost-" + Guid.NewGuid().ToString("N"), phone, 700, 1);
		string device = "found-" + Guid.NewGuid().ToString("N");
		// The game reads the phone number from here at login; it is cleared in finally so later
		// runs see none.
		Environment.SetEnvironmentVariable("GAME_PHONE_NUMBER", phone);
		try
		{
			using (GameRun run = new GameRun(online: true, device: device))
			{
				Assert.Equal(phone, run.Root.UserNumber);
				Assert.Equal(id, run.Root.UserID);
				Assert.Equal(id, IdOf(device));
				// Still 700: the account was made with PremiumPayment 1, so taking it over adds no
				// bonus.
				Assert.Equal(700u, run.Root.TotalGold);
			}
		}
		finally { Environment.SetEnvironmentVariable("GAME_PHONE_NUMBER", null); }
	}

	// A used-up item is written as a purchase is: UpdateQueryString, and the pop-up when it fails.
	static void SpendGrenade()
	{
		GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
		items.ReleaseGameItem[0] = (int)GameItemDataScript.ItemCode.GRENADE;
		items.ReleaseGameItemQuery();
	}

	/// <summary>
	/// With buttons, the pop-up offers Yes and No; without them it shows only the loading sprite,
	/// as it does while a retry runs.
	/// </summary>
	static void AssertPopup(GameRun run, bool buttons)
	{
		Assert.Equal(MainRoot.SceneEventChangeReason.PopupEventScene, run.Root.MainSceneEventReason);
		Assert.Equal(buttons, run.Host.Screen().Contains("sprite ReconnectYesButton: yes"));
		Assert.Equal(buttons, run.Host.Screen().Contains("sprite ReconnectNoButton: no"));
		Assert.Equal(!buttons, run.Host.Screen().Contains("sprite ReconnectLoadingSprite: loading"));
	}

	[Fact]
	public void FailedWriteOpensThePopupAndYesWritesItAndGivesTheScreenBack()
	{
		string device = "write-" + Guid.NewGuid().ToString("N");
		long id = Account(device, "", 0, 1);
		using (GameRun run = new GameRun(online: true, device: device))
		{
			// Set after login, so only the writes that follow go to the dead server.
			Environment.SetEnvironmentVariable("GAME_DB", DeadServer);
			// A record written without a pop-up fails first; the purchase after it is what Yes sends.
			run.Root.nCurrentLevel = 18;
			run.Root.SetRushRecord();
			SpendGrenade();
			run.Wait(0.2f);
			AssertPopup(run, true);
			// 3 is what Account wrote; the failed write has not changed it.
			Assert.Equal(3L, Column("SkillItemTableInfo", "GrenadeQuantity", id));

			Environment.SetEnvironmentVariable("GAME_DB", Db.ConnectionString);
			run.Click("ReconnectYesButton");
			AssertPopup(run, false);
			run.Wait(1f);
			Assert.Null(GameObject.Find("ReconnectLoadingSprite"));
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
			// The retried write has reached the database once GAME_DB points back at the real
			// server.
			Assert.Equal(0L, Column("SkillItemTableInfo", "GrenadeQuantity", id));
			Assert.False(GameRun.Get<SqlTableEditor>("MainRoot").bLocalMode);
		}
	}

	[Fact]
	public void RetryThatFailsAgainKeepsThePopupAndALaterYesGivesTheScreenBack()
	{
		using (GameRun run = new GameRun(online: true))
		{
			Environment.SetEnvironmentVariable("GAME_DB", DeadServer);
			SpendGrenade();
			// Yes while the server is still dead: the retry fails and the pop-up comes back with
			// its buttons.
			run.Click("ReconnectYesButton");
			run.Wait(1f);
			AssertPopup(run, true);

			Environment.SetEnvironmentVariable("GAME_DB", Db.ConnectionString);
			run.Click("ReconnectYesButton");
			run.Wait(1f);
			Assert.Null(GameObject.Find("ReconnectLoadingSprite"));
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
		}
	}

	[Fact]
	public void WithoutAConnectionYesLogsInOnceTheServerIsBack()
	{
		string device = "late-" + Guid.NewGuid().ToString("N");
		// Not online: there is no login at start, so ConnectDatabase stays false until a retry
		// succeeds.
		using (GameRun run = new GameRun(device: device))
		{
			Environment.SetEnvironmentVariable("GAME_DB", DeadServer);
			SpendGrenade();
			AssertPopup(run, true);
			run.Click("ReconnectYesButton");
			run.Wait(1f);
			AssertPopup(run, true);
			Assert.False(run.Root.ConnectDatabase);

			Environment.SetEnvironmentVariable("GAME_DB", Db.ConnectionString);
			run.Click("ReconnectYesButton");
			run.Wait(1f);
			Assert.Null(GameObject.Find("ReconnectLoadingSprite"));
			Assert.True(run.Root.ConnectDatabase);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
			// The late login creates the account as for a new device, with the same 22000 gold as
			// the first test.
			Assert.Equal(22000L, Column("BaseTableInfo", "TotalGold", IdOf(device)));
		}
	}
}
