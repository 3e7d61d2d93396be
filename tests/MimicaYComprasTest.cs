/*
 * Exercises voice mimicry, in-app purchases and the rewarded ad button: objects are built with
 * Objeto and Crea, EngineHost time is advanced, and the tests check microphone and audio state,
 * face states, PlayerPrefs, the EngineHost log and the banner.
 */
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

public class MimicaYComprasTest : Escena
{
	[Fact]
	public void Mimica_GrabaCallaLaMusica_RepiteConVozAguda_YA5sLoRestaura()
	{
		Microphone.devices = new[] { "USB Microphone" };
		AudioSource musica = Objeto("MusicaFondo", typeof(AudioSource)).GetComponent<AudioSource>();
		AudioSource sala = Objeto("Interface", typeof(AudioSource)).GetComponent<AudioSource>();
		GameObject chan = Objeto("unitychan", typeof(Animator), typeof(FaceUpdate));
		chan.GetComponent<FaceUpdate>().Caras = new[] { "default", "a", "o" };
		MicroControl micro = Crea<MicroControl>("Micro");
		AudioSource voz = micro.gameObject.AddComponent<AudioSource>();
		// Muting the music before recording lets the test see that it stays muted afterwards while
		// the room is unmuted.
		musica.mute = true;
		EngineHost.Run(1f);

		micro.Graba();
		Assert.True(micro.GrabandoImg.activeSelf);
		Assert.True(musica.mute && sala.mute);
		Assert.True(Microphone.IsRecording(null));
		Assert.True(voz.isPlaying);
		// While recording, the voice source plays at volume 0.05 and the girl listens.
		Assert.Equal(0.05f, voz.volume);
		Assert.Equal("Escucha", chan.GetComponent<Animator>().state);
		EngineHost.Run(2.1f);
		micro.Graba();
		Assert.False(micro.GrabandoImg.activeSelf);
		// 1.5 s after the second Graba the recording plays back at full volume with a pitch
		// between 1.2 and 1.25, followed by the faces a, o and default.
		EngineHost.Run(1.5f);
		Assert.Equal(1f, voz.volume);
		Assert.InRange(voz.pitch, 1.2f, 1.25f);
		Assert.Equal(new[] { "a", "o", "default" }, chan.GetComponent<Animator>().states.Skip(1).Take(3));
		// 5.1 s after the first Graba (2.1 + 1.5 + 1.5), playback and recording have stopped and
		// only one clip was played.
		EngineHost.Run(1.5f);
		Assert.False(voz.isPlaying);
		Assert.False(Microphone.IsRecording(null));
		Assert.True(musica.mute);
		Assert.False(sala.mute);
		Assert.Equal("default", chan.GetComponent<Animator>().state);
		Assert.Single(voz.played);
	}

	[Fact]
	public void Compras_ConectanYPiden_SinPagoNoSeAcredita_YUnaCompraHechaLaMarca()
	{
		Menu publi = Objeto("publicidadadmob", typeof(Menu)).GetComponent<Menu>();
		OpenIABTest tienda = Crea<OpenIABTest>("Tienda");
		EngineHost.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
		tienda.CompraPx();
		tienda.CompraPremium();
		Assert.Contains(EngineHost.log, l => l == "billingSupportedEvent");
		// Without a paid result both requests fail, so nothing is credited and ads stay on.
		Assert.Equal(2, EngineHost.log.Count(l => l.StartsWith("purchaseFailedEvent")));
		Assert.Equal(0, PlayerPrefs.GetInt("CompraPx"));
		Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));

		// A purchase that the store reports as paid.
		tienda.SendMessage("purchaseSucceededEvent", Purchase.CreateFromSku("no_ads"));
		Assert.Equal(1, PlayerPrefs.GetInt("CompraPx"));
		Assert.Equal(0, PlayerPrefs.GetInt("MuestraPubli"));
		Assert.False(publi.bannerVisible);
	}

	[Fact]
	public void AnuncioConPremio_Da95Puntos_ElMensajeDura5sYSuenaLaCaja()
	{
		PlayV4VCAdButton boton = Crea<PlayV4VCAdButton>("BotonAds");
		boton.gameObject.AddComponent<AudioSource>();
		EngineHost.Frame();
		Assert.False(boton.InfoPuntos.activeSelf);
		boton.SendMessage("OnMouseUp");
		Assert.Equal(95, PlayerPrefs.GetInt("puntos"));
		Assert.True(boton.InfoPuntos.activeSelf);
		Assert.Equal(new[] { boton.Cash }, boton.GetComponent<AudioSource>().played);
		// The message is still shown at 4.9 s and is gone by 5.1 s.
		EngineHost.Run(4.9f);
		Assert.True(boton.InfoPuntos.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(boton.InfoPuntos.activeSelf);
	}
}
