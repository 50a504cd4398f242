/*
 * Builds a fresh run, marks chosen level designs open by index, and jumps straight to the theme
 * screen. It then checks theme and level sprites, lock, label and star widgets, the shop and
 * Escape exits, and which game scene each level starts. Two tests follow a level through
 * preloading, help pages and the countdown into the game clock. The last checks the level design
 * table itself. Helpers find objects by name, so a missing object throws instead of failing an
 * assert.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Theme, level and wait screens. Each test enters the theme screen through MainRoot's scene event, as the
// shop's Play does.
public class ScreenTests
{
	static GameRun ThemeScreen(params int[] open)
	{
		GameRun run = new GameRun();
		// Index n is 9 × theme + level − 1, with zombie as theme 0 and mummy as theme 1; for
		// example, 12 is the mummy theme's fourth level.
		foreach (int n in open) run.Root.LevelDesign[n].OpenLevel = true;
		run.Root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);
		run.Wait(0.2f);
		return run;
	}

	static string Sprite(string name) { return GameRun.Get<UISprite>(name).spriteName; }
	static bool Shown(string name) { return GameObject.Find(name).GetComponent<UIWidget>().enabled; }
	static MainRoot.SceneEventChangeReason Scene(GameRun run) { return run.Root.MainSceneEventReason; }

	[Fact]
	public void ThemeScreenDrawsLockedThemesOffAndOpensTheLevelsOfTheThemePicked()
	{
		// Opening index 9, the mummy theme's first level, draws that theme on, while themes with
		// no open level keep their off sprites.
		using (GameRun run = ThemeScreen(9))
		{
			Assert.Equal("st_mummy_800", Sprite("ThemaMummySprite"));
			Assert.Equal("st_geugsi_off_800", Sprite("ThemaGuegsiSprite"));
			Assert.Equal("st_random_off_800", Sprite("ThemaRandomSprite"));
			run.Click("ThemaMummySprite");
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, Scene(run));
			Assert.Equal(UISelectThema.ThemaSceneList.MummyThema, GameRun.Get<UISelectThema>("SelectedThemaGUI").enSelectedThemaScene);
			Assert.Equal("st_mummy_800", Sprite("LevelThemaSprite"));
			Assert.Equal("lev_rush_800", Sprite("LevelSprite4"));
			Assert.Null(GameObject.Find("ThemaMummySprite"));
		}
	}

	[Fact]
	public void ShopButtonAndBackKeyLeaveTheThemeScreenForTheShop()
	{
		using (GameRun run = ThemeScreen())
		{
			run.Click("ThemaShopButton");
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, Scene(run));
			Assert.Equal(MainRoot.MainGameEventChangeReason.None, run.Root.MainGameEventReason);
			// Re-enters the theme screen to check the Escape key as a second way out.
			run.Root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);
			run.Host.Command("key Escape");
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, Scene(run));
			Assert.Null(GameObject.Find("ThemaShopButton"));
		}
	}

	[Fact]
	public void LevelScreenShowsKindLockLabelAndStarsAndStartsOnlyOpenLevels()
	{
		using (GameRun run = ThemeScreen(1, 2, 3))
		{
			// Two stars for index 1, level 1-2, show its second star but not its third; level 1-1
			// has none, so its first star is hidden.
			run.Root.GameStarCount[1] = 2;
			run.Click("ThemaZombieSprite");
			Assert.Equal("lev_back_800", Sprite("LevelSprite1"));
			Assert.Equal("lev_rush_4_800", Sprite("LevelSprite4"));
			Assert.Equal("lev_back_5_800", Sprite("LevelSprite5"));
			Assert.Equal("lev__boss_800", Sprite("LevelSprite9"));
			// Level 4 is open, so its lock is hidden, and as a rush level it shows no number
			// label; level 5 is closed and locked.
			Assert.False(Shown("LevelLock4"));
			Assert.True(Shown("LevelLock5"));
			Assert.Equal("1 - 2", GameRun.Get<UILabel>("LevelLabel2").text);
			Assert.False(Shown("LevelLabel4"));
			Assert.True(Shown("LevelStar2_2") && !Shown("LevelStar3_2") && !Shown("LevelStar1_1"));

			// A locked level plays the cancel sound and stays on the level screen.
			run.Click("LevelSprite5");
			Assert.Equal("CancelSound", GameRun.Get<GUISound>("GUISound").audioSource.clip.name);
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, Scene(run));

			run.Click("LevelThemaSprite");
			Assert.Equal(MainRoot.SceneEventChangeReason.ThemaSelectScene, Scene(run));
			run.Click("ThemaZombieSprite");
			run.Host.Command("key Escape");
			Assert.Equal(MainRoot.SceneEventChangeReason.ThemaSelectScene, Scene(run));
			run.Click("ThemaZombieSprite");
			run.Click("LevelShopButton");
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, Scene(run));

			run.Root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.ThemaSelectScene);
			run.Click("ThemaZombieSprite");
			run.Click("LevelSprite2");
			// Level 2 is index 1, and its design sets 12 monsters.
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, Scene(run));
			Assert.Equal(1, run.Root.nCurrentLevel);
			Assert.Equal(12, run.Root.LevelMonsterCount);
		}
	}

	[Fact]
	public void WaitScreenPreloadsTheBossLevelPagesItsHelpAndCountsDownToTheGame()
	{
		using (GameRun run = ThemeScreen(8))
		{
			run.Click("ThemaZombieSprite");
			run.Click("LevelSprite9");
			// Inactive children are included, because the preloaded prefabs sit under
			// PreLoadingObject without being active.
			string[] loaded = GameObject.Find("PreLoadingObject").GetComponentsInChildren<Transform>(true).Select(t => t.name).ToArray();
			foreach (string name in new[] { "BossZombie", "Zombie1", "Zombie2", "PoisonZombie", "NPCMan", "NPCWoman", "GambleBox", "GambleBoxRare" })
				Assert.Contains(name + "(Clone)", loaded);
			Assert.False(GameRun.Get<DRAVINIA_UIManager>("MainGUIObject").LoadingPanel.enabled);
			Assert.Equal("help_boss_01", Sprite("LevelHelpSprite"));
			// On the first help page Prev cannot be reached, and on the last page Next cannot.
			Assert.False(UICamera.Reaches(GameObject.Find("PrevSprite")));

			run.Click("NextSprite");
			Assert.Equal("help_boss_02", Sprite("LevelHelpSprite"));
			Assert.False(UICamera.Reaches(GameObject.Find("NextSprite")));
			run.Click("PrevSprite");
			Assert.Equal("help_boss_01", Sprite("LevelHelpSprite"));
			// Six seconds with the help open leave the game in StartWait; the countdown waits for
			// the help to close.
			run.Wait(6f);
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartWait, run.Root.MainGameEventReason);

			run.Click("CloseSprite");
			Assert.False(Shown("LevelHelpSprite"));
			Assert.Equal("boss_q_k", Sprite("GameSelectedLevelThemaSprite"));
			Assert.Equal("boss", Sprite("GameSelectedLevelSprite"));
			run.Wait(1.2f);
			Assert.Equal("UI_StartNumber03", Sprite("StartCountSprite"));
			Assert.False(Shown("GameSelectedLevelSprite"));
			run.Wait(3.8f);
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartGame, run.Root.MainGameEventReason);
			Assert.False(Shown("StartCountSprite"));
			run.Wait(2f);
			// The boss level clock counts down: two seconds into play it reads between 87 and
			// 88.5.
			Assert.InRange(run.Root.fMainGameTimer, 87f, 88.5f);
		}
	}

	[Fact]
	public void RushLevelWithoutHelpCountsDownAtOnceAndItsClockCountsUp()
	{
		using (GameRun run = ThemeScreen(12))
		{
			run.Click("ThemaMummySprite");
			run.Click("LevelSprite4");
			// A rush level enters its own scene and has no help, so the countdown starts without a
			// close click.
			Assert.Equal(MainRoot.SceneEventChangeReason.RushMainGameScene, Scene(run));
			Assert.False(run.Root.LevelDesign[12].ShowHelpEvent);
			Assert.False(Shown("CloseSprite"));
			Assert.Equal("rush_q_k", Sprite("GameSelectedLevelThemaSprite"));
			run.Wait(5f);
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartRushGame, run.Root.MainGameEventReason);
			run.Wait(2f);
			// The rush clock counts up from zero, reading about 2 after two seconds of play.
			Assert.InRange(run.Root.fMainGameTimer, 1.5f, 2.5f);
		}
	}

	// Every level names prefabs that exist, and each theme holds one boss, one rush and one bonus level.
	[Fact]
	public void LevelDesignNamesExistingMonstersAndOneBossRushAndBonusPerTheme()
	{
		using (GameRun run = new GameRun())
		{
			LevelDesignData[] levels = run.Root.LevelDesign;
			// 45 designs make five themes of nine levels each.
			Assert.Equal(45, levels.Length);
			for (int n = 0; n < 45; n++)
			{
				LevelDesignData d = levels[n];
				// A level is a boss level exactly when it names a boss prefab.
				Assert.Equal(d.BossMonster, d.BossMobPrefabName.Length > 0);
				Assert.True(d.MobPrefabName.Length > 0 && d.NPCManPrefabName.Length > 0 && d.NPCWomanPrefabName.Length > 0, "level " + n);
				// Empty names are skipped, so the empty boss name of a non-boss level is not
				// loaded.
				foreach (string name in d.MobPrefabName.Concat(d.NPCManPrefabName).Concat(d.NPCWomanPrefabName).Append(d.BossMobPrefabName).Where(s => s != ""))
					Assert.True(Resources.Load("Prefabs/Monster/" + name) != null, "level " + n + ": " + name);
				// Every level that is not a boss, rush or bonus level has a time attack timer of
				// at least 60.
				Assert.True(d.BossMonster || d.RushGameMode || d.BonusGameMode || d.TimeAttackTimer >= 60, "level " + n);
			}
			for (int t = 0; t < 5; t++)
			{
				// Theme t covers indexes 9t to 9t + 8; for example, t = 1 takes 9 to 17.
				LevelDesignData[] theme = levels.Skip(9 * t).Take(9).ToArray();
				Assert.Equal(1, theme.Count(d => d.BossMonster));
				Assert.Equal(1, theme.Count(d => d.RushGameMode));
				Assert.Equal(1, theme.Count(d => d.BonusGameMode));
			}
		}
	}
}
