// Stand-in for the game's server: the console start. Settings: a JSON file {"port": N} (default settings.json beside the program) or --port N.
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
			string settingsPath = Path.Combine(AppContext.BaseDirectory, "settings.json");
			int port = -1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
					port = int.Parse(args[++i]);
				else
					settingsPath = args[i];
			}
			if (port < 0)
			{
				JsonNode settings = JsonNode.Parse(File.ReadAllText(settingsPath));
				port = (int)settings["port"];
			}

			GameServerHost host = new GameServerHost();
			host.Start(port);
			Console.WriteLine("GameServer listening on " + host.BaseUrl);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			host.Stop();
			return 0;
		}
	}
}
