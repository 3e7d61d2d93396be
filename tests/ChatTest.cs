/*
 * Runs the chat scripts entrachat and cuerpochat against a clean GameServer: a player enters under
 * a nick, sends and receives messages, handles a private request and leaves with Escape, while
 * Escribe posts as other players straight to the server and the test checks the server's records
 * and EngineHost's labels, buttons and level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTest : Escena
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own clean server.
	/// </summary>
	readonly GameServer servidor = Servidores.Limpio();
	readonly entrachat entrada;
	readonly cuerpochat chat;

	public ChatTest()
	{
		Objeto("publicidadadmob", typeof(Menu));
		entrada = Crea<entrachat>("Canvas");
		chat = Crea<cuerpochat>("Chat");
		chat.gameObject.AddComponent<AudioSource>();
		// The chat starts inactive and is reached through entrada.Chat.
		chat.gameObject.SetActive(false);
		entrada.Chat = chat.gameObject;
	}

	// Another player, from another device, through the same server, escaping as the game does.
	static void Escribe(string nombre, string texto, string destino = "")
	{
		// The server's reply must echo the escaped text as the first record's msg.
		Assert.Equal(WWW.EscapeURL(texto), new JSONObject(new WWW("http://chat-server.example/apis/apichat.php?accion=insertamsg&nombre=" + nombre
			+ "&mensaje=" + WWW.EscapeURL(texto) + "&idtel=device-" + nombre + "&fecha=1700000000&destino=" + destino).text)[0]["msg"].str);
	}

	void Entra()
	{
		entrada.nick.text = "Ana";
		entrada.BtnEntraChat();
		EngineHost.Run(3.5f);
	}

	[Fact]
	public void Chat_RegistraAlCliente_CargaMensajes_EnviaYRecibe_YEscapeDesconecta()
	{
		// Set before the first frame, so the saved name is what the nick field shows.
		PlayerPrefs.SetString("nombre", "Ana");
		EngineHost.Frame();
		Assert.Equal("Ana", entrada.nick.text);
		Escribe("Bea", "hola");
		Entra();
		Assert.Equal("Ana", PlayerPrefs.GetString("nombre"));
		Assert.Equal("Ana", servidor.clients.Single()["nombre"]);
		Assert.Equal("1", servidor.clients.Single()["online"]);
		Assert.False(chat.PanelCarga.activeSelf);
		Assert.Contains("hola", EngineHost.labels);
		Assert.Contains(EngineHost.labels, l => l.EndsWith(" Bea"));
		Assert.Equal(new[] { "Ana" }, EngineHost.buttons.Where(b => b == "Ana"));

		EngineHost.Type("2+2=4 :)");
		EngineHost.PressButton("IconoManda");
		EngineHost.Run(0.2f);
		// EscapeURL turns + into %2B, = into %3D, the space into + and : into %3A, leaving ), so
		// the server stores 2%2B2%3D4+%3A).
		Assert.Equal("2%2B2%3D4+%3A)", servidor.messages.Last()["msg"]);
		Assert.Contains("2+2=4 :)", EngineHost.labels);

		Escribe("Bea", "otra");
		chat.GetComponent<AudioSource>().played.Clear();
		EngineHost.Run(8f);
		Assert.Contains("otra", EngineHost.labels);
		Assert.Contains(chat.BeepRx, chat.GetComponent<AudioSource>().played);

		EngineHost.Press(KeyCode.Escape);
		EngineHost.Run(1.1f);
		Assert.Equal("0", servidor.clients.Single()["online"]);
		EngineHost.Run(1f);
		Assert.Equal("intro", EngineHost.level);
	}

	[Fact]
	public void UnaPeticionPrivada_AbreElPanel_AceptarLaSigueYRechazarVuelveAlPublico()
	{
		Entra();
		// Addressed to this device's id, the message is a private request to Ana.
		Escribe("Bea", "privado", SystemInfo.deviceUniqueIdentifier);
		EngineHost.Run(8f);
		Assert.True(chat.PanelPrivado.activeSelf);
		Assert.Equal("Bea", chat.NickPrivado.text);
		Assert.DoesNotContain("privado", EngineHost.labels);
		// Hidden behind the panel, the chat goes on loading: what comes meanwhile is added once.
		Escribe("Carla", "en publico");
		EngineHost.Run(16f);

		chat.AceptaPrivado();
		EngineHost.Type("solo para Bea");
		EngineHost.PressButton("IconoManda");
		Escribe("Bea", "respuesta", SystemInfo.deviceUniqueIdentifier);
		EngineHost.Run(8f);
		Assert.False(chat.PanelPrivado.activeSelf);
		// The reply goes to device-Bea, the id Escribe gives Bea.
		Assert.Equal("device-Bea", servidor.messages.Single(m => m["msg"] == "solo+para+Bea")["destino"]);
		Assert.Contains("solo para Bea", EngineHost.labels);
		Assert.Contains("respuesta", EngineHost.labels);
		Assert.DoesNotContain("en publico", EngineHost.labels);

		chat.NoAceptaPrivado();
		EngineHost.Frame();
		Assert.DoesNotContain("solo para Bea", EngineHost.labels);
		// After rejecting, the public view returns with the message that came meanwhile shown
		// exactly once.
		Assert.Single(EngineHost.labels, "en publico");
	}
}
