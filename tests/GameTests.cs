using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The main game on normal and boss levels, and the failed screen: a level started as the level screen starts it,
// played with taps on the game view and clicks on the HUD.
public class GameTests
{
	// Level 0 on the given design, with a Cowboy of 100 HP and 20 damage, run to the end of the start countdown.
	static GameRun Play(Action<LevelDesignData> design = null, bool online = false, int hp = 100)
	{
		// The starting level is set to a plain normal level: no boss, rush, bonus or help screen,
		// and only plain zombies.
		GameRun run = new GameRun(online);
		LevelDesignData level = run.Root.LevelDesign[0];
		level.BossMonster = level.RushGameMode = level.BonusGameMode = level.ShowHelpEvent = false;
		level.HelpTextureName = new string[0];
		level.MobPrefabName = new[] { "Zombie1" };
		level.NPCManPrefabName = new string[0];
		level.NPCWomanPrefabName = new string[0];
		level.LevelMonsterCount = 5;
		level.TimeAttackTimer = 60;
		level.AllGambleBoxDropCount = 0;
		if (design != null) design(level);
		// A fixed seed makes the houses and what comes out of them repeat from run to run, so the
		// counts and HP below stay stable.
		GameRun.Get<ProbHouseMain>("HouseAnimation").Rand = new System.Random(7);
		CharacterStateData cowboy = GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[0];
		cowboy.DefaultHealth = hp;
		cowboy.DefaultDamage = 20;
		// With no critical hits every tap deals exactly 20, which the HP checks below count on.
		cowboy.DefaultCriChance = 0;
		// The character is created after the stats are set, so a test's hp reaches
		// CurrentCharacterHP, as the 25-HP test shows.
		GameRun.Get<PlayerManager>("Player").CreateCharacter();
		run.Root.SetStartGame(0);
		// 5.2 s covers the start countdown; the assert fails if the level has not yet reached
		// StartGame.
		run.Wait(5.2f);
		Assert.Equal(MainRoot.MainGameEventChangeReason.StartGame, run.Root.MainGameEventReason);
		return run;
	}

	static T[] Alive<T>() where T : Component
	{
		// Mobs at zero HP are left out, because a dead mob stays active while its Die animation
		// plays, for about 1.5 s.
		return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>())
			.Where(c => c != null && !(c is MobAnimation && ((MobAnimation)(object)c).MonsterHP <= 0)).ToArray();
	}

	// The first living mob of that kind out of a house.
	static T Next<T>(GameRun run) where T : Component
	{
		// Waits up to 40 × 0.25 = 10 s of game time for the first mob of that kind.
		for (int i = 0; i < 40 && Alive<T>().Length == 0; i++) run.Wait(0.25f);
		Assert.NotEmpty(Alive<T>());
		return Alive<T>()[0];
	}

	// A tap on the object as a player makes it: turning the view with the HUD arrows first when it is out of view.
	static void Tap(GameRun run, Component target)
	{
		// Aims at the collider's centre, so the tap lands on the hit box and not on the pivot at
		// the feet.
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.TransformPoint(target.GetComponent<BoxCollider>().center));
		// z <= 0 is behind the camera; an x outside the screen width is off to one side.
		if (p.z <= 0 || p.x < 0 || p.x > Screen.width)
		{
			Vector3 w = target.transform.position;
			// Compares the target's bearing in degrees with the view angle to pick the turn; one
			// press moves the view only one stop.
			string arrow = Math.Atan2(w.x, w.z) * 180 / Math.PI > GameRun.Get<CameraAroundRotate>("MainRoot").x ? "RightButtonSprite" : "LeftButtonSprite";
			run.Host.Command("press " + arrow);
			run.Host.Command("release " + arrow);
			// The point is taken again after the turn. There is only one turn, so a target two
			// stops away stays off screen.
			p = Camera.main.WorldToScreenPoint(target.transform.TransformPoint(target.GetComponent<BoxCollider>().center));
		}
		run.Host.Command("tap " + (int)p.x + " " + (int)p.y);
		// 0.4 s lets the swing land before the caller reads HP or counts.
		run.Wait(0.4f);
	}

	static void Kill(GameRun run, MobAnimation mob)
	{
		// Five taps of 20 cover up to 100 HP.
		for (int i = 0; i < 5 && mob.MonsterHP > 0; i++) Tap(run, mob);
		Assert.True(mob.MonsterHP <= 0);
	}

	[Fact]
	public void TheArrowsTurnTheViewBetweenTheHouseStops()
	{
		using (GameRun run = Play())
		{
			CameraAroundRotate view = GameRun.Get<CameraAroundRotate>("MainRoot");
			Transform door = GameObject.Find("DoorSprite").transform;
			run.Host.Command("press RightButtonSprite");
			run.Host.Command("release RightButtonSprite");
			// One press of an arrow turns the view by one 60° stop.
			Assert.Equal(60f, view.x);
			Assert.Equal(60f, GameObject.Find("MainRoot").transform.eulerAngles.y, 2);
			// The door sprite slides 2.133 per degree from -63.5: at 60° it sits at -63.5 + 127.98
			// = 64.48.
			Assert.Equal(-63.5f + 60f * 2.133f, door.localPosition.x, 2);
			Assert.Equal("right_b", GameObject.Find("RightButtonSprite").GetComponent<UISprite>().spriteName);
			run.Host.Command("press LeftButtonSprite");
			run.Host.Command("release LeftButtonSprite");
			Assert.Equal(0f, view.x);
		}
	}

	[Fact]
	public void ATappedZombieDiesForScoreAndGoldAndIsCounted()
	{
		using (GameRun run = Play())
		{
			Assert.Equal("zombie_bgm", run.Root.audioSource.clip.name);
			MobAnimation zombie = Next<MobAnimation>(run);
			// The house number is the part of the parent's tag after its first three characters.
			int house = int.Parse(zombie.transform.parent.tag.Substring(3));
			ProbHouseMain houses = GameRun.Get<ProbHouseMain>("HouseAnimation");
			Assert.Contains(houses.OpenHouseDataList, h => h.OpenHouseNumber == house && h.OpenImage);
			Tap(run, zombie);
			// A zombie starts at 30 HP: one tap of 20 leaves 10, and the second kills it.
			Assert.Equal(10f, zombie.MonsterHP);
			Tap(run, zombie);
			Assert.True(zombie.AnimationComponent.IsPlaying("Die"));
			Assert.False(zombie.MonsterCollider.enabled);
			// Five monsters in the level, one killed, so four are left.
			Assert.Equal(4, run.Root.LevelMonsterCount);
			Assert.Equal(10u, run.Root.CurrentLevelRewardGold);
			Assert.Equal(100u, run.Root.CurrentGameTotalScore);
			Assert.False(GameObject.Find("TargetSprite" + house).GetComponent<UISprite>().enabled);
			// 1.5 s covers the death animation, after which the body is gone and its house is
			// closed.
			run.Wait(1.5f);
			Assert.True(zombie == null);
			Assert.DoesNotContain(houses.OpenHouseDataList, h => h.OpenHouseNumber == house);
		}
	}

	[Fact]
	public void TheLastKillOfANormalLevelWinsIt()
	{
		// With two monsters in the level, the second kill ends it.
		using (GameRun run = Play(l => l.LevelMonsterCount = 2, online: true))
		{
			Kill(run, Next<MobAnimation>(run));
			Kill(run, Next<MobAnimation>(run));
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, run.Root.MainSceneEventReason);
			Assert.Equal(MainRoot.MainGameEventChangeReason.Success, run.Root.MainGameEventReason);
			Assert.Empty(Alive<MobAnimation>());
			Assert.Empty(GameRun.Get<ProbHouseMain>("HouseAnimation").OpenHouseDataList);
		}
	}

	[Fact]
	public void ZombiesWalkUpAndHitUntilThePlayerDiesOnTheFailedScreen()
	{
		using (GameRun run = Play(online: true, hp: 25))
		{
			MobAnimation zombie = Next<MobAnimation>(run);
			Vector3 start = zombie.transform.position;
			run.Wait(2f);
			Assert.True(zombie.transform.position.magnitude < start.magnitude - 0.5f);
			// Waits up to 30 s for the first blow.
			for (int i = 0; i < 60 && run.Root.CurrentCharacterHP == 25f; i++) run.Wait(0.5f);
			// One blow costs 10 HP: 25 − 10 = 15.
			Assert.Equal(15f, run.Root.CurrentCharacterHP);
			// The HP bar is 202 wide at full health and scales with the share left: 202 × 15 / 25
			// = 121.2.
			Assert.Equal(202f * 15f / 25f, GameObject.Find("MainHPSprite").transform.localScale.x, 2);
			Assert.True(GameObject.Find("DamageRedSprite").GetComponent<UISprite>().enabled);
			for (int i = 0; i < 60 && run.Root.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene; i++) run.Wait(0.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.FailedScene, run.Root.MainSceneEventReason);
			Assert.Equal("mission_failed", GameObject.Find("FailedSprite").GetComponent<UISprite>().spriteName);
			Assert.Empty(Alive<MobAnimation>());
		}
	}

	[Fact]
	public void TheClockRunsDownToATimeOver()
	{
		using (GameRun run = Play(l => l.TimeAttackTimer = 3, online: true))
		{
			Assert.Equal("0", GameObject.Find("TimerMinLabel").GetComponent<UILabel>().text);
			Assert.Equal("02", GameObject.Find("TimerSecLabel").GetComponent<UILabel>().text);
			// Gives the failed screen a reward of 20 to count up to.
			run.Root.CurrentLevelRewardGold = 20;
			run.Wait(2.5f);
			// The last second counts down like the others.
			Assert.NotEqual("00", GameObject.Find("TimerMilliSecLabel").GetComponent<UILabel>().text);
			// Frame steps catch the scene switch on the frame it happens.
			for (int i = 0; i < 30 && run.Root.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene; i++) run.Wait(GameHost.Step);
			Assert.Equal(MainRoot.SceneEventChangeReason.FailedScene, run.Root.MainSceneEventReason);
			Assert.Equal("timeover_failed", GameObject.Find("FailedSprite").GetComponent<UISprite>().spriteName);
			// Frame by frame, the gold counts up to the reward and no further, and the heart stays small.
			UILabel gold = GameObject.Find("FailedRewardGoldLabel").GetComponent<UILabel>();
			UISprite heart = GameObject.Find("MainAniHeartSprite").GetComponent<UISprite>();
			for (int i = 0; i < 45; i++)
			{
				run.Wait(GameHost.Step);
				Assert.InRange(int.Parse(gold.text), 0, 20);
				Assert.Equal("heart_s", heart.spriteName);
			}
			Assert.Equal("20", gold.text);
		}
	}

	[Fact]
	public void HittingACivilianHurtsThePlayerAndCountsNoKill()
	{
		using (GameRun run = Play(l => l.NPCManPrefabName = new[] { "NPCMan" }))
		{
			// Raising the man rate to 100 makes a man come out in place of a zombie.
			GameRun.Get<ProbHouseMain>("HouseAnimation").ManRate = 100;
			ManAnimation man = Next<ManAnimation>(run);
			Tap(run, man);
			// A hit civilian costs the player 10 of 100 HP.
			Assert.Equal(90f, run.Root.CurrentCharacterHP);
			// The hit also swaps the arrow sprites, a debuff that the purge later clears.
			Assert.Equal("right_b", GameObject.Find("LeftButtonSprite").GetComponent<UISprite>().spriteName);
			Assert.Equal(5, run.Root.LevelMonsterCount);
			Assert.Equal(0u, run.Root.CurrentLevelRewardGold);
			run.Wait(1.5f);
			Assert.True(man == null);
		}
	}

	[Fact]
	public void APoisonZombieThrowsPoisonThatThePurgeClears()
	{
		using (GameRun run = Play(l => l.MobPrefabName = new[] { "PoisonZombie" }))
		{
			Next<MobAnimation>(run);
			for (int i = 0; i < 60 && run.Root.CurrentCharacterHP == 100f; i++) run.Wait(0.25f);
			// One poison blow costs 8 HP.
			Assert.Equal(92f, run.Root.CurrentCharacterHP);
			UISprite poison = GameObject.Find("DamagePoisonSprite").GetComponent<UISprite>();
			Assert.True(poison.enabled && poison.alpha == 1f);
			UseItem(run, 2, i => i.PurgeActive = true);
			Assert.False(poison.enabled);
		}
	}

	// Equips the skill item in slot 1 with one charge and the given effect, and clicks the slot.
	static void UseItem(GameRun run, int item, Action<GameItemInfomationData> effect)
	{
		GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
		GameItemInfomationData data = items.SkillItemInfomation[item];
		// Every effect is zeroed first, so only the one the test sets takes part.
		data.Damage = data.StopTimer = data.AttackSpeedValue = 0;
		data.PurgeActive = false;
		data.HealthPosionRate = 0;
		effect(data);
		data.bActive = true;
		data.nCount = 1;
		// Slot 1 is index 0 of the selected items.
		items.SelectedGameItem[0] = item;
		run.Click("MainItemSlot1Sprite");
		// Once clicked, the item is queued in ReleaseGameItem to be written as spent, and the slot
		// is emptied to -1.
		Assert.Equal(item, items.ReleaseGameItem[0]);
		Assert.Equal(-1, items.SelectedGameItem[0]);
		Assert.Equal("item_off", GameObject.Find("MainItemSlot1Sprite").GetComponent<UISprite>().spriteName);
	}

	// The pause between a Chinese zombie's hops is a dotted number, also where the phone writes decimals with a comma.
	[Fact]
	public void AChineseZombieHopsOnAfterAShortPause()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// A comma-decimal culture, so the hop pause must parse its dotted number the same way
		// everywhere.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (GameRun run = Play(l => l.MobPrefabName = new[] { "ChineseZombie" }))
			{
				ChineseMobAnimation zombie = Next<ChineseMobAnimation>(run);
				Vector3 start = zombie.transform.position;
				run.Wait(3f);
				Assert.True(zombie.transform.position.magnitude < start.magnitude - 1.2f);
			}
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TheGrenadeKillsEveryZombieOnTheField()
	{
		using (GameRun run = Play())
		{
			// Three seconds let at least two zombies come out, as the next assert demands.
			run.Wait(3f);
			int zombies = Alive<MobAnimation>().Length;
			Assert.True(zombies >= 2);
			// 100 damage kills any 30-HP zombie the grenade reaches.
			UseItem(run, 0, i => i.Damage = 100);
			run.Wait(1f);
			Assert.Empty(Alive<MobAnimation>());
			Assert.Equal(5 - zombies, run.Root.LevelMonsterCount);
			// A grenade kill scores 150, against 100 for a tapped one.
			Assert.Equal(150u * (uint)zombies, run.Root.CurrentGameTotalScore);
		}
	}

	[Fact]
	public void TheStopwatchStopsTheMonstersAndTheClock()
	{
		using (GameRun run = Play(online: true))
		{
			MobAnimation zombie = Next<MobAnimation>(run);
			UseItem(run, 1, i => i.StopTimer = 5);
			// Gives the throw time to land before the position and clock are read.
			run.Wait(0.5f);
			Vector3 at = zombie.transform.position;
			float clock = run.Root.fMainGameTimer;
			run.Wait(1.5f);
			Assert.Equal(at, zombie.transform.position);
			Assert.Equal(clock, run.Root.fMainGameTimer);
			Assert.NotNull(GameObject.Find("STATUS_Sleep(Clone)"));
			// The pause menu and back: the stopped zombie stays still.
			run.Click("MainPauseSprite");
			run.Wait(1f);
			run.Click("ReturnGameSprite");
			run.Wait(1.5f);
			// Coming back from the pause menu must not restart a stopped zombie's animation while
			// the stop lasts.
			Assert.False(zombie.AnimationComponent.isPlaying);
			run.Wait(3f);
			// By now the 5-s stop is over, so the zombie moves and the clock runs again.
			Assert.NotEqual(at, zombie.transform.position);
			Assert.True(run.Root.fMainGameTimer < clock);
			Assert.Null(GameObject.Find("STATUS_Sleep(Clone)"));
		}
	}

	[Fact]
	public void TheStopwatchFreezesAWomanWhoHasArrived()
	{
		using (GameRun run = Play(l => l.NPCWomanPrefabName = new[] { "NPCWoman" }))
		{
			GameRun.Get<ProbHouseMain>("HouseAnimation").WomanRate = 100;
			WomanAnimation woman = Next<WomanAnimation>(run);
			// Waits up to 400 frames for the woman's Thanks or Wave animation, the sign she has
			// arrived.
			for (int i = 0; i < 400 && !woman.AnimationComponent.IsPlaying("Thanks") && !woman.AnimationComponent.IsPlaying("Wave"); i++) run.Wait(GameHost.Step);
			run.Wait(0.5f);
			UseItem(run, 1, i => i.StopTimer = 3);
			run.Wait(2f);
			Assert.False(woman == null);
			// A frozen woman pays no gold while the stop lasts.
			Assert.Equal(0u, run.Root.CurrentLevelRewardGold);
			run.Wait(2f);
			// She is gone once the 3-s stop has ended.
			Assert.True(woman == null);
		}
	}

	[Fact]
	public void ASecondItemTappedDuringTheThrowIsNotSpent()
	{
		using (GameRun run = Play())
		{
			Next<MobAnimation>(run);
			GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
			GameItemInfomationData watch = items.SkillItemInfomation[1];
			watch.StopTimer = 3;
			watch.bActive = true;
			watch.nCount = 1;
			items.SelectedGameItem[1] = 1;
			UseItem(run, 0, i => i.Damage = 10);
			// Clicked while the grenade is still being thrown, the stopwatch is not spent: its
			// count and slot stay as they were.
			run.Click("MainItemSlot2Sprite");
			Assert.Equal(1, watch.nCount);
			Assert.Equal(1, items.SelectedGameItem[1]);
			run.Wait(1.5f);
			// After the throw, the same click spends it.
			run.Click("MainItemSlot2Sprite");
			run.Wait(1f);
			Assert.Equal(0, watch.nCount);
			Assert.NotNull(GameObject.Find("STATUS_Sleep(Clone)"));
		}
	}

	[Fact]
	public void ThePurgeClearsDebuffsBehindAShield()
	{
		using (GameRun run = Play(l => l.NPCManPrefabName = new[] { "NPCMan" }))
		{
			GameRun.Get<ProbHouseMain>("HouseAnimation").ManRate = 100;
			Tap(run, Next<ManAnimation>(run));
			Assert.Equal("right_b", GameObject.Find("LeftButtonSprite").GetComponent<UISprite>().spriteName);
			UseItem(run, 2, i => i.PurgeActive = true);
			Assert.Equal("left_b", GameObject.Find("LeftButtonSprite").GetComponent<UISprite>().spriteName);
			Assert.NotNull(GameObject.Find("STATUS_Shield(Clone)"));
		}
	}

	[Fact]
	public void TheSpeedUpQuickensTheSwingsForAWhile()
	{
		using (GameRun run = Play())
		{
			PlayerAnimation hero = GameObject.Find("Player").GetComponentInChildren<PlayerAnimation>();
			UseItem(run, 3, i => i.AttackSpeedValue = 1.5f);
			Assert.Equal(1.5f, hero.AnimationComponent["ATK_F_L"].speed);
			Assert.NotNull(GameObject.Find("STATUS_AttackSpeed(Clone)"));
			// 15 s outlasts the speed-up, so the swing speed is back to 1.
			run.Wait(15f);
			Assert.Equal(1f, hero.AnimationComponent["ATK_F_L"].speed);
		}
	}

	[Fact]
	public void APotionHealsAShareOfTheMaximum()
	{
		using (GameRun run = Play())
		{
			UISprite danger = GameObject.Find("MainDangerSprite").GetComponent<UISprite>();
			// 40 of 100 HP turns the danger sprite on.
			run.Root.CurrentCharacterHP = 40f;
			run.Wait(0.1f);
			Assert.True(danger.enabled);
			UseItem(run, 5, i => i.HealthPosionRate = 50);
			// 40 + 50% of 100 = 90.
			Assert.Equal(90f, run.Root.CurrentCharacterHP);
			run.Wait(0.1f);
			Assert.False(danger.enabled);
			Assert.Equal("item_off", GameObject.Find("MainItemSlot1Sprite").GetComponent<UISprite>().spriteName);
			run.Root.CurrentCharacterHP = 80f;
			UseItem(run, 6, i => i.HealthPosionRate = 100);
			// 80 + 100% of 100 would be 180, but HP stops at the maximum of 100.
			Assert.Equal(100f, run.Root.CurrentCharacterHP);
		}
	}

	[Fact]
	public void AKilledZombieMayDropABoxThatATapCollects()
	{
		using (GameRun run = Play(l => l.AllGambleBoxDropCount = 1))
		{
			GambleManager gamble = GameRun.Get<GambleManager>("MainRoot");
			// Every entry of the drop table is set alike and rare boxes are off, so the first kill
			// drops an ordinary box.
			for (int i = 0; i < 100; i++) gamble.ProbGambleBoxDropArray[i] = 1;
			gamble.RareGambleBoxRate = 0;
			Kill(run, Next<MobAnimation>(run));
			GambleBoxAnimation box = Next<GambleBoxAnimation>(run);
			run.Wait(1f);
			Tap(run, box);
			Assert.True(box == null);
			Assert.Equal(1, gamble.TempOwnedBox[0]);
			Assert.Equal(1, gamble.nOwnedBox);
			Kill(run, Next<MobAnimation>(run));
			// The level allows one box in all, so the second kill drops none.
			Assert.Empty(Alive<GambleBoxAnimation>());
		}
	}

	static void Boss(LevelDesignData l, float runAway)
	{
		l.BossMonster = true;
		l.BossMobPrefabName = "BossZombie";
		l.BossMonsterHP = 100;
		l.BossMonsterRunAwayDamage = runAway;
		// 120 s keeps the clock from running out during the boss tests.
		l.TimeAttackTimer = 120;
	}

	// Taps the boss until it cries and calls its minions.
	static BossMobAnimation MakeTheBossCry(GameRun run)
	{
		BossMobAnimation boss = Next<BossMobAnimation>(run);
		ProbHouseMain houses = GameRun.Get<ProbHouseMain>("HouseAnimation");
		// Taps before the boss cries do no damage; its HP is still 100 afterwards.
		for (int i = 0; i < 12 && !houses.CheckBossLevelMonster(); i++) Tap(run, boss);
		Assert.True(houses.CheckBossLevelMonster());
		Assert.Equal(100f, run.Root.fCurrentBossMonsterHP);
		return boss;
	}

	[Fact]
	public void TheBossCallsMinionsAndItsDeathWinsTheLevel()
	{
		// A run-away threshold of 1000 keeps the boss from ever running off.
		using (GameRun run = Play(l => Boss(l, 1000), online: true))
		{
			Assert.True(GameObject.Find("MainBossFontSprite").GetComponent<UISprite>().enabled);
			Assert.Equal("hp_boss_bar", GameObject.Find("MainMonsterSprite").GetComponent<UISprite>().spriteName);
			BossMobAnimation boss = MakeTheBossCry(run);
			run.Wait(1.5f);
			Assert.NotEmpty(Alive<MobAnimation>());
			Tap(run, boss);
			// One tap takes 20 off 100. The boss bar scales the same way: 202 × 0.8 = 161.6.
			Assert.Equal(80f, run.Root.fCurrentBossMonsterHP);
			Assert.Equal(202f * 0.8f, GameObject.Find("MainMonsterSprite").transform.localScale.x, 2);
			// Four more taps take the last 80.
			for (int i = 0; i < 4; i++) Tap(run, boss);
			Assert.Equal(0f, run.Root.fCurrentBossMonsterHP);
			Assert.True(boss.AnimationComponent.IsPlaying("Die"));
			run.Wait(2f);
			Assert.Equal(MainRoot.SceneEventChangeReason.SuccessScene, run.Root.MainSceneEventReason);
			Assert.Empty(Alive<MobAnimation>());
		}
	}

	[Fact]
	public void AHurtBossRunsAwayAndComesBack()
	{
		using (GameRun run = Play(l => Boss(l, 30)))
		{
			BossMobAnimation boss = MakeTheBossCry(run);
			Tap(run, boss);
			// Two taps deal 40, past the run-away threshold of 30, so the boss runs.
			Tap(run, boss);
			Assert.Equal(60f, run.Root.fCurrentBossMonsterHP);
			Assert.True(boss.AnimationComponent.IsPlaying("Run"));
			run.Wait(1f);
			Assert.True(boss == null);
			BossMobAnimation back = Next<BossMobAnimation>(run);
			// The boss comes back with the HP it had when it ran.
			Assert.Equal(60f, run.Root.fCurrentBossMonsterHP);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, run.Root.MainSceneEventReason);
		}
	}

	// Online, a zombie killed for 10 gold with the one grenade of slot 1 thrown, then the clock runs out.
	static GameRun Fail()
	{
		GameRun run = Play(l => l.TimeAttackTimer = 8, online: true);
		// The stored counts are 1 grenade and 2 stopwatches, so the spent grenade shows as 0 and
		// the stopwatch column shows untouched.
		Db.Scalar("UPDATE SkillItemTableInfo SET GrenadeQuantity=1, StopWatchQuantity=2 WHERE UserID=@p0", run.Root.UserID);
		run.Wait(2f);
		// 30 damage kills one 30-HP zombie for 10 gold.
		UseItem(run, 0, i => i.Damage = 30);
		run.Wait(1f);
		// Together with the kill, this makes the reward at least 1010.
		run.Root.CurrentLevelRewardGold += 1000;
		for (int i = 0; i < 40 && run.Root.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene; i++) run.Wait(0.25f);
		Assert.Equal(MainRoot.SceneEventChangeReason.FailedScene, run.Root.MainSceneEventReason);
		return run;
	}

	[Fact]
	public void TheFailedScreenCountsTheRewardAndWritesGoldAndSpentItems()
	{
		using (GameRun run = Fail())
		{
			uint reward = run.Root.CurrentLevelRewardGold;
			Assert.True(reward >= 1010);
			// The run starts with 22000 gold, so the total is that plus the reward, in memory and
			// in the database.
			Assert.Equal(22000u + reward, run.Root.TotalGold);
			Assert.Equal(22000L + reward, Convert.ToInt64(Db.Scalar("SELECT TotalGold FROM BaseTableInfo WHERE UserID=@p0", run.Root.UserID)));
			Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT GrenadeQuantity FROM SkillItemTableInfo WHERE UserID=@p0", run.Root.UserID)));
			Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT StopWatchQuantity FROM SkillItemTableInfo WHERE UserID=@p0", run.Root.UserID)));
			UILabel label = GameObject.Find("FailedRewardGoldLabel").GetComponent<UILabel>();
			run.Wait(0.6f);
			// 0.6 s into the count the label is still below the reward; a tap then jumps it to the
			// end.
			Assert.True(int.Parse(label.text) < reward);
			run.Host.Command("tap 400 240");
			Assert.Equal(reward.ToString(), label.text);
			Assert.False(GameObject.Find("LeftButtonSprite").GetComponent<UISprite>().enabled);
			// The pause menu over the failed screen, and back: the level pays once.
			run.Click("MainPauseSprite");
			run.Wait(1f);
			run.Click("ReturnGameSprite");
			run.Wait(1.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.FailedScene, run.Root.MainSceneEventReason);
			// Pausing over the failed screen and coming back must not pay the reward twice.
			Assert.Equal(22000u + reward, run.Root.TotalGold);
			Assert.Equal(22000L + reward, Convert.ToInt64(Db.Scalar("SELECT TotalGold FROM BaseTableInfo WHERE UserID=@p0", run.Root.UserID)));
		}
	}

	[Theory]
	[InlineData("FailedReturnAgainSprite", MainRoot.SceneEventChangeReason.MainGameScene)]
	[InlineData("FailedReturnLevelSprite", MainRoot.SceneEventChangeReason.LevelSelectScene)]
	[InlineData("FailedReturnShopSprite", MainRoot.SceneEventChangeReason.MainSelectScene)]
	public void TheFailedScreenButtons(string button, MainRoot.SceneEventChangeReason scene)
	{
		using (GameRun run = Fail())
		{
			run.Wait(1.5f);
			// The count-up is finished first, so the button click goes to the button.
			run.Host.Command("tap 400 240");
			run.Click(button);
			run.Wait(1.5f);
			Assert.Equal(scene, run.Root.MainSceneEventReason);
			Assert.Null(GameObject.Find("FailedSprite"));
			// Only going to the shop removes the hero.
			Assert.Equal(button == "FailedReturnShopSprite", GameObject.Find("Player").GetComponentInChildren<PlayerAnimation>() == null);
			if (scene == MainRoot.SceneEventChangeReason.MainGameScene)
			{
				run.Wait(5f);
				Assert.Equal(MainRoot.MainGameEventChangeReason.StartGame, run.Root.MainGameEventReason);
				// Again restarts the 8-s clock: after 5 s it is still between 6 and 8.
				Assert.InRange(run.Root.fMainGameTimer, 6f, 8f);
			}
		}
	}

	[Fact]
	public void ReleasingSpentItemsWritesOnlyTheirColumns()
	{
		using (GameRun run = new GameRun(online: true))
		{
			Db.Scalar("UPDATE SkillItemTableInfo SET GrenadeQuantity=3, StopWatchQuantity=2 WHERE UserID=@p0", run.Root.UserID);
			GameItemDataScript items = GameRun.Get<GameItemDataScript>("DataScriptObject");
			// Both release slots start empty at -1.
			Assert.Equal(new[] { -1, -1 }, items.ReleaseGameItem);
			items.ReleaseGameItem[0] = 1;
			items.ReleaseGameItemQuery();
			Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT StopWatchQuantity FROM SkillItemTableInfo WHERE UserID=@p0", run.Root.UserID)));
			// A second call writes nothing more, and the grenade column keeps its 3.
			items.ReleaseGameItemQuery();
			Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT GrenadeQuantity FROM SkillItemTableInfo WHERE UserID=@p0", run.Root.UserID)));
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
		}
	}
}
