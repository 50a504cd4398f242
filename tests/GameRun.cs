// Test helper: the game as the host starts it, in a fresh engine with its own data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameRun : IDisposable
{
	public readonly string DataPath;
	public readonly StringWriter Output = new StringWriter();
	public readonly GameHost Host;

	// Starts the game at the main scene (or the scene given); online when the test sets GAME_DB (see Db), offline otherwise.
	public GameRun(bool online = false, string device = null, string dataPath = null, string scene = "MainScene")
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", device ?? "test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DB", online ? Db.ConnectionString : null);
		Engine.Reset();
		Host = new GameHost(Output);
		Host.Start(scene);
	}

	public MainRoot Root { get { return Get<MainRoot>("MainRoot"); } }

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go.GetComponent<T>();
	}

	public void Click(string name) { Assert.True(Host.Command("click " + name), name); Assert.DoesNotContain("no such object: " + name, Output.ToString()); }
	public void Wait(float seconds) { Host.Run(seconds); }

	// Ends the run; a script error logged during it fails the test.
	public void Dispose()
	{
		string errors = string.Join("\n", Engine.Errors);
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
		Assert.True(errors == "", "script errors:\n" + errors);
	}
}
