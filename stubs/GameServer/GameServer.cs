// Stand-in for the game's servers, which can't be had: the chat server's apis/apichat.php
// (insertacliente, recuperaclientes, insertamsg, recuperamsg) and the pet backend's
// apis/criatura.php (grabajugador). It keeps clients, messages and players in memory and answers
// JSON arrays of objects with string values. It listens on loopback only; the game reaches it
// through the standard http_proxy setting, so requests come with absolute URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	readonly TcpListener listener;
	public readonly List<Dictionary<string, string>> clients = new List<Dictionary<string, string>>();
	public readonly List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
	public readonly List<Dictionary<string, string>> players = new List<Dictionary<string, string>>();

	public GameServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Accept);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Dispose() { listener.Stop(); }

	async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (request.Length < 2) return;
			var url = new Uri(new Uri("http://localhost/"), request[1]);
			// The chat keeps nicks and messages as the game sent them, escaped; it unescapes them where it shows them.
			string[] escaped = url.AbsolutePath == "/apis/apichat.php" ? new[] { "nombre", "mensaje" } : new string[0];
			byte[] body = Encoding.UTF8.GetBytes(Answer(url.AbsolutePath, Query(url.Query, escaped)));
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
				+ body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	static Dictionary<string, string> Query(string query, string[] escaped)
	{
		var q = new Dictionary<string, string>();
		foreach (string pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			string key = WebUtility.UrlDecode(kv[0]);
			q[key] = kv.Length < 2 ? "" : escaped.Contains(key) ? kv[1] : WebUtility.UrlDecode(kv[1]);
		}
		return q;
	}

	static string Get(Dictionary<string, string> q, string key) { return q.TryGetValue(key, out string v) ? v : ""; }

	string Answer(string path, Dictionary<string, string> q)
	{
		lock (this)
		{
			string action = path + "?" + Get(q, "accion");
			if (action == "/apis/apichat.php?insertacliente")
			{
				Dictionary<string, string> c = clients.Find(x => x["idtel"] == Get(q, "idtel"));
				if (c == null) clients.Add(c = new Dictionary<string, string>());
				foreach (string k in new[] { "nombre", "idtel", "fecha", "online", "lat", "lon", "lang" }) c[k] = Get(q, k);
				return Json(new[] { c });
			}
			if (action == "/apis/apichat.php?recuperaclientes")
				return Json(clients.Where(c => c["online"] == "1").Select(c => new Dictionary<string, string> { ["nombre"] = c["nombre"], ["idtel"] = c["idtel"] }));
			if (action == "/apis/apichat.php?insertamsg")
			{
				long.TryParse(Get(q, "fecha"), out long fecha);
				var m = new Dictionary<string, string>
				{
					["ID"] = (messages.Count + 1).ToString(), ["fecha"] = Get(q, "fecha"),
					["fechacad"] = DateTimeOffset.FromUnixTimeSeconds(fecha).ToString("dd/MM HH:mm"),
					["nombre"] = Get(q, "nombre"), ["msg"] = Get(q, "mensaje"), ["idtel"] = Get(q, "idtel"), ["destino"] = Get(q, "destino")
				};
				messages.Add(m);
				return Json(new[] { m });
			}
			if (action == "/apis/apichat.php?recuperamsg")
			{
				// Only messages newer than ultid, and only those to or from destino when it is given.
				int.TryParse(Get(q, "ultid"), out int ultid);
				return Json(messages.Where(m => int.Parse(m["ID"]) > ultid
					&& (!q.ContainsKey("destino") || m["destino"] == q["destino"] || m["idtel"] == q["destino"])));
			}
			if (action == "/apis/criatura.php?grabajugador")
			{
				Dictionary<string, string> p = players.Find(x => x["cliente"] == Get(q, "cliente"));
				if (p == null) players.Add(p = new Dictionary<string, string>());
				foreach (var kv in q.Where(kv => kv.Key != "accion")) p[kv.Key] = kv.Value;
				return Json(new[] { p });
			}
			return "[]";
		}
	}

	static string Json(IEnumerable<Dictionary<string, string>> rows) { return JsonSerializer.Serialize(rows.ToList()); }

	static void Main(string[] args)
	{
		var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
		Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Port + "; run the game with http_proxy=http://127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
