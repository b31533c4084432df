/*
 * Stand-in for the Unity 4 engine (namespace UnityEngine): not a rebuild, only what the game calls,
 * doing enough that its scripts run as they would in Unity while a host drives the frames through
 * Engine.Frame. Scenes are built by the game's own code through Application.buildScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Escape }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o is object && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a is object ? (b is object ? ReferenceEquals(a, b) : a.destroyed) : (b is null || b.destroyed); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject may be passed, since the cast throws for anything else; Unity also
			// accepts a component, clones its object and returns the copied component.
			GameObject go = Engine.Clone((GameObject)original);
			go.transform.localPosition = position;
			go.transform.localRotation = rotation;
			if (go.activeSelf) Engine.Activate(go);
			return go;
		}

		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			// A component is only flagged here, with no OnDisable or OnDestroy, and stays in its
			// object's list, so GetComponent can still return it, though it compares equal to
			// null; Unity removes it. A GameObject is torn down at once inside this call, while
			// Unity waits until the end of the current frame.
			if (go == null) { o.destroyed = true; return; }
			if (go.activeInHierarchy) Engine.Deactivate(go);
			go.transform.parent = null;
			Engine.roots.Remove(go);
			Engine.MarkDestroyed(go);
		}

		public static void DontDestroyOnLoad(Object o) { ((o as Component) ? ((Component)o).gameObject : (GameObject)o).kept = true; }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(method, null, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.routines.RemoveAll(t => t.owner == this); }
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time }); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool self = true;
		public int layer;
		public Transform transform { get; private set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.roots.Add(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			// As Unity's serializer does, unset public arrays, lists and serializable classes start empty.
			foreach (FieldInfo f in type.GetFields())
			{
				Type t = f.FieldType;
				if (f.IsStatic || f.GetValue(c) != null || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t == typeof(string)) continue;
				if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
			}
			Attach(c);
			if (activeInHierarchy && !Engine.building) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return Engine.Hierarchy(this).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			if (was) Engine.Deactivate(this);
			self = value;
			if (!was && activeInHierarchy && !Engine.building) Engine.Activate(this);
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy) foreach (Component c in components.ToArray()) received |= Engine.Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>The first active object whose path ("a/b/c") is the name or ends with "/" and the name.</summary>
		public static GameObject Find(string name)
		{
			return Engine.roots.ToArray().SelectMany(Engine.Hierarchy).FirstOrDefault(g => g.activeInHierarchy && ("/" + g.transform.Path).EndsWith("/" + name));
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(go);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else if (!go.destroyed) Engine.roots.Add(go);
				// Only world position and rotation are restored after reparenting; Unity's parent
				// setter also keeps world scale by changing localScale.
				position = p;
				rotation = r;
			}
		}

		internal string Path { get { return parent == null ? name : parent.Path + "/" + name; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.FirstOrDefault(t => t.name == childName); }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			p = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parent == null ? p : parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent != null) p = parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	/// <summary>A sphere of radius around its transform's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Active() { return Engine.Components().OfType<Collider>(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			// Every collider is tested, with no layer mask; Unity's Raycast without a mask skips
			// the Ignore Raycast layer.
			foreach (Collider c in Active())
			{
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot(to, direction);
				float inside = c.radius * c.radius - (to.sqrMagnitude - along * along);
				float at = along - (float)Math.Sqrt(Math.Max(inside, 0));
				if (inside < 0 || at < 0 || at > best) continue;
				best = at;
				hit.collider = c;
				hit.point = origin + direction * at;
			}
			return hit.collider != null;
		}
	}

	/// <summary>Moves its object by a velocity under gravity; sends OnTriggerEnter on first contact with each collider.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		List<Collider> touching = new List<Collider>();

		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }

		void Update()
		{
			// Integrates in Update with scaled deltaTime; Unity moves rigidbodies in fixed physics
			// steps.
			if (useGravity) velocity.y -= 9.81f * Time.deltaTime;
			transform.position = transform.position + velocity * Time.deltaTime;
			Collider own = GetComponent<Collider>();
			if (own == null) return;
			foreach (Collider c in Physics.OverlapSphere(transform.position, own.radius, -1))
			{
				if (c.gameObject == gameObject || touching.Contains(c)) continue;
				// Contacts are never removed, so each collider triggers once for this body's whole
				// life, and only this object is told; Unity sends OnTriggerEnter again after an
				// exit, and to both objects.
				touching.Add(c);
				gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 destination;
		bool stopped = true;

		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }
		public bool SetDestination(Vector3 target) { destination = target; stopped = false; return true; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		void Update()
		{
			// Moves in a straight line and never turns the object; a Unity agent follows a navmesh
			// path and by default rotates along it.
			if (!stopped) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}

	public class AudioClip : Object { public float length; }
	public class AnimationClip : Object { public float length = 1; }

	public class AnimationState
	{
		public string name;
		public float time;
		public float length = 1;
	}

	/// <summary>Plays a named clip for its length, in scaled time.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;
		float startedAt;

		public AnimationState this[string clip]
		{
			get
			{
				AnimationState s = states.FirstOrDefault(a => a.name == clip);
				if (s == null) states.Add(s = new AnimationState { name = clip });
				return s;
			}
		}

		/// <summary>
		/// There are no wrap modes, so every clip counts as stopped after one length; Unity keeps a
		/// clip set to Loop playing.
		/// </summary>
		public bool isPlaying { get { return playing != null && Time.time - startedAt + playing.time < playing.length; } }
		public void AddClip(AnimationClip clip, string newName) { this[newName].length = clip.length; }
		public bool Play(string clip) { playing = this[clip]; startedAt = Time.time; return true; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string clip) { return isPlaying && playing.name == clip; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float endsAt;
		public bool isPlaying { get { return Time.time < endsAt; } }
		public void Stop() { endsAt = 0; }
		/// <summary>
		/// Replaces clip; Unity's PlayOneShot leaves the clip field unchanged.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { clip = oneShot; endsAt = Time.time + oneShot.length; }
	}

	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup, timeScale = 1;
		public static int frameCount;
	}

	public static class Input
	{
		/// <summary>Set by the host: keys released this frame, held buttons and this frame's axes.</summary>
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetButton(string button) { return buttons.Contains(button); }
		public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0; }
	}

	public static class Application
	{
		/// <summary>Builds the scene of that name; the game's start sets it.</summary>
		public static Action<string> buildScene;
		public static string loadedLevelName;
		public static bool quitRequested;
		internal static string pending;

		public static void LoadLevelAsync(string level) { pending = level; }
		public static void Quit() { quitRequested = true; }

		public static void LoadLevel(string level)
		{
			// The whole load, including Awake and OnEnable of the new objects, runs inside this
			// call; Unity does not finish a LoadLevel until the current frame ends.
			foreach (GameObject go in Engine.roots.ToArray()) if (!go.kept) Object.Destroy(go);
			Engine.building = true;
			int first = Engine.roots.Count;
			buildScene(level);
			Engine.building = false;
			loadedLevelName = level;
			foreach (GameObject go in Engine.roots.Skip(first).ToArray()) if (go.activeSelf) Engine.Activate(go);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the process ends; Unity writes them to
		/// disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) ? (T)v : fallback; }
		public static int GetInt(string key, int fallback = 0) { return Get(key, fallback); }
		public static float GetFloat(string key, float fallback = 0) { return Get(key, fallback); }
		public static string GetString(string key, string fallback = "") { return Get(key, fallback); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void LogWarning(object message, Object context = null) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed makes every run draw the same sequence; Unity seeds its generator
		/// differently each run.
		/// </summary>
		internal static System.Random source = new System.Random(1);
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01(float value) { return Math.Max(0, Math.Min(1, value)); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	/// <summary>The frame loop and the object life cycle, driven by the host.</summary>
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float at; public int frame; public IEnumerator routine; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>(), routines = new List<Timer>();
		internal static bool building;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs one frame of dt unscaled seconds: a pending level load, Start, Update, coroutines, Invoke.</summary>
		public static void Frame(float dt = 1f / 30)
		{
			if (Application.pending != null) { string level = Application.pending; Application.pending = null; Application.LoadLevel(level); }
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// Advances only by the host's dt, not by wall-clock time as in Unity.
			Time.realtimeSinceStartup += dt;
			Time.frameCount++;
			Component[] live = Components().ToArray();
			// Only Start and Update are sent; FixedUpdate and LateUpdate never run here.
			foreach (Component c in live) if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
			foreach (Component c in live) if (Runs(c)) Call(c, "Update");
			foreach (Timer t in routines.ToArray())
			{
				if (t.owner.destroyed || !t.owner.gameObject.activeInHierarchy) routines.Remove(t);
				else if (routines.Contains(t) && t.at <= Time.time && t.frame < Time.frameCount) Step(t);
			}
			foreach (Timer t in invokes.ToArray())
			{
				if (t.owner.destroyed) invokes.Remove(t);
				else if (t.at <= Time.time) { invokes.Remove(t); Call(t.owner, t.method); }
			}
			Input.keysUp.Clear();
			Input.axes.Clear();
		}

		/// <summary>Destroys every object and clears time, input, levels and saved values, for a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) Object.Destroy(go);
			invokes.Clear();
			routines.Clear();
			Time.time = Time.realtimeSinceStartup = Time.frameCount = 0;
			Time.timeScale = 1;
			Input.buttons.Clear();
			Application.pending = Application.loadedLevelName = null;
			Application.quitRequested = false;
			PlayerPrefs.DeleteAll();
		}

		/// <summary>The active, enabled components of type T, in hierarchy order: what the screen shows.</summary>
		public static T[] Active<T>() where T : Behaviour { return Components().OfType<T>().Where(c => c.enabled).ToArray(); }

		static bool Runs(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && Enabled(c); }

		static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }

		internal static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Hierarchy(t.gameObject)));
		}

		internal static IEnumerable<Component> Components()
		{
			return roots.ToArray().SelectMany(Hierarchy).Where(g => g.activeInHierarchy).SelectMany(g => g.components);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Timer t = new Timer { owner = owner, routine = routine };
			routines.Add(t);
			Step(t);
		}

		static void Step(Timer t)
		{
			if (!t.routine.MoveNext()) { routines.Remove(t); return; }
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = wait == null ? Time.time : Time.time + wait.seconds;
			t.frame = Time.frameCount;
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (Enabled(c)) Call(c, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Wake(c);
			foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Deactivate(t.gameObject);
			foreach (Component c in go.components.ToArray()) if (c.awoken && Enabled(c)) Call(c, "OnDisable");
		}

		internal static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Hierarchy(go))
			{
				foreach (Component c in g.components) { if (c.awoken) Call(c, "OnDestroy"); c.destroyed = true; }
				g.destroyed = true;
			}
		}

		/// <summary>Calls a method by name, with the value when it takes one; true when the component has it.</summary>
		internal static bool Call(Component c, string method, object value = null)
		{
			MethodInfo m;
			(Type, string) key = (c.GetType(), method);
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			return true;
		}

		/// <summary>Copies a hierarchy as Unity's Instantiate does: references into the original point into the copy.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneObject(original, null, map);
			foreach (Component c in map.Values.OfType<Component>().ToArray()) if (!(c is Transform)) Remap(c, c.GetType(), map);
			return root;
		}

		static GameObject CloneObject(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(original.name) { layer = original.layer };
			if (!original.activeSelf) go.SetActive(false);
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.Copy();
				copy.awoken = copy.started = false;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform t in original.transform.children) CloneObject(t.gameObject, go.transform, map);
			return go;
		}

		static void Remap(object target, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(target, Copy(f.GetValue(target), map));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is string) return value;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object || value is GameObject) return value;
			if (value is Delegate) return null;
			IList list = value as IList;
			if (list != null)
			{
				IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
				for (int i = 0; i < list.Count; i++)
					if (value is Array) copy[i] = Copy(list[i], map); else copy.Add(Copy(list[i], map));
				return copy;
			}
			if ((value.GetType().Attributes & TypeAttributes.Serializable) == 0) return value;
			object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			Remap(clone, clone.GetType(), map);
			return clone;
		}
	}
}
