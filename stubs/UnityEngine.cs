// Plain stand-in of the Unity engine: objects, components, a frame loop with coroutines, a ray
// test, saved prefs and scenes, only as far as the scripts and the example's scene use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool dead { get { return destroyed; } }
		internal Object Copy () { return (Object)MemberwiseClone(); }
		public static bool operator == (Object a, Object b) {
			if (a is null || a.dead) return b is null || b.dead;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object b && this == b; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject g = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = g.Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.loading && copy.activeInHierarchy) copy.Wake();
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}
		public static void DontDestroyOnLoad (Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }
		public static Object FindObjectOfType (Type type) {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
		}
		/// <summary>
		/// This stub removes the object at once and calls no OnDisable or OnDestroy; Unity waits
		/// until the end of the frame and calls both.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
			if (o is Component c) c.gameObject.comps.Remove(c);
			if (o is GameObject g) {
				Engine.objects.Remove(g);
				foreach (Transform t in g.transform.children.ToArray()) Destroy(t.gameObject);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> comps = new List<Component>();
		public Transform transform;
		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (Engine.loading) return;
			if (value && activeInHierarchy) Wake();
			else foreach (MonoBehaviour b in Behaviours()) if (b.awoken && b.enabled) Engine.Call(b, "OnDisable");
		}
		// Awake and OnEnable for every behaviour below this object that is now active.
		internal void Wake () {
			foreach (MonoBehaviour b in Behaviours()) Wake(b);
		}
		static void Wake (MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); }
			if (b.enabled) Engine.Call(b, "OnEnable");
		}
		// The behaviours of this object and of its active children.
		internal List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = comps.OfType<MonoBehaviour>().ToList();
			foreach (Transform t in transform.children) if (t.gameObject.activeSelf) list.AddRange(t.gameObject.Behaviours());
			return list;
		}
		internal GameObject Clone (Transform parent) {
			GameObject g = (GameObject)Copy();
			g.comps = new List<Component>();
			Engine.objects.Add(g);
			foreach (Component c in comps) {
				Component k = (Component)c.Copy();
				k.gameObject = g;
				g.comps.Add(k);
				if (k is MonoBehaviour b) b.awoken = b.started = false;
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.parent = parent;
			g.transform.children = new List<Transform>();
			if (parent != null) parent.children.Add(g.transform);
			foreach (Transform t in transform.children) t.gameObject.Clone(g.transform);
			return g;
		}
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour b && !Engine.loading && activeInHierarchy) Wake(b);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent (Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T> () { return comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> () { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform t in transform.children) {
				if (t.gameObject.activeSelf) found = t.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		// Calls the method on each behaviour: the overload that takes the value, else the one with none.
		public void SendMessage (string methodName, object value = null) {
			// A method name that no behaviour has is skipped in silence here, where Unity's
			// default options report a missing receiver as an error.
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo[] ms = b.GetType().GetMethods(Engine.Any).Where(m => m.Name == methodName).ToArray();
				MethodInfo fit = ms.FirstOrDefault(m => value != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if (fit != null) fit.Invoke(b, new[] { value });
				else ms.FirstOrDefault(m => m.GetParameters().Length == 0)?.Invoke(b, null);
			}
		}
		public static GameObject Find (string name) {
			// A slashed name matches only one parent/child step anywhere in the scene; Unity
			// follows a path of any depth.
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.transform.parent != null && g.transform.parent.gameObject.name + "/" + g.name == name));
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool dead { get { return destroyed || gameObject.dead; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		/// <summary>
		/// This stub returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that
		/// can later be stopped.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }
	}

	public class Transform : Component {
		Vector3 local;
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// World position is the plain sum of the parents' offsets; unlike in Unity, parent
		/// rotation and scale play no part.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? local : parent.position + local; }
			set { local = parent == null ? value : value - parent.position; }
		}
		public Vector3 forward { get { return rotation.forward; } }
		public void SetParent (Transform p) {
			Vector3 at = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = at;
		}
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class Collider : Component {
		public bool enabled = true;
		/// <summary>
		/// Every collider kind here has a radius and is tested as a sphere; in Unity only sphere
		/// and capsule colliders have a radius.
		/// </summary>
		public float radius = 0.5f;
	}
	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class SphereCollider : Collider { }
	public class Camera : Behaviour { public int cullingMask = -1; }
	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour { }
	public class NavMeshAgent : Behaviour { }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	// Only the facing direction is kept: enough for forward, LookAt and the ray test.
	public struct Quaternion {
		public Vector3 forward;
		public static Quaternion identity { get { return new Quaternion { forward = Vector3.forward }; } }
		public static Quaternion LookRotation (Vector3 direction) { return new Quaternion { forward = direction.normalized }; }
		public static Quaternion Euler (Vector3 angles) {
			double p = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
			return new Quaternion { forward = new Vector3((float)(Math.Sin(y) * Math.Cos(p)), (float)-Math.Sin(p), (float)(Math.Cos(y) * Math.Cos(p))) };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public override string ToString () { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit { public Transform transform; }

	public static class Physics {
		// The nearest enabled collider (a sphere of its radius) of an active object in the mask's layers.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			float best = maxDistance;
			Vector3 d = direction.normalized;
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy || (layerMask >> g.layer & 1) == 0) continue;
				foreach (Collider c in g.GetComponents<Collider>()) {
					Vector3 to = g.transform.position - origin;
					float along = Vector3.Dot(to, d), off = Vector3.Dot(to, to) - along * along;
					if (!c.enabled || off > c.radius * c.radius) continue;
					float at = along - (float)Math.Sqrt(c.radius * c.radius - off);
					if (at >= 0 && at <= best) { best = at; hit.transform = g.transform; }
				}
			}
			return hit.transform != null;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public enum SystemLanguage { English, Turkish }

	public static class Application {
		public static int targetFrameRate = 30;
		public static SystemLanguage systemLanguage {
			get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr" ? SystemLanguage.Turkish : SystemLanguage.English; }
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values are held in memory only, so they are lost when the process ends; Unity writes
		/// them to persistent storage.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static int GetInt (string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public static class Time {
		public static float time, deltaTime;
		public static int frameCount;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// The host's frame loop: not a Unity call.
	public static class Engine {
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; }
		static List<Routine> routines = new List<Routine>();

		internal static void Call (object target, string method) {
			target.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null)?.Invoke(target, null);
		}
		internal static void Step (Routine r) {
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			r.at = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
			routines.Add(r);
		}
		// A new run: every object, even those kept across loads, and the clock are gone.
		public static void Reset () {
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			routines.Clear();
			Time.time = Time.deltaTime = Time.frameCount = 0;
		}
		public static void Run (float seconds) {
			for (int n = (int)Math.Round(seconds * Application.targetFrameRate); n > 0; n--) Frame();
		}
		public static void Frame () {
			if (loading) {
				loading = false;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToArray()) g.Wake();
			}
			Time.frameCount++;
			Time.deltaTime = 1f / Application.targetFrameRate;
			// The clock moves a fixed 1/targetFrameRate seconds per frame, counted from the frame
			// number, not from real time as in Unity.
			Time.time = Time.frameCount * Time.deltaTime;
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && !b.dead) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once before Update each frame, and no LateUpdate follows;
			// Unity runs FixedUpdate on its own fixed step, zero or more times per frame.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in live)
					if (b.started && b.enabled && !b.dead && b.gameObject.activeInHierarchy) Call(b, message);
			foreach (Routine r in routines.ToArray())
				if (r.owner.dead) routines.Remove(r);
				else if (Time.time >= r.at - 0.0001f) Step(r);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }

	public static class SceneManager {
		static string active = "";
		public static Scene GetActiveScene () { return new Scene { name = active }; }
		// Objects not kept with DontDestroyOnLoad go; the new scene's objects wake on the next frame.
		public static void LoadScene (string name) {
			// Objects are destroyed at once in this stub; Unity finishes a single-scene load in a
			// later frame.
			foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(g);
			active = name;
			Engine.loading = true;
		}
	}
}
