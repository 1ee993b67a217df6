// Stand-in for the game's server: the console start. Settings: a JSON file {"port": N, "tables": folder of the game tables} (default stubs/GameServer/settings.json, as the player takes player/settings.json) or --port N.
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string settingsPath = "stubs/GameServer/settings.json";
			int port = -1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
					port = int.Parse(args[++i]);
				else
					settingsPath = args[i];
			}
			JsonNode settings = JsonNode.Parse(File.ReadAllText(settingsPath));
			if (port < 0)
				port = (int)settings["port"];
			// The tables folder is taken from the settings file's own folder when relative.
			string tables = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(settingsPath)), (string)settings["tables"]));

			GameServerHost host = new GameServerHost();
			host.Start(port, tables);
			Console.WriteLine("GameServer listening on " + host.BaseUrl);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			host.Stop();
			return 0;
		}
	}
}
