// The host's part for one scene, the pairs game: it builds the scene's objects in the engine
// stand-in, plays a round by clicking the pairs, and prints what the game shows at the end and
// what it saved. Run it again: the level is one higher.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	static void Main()
	{
		Monta();
		EngineHost.Frame();
		foreach (GameObject[] pareja in Parejas()) Juega(pareja);
		EngineHost.Run(1f);
		Console.WriteLine(string.Join("\n", EngineHost.labels.Distinct()));
		Console.WriteLine("Buttons: " + string.Join(", ", EngineHost.buttons));
		Console.WriteLine("Nivel " + PlayerPrefs.GetInt("Nivel") + ", puntos " + PlayerPrefs.GetInt("puntos"));
	}

	// A camera above the board, Ficha1..Ficha20 in five columns, each with a collider and its face
	// "Plane", ten photos, and the game manager with its sounds, cat and fade.
	public static gamemanager Monta()
	{
		Camera camara = new GameObject("Main Camera").AddComponent<Camera>();
		camara.transform.position = new Vector3(0, 10, 0);
		camara.transform.rotation = Quaternion.Euler(90, 0, 0);
		new GameObject("MusicaFondo").AddComponent<AudioSource>();
		for (int n = 1; n <= 20; n++)
		{
			var f = new GameObject("Ficha" + n);
			f.transform.position = new Vector3(-4.4f + 2.2f * ((n - 1) % 5), 0, -3.3f + 2.2f * ((n - 1) / 5));
			f.transform.localScale = new Vector3(1.6f, 0.2f, 1.6f);
			f.AddComponent<Collider>();
			f.AddComponent<ficha>();
			new GameObject("Plane").AddComponent<Renderer>().transform.parent = f.transform;
		}
		var gm = new GameObject("GameManager");
		gm.AddComponent<AudioSource>();
		gamemanager juego = gm.AddComponent<gamemanager>();
		juego.CaraFicha = Enumerable.Range(0, 10).Select(i => new Material { name = "Cara" + i, mainTexture = new Texture { name = "foto" + i } }).ToArray();
		juego.Marcador = new GUISkin();
		juego.MarcadorTxt = new Texture();
		juego.Gato = new GameObject("Gato");
		juego.anim = juego.Gato.AddComponent<Animator>();
		juego.Fundido = new GameObject("Fundido");
		juego.Fundido.AddComponent<GUITexture>();
		juego.ColorFunde = new Color(0, 0, 0, 1);
		juego.SPulsa = new AudioClip("pulsa");
		juego.SError = new AudioClip("error");
		juego.SPareja = new AudioClip("pareja");
		juego.SGanada = new AudioClip("ganada");
		return juego;
	}

	// The tiles by the photo they show: the player has seen every face.
	public static List<GameObject[]> Parejas()
	{
		return Enumerable.Range(1, 20).Select(n => GameObject.Find("Ficha" + n))
			.GroupBy(f => f.transform.FindChild("Plane").GetComponent<Renderer>().material.mainTexture)
			.Select(g => g.ToArray()).ToList();
	}

	// Clicks the tiles half a second apart, then waits two seconds.
	public static void Juega(params GameObject[] fichas)
	{
		foreach (GameObject f in fichas)
		{
			EngineHost.Click(EngineHost.ScreenPoint(f.transform.position));
			EngineHost.Run(0.5f);
		}
		EngineHost.Run(2f);
	}
}
