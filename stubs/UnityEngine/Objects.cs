// Stand-in for the Unity engine (UnityEngine.dll), not the engine: scene objects, components,
// behaviours, transforms and coroutines, enough for the game's scripts to run. EngineHost plays
// the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's scene graph for the game's scripts: GameObjects hold Components,
	/// activation runs Awake, OnEnable and OnDisable through Propagate, SendMessage and the host
	/// call script methods by reflection, and coroutines and InvokeRepeating wait in each
	/// MonoBehaviour until RunScheduled steps them.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	/// <summary>
	/// Only the bool conversion treats destroyed objects as gone; == is not overloaded, so a
	/// destroyed object compares unequal to null in this stub, whereas in Unity it equals null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// False for null and for destroyed objects, as in the engine.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0f) { EngineHost.DestroyAt(obj, Time.time + t); }

		/// <summary>
		/// The original must be a GameObject or the cast throws; Unity also accepts a component,
		/// clones its whole object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = ((GameObject)(Object)original).Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) copy.Propagate(true);
			return (T)(Object)copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in EngineHost.scene.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return inScene && active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			active = value;
			if (activeInHierarchy != before) Propagate(!before);
		}

		// Awake (once) and OnEnable on activation, OnDisable on deactivation, down the hierarchy.
		internal void Propagate(bool nowActive)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (nowActive) mb.Activate();
					else if (mb.enabled) mb.Call("OnDisable", null);
				}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.Propagate(nowActive);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy && c is MonoBehaviour mb) mb.Activate();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T own = GetComponent<T>();
			if (own) return own;
			foreach (Transform child in transform.children)
				if (child.gameObject.activeInHierarchy && child.GetComponentInChildren<T>() is T found) return found;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Calls the method of that name, public or private, on every script of an active object.
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && mb.Call(methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return EngineHost.scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone()
		{
			// The copy keeps the original's name; Unity appends (Clone) to it.
			var copy = new GameObject(name) { active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform)) copy.Attach(c.CloneFor(copy));
			foreach (Transform child in transform.children)
			{
				Transform t = child.gameObject.Clone().transform;
				t.parentRaw = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}

		internal void RemoveFromScene()
		{
			inScene = false;
			EngineHost.scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.RemoveFromScene();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal virtual Component CloneFor(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it runs neither OnEnable nor OnDisable, which Unity calls when a
		/// behaviour is enabled or disabled.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedInFrame;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	class Repeating
	{
		public string method;
		public float next, rate;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Repeating> repeats = new List<Repeating>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void print(object message) { Debug.Log(message); }

		// Awake the first time, then OnEnable if enabled.
		internal void Activate()
		{
			if (!awoken) { awoken = true; Call("Awake", null); }
			if (enabled) Call("OnEnable", null);
		}

		// Runs the routine up to its first yield now, the rest in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeats.Add(new Repeating { method = methodName, next = Time.time + time, rate = repeatRate });
		}

		void Step(Coroutine c)
		{
			c.steppedInFrame = EngineHost.frame;
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			object y = c.routine.Current;
			if (y is WWW www) www.Wait();
			// Only WaitForSeconds delays the next step; a yielded Coroutine lets the caller resume
			// next frame, whereas Unity waits until that coroutine ends.
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		internal void RunScheduled()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.steppedInFrame != EngineHost.frame && Time.time >= c.resumeAt && coroutines.Contains(c)) Step(c);
			foreach (Repeating r in repeats.ToArray())
				if (Time.time >= r.next)
				{
					r.next += r.rate;
					Call(r.method, null);
				}
		}

		internal override Component CloneFor(GameObject owner)
		{
			var m = (MonoBehaviour)base.CloneFor(owner);
			m.awoken = m.started = false;
			m.coroutines = new List<Coroutine>();
			m.repeats = new List<Repeating>();
			return m;
		}

		// Calls this script's method of that name, if it has one; the engine's exceptions aside,
		// what the method throws reaches the host.
		internal bool Call(string method, object value)
		{
			MethodInfo m = Find(GetType(), method);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object r = m.Invoke(this, args);
				if (r is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}
	}

	public class Transform : Component
	{
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Setting the parent keeps the world position and rotation, as in the engine.
		public Transform parent
		{
			get { return parentRaw; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentRaw?.children.Remove(this);
				parentRaw = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentRaw == null ? localPosition : parentRaw.TransformPoint(localPosition); }
			set { localPosition = parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
			set { localRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		internal Vector3 lossyScale { get { return parentRaw == null ? localScale : Vector3.Scale(parentRaw.lossyScale, localScale); } }

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentRaw == null ? q : parentRaw.TransformPoint(q);
		}

		Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = parentRaw == null ? w : parentRaw.InverseTransformPoint(w);
			Vector3 v = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
	}
}
