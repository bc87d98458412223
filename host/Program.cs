// The start: runs the game as a player does. Arguments: [--data DIR] [--lang LANGUAGE]
// [--resources DIR] [--device MODEL]; or TT_PLAYER_DATA, TT_LANGUAGE, TT_RESOURCES, TT_DEVICE.
// Commands are read from standard input (see Game).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("TT_PLAYER_DATA");
		string lang = Environment.GetEnvironmentVariable("TT_LANGUAGE");
		string resources = Environment.GetEnvironmentVariable("TT_RESOURCES");
		string device = Environment.GetEnvironmentVariable("TT_DEVICE");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--lang") lang = args[++i];
			else if (args[i] == "--resources") resources = args[++i];
			else if (args[i] == "--device") device = args[++i];
		}
		if (!string.IsNullOrEmpty(device)) SystemInfo.deviceModel = device;
		Game game = new Game(data, lang, string.IsNullOrEmpty(resources) ? null : resources);
		game.Boot();
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (!game.Command(line)) break;
		}
		EngineHost.Quit();
		return 0;
	}
}
