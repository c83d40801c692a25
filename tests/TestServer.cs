using System;
using GameServer;
using UnityEngine;

/// <summary>The game's server stand-in, run in the test process on a free loopback port.</summary>
static class TestServer
{
	/// <summary>Starts a fresh server and points GAME_SERVER_URL at it, which the next Game.Launch reads.</summary>
	public static Server Start()
	{
		Server server = Server.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		return server;
	}

	/// <summary>What the server answers a form (name, value, ...) posted to path, as the game sends it.</summary>
	public static string Post(Server server, string path, params string[] fields)
	{
		WWWForm form = new WWWForm();
		for (int i = 0; i < fields.Length; i += 2) form.AddField(fields[i], fields[i + 1]);
		return new WWW(server.Url + path, form).text;
	}
}
