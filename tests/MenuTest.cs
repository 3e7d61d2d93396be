/*
 * Exercises the start menu: the constructor builds the music, the ad object and the menu with a
 * transparent PanelOscuro. Each test runs a frame so the menu restores saved settings, then drives
 * buttons, toggles or Escape and reads back the fade, the loaded level, URLs and shown ads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTest : Escena
{
	readonly menuini menu;
	readonly AudioSource musica;
	readonly Menu publi;

	public MenuTest()
	{
		musica = Objeto("MusicaFondo", typeof(AudioSource)).GetComponent<AudioSource>();
		publi = Objeto("publicidadadmob", typeof(Menu)).GetComponent<Menu>();
		menu = Crea<menuini>("Canvas");
		menu.gameObject.AddComponent<AudioSource>();
		// Alpha starts at 0 so Oscuro can show the fade to 0.75 and back.
		menu.PanelOscuro.AddComponent<Image>().color = new Color(0, 0, 0, 0);
	}

	Color Oscuro { get { return menu.PanelOscuro.GetComponent<Image>().color; } }

	[Fact]
	public void Menu_RestauraAjustes_FundeElPanel_YJugarGuardaYCargaActionCheck()
	{
		PlayerPrefs.SetInt("Sonido", 1);
		PlayerPrefs.SetInt("MuestraPubli", 1);
		// Sonido 1 turns the menu's audio on, while the absent Musica key leaves the music muted
		// and its toggle off.
		EngineHost.Frame();
		Assert.True(menu.GetComponent<AudioSource>().enabled);
		Assert.True(menu.tSonido.isOn);
		Assert.True(musica.mute);
		Assert.False(menu.tMusica.isOn);

		menu.BtnOpciones();
		EngineHost.Run(3f);
		Assert.True(menu.PanelOpciones.activeSelf);
		Assert.Equal(0.75f, Oscuro.a, 2);
		menu.CierraOpciones();
		Assert.Equal(0f, Oscuro.a);
		Assert.Contains(menu.Beep, menu.GetComponent<AudioSource>().played);

		menu.tMusica.isOn = true;
		menu.MusicaOnOff();
		Assert.False(musica.mute);
		menu.BtnJugar();
		Assert.Equal(new[] { "MuestraCompleto" }, publi.shown);
		Assert.Equal(1, PlayerPrefs.GetInt("Musica"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sonido"));
		Assert.True(menu.Loading.activeSelf);
		Assert.Equal("ActionCheck", EngineHost.level);
	}

	[Fact]
	public void Escape_CierraOpcionesLuegoLaTiendaYLuegoSale()
	{
		EngineHost.Frame();
		menu.BtnTienda();
		menu.BtnOpciones();
		// Each Escape closes the top panel first, options and then the shop, and only then quits.
		EngineHost.Press(KeyCode.Escape);
		Assert.False(menu.PanelOpciones.activeSelf);
		Assert.True(menu.PanelTienda.activeSelf);
		EngineHost.Press(KeyCode.Escape);
		Assert.False(menu.PanelTienda.activeSelf);
		Assert.False(EngineHost.quit);
		EngineHost.Press(KeyCode.Escape);
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void AbreTiendaYCompraPx_ActuanUnaSolaVez()
	{
		PlayerPrefs.SetInt("AbreTienda", 1);
		PlayerPrefs.SetInt("CompraPx", 1);
		PlayerPrefs.SetInt("puntos", 1200);
		EngineHost.Run(1f);
		Assert.True(menu.PanelTienda.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AbreTienda"));
		// The pending purchase adds 50000 coins, taking 1200 to 51200, and both flags are cleared
		// so each acts once.
		Assert.Equal(51200, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(0, PlayerPrefs.GetInt("CompraPx"));
	}

	[Fact]
	public void SinSonidoNiPubli_ChatYConectaTresCargan_SinAnuncioNiPitido()
	{
		EngineHost.Frame();
		Assert.False(menu.GetComponent<AudioSource>().enabled);
		menu.BtnChat();
		Assert.Equal("chatmain", EngineHost.level);
		menu.BtnConectatres();
		Assert.Equal("conectatres", EngineHost.level);
		menu.BtnFacebook();
		menu.BtnRate();
		// Facebook and rating each open a URL.
		Assert.Equal(2, EngineHost.urls.Count);
		Assert.Empty(publi.shown);
		Assert.Empty(menu.GetComponent<AudioSource>().played);
	}
}
