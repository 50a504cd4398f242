/*
 * Starts the game with no server and checks the XML data file it creates, then the shop screen in
 * local mode as GuestPlayer with no money and the store music playing. The second test writes to
 * that file through ModifyXml, then starts another run on the same data path, which must read the
 * opened level and the changed options back.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartWithoutServerCreatesTheFileAndOpensTheShopInLocalMode()
	{
		using (GameRun run = new GameRun())
		{
			string file = Path.Combine(run.DataPath, "HVZ_dataScript.xml");
			Assert.True(File.Exists(file));
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			Assert.Equal("1", doc.SelectSingleNode("/root/Level/OpenLevel0").InnerText);
			Assert.Equal("0", doc.SelectSingleNode("/root/Level/OpenLevel1").InnerText);
			Assert.Equal("1", doc.SelectSingleNode("/root/GameOption/BGM").InnerText);

			MainRoot root = run.Root;
			Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, root.MainSceneEventReason);
			Assert.True(GameRun.Get<SqlTableEditor>("MainRoot").bLocalMode);
			Assert.False(root.ConnectDatabase);
			Assert.Equal("GuestPlayer", root.UserName);
			Assert.True(GameRun.Get<CharacterStateScript>("DataScriptObject").CharacterState[0].bCharacterPurchase);
			Assert.Equal(0u, root.TotalGold);
			Assert.Equal(0u, root.TotalCash);
			Assert.Equal("DRAVINIA_Store_Thema", root.audioSource.clip.name);
			Assert.True(root.audioSource.isPlaying);
			Assert.Contains("screen: MainSelectScene", run.Output.ToString());
		}
	}

	[Fact]
	public void LaterStartReadsLevelsAndOptionsFromTheFile()
	{
		string path;
		using (GameRun first = new GameRun())
		{
			path = first.DataPath;
			first.Root.ModifyXml("/root/Level", "OpenLevel3", 1);
			first.Root.ModifyXml("/root/GameOption", "FX", 0);
			// Engine.Reset runs while the first run is still open, and the second run is given the
			// first's data path, so it loads the file edited just above.
			Engine.Reset();
			using (GameRun again = new GameRun(dataPath: path))
			{
				Assert.True(again.Root.LevelDesign[3].OpenLevel);
				Assert.False(again.Root.LevelDesign[4].OpenLevel);
				GameOptionManager options = GameRun.Get<GameOptionManager>("MainRoot");
				Assert.False(options.FX_Play);
				Assert.True(options.BGM_Play);
			}
		}
	}
}
