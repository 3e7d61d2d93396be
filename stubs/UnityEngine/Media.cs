// Stand-in for the Unity engine's sound, animation and rendering components (UnityEngine.dll),
// not the engine: nothing is heard or drawn; each component keeps what it was told to play or
// show, so a host can see it. Camera and microphone lists are set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f, pitch = 1f;
		// Every clip started, in order; a disabled source plays nothing.
		public List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip c) { if (enabled) played.Add(c); }
		public void Play() { if (enabled) { played.Add(clip); isPlaying = true; } }
		public void Stop() { isPlaying = false; }

		internal override Component CloneFor(GameObject owner)
		{
			var a = (AudioSource)base.CloneFor(owner);
			a.played = new List<AudioClip>();
			return a;
		}
	}

	public static class AudioSettings
	{
		public static int outputSampleRate { get { return 44100; } }
	}

	public static class Microphone
	{
		internal static readonly HashSet<string> recording = new HashSet<string>();
		public static string[] devices { get; set; } = new string[0];

		// A null name is the default device, the first; null for a device that is not there, as in the engine.
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			if (deviceName == null ? devices.Length == 0 : Array.IndexOf(devices, deviceName) < 0) return null;
			recording.Add(deviceName);
			return new AudioClip(deviceName);
		}
		public static void End(string deviceName) { recording.Remove(deviceName); }
		public static bool IsRecording(string deviceName) { return recording.Contains(deviceName); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
		// The state last faded to, and all of them in order.
		public string state;
		public readonly List<string> states = new List<string>();

		public void CrossFade(string stateName, float transitionDuration) { state = stateName; states.Add(stateName); }
		public void SetBool(string name, bool value) { flags[name] = value; }
		public bool GetBool(string name) { return flags.TryGetValue(name, out bool v) && v; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animation : Behaviour
	{
		// The clip playing (null when stopped), and all clips played in order.
		public string playing;
		public List<string> clips = new List<string>();

		public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer) { playing = animation; clips.Add(animation); }
		public void Stop() { playing = null; }

		internal override Component CloneFor(GameObject owner)
		{
			var a = (Animation)base.CloneFor(owner);
			a.clips = new List<string>();
			return a;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		// What the last ReadPixels copied from the screen, and how often the pixels were applied.
		public Rect lastRead;
		public int applied;

		public Texture2D(int width, int height) { }
		public void ReadPixels(Rect source, int destX, int destY) { lastRead = source; }
		public void Apply() { applied++; }
	}

	public class Mesh : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = new Color(1, 1, 1);

		public Texture mainTexture
		{
			get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; }
			set { textures["_MainTex"] = value; }
		}
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { }
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Canvas : Behaviour { }

	public struct WebCamDevice
	{
		public string name { get; private set; }
		public WebCamDevice(string name) { this.name = name; }
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];
		public string deviceName = "";
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
