/*
 * Loads the opening scene and checks two ways it reaches the main scene. A tap once the fade is
 * over shows the logo first; a tap at the house after the intro sends the character inside. In
 * both, the opening scene stays loaded until that step ends, and MainRoot then reports
 * MainSelectScene.
 */
using UnityEngine;
using Xunit;

public class OpeningTests
{
	[Fact]
	public void TapAfterTheFadeShowsTheLogoAndLoadsTheMainScene()
	{
		using (GameRun run = new GameRun(scene: "OpeningScene"))
		{
			OpeningLoading loading = GameRun.Get<OpeningLoading>("LoadingObject");
			// A tap during the fade is ignored: the logo flag stays false and the black sprite
			// still covers the screen.
			run.Host.Command("tap 400 240");
			Assert.False(loading.bLogoImage);
			Assert.Contains("sprite BlackSprite: Black", run.Host.Screen());

			run.Wait(1f);
			Input.Tap(400, 240);
			// Gives the logo up to five host steps to appear after the tap.
			for (int i = 0; i < 5 && !loading.LogoSprite.enabled; i++) run.Wait(GameHost.Step);
			Assert.Contains("sprite LogoSprite: Logo", run.Host.Screen());
			Assert.Equal("OpeningScene", Application.loadedLevelName);

			run.Wait(1f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
			// The run's output lists both scene loads in order.
			Assert.Contains("scene: OpeningScene\nscene: MainScene", run.Output.ToString().Replace("\r", ""));
		}
	}

	[Fact]
	public void TapAtTheHouseOpensTheDoorAndTheWalkInsideLoadsTheMainScene()
	{
		using (GameRun run = new GameRun(scene: "OpeningScene"))
		{
			run.Wait(10f);
			OpeningLoading loading = GameRun.Get<OpeningLoading>("LoadingObject");
			OpeningCharacter character = GameRun.Get<OpeningCharacter>("OpeningCharacter");
			// After 10 seconds the logo path is cancelled and the crow is gone, leaving its wing
			// sound clip.
			Assert.True(loading.bLoadCancel);
			Assert.Null(GameObject.Find("Crow"));
			Assert.Equal("CrowWing", GameRun.Get<AudioSource>("CrowWingSound").clip.name);

			run.Host.Command("tap 400 240");
			run.Wait(5f);
			Assert.True(character.bInHouse);
			Assert.False(loading.bLogoImage);
			Assert.Equal("OpeningScene", Application.loadedLevelName);

			run.Wait(3f);
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, run.Root.MainSceneEventReason);
		}
	}
}
