/*
 * Exercises the bedroom and camera background scenes: each test builds the interface with Crea,
 * steps EngineHost time or presses Escape, and checks label texts, PlayerPrefs, the webcam texture
 * and the loaded level.
 */
using UnityEngine;
using Xunit;

public class HabitacionYRealidadTest : Escena
{
	[Fact]
	public void Dormitorio_ElSuenioSubeHasta100_YEscapeLoGuardaYVuelve()
	{
		PlayerPrefs.SetInt("Suenio", 50);
		// Musica 0 is expected to leave the background music muted.
		PlayerPrefs.SetInt("Musica", 0);
		AudioSource musica = Objeto("Musica", typeof(AudioSource)).GetComponent<AudioSource>();
		InterfaceHabitacion cuarto = Crea<InterfaceHabitacion>("Interface");
		cuarto.gameObject.AddComponent<AudioSource>();
		// After 10.1 s sleep reads 58 from 50, and 60 s more take it to 100.
		EngineHost.Run(10.1f);
		Assert.True(musica.mute);
		Assert.Equal("58", cuarto.dormir.text);
		EngineHost.Run(60f);
		Assert.Equal("100", cuarto.dormir.text);
		EngineHost.Press(KeyCode.Escape);
		Assert.Equal(100, PlayerPrefs.GetInt("Suenio"));
		Assert.True(cuarto.PanelOscuro.activeSelf);
		Assert.Equal("1", EngineHost.level);
	}

	[Fact]
	public void Camara_SeVeEnElFondo_ConmutaEspejandoLaSegunda_YSalirLaApaga()
	{
		WebCamTexture.devices = new[] { new WebCamDevice("trasera"), new WebCamDevice("frontal") };
		transparente plano = Crea<transparente>("PlanoFondo");
		plano.gameObject.AddComponent<Renderer>();
		// This positive x scale of 2 is what switching to the second camera mirrors to -2 and
		// switching back restores.
		plano.transform.localScale = new Vector3(2, 1, 1);
		interfacerealidad salida = Crea<interfacerealidad>("Interface");
		salida.gameObject.AddComponent<AudioSource>();
		EngineHost.Frame();
		var camara = (WebCamTexture)plano.GetComponent<Renderer>().material.mainTexture;
		Assert.True(plano.BtnCamara.activeSelf);
		Assert.True(camara.isPlaying);

		plano.ConmutaCamara();
		Assert.Equal("frontal", camara.deviceName);
		Assert.Equal(-2f, plano.transform.localScale.x);
		plano.ConmutaCamara();
		Assert.Equal("trasera", camara.deviceName);
		Assert.Equal(2f, plano.transform.localScale.x);

		// Escape stops the webcam before loading level 1.
		EngineHost.Press(KeyCode.Escape);
		Assert.False(camara.isPlaying);
		Assert.Equal("1", EngineHost.level);
	}

	[Fact]
	public void ConUnaSolaCamara_NoHayBotonDeCambio()
	{
		WebCamTexture.devices = new[] { new WebCamDevice("trasera") };
		transparente plano = Crea<transparente>("PlanoFondo");
		plano.gameObject.AddComponent<Renderer>();
		EngineHost.Frame();
		Assert.False(plano.BtnCamara.activeSelf);
	}
}
