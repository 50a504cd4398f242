/*
 * Drives a fresh game run through the shop, the zombie theme and level 1-1 into live play, then
 * opens the pause menu in three ways: the pause button, an application pause and the Escape key.
 * Each test checks the scene reason MainRoot reports, the sprites the host screen lists, and
 * whether the game clock and monsters stand still or move. Helpers poll the run in short waits
 * until a monster appears or the hero loses health. Option values are read back from the XML data
 * file the run writes under its data path, and a second run on that same path checks they persist.
 * One test points GAME_DB at port 1 on the local host to raise a reconnect pop-up.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

// The pause menu and its options, over the first level as a new player reaches it: Play in the shop, the zombie
// theme, level 1-1, its help closed and the countdown waited out.
public class MenuTests
{
	static MainRoot.SceneEventChangeReason Scene(GameRun run) { return run.Root.MainSceneEventReason; }
	static bool Shows(GameRun run, string line) { return run.Host.Screen().Contains(line); }

	static GameRun InLevel(GameRun run)
	{
		// Fixes the seed of the HouseAnimation component's Rand so its draws repeat from run to
		// run.
		GameRun.Get<ProbHouseMain>("HouseAnimation").Rand = new System.Random(7);
		run.Click("PlayButton");
		run.Click("ThemaZombieSprite");
		run.Click("LevelSprite1");
		run.Wait(0.5f);
		// Level 1-1's help shows only when its design data asks for it, so the close click is
		// skipped otherwise; the 5-second wait that follows covers the countdown before the game
		// event turns to StartGame.
		if (run.Root.LevelDesign[0].ShowHelpEvent) run.Click("CloseSprite");
		run.Wait(5f);
		Assert.Equal(MainRoot.MainGameEventChangeReason.StartGame, run.Root.MainGameEventReason);
		return run;
	}

	/// <summary>
	/// Only active objects count, so monsters parked inactive under the preloading object are left
	/// out; Engine.Objects is read afresh on each call.
	/// </summary>
	static MobAnimation[] Mobs() { return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<MobAnimation>()).Where(m => m != null).ToArray(); }

	static MobAnimation FirstMob(GameRun run)
	{
		// Polls up to 40 times at 0.25 s, so a monster has 10 seconds of game time to appear
		// before the assert fails.
		for (int i = 0; i < 40 && Mobs().Length == 0; i++) run.Wait(0.25f);
		Assert.NotEmpty(Mobs());
		return Mobs()[0];
	}

	// Waits for a monster's blow on the hero; true when the phone vibrated for it.
	static bool HitVibrates(GameRun run)
	{
		float fHP = run.Root.CurrentCharacterHP;
		int nVibrate = Handheld.VibrateCount;
		// Up to 80 steps of 0.25 s, which is 20 seconds of game time, waiting for any drop in HP;
		// the assert fails if no blow landed.
		for (int i = 0; i < 80 && run.Root.CurrentCharacterHP == fHP; i++) run.Wait(0.25f);
		Assert.True(run.Root.CurrentCharacterHP < fHP);
		// The count is compared with the value taken before the wait, so vibrations from earlier
		// in the run do not count.
		return Handheld.VibrateCount > nVibrate;
	}

	static string Option(GameRun run, string name)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(run.DataPath, "HVZ_dataScript.xml"));
		// The value is read from the file on disk, so it shows the option was written out and not
		// only held in memory; a missing element gives a null node and throws here.
		return doc.SelectSingleNode("/root/GameOption/" + name).InnerText;
	}

	[Fact]
	public void PauseButtonStopsTheGameUnderTheMenuAndResumeGoesOnWhereItWas()
	{
		using (GameRun run = InLevel(new GameRun()))
		{
			MobAnimation zombie = FirstMob(run);
			run.Click("MainPauseSprite");
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));
			// The timer and the zombie's position are taken after the menu opens, and both must
			// stay the same through the 2-second wait.
			float fTimer = run.Root.fMainGameTimer;
			Vector3 at = zombie.transform.position;
			run.Wait(2f);
			Assert.Equal(fTimer, run.Root.fMainGameTimer);
			Assert.Equal(at, zombie.transform.position);
			Assert.True(Shows(run, "sprite ReturnGameSprite: UI_Menu_regame"));
			Assert.False(Shows(run, "sprite MainPauseSprite: pause"));

			run.Click("ReturnGameSprite");
			run.Wait(1.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, Scene(run));
			Assert.Null(GameObject.Find("ReturnGameSprite"));
			Assert.True(Shows(run, "sprite MainPauseSprite: pause"));
			// After 1.5 s of waiting the timer is lower by 0.5 to 1.5 s, so it counts down again
			// from where it stopped, less any time the return took before play went on.
			Assert.InRange(run.Root.fMainGameTimer, fTimer - 1.5f, fTimer - 0.5f);
			Assert.NotEqual(at, zombie.transform.position);
		}
	}

	[Fact]
	public void PhonePausingOpensTheMenuAndLevelListLeavesTheLevelForTheLevelScreen()
	{
		using (GameRun run = InLevel(new GameRun()))
		{
			FirstMob(run);
			// The application pause switches to the menu at once, with no wait, and resuming the
			// application leaves the menu open for the next click.
			Engine.SendApplicationPause(true);
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));
			Engine.SendApplicationPause(false);
			run.Wait(1f);

			run.Click("ReturnLevelSprite");
			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, Scene(run));
			Assert.Equal(MainRoot.MainGameEventChangeReason.None, run.Root.MainGameEventReason);
			// Back on the level screen, level 1 gets its sprite again; no monster stays active or
			// preloaded, the player character remains, and the music is the store theme.
			Assert.Equal("lev_back_800", GameRun.Get<UISprite>("LevelSprite1").spriteName);
			foreach (string name in new[] { "ReturnLevelSprite", "MainPauseSprite", "StartCountSprite" })
				Assert.Null(GameObject.Find(name));
			Assert.Empty(Mobs());
			Assert.Empty(GameObject.Find("PreLoadingObject").GetComponentsInChildren<MobAnimation>(true));
			Assert.NotNull(GameObject.Find("PC_Cowboy(Clone)"));
			Assert.Equal("DRAVINIA_Store_Thema", GameRun.Get<AudioSource>("MainRoot").clip.name);

			// The level plays again, and so does the menu, built anew.
			run.Click("LevelSprite1");
			// Allows 5.5 s for the countdown before the pause button is clicked.
			run.Wait(5.5f);
			run.Click("MainPauseSprite");
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));
			Assert.True(Shows(run, "sprite ReturnGameSprite: UI_Menu_regame"));
		}
	}

	[Fact]
	public void EscapeOpensTheMenuWhoseButtonsWaitForItToComeInAndShopLeavesTheLevelForTheShop()
	{
		using (GameRun run = InLevel(new GameRun()))
		{
			FirstMob(run);
			run.Host.Command("key Escape");
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));
			// This first click comes while the menu is still coming in, so it is ignored and the
			// scene is still MenuScene 1.5 s later; only the second click leaves.
			run.Click("ReturnShopSprite");
			run.Wait(1.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));

			run.Click("ReturnShopSprite");
			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, Scene(run));
			Assert.Equal(MainRoot.MainGameEventChangeReason.None, run.Root.MainGameEventReason);
			// Leaving by the shop opens the store tab and removes the player character, unlike
			// leaving by the level list.
			Assert.Equal(UISelectMainScene.MainSelectTab.KeyStoreTab, GameRun.Get<UISelectMainScene>("MainShopGUI").MainCurrentTab);
			Assert.True(Shows(run, "sprite PlayButton: play"));
			foreach (string name in new[] { "ReturnShopSprite", "MainPauseSprite", "PC_Cowboy(Clone)" })
				Assert.Null(GameObject.Find(name));
			Assert.Empty(Mobs());
		}
	}

	// Music, sound effects and vibration: each switch takes effect, is written to the data file and read at the next start.
	[Fact]
	public void OptionsSwitchMusicSoundAndVibrationAndTheNextStartReadsThemBack()
	{
		using (GameRun run = InLevel(new GameRun()))
		{
			// Vibration is on at the first start, so a hit vibrates before any option changes.
			Assert.True(HitVibrates(run));
			run.Click("MainPauseSprite");
			run.Wait(1f);
			// The option buttons exist once the menu is open, but the UI camera cannot reach them
			// until the option panel is opened.
			Assert.False(UICamera.Reaches(GameObject.Find("OptionBGMSprite")));
			run.Click("OptionMenuSprite");
			Assert.True(Shows(run, "sprite OptionBGMSprite: option_bgm"));
			Assert.False(Shows(run, "sprite SelectedBGMSprite: option_off"));

			// Each click turns one option off. Music off sets the MainRoot audio volume to 0, and
			// all three values are written as "0" to the data file.
			run.Click("OptionBGMSprite");
			run.Click("OptionFXSprite");
			run.Click("OptionVibSprite");
			GameOptionManager options = GameRun.Get<GameOptionManager>("MainRoot");
			Assert.False(options.BGM_Play || options.FX_Play || options.Vibration);
			Assert.Equal(0f, GameRun.Get<AudioSource>("MainRoot").volume);
			Assert.Equal(3, run.Host.Screen().Count(l => l.EndsWith(": option_off")));
			Assert.Equal(new[] { "0", "0", "0" }, new[] { Option(run, "BGM"), Option(run, "FX"), Option(run, "VIB") });

			AudioSource sound = GameRun.Get<AudioSource>("GUISound");
			// Clearing the clip first shows that closing the options plays no click sound while
			// sound effects are off.
			sound.clip = null;
			run.Click("OptionCloseButton");
			Assert.Null(sound.clip);
			Assert.False(Shows(run, "sprite OptionBGMSprite: option_bgm"));
			Assert.False(UICamera.Reaches(GameObject.Find("OptionBGMSprite")));
			run.Click("ReturnGameSprite");
			run.Wait(1f);
			Assert.False(HitVibrates(run));
			Assert.Equal(0f, GameRun.Get<AudioSource>("MainRoot").volume);

			// A second run on the same data path reads the saved options at start: the level music
			// clip is loaded but at volume 0. Turning all three back on sets the volume to 1,
			// plays the button click again and writes "1" for each.
			using (GameRun again = InLevel(new GameRun(dataPath: run.DataPath)))
			{
				options = GameRun.Get<GameOptionManager>("MainRoot");
				Assert.False(options.BGM_Play || options.FX_Play || options.Vibration);
				Assert.Equal("zombie_bgm", GameRun.Get<AudioSource>("MainRoot").clip.name);
				Assert.Equal(0f, GameRun.Get<AudioSource>("MainRoot").volume);
				again.Click("MainPauseSprite");
				again.Wait(1f);
				again.Click("OptionMenuSprite");
				Assert.Equal(3, again.Host.Screen().Count(l => l.EndsWith(": option_off")));
				again.Click("OptionBGMSprite");
				again.Click("OptionFXSprite");
				again.Click("OptionVibSprite");
				Assert.Equal(1f, GameRun.Get<AudioSource>("MainRoot").volume);
				Assert.Equal("Maingame_Button_Click", GameRun.Get<AudioSource>("GUISound").clip.name);
				Assert.Equal(new[] { "1", "1", "1" }, new[] { Option(again, "BGM"), Option(again, "FX"), Option(again, "VIB") });
				Assert.Equal(0, again.Host.Screen().Count(l => l.EndsWith(": option_off")));
			}
		}
	}

	// A reconnect pop-up opened by the menu's item write saves the menu as the scene to go back to;
	// resume must still return to the game.
	[Fact]
	public void ResumeAfterTheMenusReconnectPopupGoesBackToTheGame()
	{
		// online: true makes the menu's item write go to the database.
		using (GameRun run = InLevel(new GameRun(online: true)))
		{
			// A grenade in the first release slot gives the menu an item to write as it opens, and
			// pointing GAME_DB at port 1 makes that write fail, so the pause click ends on the
			// pop-up.
			GameRun.Get<GameItemDataScript>("DataScriptObject").ReleaseGameItem[0] = (int)GameItemDataScript.ItemCode.GRENADE;
			Environment.SetEnvironmentVariable("GAME_DB", "Server=127.0.0.1;Port=1;User ID=game;Password=game;Database=cynelor");
			run.Click("MainPauseSprite");
			Assert.Equal(MainRoot.SceneEventChangeReason.PopupEventScene, Scene(run));

			// Restores GAME_DB to the value Db read when the module started, so the retry after
			// the Yes click opens the menu.
			Environment.SetEnvironmentVariable("GAME_DB", Db.ConnectionString);
			run.Click("ReconnectYesButton");
			run.Wait(1.5f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, Scene(run));
			run.Click("ReturnGameSprite");
			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, Scene(run));
			Assert.Null(GameObject.Find("ReturnGameSprite"));
		}
	}
}
