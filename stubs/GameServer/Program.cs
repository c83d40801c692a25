// Stand-in for the game's HTTP server: the start, on 127.0.0.1 at the port of the GAME_SERVER_PORT setting (9001 by default).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main()
		{
			string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			int port = string.IsNullOrEmpty(setting) ? 9001 : int.Parse(setting);
			Server server = Server.Start(port);
			server.Log = Console.Out;
			Console.WriteLine("Game server stand-in on " + server.Url + " (Ctrl+C ends it)");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
