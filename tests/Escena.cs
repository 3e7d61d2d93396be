using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a clean engine and clean PlayerPrefs, with the game's statics as at launch.
public abstract class Escena
{
	// The middle of the stand-in's 800 x 480 screen.
	protected static readonly Vector3 centro = new Vector3(400, 240, 0);

	protected Escena()
	{
		EngineHost.Reset();
		Interface.TiendaVisible = false;
		tienda1.Oculta = true;
		interfacecocina.Comida = 0;
		EnemigosManager.Numero = 0;
		MicroControl.Tiempo = 0;
		bixoprincipal.Enfermo = 0;
	}

	// The script on a new object, every empty public field given a new object as the scene would.
	protected static T Crea<T>(string nombre) where T : Component, new()
	{
		return Rellena(new GameObject(nombre).AddComponent<T>());
	}

	protected static T Rellena<T>(T c) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null) f.SetValue(c, Nuevo(f.FieldType, f.Name));
		return c;
	}

	static object Nuevo(Type t, string nombre)
	{
		if (t.IsArray)
		{
			Array a = Array.CreateInstance(t.GetElementType(), 13);
			for (int i = 0; i < a.Length; i++) a.SetValue(Nuevo(t.GetElementType(), nombre + i), i);
			return a;
		}
		if (t == typeof(string)) return "";
		if (t == typeof(GameObject)) return new GameObject(nombre);
		if (t == typeof(Transform)) return new GameObject(nombre).transform;
		if (typeof(Component).IsAssignableFrom(t)) return Objeto(nombre, t).GetComponent(t.Name);
		if (t == typeof(AudioClip)) return new AudioClip(nombre);
		if (t == typeof(Texture2D)) return new Texture2D(1, 1) { name = nombre };
		if (t == typeof(Texture) || t == typeof(Material) || t == typeof(Mesh) || t == typeof(GUISkin))
		{
			var o = (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = nombre;
			return o;
		}
		return null;
	}

	// Stat buttons as the pet scenes have them, and the text each shows.
	protected static void Botones(params string[] nombres)
	{
		foreach (string b in nombres)
			Crea<controlboton>(b).gameObject.AddComponent<UnityEngine.UI.Button>().gameObject.AddComponent<UnityEngine.UI.Text>()
				.gameObject.AddComponent<AudioSource>().gameObject.AddComponent<botonvibra>();
	}

	protected static string Boton(string nombre) { return GameObject.Find(nombre).GetComponent<UnityEngine.UI.Text>().text; }

	// A new object with these components.
	protected static GameObject Objeto(string nombre, params Type[] componentes)
	{
		var go = new GameObject(nombre);
		foreach (Type t in componentes) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
		return go;
	}
}
