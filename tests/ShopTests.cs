// The main shop through clicks on its page: hero, item, key and cash tabs, pop-ups, billing and Play.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Looks for one whole line of the screen dump, such as "label TotalGoldLabel: 22000", so a
	/// label with more or less text does not match.
	/// </summary>
	static bool Shows(GameRun run, string line) { return run.Host.Screen().Contains(line); }

	/// <summary>
	/// On failure the message lists every screen line, so the actual state shows in the test
	/// output.
	/// </summary>
	static void AssertShows(GameRun run, string line) { Assert.True(Shows(run, line), line + " not in\n" + string.Join("\n", run.Host.Screen())); }

	static long Col(GameRun run, string table, string column)
	{
		// Reads one column of this run's own user row by UserID; Convert.ToInt64 lets any integer
		// column compare to a long, so Assert.Equal(1, Col(...)) works whatever the column's
		// width.
		return Convert.ToInt64(Db.Scalar("SELECT " + column + " FROM " + table + " WHERE UserID=@p0", run.Root.UserID));
	}

	// The receipt check is a real HTTP request: frames run until it has come back.
	static void WaitFor(GameRun run, Func<bool> done)
	{
		// Each try sleeps 50 ms of real time, then runs 0.1 s of game frames; after 100 tries,
		// about five real seconds, it returns without failing, so a reply that never came shows up
		// in the asserts that follow.
		for (int i = 0; i < 100 && !done(); i++) { System.Threading.Thread.Sleep(50); run.Wait(0.1f); }
	}

	/// <summary>
	/// Index 0 is the Cowboy, whose Cowboy* columns the first test checks against these levels.
	/// </summary>
	static CharacterStateData Hero(int n) { return GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[n]; }

	[Fact]
	public void HeroTabPreviewsSelectsAndUpgradesWithGoldAndCrystalsAtTheShownRowAndRefusesWithoutMoney()
	{
		using (GameRun run = new GameRun(online: true))
		{
			run.Wait(2f);
			AssertShows(run, "label TotalGoldLabel: 22000");
			// Rambo is only previewed: Play turns off and only the crystal price is offered, until
			// the owned Cowboy is clicked again.
			run.Click("RamboSprite");
			AssertShows(run, "sprite HeroNameUISprite: platoon_name");
			AssertShows(run, "sprite PlayButton: play_off");
			AssertShows(run, "sprite HeroCrystalBuySprite: buy_c");
			run.Click("CowboySprite");
			AssertShows(run, "sprite PlayButton: play");
			run.Click("DamageObject");
			AssertShows(run, "sprite HeroGoldBuySprite: buy_g");

			// The gold bought is the price shown, and the bar grows to the next-level bar shown.
			AssertShows(run, "label DamageGoldLabel: 1000");
			// The next-level bar is read before the buy, because after it the damage bar should
			// stand at that width, compared to three decimals.
			float fNext = GameObject.Find("DamageNextBar").transform.localScale.x;
			run.Click("HeroGoldBuySprite");
			Assert.Equal(1, Hero(0).DamageLevel);
			Assert.Equal(fNext, GameObject.Find("DamageBar").transform.localScale.x, 3);
			// 22000 - 1000 = 21000, both in memory and in the BaseTableInfo row; the 1000 also
			// goes to ConsumeGold, and the shown price then rises to 1500.
			Assert.Equal(21000u, run.Root.TotalGold);
			Assert.Equal(1, Col(run, "WeaponItemTableInfo", "CowboyDamageLevel"));
			Assert.Equal(21000, Col(run, "BaseTableInfo", "TotalGold"));
			Assert.Equal(1000, Col(run, "BaseTableInfo", "ConsumeGold"));
			AssertShows(run, "label DamageGoldLabel: 1500");

			// The crystals are set only in memory; the buy writes 100 - 10 = 90 to TotalCash and
			// 10 to ConsumeCash.
			run.Root.TotalCash = 100;
			run.Click("HealthObject");
			run.Click("HeroCrystalBuySprite");
			Assert.Equal(1, Hero(0).HealthLevel);
			Assert.Equal(1, Col(run, "WeaponItemTableInfo", "CowboyHealthLevel"));
			Assert.Equal(90, Col(run, "BaseTableInfo", "TotalCash"));
			Assert.Equal(10, Col(run, "BaseTableInfo", "ConsumeCash"));
			run.Wait(2f);
			AssertShows(run, "label TotalGoldLabel: 21000");
			AssertShows(run, "label TotalCashLabel: 90");

			// 15 crystals asked, 5 held: the cash pop-up, nothing bought; Yes goes to the cash tab.
			run.Root.TotalCash = 5;
			run.Click("DamageObject");
			run.Click("HeroCrystalBuySprite");
			AssertShows(run, "sprite PopupSprite: popup_cash");
			Assert.Equal(1, Hero(0).DamageLevel);
			Assert.Equal(5u, run.Root.TotalCash);
			// The table still holds the 90 of the last buy: the in-memory 5 was never written, and
			// the refused buy wrote nothing.
			Assert.Equal(90, Col(run, "BaseTableInfo", "TotalCash"));
			run.Click("PopupYesButton");
			AssertShows(run, "sprite CashTabButton: tab_cash_on");
			Assert.False(Shows(run, "sprite PopupSprite: popup_cash"));
		}
	}

	[Fact]
	public void HeroTabBuysLockedHeroesWithCrystalsAndRecordsTheAchievementOnTheFifth()
	{
		// The achievement list is static and outlives a run, so it is emptied before this run and
		// counted after it.
		GoogleGameSenter.Achievements.Clear();
		using (GameRun run = new GameRun(online: true))
		{
			run.Click("ItemTabButton");
			run.Click("PopupOkButton");
			run.Click("HeroTabButton");
			run.Root.TotalCash = 3000;
			string[] heroes = { "RamboSprite", "YangYangSprite", "JonesSprite", "LeeSprite" };
			foreach (string hero in heroes)
			{
				// This is checked before each buy, so the first three purchases leave no
				// achievement; only the fourth, the fifth hero owned counting the Cowboy, adds
				// one.
				Assert.Empty(GoogleGameSenter.Achievements);
				run.Click(hero);
				run.Click("HeroCrystalBuySprite");
			}
			// 300 + 500 + 700 + 1000 = 2500 crystals are spent, leaving 500 of the 3000, and the
			// same 2500 lands in ConsumeCash.
			Assert.Equal(3000u - 300 - 500 - 700 - 1000, run.Root.TotalCash);
			foreach (string column in new[] { "RamboRet", "ExorcistRet", "IndianaRet", "BruceLeeRet" })
				Assert.Equal(1, Col(run, "BaseTableInfo", column));
			Assert.Equal(2500, Col(run, "BaseTableInfo", "ConsumeCash"));
			Assert.Single(GoogleGameSenter.Achievements);
			AssertShows(run, "sprite PlayButton: play");
			// The last hero bought, Lee, stays selected, and the tab reports index 4.
			Assert.Equal(4, GameRun.Get<UICharacterSelectTab>("CharacterTabGUI").GetSelectedCharacter());

			// The item tab is built afresh: only the chosen hero's weapons are unlocked.
			run.Click("ItemTabButton");
			AssertShows(run, "sprite CowboyWeapon1CloseSprite: hero_close");
			Assert.False(Shows(run, "sprite LeeWeapon1CloseSprite: hero_close"));
		}
	}

	[Fact]
	public void ItemTabBuysAndEquipsWeaponsAndSkillItemsWithGoldAndCrystalsAndRefusesWithoutMoney()
	{
		using (GameRun run = new GameRun(online: true))
		{
			GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
			run.Click("ItemTabButton");
			AssertShows(run, "sprite PopupSprite: help_item");
			run.Click("PopupOkButton");

			run.Click("CowboyWeapon1Object");
			run.Click("ItemGoldBuySprite");
			// The first Cowboy weapon costs 22000 - 18000 = 4000 gold; once bought, it shows its
			// own sprite and is marked equipped.
			Assert.Equal(18000u, run.Root.TotalGold);
			Assert.Equal(1, Col(run, "WeaponItemTableInfo", "CowboyWeapon1Ret"));
			Assert.Equal(18000, Col(run, "BaseTableInfo", "TotalGold"));
			AssertShows(run, "sprite CowboyWeapon1Sprite: bop_dg_t301");
			AssertShows(run, "sprite WeaponEquipSprite1: item_equip");

			run.Root.TotalCash = 200;
			run.Click("CowboyWeapon3Object");
			// The gold buy is off for this weapon, so it is bought with crystals: 200 - 50 = 150.
			AssertShows(run, "sprite ItemGoldBuySprite: buy_off");
			run.Click("ItemCrystalBuySprite");
			Assert.Equal(1, Col(run, "WeaponItemTableInfo", "CowboyWeapon3Ret"));
			Assert.Equal(50, Col(run, "BaseTableInfo", "TotalCash"));
			// Buying weapon 3 equips it as index 2; clicking the owned weapon 1 equips it again
			// without a buy, as index 0.
			Assert.Equal(2, items.WeaponInfomation[0].SelectedWeapon1);
			run.Click("CowboyWeapon1Object");
			Assert.Equal(0, items.WeaponInfomation[0].SelectedWeapon1);

			run.Click("DynaObject");
			run.Click("ItemGoldBuySprite");
			Assert.Equal(1, Col(run, "SkillItemTableInfo", "GrenadeQuantity"));
			// The dynamite costs 18000 - 17500 = 500 gold and switches its skill item on.
			Assert.Equal(17500, Col(run, "BaseTableInfo", "TotalGold"));
			Assert.True(items.SkillItemInfomation[0].bActive);
			run.Click("TimeObject");
			run.Click("ItemCrystalBuySprite");
			Assert.Equal(1, Col(run, "SkillItemTableInfo", "StopWatchQuantity"));
			// The stopwatch costs 50 - 45 = 5 crystals; the selected items are then 0 and 1, in
			// that order.
			Assert.Equal(45, Col(run, "BaseTableInfo", "TotalCash"));
			Assert.Equal(new[] { 0, 1 }, items.SelectedGameItem);
			AssertShows(run, "sprite TimeSprite: time");

			// With 100 gold the purge is too dear: the cash pop-up opens, the quantity stays 0,
			// and the gold and the item's flag are untouched.
			run.Root.TotalGold = 100;
			run.Click("PurgeObject");
			run.Click("ItemGoldBuySprite");
			AssertShows(run, "sprite PopupSprite: popup_cash");
			Assert.Equal(0, Col(run, "SkillItemTableInfo", "PurgeQuantity"));
			Assert.Equal(100u, run.Root.TotalGold);
			Assert.False(items.SkillItemInfomation[2].bActive);
		}
	}

	[Fact]
	public void KeyTabBuysKeysAfterTheConfirmAndOpensBoxesOneAndAllUntilTheKeysRunOut()
	{
		using (GameRun run = new GameRun(online: true))
		{
			GambleManager gamble = GameRun.Get<GambleManager>("MainRoot");
			run.Click("KeyTabButton");
			AssertShows(run, "sprite PopupSprite: help_key");
			run.Click("PopupOkButton");

			// The second key pack asks for a confirm first: no key is added until Yes, which then
			// gives 3 keys for 22000 - 19200 = 2800 gold, in memory, the table and the label.
			run.Click("BuyKeySprite2");
			AssertShows(run, "sprite PopupSprite: popup_key");
			Assert.Equal(0u, gamble.KeyQuantity);
			run.Click("PopupYesButton");
			Assert.Equal(3u, gamble.KeyQuantity);
			Assert.Equal(3, Col(run, "GambleBoxTableInfo", "KeyQuantity"));
			Assert.Equal(19200, Col(run, "BaseTableInfo", "TotalGold"));
			AssertShows(run, "label KeyCountLabel: 3");
			// 500 gold in memory is too little for the first pack: the cash pop-up opens, and No
			// leaves the keys at 3.
			run.Root.TotalGold = 500;
			run.Click("BuyKeySprite1");
			AssertShows(run, "sprite PopupSprite: popup_cash");
			run.Click("PopupNoButton");
			Assert.Equal(3u, gamble.KeyQuantity);

			// Boxes a match would have brought; the tab is opened again to draw them.
			gamble.OwnedBox = new[] { 1, 2, 0, 0, 1, 0 };
			gamble.nOwnedBox = 3;
			// The two chances are set before the boxes are drawn; the all-open below must then
			// leave TotalCash above 0.
			gamble.NormalCashChance = 0;
			gamble.RareCashChance = 100;
			// Leaving and reopening the key tab makes it draw the boxes set above, and the second
			// slot then shows a rare box.
			run.Click("HeroTabButton");
			run.Click("KeyTabButton");
			AssertShows(run, "sprite BoxSprite2: box_in_rare");
			// The server is gone while the box opens: the pop-up's Yes, once it is back, writes the opening.
			Environment.SetEnvironmentVariable("GAME_DB", AccountTests.DeadServer);
			run.Click("BoxSprite1");
			run.Wait(1.2f);
			// A click on the hero tab while the box is opening leaves the key tab on, and the
			// reward label already shows the gold.
			run.Click("HeroTabButton");
			AssertShows(run, "sprite KeyTabButton: tab_key_on");
			AssertShows(run, "label RewardGoldLabel: > " + gamble.CurrentRewardGold);
			run.Wait(4f);
			Environment.SetEnvironmentVariable("GAME_DB", Db.ConnectionString);
			run.Click("ReconnectYesButton");
			run.Wait(1f);
			// The reward is added to the 500 held, one key is used (3 - 1 = 2), and the first box
			// slot is emptied in memory and in the table.
			Assert.Equal(500 + gamble.CurrentRewardGold, run.Root.TotalGold);
			Assert.Equal(2u, gamble.KeyQuantity);
			AssertShows(run, "sprite BoxSprite1: box_n");
			Assert.Equal(0, Col(run, "GambleBoxTableInfo", "BoxRet0"));
			Assert.Equal(2, Col(run, "GambleBoxTableInfo", "KeyQuantity"));
			Assert.Equal(gamble.CurrentRewardGold, Col(run, "GambleBoxTableInfo", "TotalRewardGold"));
			Assert.Equal(run.Root.TotalGold, Col(run, "BaseTableInfo", "TotalGold"));

			// The all-open gets ten seconds: every box is gone, the last two keys are used (1 + 2
			// = 3 in UsedKeyCount), and the crystals won match the table and the label.
			run.Click("AllOpenButton");
			run.Wait(10f);
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, gamble.OwnedBox);
			Assert.Equal(0u, gamble.KeyQuantity);
			Assert.Equal(3, Col(run, "GambleBoxTableInfo", "UsedKeyCount"));
			Assert.Equal(0, Col(run, "GambleBoxTableInfo", "BoxRet1"));
			Assert.True(run.Root.TotalCash > 0);
			Assert.Equal(run.Root.TotalCash, Col(run, "BaseTableInfo", "TotalCash"));
			AssertShows(run, "label TotalCashLabel: " + run.Root.TotalCash);

			// A box put back with no key left brings the no-key pop-up, and the box stays.
			gamble.OwnedBox[2] = 1;
			run.Click("HeroTabButton");
			run.Click("KeyTabButton");
			run.Click("BoxSprite3");
			AssertShows(run, "sprite PopupSprite: popup_nokey");
			Assert.Equal(1, gamble.OwnedBox[2]);
		}
	}

	[Fact]
	public void CashTabGoesToBillingWhichIsUnpaidUnlessATestPaysAndThenCreditsTheCheckedPack()
	{
		// The fake billing is static; it is reset here and again in the finally, so no paid state
		// leaks between tests.
		Google.Reset();
		using (GameRun run = new GameRun(online: true))
		using (GoogleBillingServer server = GoogleBillingServer.Start())
		{
			// Without PayNext the purchase is sent, and its request names the crystal500 pack, but
			// nothing is credited and no receipt reaches the server.
			run.Click("CashTabButton");
			run.Click("PurchaseCashSprite1");
			run.Wait(1f);
			Assert.Contains("_crystal500_", Assert.Single(Google.Requests));
			Assert.Equal(0u, run.Root.TotalCash);
			Assert.Empty(server.Receipts);

			// The URL map points billing.example at the local test server, so receipt checks for
			// paid purchases reach it.
			Environment.SetEnvironmentVariable("GAME_URL_MAP", "billing.example=" + server.Host);
			try
			{
				// PayNext pays the next purchase: the gold pack adds 16000 (22000 + 16000 =
				// 38000), and PurchaseGold records 16000.
				Google.PayNext();
				run.Click("PurchaseGoldSprite2");
				WaitFor(run, () => run.Root.TotalGold != 22000);
				Assert.Equal(38000u, run.Root.TotalGold);
				Assert.Equal(38000, Col(run, "BaseTableInfo", "TotalGold"));
				Assert.Equal(16000, Col(run, "BaseTableInfo", "PurchaseGold"));
				Google.PayNext();
				run.Click("PurchaseCashSprite3");
				// The cash pack adds 2800 crystals; each paid purchase sent one receipt, two in
				// all.
				WaitFor(run, () => run.Root.TotalCash != 0);
				Assert.Equal(2800, Col(run, "BaseTableInfo", "PurchaseCash"));
				Assert.Equal(2, server.Receipts.Count);
				run.Wait(2f);
				AssertShows(run, "label TotalCashLabel: 2800");
			}
			finally { Environment.SetEnvironmentVariable("GAME_URL_MAP", null); Google.Reset(); }
		}
	}

	[Fact]
	public void PlayIsRefusedForAPreviewedHeroAndOtherwiseCreatesTheHeroAndGoesToTheThemeScreen()
	{
		using (GameRun run = new GameRun())
		{
			run.Click("RamboSprite");
			// This is sent as a raw host command, so the refused click is read back from the
			// output.
			run.Host.Command("click PlayButton");
			Assert.Contains("cannot touch: PlayButton", run.Output.ToString());
			// Going to the item tab drops the preview, so Play is on again; in this offline run no
			// help pop-up opens.
			run.Click("ItemTabButton");
			Assert.False(Shows(run, "sprite PopupSprite: help_item"));
			AssertShows(run, "sprite PlayButton: play");
			run.Click("PlayButton");
			// Play selects the Cowboy, moves to the theme screen, builds the hero with its
			// animation and removes the shop's gold label.
			Assert.Equal(MainRoot.SceneEventChangeReason.ThemaSelectScene, run.Root.MainSceneEventReason);
			Assert.Equal(MainRoot.CharacterList.Cowboy, run.Root.SelectedCharacter);
			Assert.NotNull(GameObject.Find("PC_Cowboy(Clone)").GetComponent<PlayerAnimation>());
			Assert.Null(GameObject.Find("TotalGoldLabel"));
		}
	}
}
