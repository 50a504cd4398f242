// The won level: the success screen after a normal, a boss, a rush and a bonus level, what it keeps, and its buttons;
// the rush waves and the bonus rounds that lead there. Kills, the boss's death and the player's death are MainRoot's
// calls, as the mobs and the hero make them.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SuccessTests
{
	// A level started as the level screen starts it, past its countdown; online unless said otherwise. With hp, a
	// Cowboy of that health plays it, as after the shop's Play; without, no one is there for the mobs to hurt.
	static GameRun Play(int level, bool online = true, int hp = 0)
	{
		GameRun run = new GameRun(online);
		if (hp > 0)
		{
			// The health is set before CreateCharacter, which builds the Cowboy with it.
			GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[0].DefaultHealth = hp;
			GameRun.Get<PlayerManager>("Player").CreateCharacter();
		}
		run.Root.LevelDesign[level].OpenLevel = true;
		run.Root.LevelDesign[level].ShowHelpEvent = false;
		run.Root.SetStartGame(level);
		run.Wait(6f);
		return run;
	}

	/// <summary>
	/// Each MonsterCountDown stands for one kill; the loop stops when the level's count reaches 0.
	/// </summary>
	static void KillAll(GameRun run) { while (run.Root.LevelMonsterCount > 0) run.Root.MonsterCountDown(); }

	static string Xml(GameRun run, string node)
	{
		return XDocument.Load(Path.Combine(run.DataPath, "HVZ_dataScript.xml")).Descendants(node).Single().Value;
	}

	static long Column(string table, string column, object userId)
	{
		// The column name is quoted with backticks, and the user id is passed in.
		return Convert.ToInt64(Db.Scalar("SELECT `" + column + "` FROM " + table + " WHERE UserID=@p0", userId));
	}

	static string Shown(GameRun run, string name)
	{
		// Finds the screen line whose second word is the name and a colon: "label
		// SuccessKillLabel: 20" splits to "SuccessKillLabel:". It returns null when nothing with
		// that name is shown.
		return run.Host.Screen().FirstOrDefault(l => l.Split(' ')[1] == name + ":");
	}

	static MainRoot.SceneEventChangeReason Scene(GameRun run) { return run.Root.MainSceneEventReason; }

	[Fact]
	public void WonLevelCountsTheGoldAndOpensTheNextLevelOnTheLevelScreenInTheFileAndAfterARestart()
	{
		using (GameRun run = new GameRun(online: true))
		{
			MainRoot root = run.Root;
			root.LevelDesign[0].ShowHelpEvent = false;
			// The theme screen is opened directly; clicking the zombie theme and then the first
			// level starts level 0.
			root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);
			run.Wait(0.2f);
			run.Click("ThemaZombieSprite");
			run.Click("LevelSprite1");
			run.Wait(6f);
			root.CurrentLevelRewardGold = 140;
			root.CurrentGameTotalScore = 123456789;
			KillAll(run);
			run.Wait(0.2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
			// Right after the win the gold is still counting up, somewhere from 1 to 139; two
			// seconds later it shows the full 140.
			int counted = int.Parse(GameRun.Get<UILabel>("SuccessRewardGoldLabel").text);
			Assert.InRange(counted, 1, 139);
			run.Wait(2f);
			Assert.Equal("label SuccessRewardGoldLabel: 140", Shown(run, "SuccessRewardGoldLabel"));
			Assert.Equal("label SuccessScoreLabel: 123456789", Shown(run, "SuccessScoreLabel"));
			Assert.NotNull(Shown(run, "SuccessStarSprite3"));
			Assert.NotNull(Shown(run, "SuccessNewScoreSprite"));
			Assert.Null(Shown(run, "SuccessKillLabel"));
			// 22000 + 140 = 22140 in the table; the file opens level 1 but not level 2, and keeps
			// three stars for level 0.
			Assert.Equal(22140L, Column("BaseTableInfo", "TotalGold", root.UserID));
			Assert.Equal("1", Xml(run, "OpenLevel1"));
			Assert.Equal("0", Xml(run, "OpenLevel2"));
			Assert.Equal("3", Xml(run, "StarCount0"));

			run.Click("SuccessReturnLevelSprite");
			run.Wait(2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, Scene(run));
			// On the level screen LevelLock2 is off and LevelLock3 still on, and LevelStar3_1 is
			// shown.
			Assert.False(GameRun.Get<UISprite>("LevelLock2").enabled);
			Assert.True(GameRun.Get<UISprite>("LevelLock3").enabled);
			Assert.True(GameRun.Get<UISprite>("LevelStar3_1").enabled);

			// A second run on the same data path reads the opened level, the stars and the high
			// score back from the file.
			using (GameRun again = new GameRun(dataPath: run.DataPath))
			{
				Assert.True(again.Root.LevelDesign[1].OpenLevel);
				Assert.Equal(3, again.Root.GameStarCount[0]);
				Assert.Equal(123456789u, again.Root.GameHighScore[0]);
			}
		}
	}

	[Fact]
	public void BossLevelWonKeepsTheBoxesPickedUpAndTheShopButtonGoesToTheKeyStore()
	{
		using (GameRun run = Play(8))
		{
			MainRoot root = run.Root;
			GambleManager gamble = GameRun.Get<GambleManager>("MainRoot");
			// Two boxes are picked up in slot 2 during the level; the win moves them into OwnedBox
			// and the table's BoxRet2.
			gamble.TempOwnedBox[2] = 2;
			// With the timer at 30 the screen shows two stars, not three.
			root.fMainGameTimer = 30f;
			root.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.Success);
			root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
			run.Wait(3f);
			Assert.Equal(2, gamble.OwnedBox[2]);
			Assert.Equal(2L, Column("GambleBoxTableInfo", "BoxRet2", root.UserID));
			Assert.NotNull(Shown(run, "SuccessStarSprite2"));
			Assert.Null(Shown(run, "SuccessStarSprite3"));
			Assert.True(root.LevelDesign[9].OpenLevel);

			// The shop button ends the game event and opens the shop on its key tab.
			run.Click("SuccessReturnShopSprite");
			run.Wait(2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, Scene(run));
			Assert.Equal(MainRoot.MainGameEventChangeReason.None, root.MainGameEventReason);
			Assert.Equal(UISelectMainScene.MainSelectTab.KeyStoreTab, GameRun.Get<UISelectMainScene>("MainShopGUI").MainCurrentTab);
		}
	}

	[Fact]
	public void RushWavesGrowTheClockCountsUpAndDeathEndsItAsASuccessWithItsRecords()
	{
		using (GameRun run = Play(3))
		{
			MainRoot root = run.Root;
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartRushGame, root.MainGameEventReason);
			int cap = root.RushModeMaxMonster;
			float speed = root.fRushModeMonsterSpeed;
			// Twice the level's monster count of kills makes two waves: the cap grows by twice
			// RM_MonsterIncrease, the mobs get faster, and the count is back at one full wave.
			for (int i = 0; i < root.LevelDesign[3].LevelMonsterCount * 2; i++) root.RushModeMonsterCountDown();
			Assert.Equal(cap + 2 * root.LevelDesign[3].RM_MonsterIncrease, root.RushModeMaxMonster);
			Assert.True(root.fRushModeMonsterSpeed > speed);
			Assert.Equal(root.LevelDesign[3].LevelMonsterCount, root.LevelMonsterCount);
			// After 64 seconds of play, SetFailedGame ends the rush, which still counts as a
			// success.
			run.Wait(64f);
			root.SetFailedGame();
			run.Wait(3f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
			Assert.Equal("label SuccessTimeMinLabel: 1", Shown(run, "SuccessTimeMinLabel"));
			// The 20 kills are the two waves above, so one wave is 10. The time shows 1 minute,
			// both records are marked new, and no star is shown.
			Assert.Equal("label SuccessKillLabel: 20", Shown(run, "SuccessKillLabel"));
			Assert.NotNull(Shown(run, "SuccessNewTimeSprite"));
			Assert.NotNull(Shown(run, "SuccessNewKillSprite"));
			Assert.Null(Shown(run, "SuccessStarSprite1"));
			// The file and BestRecordTableInfo keep the kills and the 64 to 66 seconds, and level
			// 4 opens.
			Assert.Equal("20", Xml(run, "KillRecord3"));
			Assert.InRange(float.Parse(Xml(run, "TimeRecord3")), 64f, 66f);
			Assert.Equal("1", Xml(run, "OpenLevel4"));
			Assert.Equal(1L, Column("BestRecordTableInfo", "RushLevel", root.UserID));
			Assert.Equal(20L, Column("BestRecordTableInfo", "RushKillRecord", root.UserID));
			Assert.InRange(Column("BestRecordTableInfo", "RushTimeRecord", root.UserID), 64L, 66L);

			// Again restarts level 3 as a rush, with the cap back at its start value and no dead
			// monsters.
			run.Click("SuccessReturnAgainSprite");
			run.Wait(2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.RushMainGameScene, Scene(run));
			Assert.Equal(3, root.nCurrentLevel);
			Assert.Equal(cap, root.RushModeMaxMonster);
			Assert.Equal(0, root.MonsterDeadCount);
		}
	}

	// The ids of the rush mobs on the field, which stand at the rush spawn points.
	static int[] RushIds()
	{
		// Takes active objects whose parent's name starts with RushMobObject; each id comes from
		// whichever of the mob, man or woman animations the object has, sorted ascending.
		return Engine.Objects.Where(g => g.activeInHierarchy && g.transform.parent != null && g.transform.parent.name.StartsWith("RushMobObject"))
			.Select(g => g.GetComponent<MobAnimation>() != null ? g.GetComponent<MobAnimation>().nMonsterID
				: g.GetComponent<ManAnimation>() != null ? g.GetComponent<ManAnimation>().nMonsterID : g.GetComponent<WomanAnimation>().nMonsterID)
			.OrderBy(n => n).ToArray();
	}

	// The field full: as many rush mobs as the cap allows, which are then ids 0 up. One that leaves is soon replaced.
	static void AssertFull(GameRun run, int cap)
	{
		// Waits up to two seconds for the field to fill before comparing.
		for (int i = 0; i < 10 && RushIds().Length < cap; i++) run.Wait(0.2f);
		// With a cap of 3 the ids must be exactly 0, 1 and 2, and the spawner's MonsterIDList must
		// hold the same set.
		Assert.Equal(Enumerable.Range(0, cap), RushIds());
		Assert.Equal(RushIds(), GameRun.Get<RushProbHouseMain>("RushHouseAnimation").MonsterIDList.OrderBy(n => n));
	}

	[Fact]
	public void RushMobsKeepComingUpToTheCapEachWithItsOwnIdAndTheHerosDeathEndsTheRun()
	{
		using (GameRun run = Play(3, hp: 5000))
		{
			MainRoot root = run.Root;
			RushProbHouseMain rush = GameRun.Get<RushProbHouseMain>("RushHouseAnimation");
			int cap = root.RushModeMaxMonster;
			run.Wait(cap * rush.CreateDelaySec);
			AssertFull(run, cap);
			// Thirty more seconds let the mobs reach the hero and hurt him, while each one that
			// leaves is replaced.
			run.Wait(30f);
			Assert.True(root.CurrentCharacterHP < 5000, "the mobs reached the hero");
			AssertFull(run, cap);

			// One more wave of kills raises the cap by one here, so one more id joins the field.
			for (int i = 0; i < root.LevelDesign[3].LevelMonsterCount; i++) root.RushModeMonsterCountDown();
			AssertFull(run, cap + 1);

			// With 1 HP left the hero dies; the loop waits up to 30 seconds for the success scene.
			root.CurrentCharacterHP = 1;
			for (int i = 0; i < 60 && Scene(run) != MainRoot.SceneEventChangeReason.SuccessScene; i++) run.Wait(0.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
			run.Wait(0.5f);
			// Afterwards the field and the spawner's id list are empty, and the kill record is the
			// one wave counted down.
			Assert.Empty(RushIds());
			Assert.Empty(rush.MonsterIDList);
			Assert.Equal((long)root.LevelDesign[3].LevelMonsterCount, Column("BestRecordTableInfo", "RushKillRecord", root.UserID));
		}
	}

	// A woman shot in a rush rises as a zombie with no rush id; her own id goes back to the spawner.
	[Fact]
	public void ARushWomanWhoRisesAsAZombieGivesHerIdBack()
	{
		using (GameRun run = Play(3, online: false))
		{
			RushProbHouseMain rush = GameRun.Get<RushProbHouseMain>("RushHouseAnimation");
			rush.ManRate = 0;
			rush.WomanRate = 100;
			WomanAnimation woman = null;
			// Polls for up to 10 seconds for a woman with a rush id of 0 or more.
			for (int i = 0; i < 20 && woman == null; i++)
			{
				run.Wait(0.5f);
				woman = Engine.Objects.Select(g => g.GetComponent<WomanAnimation>()).FirstOrDefault(w => w != null && w.nMonsterID >= 0);
			}
			// 1000 damage kills her; three seconds later a zombie stands under a MobObject parent,
			// outside the rush mobs.
			GameRun.Get<MobManager>("Monster").HitMob(woman.transform, 1000f, false);
			run.Wait(3f);
			Assert.Contains(Engine.Objects, g => g.GetComponent<MobAnimation>() != null && g.transform.parent.name.StartsWith("MobObject"));
			// The field is full again, so her id went back to the spawner and was reused.
			AssertFull(run, run.Root.RushModeMaxMonster);
		}
	}

	[Fact]
	public void BonusRoundsRefillAndHardenAndDeathEndsItAsASuccessWhoseNextButtonStartsTheNextLevel()
	{
		using (GameRun run = Play(4))
		{
			MainRoot root = run.Root;
			LevelDesignData bonus = root.LevelDesign[4];
			Assert.Equal(bonus.MaxOpenHouse, root.nBonusMaxOpenHouse);
			for (int round = 1; round <= 5; round++)
			{
				while (root.LevelMonsterCount > 1) root.BonusModeMonsterCountDown();
				root.BonusModeMonsterCountDown();
				Assert.Equal(bonus.LevelMonsterCount, root.LevelMonsterCount);
				// Each round adds BM_DamageIncrease to the damage, and the house values grow by
				// their increases up to 6: with MaxOpenHouse 2 and an increase of 1, round 5 gives
				// min(6, 7) = 6.
				Assert.Equal(round * bonus.BM_DamageIncrease, root.fDamageIncrease, 3);
				Assert.Equal(Math.Min(6, bonus.MaxOpenHouse + round * bonus.MaxOpenHouseIncrease), root.nBonusMaxOpenHouse);
				Assert.Equal(Math.Min(6, bonus.OpenHouseCount + round * bonus.OpenHouseCountIncrease), root.nBonusOpenHouseCount);
			}
			run.Wait(4f);
			Assert.InRange(root.fMainGameTimer, 4f, 6f);
			root.SetFailedGame();
			run.Wait(3f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
			// The 50 kills are five rounds of the level's count, kept in the table and the file.
			Assert.Equal(50L, Column("BestRecordTableInfo", "BonusKillRecord", root.UserID));
			Assert.Equal(1L, Column("BestRecordTableInfo", "BonusLevel", root.UserID));
			Assert.Equal("50", Xml(run, "KillRecord4"));

			// Next starts level 5 as a normal game, waiting at its start.
			run.Click("SuccessNextSprite");
			run.Wait(2f);
			Assert.Equal(5, root.nCurrentLevel);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, Scene(run));
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartWait, root.MainGameEventReason);
		}
	}

	// A weaker win keeps the better stars and score; a second success event of the same level pays once; buttons
	// wait for the entry; the back key leaves for the level screen.
	[Fact]
	public void ReplayKeepsTheBestAndPaysOnceAndTheBackKeyLeavesForTheLevelScreen()
	{
		using (GameRun run = Play(1))
		{
			MainRoot root = run.Root;
			// The stored best is three stars and 500 points; this run scores 400, with 70 gold and
			// a 5 second timer.
			root.GameStarCount[1] = 3;
			root.GameHighScore[1] = 500;
			root.CurrentGameTotalScore = 400;
			root.CurrentLevelRewardGold = 70;
			root.fMainGameTimer = 5f;
			uint gold = root.TotalGold;
			KillAll(run);
			// One more countdown after the last kill raises a second success, and the 70 must
			// still be paid only once.
			root.MonsterCountDown();
			run.Wait(0.2f);
			// The shop button is clicked before the screen has entered, so the scene is still the
			// success screen three seconds later.
			run.Click("SuccessReturnShopSprite");
			run.Wait(3f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
			// Paid once: gold + 70, in memory and in the table.
			Assert.Equal(gold + 70, root.TotalGold);
			Assert.Equal(gold + 70, (uint)Column("BaseTableInfo", "TotalGold", root.UserID));
			// The better stars and score stay in memory, while the file keeps 0 for both, so
			// neither the set values nor this run's weaker ones were written there.
			Assert.Equal(3, root.GameStarCount[1]);
			Assert.Equal(500u, root.GameHighScore[1]);
			Assert.Equal("0", Xml(run, "StarCount1"));
			Assert.Equal("0", Xml(run, "HighScore1"));
			// The screen shows this run's one star and no new-score mark.
			Assert.NotNull(Shown(run, "SuccessStarSprite1"));
			Assert.Null(Shown(run, "SuccessStarSprite2"));
			Assert.Null(Shown(run, "SuccessNewScoreSprite"));

			run.Host.Command("key Escape");
			run.Wait(2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, Scene(run));
		}
	}

	// The last level has no next; a used-up item is cleared with the gold; a tap skips the count to the full reward.
	[Fact]
	public void LastLevelHasNoNextButtonAndItsWinReleasesTheUsedItemAndATapShowsTheWholeReward()
	{
		using (GameRun run = Play(44))
		{
			MainRoot root = run.Root;
			// Both items are given a quantity of one in the table; the release list names no item
			// in slot 0 and the stopwatch in slot 1.
			Db.Scalar("UPDATE SkillItemTableInfo SET StopWatchQuantity=1, GrenadeQuantity=1 WHERE UserID=@p0", root.UserID);
			GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
			items.ReleaseGameItem[0] = -1;
			items.ReleaseGameItem[1] = (int)GameItemDataScript.ItemCode.STOPWATCH;
			root.CurrentLevelRewardGold = 5000;
			root.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.Success);
			root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
			// A tap at 0.6 seconds skips the count, and the label shows all 5000 at once.
			run.Wait(0.6f);
			run.Host.Command("tap 400 240");
			Assert.Equal("label SuccessRewardGoldLabel: 5000", Shown(run, "SuccessRewardGoldLabel"));
			// The win clears only the stopwatch, to 0, leaves the grenade at 1, and resets the
			// release list to -1, -1.
			Assert.Equal(0L, Column("SkillItemTableInfo", "StopWatchQuantity", root.UserID));
			Assert.Equal(1L, Column("SkillItemTableInfo", "GrenadeQuantity", root.UserID));
			Assert.Equal(new[] { -1, -1 }, items.ReleaseGameItem);
			run.Wait(2f);
			// Level 44 has no next button: it is not shown, and UICamera cannot reach it.
			Assert.Null(Shown(run, "SuccessNextSprite"));
			Assert.False(UICamera.Reaches(GameObject.Find("SuccessNextSprite")));
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, Scene(run));
		}
	}

	// Without a server the progress is still kept on the phone, and the write that failed opens the reconnect pop-up.
	[Fact]
	public void OfflineWinKeepsTheProgressInTheFileAndOpensTheReconnectPopup()
	{
		// Offline, the win's server write fails and the pop-up scene opens, yet the file and
		// memory both open level 3.
		using (GameRun run = Play(2, online: false))
		{
			KillAll(run);
			run.Wait(0.2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.PopupEventScene, Scene(run));
			Assert.Equal("1", Xml(run, "OpenLevel3"));
			Assert.True(run.Root.LevelDesign[3].OpenLevel);
		}
	}
}
