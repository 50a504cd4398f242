using System;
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
		MobManager mobs = GameRun.Get<MobManager>("Monster");
		mobs.GambleboxPrefabName = "GambleBox";
		mobs.GambleboxRarePrefabName = "GambleBoxRare";
		GameRun.Get<ProbHouseMain>("HouseAnimation").Rand = new System.Random(7);
		CharacterStateData cowboy = GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[0];
		cowboy.DefaultHealth = hp;
		cowboy.DefaultDamage = 20;
		cowboy.DefaultCriChance = 0;
		GameRun.Get<PlayerManager>("Player").CreateCharacter();
		run.Root.SetStartGame(0);
		run.Wait(5.2f);
		Assert.Equal(MainRoot.MainGameEventChangeReason.StartGame, run.Root.MainGameEventReason);
		return run;
	}

	static T[] Alive<T>() where T : Component
	{
		return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>())
			.Where(c => c != null && !(c is MobAnimation && ((MobAnimation)(object)c).MonsterHP <= 0)).ToArray();
	}

	// The first living mob of that kind out of a house.
	static T Next<T>(GameRun run) where T : Component
	{
		for (int i = 0; i < 40 && Alive<T>().Length == 0; i++) run.Wait(0.25f);
		Assert.NotEmpty(Alive<T>());
		return Alive<T>()[0];
	}

	// A tap on the object as a player makes it: turning the view with the HUD arrows first when it is out of view.
	static void Tap(GameRun run, Component target)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.TransformPoint(target.GetComponent<BoxCollider>().center));
		if (p.z <= 0 || p.x < 0 || p.x > Screen.width)
		{
			Vector3 w = target.transform.position;
			string arrow = Math.Atan2(w.x, w.z) * 180 / Math.PI > GameRun.Get<CameraAroundRotate>("MainRoot").x ? "RightButtonSprite" : "LeftButtonSprite";
			run.Host.Command("press " + arrow);
			run.Host.Command("release " + arrow);
			p = Camera.main.WorldToScreenPoint(target.transform.TransformPoint(target.GetComponent<BoxCollider>().center));
		}
		run.Host.Command("tap " + (int)p.x + " " + (int)p.y);
		run.Wait(0.4f);
	}

	static void Kill(GameRun run, MobAnimation mob)
	{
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
			Assert.Equal(60f, view.x);
			Assert.Equal(60f, GameObject.Find("MainRoot").transform.eulerAngles.y, 2);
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
			MobAnimation zombie = Next<MobAnimation>(run);
			int house = int.Parse(zombie.transform.parent.tag.Substring(3));
			ProbHouseMain houses = GameRun.Get<ProbHouseMain>("HouseAnimation");
			Assert.Contains(houses.OpenHouseDataList, h => h.OpenHouseNumber == house && h.OpenImage);
			Tap(run, zombie);
			Assert.Equal(10f, zombie.MonsterHP);
			Tap(run, zombie);
			Assert.True(zombie.AnimationComponent.IsPlaying("Die"));
			Assert.False(zombie.MonsterCollider.enabled);
			Assert.Equal(4, run.Root.LevelMonsterCount);
			Assert.Equal(10u, run.Root.CurrentLevelRewardGold);
			Assert.Equal(100u, run.Root.CurrentGameTotalScore);
			Assert.False(GameObject.Find("TargetSprite" + house).GetComponent<UISprite>().enabled);
			run.Wait(1.5f);
			Assert.True(zombie == null);
			Assert.DoesNotContain(houses.OpenHouseDataList, h => h.OpenHouseNumber == house);
		}
	}

	[Fact]
	public void TheLastKillOfANormalLevelWinsIt()
	{
		using (GameRun run = Play(l => l.LevelMonsterCount = 2))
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
			for (int i = 0; i < 60 && run.Root.CurrentCharacterHP == 25f; i++) run.Wait(0.5f);
			Assert.Equal(15f, run.Root.CurrentCharacterHP);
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
			run.Wait(3f);
			Assert.Equal(MainRoot.SceneEventChangeReason.FailedScene, run.Root.MainSceneEventReason);
			Assert.Equal("timeover_failed", GameObject.Find("FailedSprite").GetComponent<UISprite>().spriteName);
		}
	}
}
