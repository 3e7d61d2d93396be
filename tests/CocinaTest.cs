/*
 * Exercises the kitchen scene: the constructor builds the camera, music, the girl's animator and
 * the kitchen interface, Plato adds food items, and each test seeds PlayerPrefs, steps EngineHost
 * frames, clicks or keys, then checks PlayerPrefs, label texts, played clips and animator states.
 * The interface's static Comida and the PlayerPrefs keys are the shared state the assertions read
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CocinaTest : Escena
{
	readonly interfacecocina cocina;
	readonly Animator chica;

	public CocinaTest()
	{
		Objeto("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		Objeto("Musica", typeof(AudioSource));
		chica = Objeto("chicacocina", typeof(Animator), typeof(FaceUpdate)).GetComponent<Animator>();
		cocina = Crea<interfacecocina>("Interface");
		cocina.gameObject.AddComponent<AudioSource>();
		// Starting the vibration script disabled lets the second test see it switched on once food
		// reaches 100.
		cocina.ComidaInfo.gameObject.AddComponent<botonvibra>().enabled = false;
	}

	// A food item at the centre, turned to fly away from the camera.
	objetoinfla Plato(string nombre, float x = 0)
	{
		objetoinfla plato = Crea<objetoinfla>(nombre);
		plato.transform.position = new Vector3(x, 0, 0);
		plato.transform.rotation = Quaternion.Euler(0, 180, 0);
		// The collider lets a click at the centre hit the plate, and the audio source records its
		// refusal sound; the child Canvas is what the first test watches being hidden while the
		// food is eaten.
		plato.gameObject.AddComponent<Collider>();
		plato.gameObject.AddComponent<AudioSource>();
		Objeto("Canvas", typeof(Canvas)).transform.parent = plato.transform;
		return plato;
	}

	[Fact]
	public void Cocina_CompraConMonedas_DaDeComerAlTocar_RechazaLlena_YEscapeGuarda()
	{
		PlayerPrefs.SetInt("puntos", 600);
		PlayerPrefs.SetInt("Comida", 60);
		PlayerPrefs.SetInt("Estado", 50);
		objetoinfla plato = Plato("Burguer");
		EngineHost.Frame();
		Assert.Equal("60", cocina.ComidaInfo.text);
		Assert.Equal("1", plato.Info.text);
		// Coins go from 600 to 100, so a burger costs 500, and the count goes from the shown 1 to
		// 2.
		cocina.CompraBurguer();
		Assert.Equal(100, PlayerPrefs.GetInt("puntos"));
		Assert.Equal("100", cocina.MonedasInfo.text);
		Assert.Equal(2, PlayerPrefs.GetInt("Burguer"));
		EngineHost.Run(6f);
		Assert.Equal("2", plato.Info.text);

		EngineHost.Click(centro);
		Assert.Equal(100, interfacecocina.Comida);
		Assert.Equal(55, PlayerPrefs.GetInt("Estado"));
		Assert.Equal(1, PlayerPrefs.GetInt("Burguer"));
		Assert.Contains(cocina.Comida100, cocina.GetComponent<AudioSource>().played);
		Assert.False(plato.GetComponentInChildren<Canvas>().enabled);
		EngineHost.Run(0.5f);
		Assert.Equal("Mastica", chica.state);
		EngineHost.Run(1f);
		Assert.Equal(Vector3.zero, plato.transform.position);
		Assert.True(plato.GetComponentInChildren<Canvas>().enabled);

		// With food already at 100, a second tap is refused: the girl jumps, NoJambre plays and no
		// burger is used.
		EngineHost.Click(centro);
		Assert.Equal("Salta", chica.state);
		Assert.Contains(plato.NoJambre, plato.GetComponent<AudioSource>().played);
		Assert.Equal(1, PlayerPrefs.GetInt("Burguer"));

		EngineHost.Press(KeyCode.Escape);
		Assert.Equal(100, PlayerPrefs.GetInt("Comida"));
		Assert.Equal("1", EngineHost.level);
	}

	[Fact]
	public void ValoresDeLaComida_TopesYCompraSinMonedas()
	{
		PlayerPrefs.SetInt("puntos", 80);
		PlayerPrefs.SetInt("Estado", 97);
		EngineHost.Frame();
		cocina.CompraLeche();
		Assert.Equal(80, PlayerPrefs.GetInt("puntos"));
		Assert.False(PlayerPrefs.HasKey("Leche"));
		Assert.Equal(new[] { cocina.CompraFail }, cocina.GetComponent<AudioSource>().played);

		// From Comida 0, a cake gives 35 and bread 10 more, while Estado 97 ends at 100.
		cocina.AjustaComida("Cake");
		Assert.Equal(100, PlayerPrefs.GetInt("Estado"));
		Assert.Equal(35, interfacecocina.Comida);
		cocina.AjustaComida("Pan");
		Assert.Equal(45, interfacecocina.Comida);
		cocina.AjustaComida("Crema");
		cocina.AjustaComida("Burguer");
		Assert.Equal(100, interfacecocina.Comida);
		Assert.True(cocina.ComidaInfo.GetComponent<botonvibra>().enabled);
	}

	[Fact]
	public void SoloElPlatoCentradoConExistencias_ReaccionaAlToque()
	{
		// A negative stock is shown as 0 and, like the off-centre milk plate at x 3, ignores taps.
		PlayerPrefs.SetInt("Galletas", -2);
		objetoinfla vacio = Plato("Galletas");
		objetoinfla lejos = Plato("Leche", 3);
		EngineHost.Frame();
		Assert.Equal("0", vacio.Info.text);
		EngineHost.Click(centro);
		EngineHost.Click(EngineHost.ScreenPoint(lejos.transform.position));
		Assert.Equal(0, interfacecocina.Comida);
		Assert.Equal(1, PlayerPrefs.GetInt("Leche"));
	}
}
