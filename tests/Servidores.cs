using System;

// The game's servers, started once on a free loopback port; the game's own URLs reach them
// through http_proxy, set in this test process only.
public static class Servidores
{
	static readonly GameServer servidor = Arranca();

	static GameServer Arranca()
	{
		var s = new GameServer(0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + s.Port);
		return s;
	}

	// The server, emptied.
	public static GameServer Limpio()
	{
		servidor.clients.Clear();
		servidor.messages.Clear();
		servidor.players.Clear();
		return servidor;
	}
}
