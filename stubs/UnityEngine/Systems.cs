// Stand-in for the Unity engine's services (UnityEngine.dll), not the engine: time and input as
// EngineHost gives them, screen, application, saved preferences, log, cameras, raycasts against
// box colliders and simple rigid bodies. Device values (screen, language, device id) are settable
// by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Gives the game's scripts time and input as the host sets them, plus screen and device
	/// values, preferences kept in a JSON file, a box-only raycast, simple rigid bodies and a
	/// pinhole camera.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static bool held, down, up;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Only the left button (0) is ever reported pressed; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static float dpi { get; set; } = 96;
	}

	public enum SystemLanguage { English = 10, Spanish = 34 }

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "device-1";
	}

	public static class Application
	{
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Spanish;
		public static void LoadLevel(string name) { EngineHost.LevelAsked(name); }
		public static void LoadLevel(int index) { EngineHost.LevelAsked(index.ToString()); }
		public static void Quit() { EngineHost.quit = true; }
		public static void OpenURL(string url) { EngineHost.urls.Add(url); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.log.Add(message == null ? "Null" : message.ToString()); }
	}

	// Keys and values in memory; Save writes them to a file that the next start reads back.
	public static class PlayerPrefs
	{
		internal static string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
						values[e.Key] = e.Value.ValueKind == JsonValueKind.Number ? e.Value.GetInt32() : (object)e.Value.GetString();
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }

		public static void DeleteAll()
		{
			values = new Dictionary<string, object>();
			File.Delete(file);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		// Nearest collider of an active object along the ray; each collider is the axis-aligned
		// box that its transform's position and scale span.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			bool hit = false;
			// Every collider counts as the box of its transform whatever its shape, and a ray
			// starting inside one hits it at distance 0; Unity ignores colliders that contain the
			// ray origin.
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 centre = c.transform.position, size = c.transform.lossyScale;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { centre.x - Math.Abs(size.x) / 2, centre.y - Math.Abs(size.y) / 2, centre.z - Math.Abs(size.z) / 2 };
				float[] hi = { centre.x + Math.Abs(size.x) / 2, centre.y + Math.Abs(size.y) / 2, centre.z + Math.Abs(size.z) / 2 };
				float near = 0, far = best;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				best = near;
				hit = true;
				hitInfo = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * near };
			}
			return hit;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	// Moved each frame by its velocity, with gravity and drag.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag = 0f;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
		}

		internal void Step(float dt)
		{
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			transform.position += velocity * dt;
		}
	}

	// A perspective camera looking along its local z axis.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				// The first enabled camera is taken; Unity takes the first enabled camera tagged
				// MainCamera.
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.enabled) return c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			var d = new Vector3((2 * p.x / Screen.width - 1) * TanHalf * Aspect, (2 * p.y / Screen.height - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2, (p.y / (p.z * TanHalf) + 1) / 2, p.z);
		}
	}
}
