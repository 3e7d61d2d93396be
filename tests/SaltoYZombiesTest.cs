/*
 * Unit tests that build scene objects, advance simulated time with EngineHost frames and seconds,
 * and assert on the resulting state. They cover the player jumping on collision and moving with
 * device tilt, a platform swinging about the origin, a bird leaving the scene, and zombies
 * spawning, dying from clicks and respawning.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaltoYZombiesTest : Escena
{
	[Fact]
	public void Salto_UnChoqueHaceSaltar_AlCaerAterriza_YLaInclinacionMueveDentroDe6()
	{
		Playermovement jugador = Crea<Playermovement>("Player");
		jugador.gameObject.AddComponent<AudioSource>();
		Rigidbody cuerpo = jugador.gameObject.AddComponent<Rigidbody>();
		EngineHost.Frame();
		// The collision arrives between frames, so the jump velocity is checked only after the
		// next frame.
		jugador.SendMessage("OnCollisionEnter", new Collision(new GameObject("Plataforma")));
		Assert.Equal("Salta", jugador.anim.state);
		Assert.Equal(new[] { jugador.Salta }, jugador.GetComponent<AudioSource>().played);
		EngineHost.Frame();
		Assert.True(cuerpo.velocity.y > 10);
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { "Salta", "Aterriza" }, jugador.anim.states);

		Input.acceleration = new Vector3(1, 0, 0);
		EngineHost.Run(1f);
		// One second of full tilt gives about 5 units (to one decimal), and a second one gives
		// exactly 6, so movement stops at 6.
		Assert.Equal(5f, jugador.transform.position.x, 1);
		EngineHost.Run(1f);
		Assert.Equal(6f, jugador.transform.position.x);
	}

	[Fact]
	public void PlataformasYPajaros_VanYVienenOSeVan()
	{
		plataformamueve plataforma = Crea<plataformamueve>("Plataforma");
		pajarovuela pajaro = Crea<pajarovuela>("Pajaro");
		float minimo = 0, maximo = 0;
		// Over 600 frames the platform must reach both ends, about ±3, without passing 3.1.
		for (int i = 0; i < 600; i++)
		{
			EngineHost.Frame();
			minimo = System.Math.Min(minimo, plataforma.transform.position.x);
			maximo = System.Math.Max(maximo, plataforma.transform.position.x);
		}
		Assert.InRange(maximo, 3f, 3.1f);
		Assert.InRange(minimo, -3.1f, -3f);
		Assert.False(GameObject.Find("Pajaro"));
		Assert.True(pajaro.transform.position.x < -7);
	}

	[Fact]
	public void Zombies_CuatroQueAtacan_CuatroGolpesLosMatan_YSeReponenDeUnoEnUno()
	{
		chanentrena chan = Crea<chanentrena>("unitychan");
		GameObject zombie = Objeto("Zombie", typeof(Animation), typeof(AudioSource), typeof(CapsuleCollider), typeof(Rigidbody));
		EngineHost.AsAsset(zombie);
		Rigidbody cuerpo = zombie.GetComponent<Rigidbody>();
		cuerpo.useGravity = false;
		cuerpo.mass = 80;
		cuerpo.drag = 20;
		Rellena(zombie.AddComponent<MueveZombie>());
		EnemigosManager manager = Crea<EnemigosManager>("EnemigosManager");
		manager.enemy = zombie;
		// Four spawn points, each one unit from the origin along x or z.
		manager.spawnPoints = new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1) }
			.Select(p => { var t = new GameObject("Punto").transform; t.position = p; return t; }).ToArray();
		EngineHost.Run(1.1f);
		MueveZombie[] zombies = Object.FindObjectsOfType<MueveZombie>();
		Assert.Equal(4, zombies.Length);
		Assert.Equal(4, EnemigosManager.Numero);
		// Within 1.1 seconds each zombie has attacked two or three times.
		Assert.InRange(zombies[0].GetComponent<Animation>().clips.Count(c => c == "attack"), 2, 3);

		for (int golpe = 1; golpe <= 4; golpe++) EngineHost.Click(Vector3.zero);
		// Four kills are worth 4 × (4 × 2 + 50) = 232 points.
		Assert.Equal(4 * (4 * 2 + 50), PlayerPrefs.GetInt("puntos"));
		Assert.All(zombies, z => Assert.Equal("die", z.GetComponent<Animation>().playing));
		Assert.True(zombies[0].GetComponent<CapsuleCollider>().isTrigger);
		Assert.Equal(0, EnemigosManager.Numero);
		EngineHost.Run(2f);
		Assert.True(zombies[0].transform.position.y > 3.5f);
		EngineHost.Run(2.1f);
		Assert.Empty(Object.FindObjectsOfType<MueveZombie>());

		// Zombies come back one at a time: after 6 more seconds there is one, and 10 seconds later
		// there are two.
		EngineHost.Run(6f);
		Assert.Single(Object.FindObjectsOfType<MueveZombie>());
		EngineHost.Run(10f);
		Assert.Equal(2, Object.FindObjectsOfType<MueveZombie>().Length);
		Assert.Equal(2, EnemigosManager.Numero);
	}
}
