/*
 * Drives the prop and status-button scripts through the engine stub: builds objects, steps frames
 * with EngineHost, sends engine messages by hand, then checks what the stub recorded, such as
 * clips played, velocities, angles, light intensity and texture reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AtrezoTest : Escena
{
	[Fact]
	public void Atrezo_Totoro_Pelota_Espada_Luz_YEspejo()
	{
		totoro peluche = Crea<totoro>("totoro");
		peluche.gameObject.AddComponent<AudioSource>();
		peluche.gameObject.AddComponent<Rigidbody>();
		peluche.transform.position = new Vector3(1, 0, 0);
		GameObject pie = Objeto("Pie", typeof(Collider));
		pie.transform.position = new Vector3(-1, 0, 0);
		pelota bola = Objeto("Pelota", typeof(pelota)).GetComponent<pelota>();
		Rigidbody rb = bola.gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rotaespada espada = Objeto("Espada", typeof(rotaespada)).GetComponent<rotaespada>();
		Light luz = Objeto("Luz", typeof(Light), typeof(luzespada)).GetComponent<Light>();
		espejo espejo = Crea<espejo>("Camara");
		EngineHost.Frame();

		// The collision is delivered directly with SendMessage; exactly one clip, golpe, must have
		// played.
		peluche.SendMessage("OnCollisionEnter", new Collision(pie));
		Assert.Equal(new[] { peluche.golpe }, peluche.GetComponent<AudioSource>().played);
		// It falls, and below y=-1 is put back where it started.
		float minimo = 0, vueltas = 0;
		// Over 60 frames the lowest height and the frames spent back at (1, 0, 0) are tracked, so
		// both the fall and the reset are seen.
		for (int i = 0; i < 60; i++)
		{
			EngineHost.Frame();
			minimo = System.Math.Min(minimo, peluche.transform.position.y);
			if (peluche.transform.position == new Vector3(1, 0, 0)) vueltas++;
		}
		Assert.InRange(minimo, -1f, -0.8f);
		Assert.NotEqual(0, vueltas);

		bola.SendMessage("OnTriggerEnter", pie.GetComponent<Collider>());
		Assert.Equal(new Vector3(8, 0, 0), rb.velocity);
		bola.SendMessage("OnCollisionEnter", new Collision(pie));
		// Compared to three decimal places to allow for float rounding.
		Assert.Equal(48f, rb.velocity.x, 3);

		float giro = espada.transform.eulerAngles.z;
		EngineHost.Run(1f);
		// One second of running must turn the sword by 40 degrees about z, checked to one decimal
		// place.
		Assert.Equal(giro + 40f, espada.transform.eulerAngles.z, 1);
		Assert.InRange(luz.intensity, 4f, 5.8f);

		espejo.SendMessage("OnPostRender");
		var imagen = (Texture2D)espejo.Mat.mainTexture;
		Assert.Equal(1, imagen.applied);
		// 400 is half the stub's default Screen.width of 800.
		Assert.Equal(400f, imagen.lastRead.width);
	}

	[Fact]
	public void BotonDeEstado_MuestraElPorcentaje_AnilloBajoEl20_YVibraAlRecuperarEl30()
	{
		controlboton boton = Crea<controlboton>("BtnEstado");
		boton.gameObject.AddComponent<Button>();
		Text texto = Objeto("Texto", typeof(Text)).GetComponent<Text>();
		texto.transform.parent = boton.transform;
		boton.gameObject.AddComponent<AudioSource>();
		botonvibra vibra = boton.gameObject.AddComponent<botonvibra>();
		vibra.enabled = false;
		EngineHost.Frame();
		Assert.Equal("60%", texto.text);

		boton.SetInfo(15);
		EngineHost.Frame();
		Assert.Equal("15%", texto.text);
		Assert.True(boton.Aro.enabled);
		// At 30 the ring hides, the vibration clip plays once and botonvibra is enabled again.
		boton.SetInfo(30);
		Assert.False(boton.Aro.enabled);
		Assert.Equal(new[] { boton.SonidoVibra }, boton.GetComponent<AudioSource>().played);
		Assert.True(vibra.enabled);
		float mayor = 0;
		// The pulse must peak between 1.1 and 1.12 and be back below 1.1 after 100 frames.
		for (int i = 0; i < 100; i++) { EngineHost.Frame(); mayor = System.Math.Max(mayor, boton.transform.localScale.x); }
		Assert.InRange(mayor, 1.1f, 1.12f);
		Assert.True(boton.transform.localScale.x < 1.1f);
		EngineHost.Run(0.4f);
		Assert.False(vibra.enabled);
		EngineHost.Run(2f);
		Assert.False(texto.enabled);
	}
}
