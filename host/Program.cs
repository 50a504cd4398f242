// The program's start: builds the game's scenes and plays them with the commands typed on standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost host = new GameHost(Console.Out);
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Command(line)) break;
		return 0;
	}
}
