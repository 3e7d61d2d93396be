/*
 * Exercises the main creature: the constructor stores its look and birth date in PlayerPrefs, Nace
 * builds it and runs two frames, and the tests drive petting, baths, medicine, magic, jumps, the
 * chest lid and stat decay through EngineHost. Results are read from PlayerPrefs, button texts,
 * played clips and the server's player list.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CriaturaTest : Escena
{
	readonly GameServer servidor = Servidores.Limpio();
	bixoprincipal bixo;
	AudioSource sonido;
	static readonly string[] botones = { "BtnEstado", "BtnComida", "BtnBanyo", "BtnSuenyo" };
	// Three and a half days ago.
	readonly int nacimiento = (int)DateTimeOffset.UtcNow.AddDays(-3.5).ToUnixTimeSeconds();

	public CriaturaTest()
	{
		Objeto("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -30);
		Objeto("Particulas", typeof(ParticleSystem));
		Botones(botones);
		PlayerPrefs.SetString("ColorPiel", "RGBA(0.200, 0.400, 0.600, 1.000)");
		PlayerPrefs.SetInt("Aspecto", 110);
		PlayerPrefs.SetInt("Forma", 2);
		PlayerPrefs.SetInt("Piel", 4);
		PlayerPrefs.SetInt("SepOjos", 50);
		PlayerPrefs.SetInt("TamOjos", 95);
		PlayerPrefs.SetString("ColorOjo", "RGBA(0.1, 0.2, 0.3, 1)");
		PlayerPrefs.SetInt("Nacimiento", nacimiento);
		PlayerPrefs.SetInt("DiasVida", 3);
	}

	void Nace()
	{
		bixo = Crea<bixoprincipal>("criatura");
		bixo.transform.localScale = new Vector3(20, 20, 20);
		bixo.gameObject.AddComponent<Collider>();
		sonido = bixo.gameObject.AddComponent<AudioSource>();
		// Two materials are needed because the bath results are read from the second one.
		bixo.Meshgato.materials = new[] { new Material(), new Material() };
		EngineHost.Frame();
		EngineHost.Frame();
	}

	[Fact]
	public void Criatura_AspectoDelAdn_Estados_Caricias_Banio_Medicina_Magia_YGrabaEnLaNube()
	{
		Nace();
		// Forma 2 and Piel 4 pick those slots, and Aspecto 110 turns the scale of 20 set in Nace
		// into 22.
		Assert.Same(bixo.Aspectos[2], bixo.Meshgato.sharedMesh);
		Assert.Same(bixo.Pieles[4], bixo.Meshgato.material.mainTexture);
		Assert.Equal(0.4f, bixo.Meshgato.material.color.g, 3);
		Assert.Equal(22f, bixo.transform.localScale.x, 3);
		Assert.Equal("3", bixo.DiasVidaInfo.text);
		Assert.Equal(new[] { "60%", "63%", "62%", "61%" }, botones.Select(Boton));

		// With Panza set, holding the press for 1.2 s plays the purr and the touch sound and
		// raises the mood from 60% to 62%.
		bixo.anim.SetBool("Panza", true);
		EngineHost.MouseDown(centro);
		EngineHost.Run(1.2f);
		Assert.Equal(new[] { bixo.Ronron, bixo.RuidoToca }, sonido.played);
		Assert.Equal("62%", Boton("BtnEstado"));
		EngineHost.MouseUp(centro);
		EngineHost.Frame();
		Assert.False(GameObject.Find("Particulas").GetComponent<ParticleSystem>().enableEmission);

		// A bath sets dirt to 100 and sickness to 3 with the clean texture; at 99 the sick texture
		// shows, and two medicines bring sickness to 0.
		bixo.BanioTotal();
		Assert.Equal(100, PlayerPrefs.GetInt("Suciedad"));
		Assert.Equal(3, PlayerPrefs.GetInt("Enfermo"));
		Assert.Same(bixo.textLimpio, bixo.Meshgato.materials[1].mainTexture);
		bixoprincipal.Enfermo = 99;
		bixo.BanioTotal();
		Assert.Same(bixo.textEnfermo, bixo.Meshgato.materials[1].mainTexture);
		bixo.RecibeMedicina();
		bixo.RecibeMedicina();
		Assert.Equal(0, PlayerPrefs.GetInt("Enfermo"));
		bixo.RecibeMagia();
		Assert.Equal(new[] { "100%", "100%", "100%", "100%" }, botones.Select(Boton));

		// The saved record carries the device id, the stored skin string unchanged and the stats
		// as text.
		bixo.GrabaEnNube();
		var jugador = servidor.players.Single();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, jugador["cliente"]);
		Assert.Equal("RGBA(0.200, 0.400, 0.600, 1.000)", jugador["colorpiel"]);
		Assert.Equal(new[] { "100", "100", "110" }, new[] { jugador["estado"], jugador["suciedad"], jugador["aspecto"] });
	}

	[Fact]
	public void SinAdnGuardadoLaTomaAlAzar_YTrasDosDiasFueraBajanLosEstados()
	{
		// With only the birth date and one day of life kept, the look is random, so only a scale
		// range from 17 to 23 is checked.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Nacimiento", nacimiento);
		PlayerPrefs.SetInt("DiasVida", 1);
		Nace();
		Assert.InRange(bixo.transform.localScale.x, 17f, 23f);
		Assert.Equal(new[] { "50%", "20%", "20%", "30%" }, botones.Select(Boton));
		Assert.Equal(20, PlayerPrefs.GetInt("Comida"));
	}

	[Fact]
	public void Salto_Baul_YBajadaDeEstados()
	{
		PlayerPrefs.SetInt("Comida", 51);
		Nace();
		bixo.Tapa.transform.rotation = Quaternion.Euler(350, 0, 0);
		// The chest sits between the camera at z -30 and the creature at z 0, so clicks at the
		// centre in this test reach it.
		Objeto("Baul", typeof(Collider)).transform.position = new Vector3(0, 0, -15);

		bixo.Salta();
		EngineHost.Run(0.5f);
		Assert.Equal(5f, bixo.transform.position.y, 0);
		EngineHost.Run(0.9f);
		Assert.Equal(0f, bixo.transform.position.y);
		Assert.Equal(new[] { bixo.RuidoSalta, bixo.RuidoAterriza }, sonido.played);
		// At sickness 100 a jump is refused and plays no sound, leaving the count at two.
		bixoprincipal.Enfermo = 100;
		bixo.Salta();
		Assert.Equal(2, sonido.played.Count);

		EngineHost.Click(centro);
		EngineHost.Run(3f);
		Assert.InRange(bixo.Tapa.transform.eulerAngles.x, 299f, 300f);
		EngineHost.Click(centro);
		Assert.True(bixo.Tapa.transform.localRotation == Quaternion.identity);
		Assert.Equal(new[] { bixo.Ruidoabre, bixo.Ruidocierra }, sonido.played.Skip(2));

		Assert.Equal("51%", Boton("BtnComida"));
		EngineHost.Run(6f);
		Assert.Equal("50%", Boton("BtnComida"));
	}

	[Fact]
	public void AcariciarLaHaceActuar_UnaVezCadaDosSegundos()
	{
		Nace();
		EngineHost.MouseDown(centro);
		EngineHost.Run(1.9f);
		// A press held for 1.9 s must trigger exactly one action, counted as one animator state or
		// the Trepa flag, and one sound.
		int acciones = bixo.anim.states.Count + (bixo.anim.GetBool("Trepa") ? 1 : 0);
		Assert.Equal(1, acciones);
		Assert.Single(sonido.played);
	}
}
