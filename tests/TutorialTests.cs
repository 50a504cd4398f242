using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Step = TutorialManager.TutorialEvent;

// The tutorial as a new player meets it: shop Play, the theme screen's tutorial button, the hint windows
// (a tap goes on), the practice rounds played with taps and the HUD, failures and their retries, the clear screen.
public class TutorialTests
{
	static TutorialManager Tutorial { get { return GameRun.Get<TutorialManager>("MainRoot"); } }

	static GameRun Start()
	{
		GameRun run = new GameRun();
		run.Click("PlayButton");
		run.Click("ThemaTutorialButton");
		Assert.Equal(MainRoot.SceneEventChangeReason.TutorialScene, run.Root.MainSceneEventReason);
		Assert.Equal(MainRoot.MainGameEventChangeReason.StartTutorialGame, run.Root.MainGameEventReason);
		run.Wait(1f);
		return run;
	}

	static void Shows(GameRun run, string line) { Assert.True(run.Host.Screen().Contains(line), line + " not in\n" + string.Join("\n", run.Host.Screen())); }

	// Runs frames until the tutorial reaches the step.
	static void Until(GameRun run, Step step, float seconds = 3f)
	{
		for (float t = 0; t < seconds && Tutorial.enTutorialEvent != step; t += 0.1f) run.Wait(0.1f);
		Assert.Equal(step, Tutorial.enTutorialEvent);
	}

	// A tap on the open hint window goes on to the next step, whose window opens.
	static void Next(GameRun run, Step step)
	{
		run.Host.Command("tap 400 240");
		Until(run, step);
		run.Wait(1f);
	}

	static string[] Targets(GameRun run, string tag) { return run.Host.Targets().Where(l => l.Contains("(" + tag + "):")).ToArray(); }

	// Taps at the first mob with the tag, as `show` lists it, until the step comes.
	static void TapUntil(GameRun run, string tag, Step step)
	{
		for (int i = 0; i < 8 && Tutorial.enTutorialEvent != step; i++)
		{
			string line = Targets(run, tag).FirstOrDefault();
			if (line != null) run.Host.Command("tap " + line.Substring(line.LastIndexOf(':') + 2));
			run.Wait(0.5f);
		}
		Until(run, step);
	}

	// The first round up to its kill step, the view turned right to the houses the hand points at.
	static void FirstRound(GameRun run)
	{
		Shows(run, "sprite CenterTextSprite: tu_font_01");
		Next(run, Step.TutorialDoor);
		Shows(run, "sprite LeftTextSprite: tu_font_02");
		Next(run, Step.TutorialOpenDoor);
		Shows(run, "sprite RightTextSprite: tu_font_03");
		Assert.Equal(new[] { "(MobMan)", "(MobZombie)", "(MobWoman)" }, run.Host.Targets().Select(l => l.Split(' ')[2].TrimEnd(':')));
		Assert.EndsWith("out of view, turn", Targets(run, "MobZombie")[0]);
		Next(run, Step.TutorialMoveButton);
		Shows(run, "sprite BottomRightTextSprite: tu_font_04");
		Shows(run, "sprite BottomRightHandSprite: tap_hand");
		Next(run, Step.TutorialMonsterKill);
		run.Host.Command("press RightButtonSprite");
		run.Host.Command("release RightButtonSprite");
		Shows(run, "sprite RightHandSprite: tap_hand");
		Assert.Single(Targets(run, "MobZombie"));
	}

	// The skill round up to its kill step: four zombies in view and the dynamite on the first slot.
	static void SkillRound(GameRun run)
	{
		Shows(run, "sprite RightTextSprite: tu_font_06");
		Assert.Equal(4, Targets(run, "MobZombie").Length);
		Assert.Equal(4, run.Root.LevelMonsterCount);
		Next(run, Step.TutorialSkillUse);
		Shows(run, "sprite BottomLeftTextSprite: tu_font_07");
		Shows(run, "sprite MainItemSlot1Sprite: item_dyna");
		run.Host.Command("tap 400 240");
		Until(run, Step.TutorialSkillUsedMonsterKill);
	}

	// The first round won, then the skill round up to its kill step.
	static void PlayToSkillRound(GameRun run)
	{
		FirstRound(run);
		TapUntil(run, "MobZombie", Step.TutorialMonsterKillSuccess);
		run.Wait(1f);
		Shows(run, "sprite BottomRightTextSprite: tu_font_05");
		Next(run, Step.TutorialAllOpenDoor);
		SkillRound(run);
	}

	static void PlayToClear(GameRun run)
	{
		PlayToSkillRound(run);
		run.Click("MainItemSlot1Sprite");
		Until(run, Step.TutorialSkillUsed);
		run.Wait(1.5f);
		Shows(run, "sprite BottomLeftTextSprite: tu_font_08");
		Shows(run, "sprite MainItemSlot1Sprite: item_off");
		Assert.Empty(run.Host.Targets());
		Next(run, Step.TutorialSkillUsedMonsterKillSuccess);
		Shows(run, "sprite CenterTextSprite: tu_font_09");
		Next(run, Step.TutorialSuccess);
		run.Wait(2f);
		foreach (string s in new[] { "TutorialClearSprite: mission_clear", "TutorialPauseSprite: UI_Pause_Black",
			"TutorialAgainSprite: UI_Success_level", "TutorialShopSprite: UI_Success_shop", "TutorialNextSprite: UI_Success_next" })
			Shows(run, "sprite " + s);
	}

	[Fact]
	public void TheTutorialIsPlayedToItsClearScreenAndNextStartsTheFirstLevel()
	{
		using (GameRun run = Start())
		{
			PlayToClear(run);
			run.Click("TutorialNextSprite");
			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, run.Root.MainSceneEventReason);
			Assert.Equal(MainRoot.MainGameEventChangeReason.StartWait, run.Root.MainGameEventReason);
			Assert.Equal(0, run.Root.nCurrentLevel);
			Assert.Null(GameObject.Find("TutorialClearSprite"));
			Shows(run, "sprite CloseSprite: close");
		}
	}

	[Fact]
	public void AFailedRoundIsPlayedAgainFromItsStart()
	{
		using (GameRun run = Start())
		{
			FirstRound(run);
			// The zombie walks up to the player untouched.
			Until(run, Step.TutorialFailed, 15f);
			run.Wait(1f);
			Shows(run, "sprite RightTextSprite: tu_font_failed_touch");
			Assert.Empty(run.Host.Targets());
			Next(run, Step.TutorialOpenDoor);
			Assert.Equal(0f, GameRun.Get<CameraAroundRotate>("MainRoot").x);
			Assert.Equal(run.Root.MaxCharacterHP, run.Root.CurrentCharacterHP);
			Shows(run, "sprite RightTextSprite: tu_font_03");
			Assert.Equal(3, run.Host.Targets().Count);
			Next(run, Step.TutorialMoveButton);
			Next(run, Step.TutorialMonsterKill);
			run.Host.Command("press RightButtonSprite");
			run.Host.Command("release RightButtonSprite");
			TapUntil(run, "MobZombie", Step.TutorialMonsterKillSuccess);
			run.Wait(1f);
			Next(run, Step.TutorialAllOpenDoor);
			SkillRound(run);
			// Five seconds go by without the dynamite.
			Until(run, Step.TutorialFailed, 6f);
			run.Wait(1f);
			Shows(run, "sprite RightTextSprite: tu_font_failed_item");
			Next(run, Step.TutorialAllOpenDoor);
			SkillRound(run);
			run.Click("MainItemSlot1Sprite");
			Until(run, Step.TutorialSkillUsed);
		}
	}

	[Theory]
	[InlineData("MobMan")]
	[InlineData("MobWoman")]
	public void KillingACivilianFailsTheRound(string civilian)
	{
		using (GameRun run = Start())
		{
			FirstRound(run);
			TapUntil(run, civilian, Step.TutorialNPCFailed);
			run.Wait(1f);
			Shows(run, "sprite RightTextSprite: tu_font_failed_NPC");
			Next(run, Step.TutorialOpenDoor);
			Assert.Equal(3, run.Host.Targets().Count);
		}
	}

	[Theory]
	[InlineData("key Escape", MainRoot.SceneEventChangeReason.LevelSelectScene)]
	[InlineData("click TutorialShopSprite", MainRoot.SceneEventChangeReason.MainSelectScene)]
	public void TheClearScreenLeadsToTheLevelListOrTheShop(string command, MainRoot.SceneEventChangeReason scene)
	{
		using (GameRun run = Start())
		{
			PlayToClear(run);
			run.Host.Command(command);
			run.Wait(1f);
			Assert.Equal(scene, run.Root.MainSceneEventReason);
			Assert.Equal(MainRoot.MainGameEventChangeReason.None, run.Root.MainGameEventReason);
			Assert.Null(GameObject.Find("TutorialClearSprite"));
			// The music faded out on the clear screen comes back with the store theme.
			Assert.Equal("DRAVINIA_Store_Thema", run.Root.audioSource.clip.name);
			Assert.Equal(1f, run.Root.audioSource.volume);
			if (scene == MainRoot.SceneEventChangeReason.MainSelectScene)
			{
				Shows(run, "sprite KeyTabButton: tab_key_on");
				Assert.Equal(0, GameObject.Find("Player").transform.childCount);
			}
		}
	}

	// Leaving through the pause menu, here in the skill round, drops the tutorial's page and disarms its failure
	// timer, so a second tutorial builds the page anew and waits at its first hint.
	[Fact]
	public void ATutorialLeftThroughThePauseMenuCanBeStartedAgain()
	{
		using (GameRun run = Start())
		{
			PlayToSkillRound(run);
			run.Host.Command("key Escape");
			Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, run.Root.MainSceneEventReason);
			run.Wait(1.5f);
			run.Click("ReturnLevelSprite");
			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.LevelSelectScene, run.Root.MainSceneEventReason);
			run.Click("LevelThemaSprite");
			run.Click("ThemaTutorialButton");
			run.Wait(1f);
			Shows(run, "sprite CenterTextSprite: tu_font_01");
			run.Wait(6f);
			Assert.Equal(Step.TutorialStart, Tutorial.enTutorialEvent);
		}
	}
}
