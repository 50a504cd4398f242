using System.Runtime.CompilerServices;

static class Init
{
	// Reads GAME_DB before any test changes it.
	[ModuleInitializer]
	internal static void Run() { System.GC.KeepAlive(Db.ConnectionString); }
}
