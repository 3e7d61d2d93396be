/*
 * Exercises the pet room: the constructor places the camera, the character collider on the
 * screen's centre line, the particles, the ad object and the animated character with its poses,
 * animations and faces, and Abre builds the interface with its shop and panels. Tests seed
 * PlayerPrefs, call the room's buttons or hold the mouse, advance EngineHost time, and read button
 * texts, animator states, PlayerPrefs, active objects, shown ads and the loaded level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pet room: Interface with its buttons, shop, games panel, Xica and the ad manager.
public class SalaTest : Escena
{
	Interface sala;
	readonly Menu publi;
	readonly Animator chan;

	public SalaTest()
	{
		Objeto("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 1, -5);
		Objeto("MusicaFondo", typeof(AudioSource));
		Objeto("PartCorazones", typeof(ParticleSystem));
		// The camera at (0, 1, -5) looks straight at this collider, so presses at the centre reach
		// the character.
		Objeto("Character1_Reference", typeof(Collider)).transform.position = new Vector3(0, 1, 0);
		publi = Objeto("publicidadadmob", typeof(Menu)).GetComponent<Menu>();
		GameObject unitychan = Objeto("unitychan", typeof(Animator), typeof(IdleChanger), typeof(FaceUpdate));
		chan = unitychan.GetComponent<Animator>();
		unitychan.GetComponent<IdleChanger>().Poses = new[] { "POSE0", "POSE1" };
		unitychan.GetComponent<IdleChanger>().Animaciones = new[] { "ANIM0", "ANIM1" };
		unitychan.GetComponent<FaceUpdate>().Caras = new[] { "default", "smile" };
		Botones("BtnEstado", "BtnComida", "BtnSuenyo");
	}

	Interface Abre()
	{
		sala = Crea<Interface>("Interface");
		sala.gameObject.AddComponent<AudioSource>();
		// Rellena is called directly because AddComponent, unlike Crea, leaves the shop's public
		// fields empty.
		Rellena(sala.gameObject.AddComponent<tienda1>());
		sala.TiendaVis.AddComponent<CPanel>();
		sala.JuegosVis.AddComponent<CPanel>();
		// Every panel starts hidden so the tests can see each one being turned on.
		foreach (GameObject panel in new[] { sala.Loading, sala.TiendaVis, sala.JuegosVis, sala.PanelOscuro }) panel.SetActive(false);
		EngineHost.Frame();
		return sala;
	}

	[Fact]
	public void Sala_MuestraEstados_AcariciarSubeElAnimo_YSalirAndandoCargaLaCocina()
	{
		PlayerPrefs.SetInt("puntos", 340);
		Abre();
		EngineHost.Frame();
		Assert.Equal(new[] { "60%", "63%", "61%" }, new[] { Boton("BtnEstado"), Boton("BtnComida"), Boton("BtnSuenyo") });
		Assert.Equal("340", sala.tPuntos.text);

		EngineHost.MouseDown(centro);
		// Holding the press for 5 s turns the hearts on and raises the mood from 60% to 69%.
		EngineHost.Run(5f);
		Assert.True(GameObject.Find("PartCorazones").GetComponent<ParticleSystem>().enableEmission);
		EngineHost.MouseUp(centro);
		EngineHost.Frame();
		Assert.Equal("69%", Boton("BtnEstado"));

		// Walking out takes over half a second: the run starts first, and the kitchen loads by 1.1
		// s with the mood saved at 69.
		sala.CargaNivelCome();
		EngineHost.Run(0.5f);
		Assert.Equal("Corre", chan.state);
		Assert.Null(EngineHost.level);
		EngineHost.Run(0.6f);
		Assert.Equal("cocina", EngineHost.level);
		Assert.Equal(69, PlayerPrefs.GetInt("Estado"));
		Assert.Equal(new[] { "OcultaTodos" }, publi.shown);
	}

	[Fact]
	public void LosEstadosBajanCada10s_YLosBotonesSoloCambianEnMultiplosDe5()
	{
		PlayerPrefs.SetInt("Estado", 61);
		PlayerPrefs.SetInt("Suenio", 61);
		PlayerPrefs.SetInt("Comida", 57);
		Abre();
		EngineHost.Run(9.8f);
		Assert.Equal(new[] { "61%", "57%", "61%" }, new[] { Boton("BtnEstado"), Boton("BtnComida"), Boton("BtnSuenyo") });
		EngineHost.Run(0.5f);
		// 60.5, 56.78 and 60.8: mood and sleep land on 60, food on 56 keeps showing 57.
		Assert.Equal(new[] { "60%", "57%", "60%" }, new[] { Boton("BtnEstado"), Boton("BtnComida"), Boton("BtnSuenyo") });
		// At 30.3 s the mood still shows 60%, yet Salir stores 59, and food is saved as 56 though
		// its button kept 57%.
		EngineHost.Run(20f);
		Assert.Equal("60%", Boton("BtnEstado"));
		sala.Salir();
		Assert.Equal(new[] { 59, 56, 60 }, new[] { PlayerPrefs.GetInt("Estado"), PlayerPrefs.GetInt("Comida"), PlayerPrefs.GetInt("Suenio") });
	}

	[Fact]
	public void PeloOjosYFondo_CambianYSeGuardanConLaClaveQueSeLee()
	{
		Abre();
		sala.CambiaColorPelo(3);
		Assert.Same(sala.ColorPelo[3], sala.Pelo.mainTexture);
		Assert.Equal("PonFeliz", chan.state);

		sala.BtnPeloLargo();
		Assert.Equal(1, PlayerPrefs.GetInt("TipoPeloCorto"));
		Assert.True(sala.Pelucas[0].activeSelf);
		Assert.False(sala.Pelucas[10].activeSelf);
		sala.BtnPeloElfo();
		// Range 0 to 13 covers every slot, since Rellena fills each public array with 13 objects;
		// the elf hair leaves only slot 5 on.
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 13).Where(i => sala.Pelucas[i].activeSelf));
		Assert.False(sala.Flequillos[0].activeSelf);

		sala.PulsaBotonOjos();
		Assert.Same(sala.ColorDer[1], sala.OjoDer.mainTexture);
		// The eye view narrows the field of view to 13.8 and within 3 s brings the camera to a
		// height of 1.33.
		Assert.Equal(13.8f, Camera.main.fieldOfView);
		EngineHost.Run(3f);
		Assert.Equal(1.33f, Camera.main.transform.position.y, 3);
		sala.PulsaBotonPaisaje();
		Assert.Same(sala.FondoTxt[1], sala.Fondo.mainTexture);

		// Back in the room, without a level change in between.
		PlayerPrefs.SetInt("Fondo", 11);
		// Abre is called again with the saved keys still in PlayerPrefs, so the hair and
		// background are restored from them.
		Abre();
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 13).Where(i => sala.Pelucas[i].activeSelf));
		Assert.Equal(new[] { false, true, false }, sala.PaisajesObj.Take(3).Select(p => p.activeSelf));
	}

	[Fact]
	public void LaTienda_AbreConElSaldoYPausaLaSala_EscapeLaCierraYLuegoVaAIntroConAnuncio()
	{
		PlayerPrefs.SetInt("puntos", 777);
		PlayerPrefs.SetInt("Estado", 61);
		PlayerPrefs.SetInt("MuestraPubli", 1);
		Abre();
		sala.PulsaBotonTienda(true);
		Assert.True(sala.TiendaVis.activeSelf);
		Assert.True(sala.PanelOscuro.activeSelf);
		Assert.False(tienda1.Oculta);
		Assert.Equal("777", sala.GetComponent<tienda1>().Puntos.text);
		// With the shop open the room is paused: after 11 s the mood still reads 61%.
		EngineHost.Run(11f);
		Assert.Equal("61%", Boton("BtnEstado"));

		EngineHost.Press(KeyCode.Escape);
		Assert.False(sala.TiendaVis.activeSelf);
		Assert.True(tienda1.Oculta);
		Assert.Equal(new[] { "OcultaTodos", "MuestraBanner" }, publi.shown);
		// The second Escape leaves for intro after a second, with the full ad shown third.
		EngineHost.Press(KeyCode.Escape);
		EngineHost.Run(1f);
		Assert.Equal("intro", EngineHost.level);
		Assert.Equal("MuestraCompleto", publi.shown[2]);
	}

	[Fact]
	public void ElPanelDeJuegos_SeAbreYSeCierraConElBanner()
	{
		Abre();
		sala.PulsaJuegos();
		Assert.True(sala.JuegosVis.activeSelf);
		sala.PulsaJuegos();
		Assert.False(sala.JuegosVis.activeSelf);
		Assert.Equal(new[] { "OcultaTodos", "MuestraBanner" }, publi.shown);
	}

	[Fact]
	public void PosesAnimacionesYGestos_LleganAXica_ConLaEspadaEnLaMano()
	{
		PlayerPrefs.SetInt("Espada", 3);
		Abre();
		Assert.True(sala.Espada.activeSelf);
		// A pose moves the sword from Espada to Espada2, and the next pose brings it back.
		sala.PulsaBotonPoses();
		Assert.Equal("POSE1", chan.state);
		Assert.True(sala.Espada2.activeSelf);
		Assert.False(sala.Espada.activeSelf);
		sala.PulsaBotonAnima();
		sala.PulsaBotonPoses();
		sala.PulsaBotonGestos();
		Assert.Equal(new[] { "ANIM1", "POSE0", "smile" }, chan.states.Skip(1));
		Assert.True(sala.Espada.activeSelf);
	}

	[Fact]
	public void LosAccesorios_SeMuestranSegunSusClaves()
	{
		PlayerPrefs.SetInt("Gafas", 3);
		// The current-item keys count from 1: GafaActual 2 shows glasses slot 1 and VestidoActual
		// 4 shows clothes texture 3, while SombreroActual 5 shows no hat.
		PlayerPrefs.SetInt("GafaActual", 2);
		PlayerPrefs.SetInt("Sombreros", 3);
		PlayerPrefs.SetInt("SombreroActual", 5);
		// Falda 3 shows the bow instead of the skirt and jacket.
		PlayerPrefs.SetInt("Falda", 3);
		PlayerPrefs.SetInt("Orejas", 3);
		PlayerPrefs.SetInt("Mascara", 1);
		PlayerPrefs.SetInt("Vestidos", 3);
		PlayerPrefs.SetInt("VestidoActual", 4);
		Abre();
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 13).Where(i => sala.Gafas[i].activeSelf));
		Assert.DoesNotContain(sala.Sombreros, s => s.activeSelf);
		Assert.False(sala.Falda.activeSelf);
		Assert.True(sala.Lazo.activeSelf);
		Assert.False(sala.Chaquet.activeSelf);
		Assert.True(sala.Orejas.activeSelf);
		Assert.False(sala.Mascara.activeSelf);
		Assert.False(sala.totoro.activeSelf);
		Assert.Same(sala.TexturasRopa[3], sala.Ropa.mainTexture);
	}

	[Theory]
	[InlineData("CargaNivel", "Locomotion")]
	[InlineData("CargaNivelMemory", "juegoparejas")]
	[InlineData("CargaNivelDuerme", "habitacion")]
	[InlineData("CargaNivelRealidad", "realidad")]
	[InlineData("CargaNivelJump", "Jumpgame")]
	[InlineData("CargaNivelConecta", "conectatres")]
	public void CadaJuego_GuardaYCargaSuEscena_ConAnuncioSiToca(string boton, string nivel)
	{
		// Each button saves the mood, 60 here, plays a single Beep and loads its level within 1.1
		// s; Distinct and OrderBy make the ad check ignore repeats and order.
		PlayerPrefs.SetInt("MuestraPubli", 1);
		Abre();
		sala.SendMessage(boton);
		Assert.Equal(60, PlayerPrefs.GetInt("Estado"));
		EngineHost.Run(1.1f);
		Assert.Equal(nivel, EngineHost.level);
		Assert.Equal(new[] { "MuestraCompleto", "OcultaTodos" }, publi.shown.Distinct().OrderBy(s => s));
		Assert.Equal(sala.Beep, sala.GetComponent<AudioSource>().played.Single());
	}
}
