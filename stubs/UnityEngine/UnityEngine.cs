// Sustituto del motor Unity (no es Unity): lo que llaman los scripts y la parte del anfitrion.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static GameObject Instantiate(GameObject original) => Copy(original, null);

		// Copia el objeto con sus hijos, componentes y valores
		static GameObject Copy(GameObject o, Transform parent) {
			var c = new GameObject(parent ? o.name : o.name + "(Clone)") { tag = o.tag, activeSelf = o.activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localScale = o.transform.localScale;
			c.transform.eulerAngles = o.transform.eulerAngles;
			foreach (var k in o.components.Skip(1)) {
				// Component fields are copied shallowly, so references to objects inside the
				// original still point there, unlike Unity, which remaps them to the copied
				// hierarchy.
				var n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				if (n is MonoBehaviour b) b.started = false;
				c.components.Add(n);
			}
			foreach (var t in o.transform.children.ToList()) Copy(t.gameObject, c.transform);
			return c;
		}

		/// <summary>
		/// Destroy acts at once here: the object tests false and leaves its list immediately,
		/// whereas Unity defers destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (o is GameObject g) {
				Engine.objects.Remove(g);
				foreach (var t in g.transform.children.ToList()) Destroy(t.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		// Llama al metodo de ese nombre en cada script del objeto, sea cual sea su acceso
		public void SendMessage(string methodName, object value = null) {
			// A missing method is skipped silently, unlike Unity, where SendMessage by default
			// logs an error when nothing receives it.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Transform : Component {
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform p;

		public Transform parent {
			get => p;
			set { p?.children.Remove(this); p = value; p?.children.Add(this); }
		}
		public Vector3 position {
			get => p == null ? localPosition : p.position + localPosition;
			set { localPosition = p == null ? value : value - p.position; }
		}
		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}
		internal void Call(string methodName, object value = null) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	// El anfitrion: lo que hace el editor al jugar
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action[] scenes;	// constructores de escena por indice de build
		public static bool quit;
		internal static int frames;
		internal static int? next;
		internal static List<Pending> invokes = new List<Pending>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal class Pending {
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		// Empieza de cero en esa escena
		public static void Play(int scene) {
			objects.ForEach(o => o.kept = false);
			quit = false;
			Load(scene);
		}

		// Quita la escena, menos lo que se guarda, y construye la nueva
		static void Load(int scene) {
			foreach (var o in objects.Where(o => !o.kept).ToList()) Object.Destroy(o);
			touching.Clear();
			next = null;
			scenes[scene]();
			Console.WriteLine("scene " + scene);
		}

		// Un prefab queda fuera de la escena
		public static GameObject Prefab(GameObject o) {
			objects.Remove(o);
			foreach (var t in o.transform.children) Prefab(t.gameObject);
			return o;
		}

		internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		static IEnumerable<MonoBehaviour> Scripts() => Active<MonoBehaviour>().Where(b => b && b.gameObject);

		public static void Frame(IEnumerable<KeyCode> keys, IEnumerable<Vector2> touches) {
			Input.keys = keys.ToList();
			Input.touches = touches.Select(t => new Touch { position = t, phase = TouchPhase.Began }).ToList();
			frames++;
			foreach (var b in Scripts()) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (var b in Scripts()) if (b.started) b.Call("Update");
			foreach (var c in invokes.ToList()) {
				bool live = c.target && c.target.gameObject, due = Time.time + 1e-4f >= c.time;
				if (!live || due && c.repeat < 0) invokes.Remove(c);
				if (live && due) { c.time += c.repeat; c.target.Call(c.method); }
			}
			foreach (var b in Scripts()) b.Call("LateUpdate");
			Collide();
			if (next != null) Load(next.Value);
		}

		// Avisa a los dos objetos cuando sus cajas empiezan o dejan de solaparse
		static void Collide() {
			var cs = Active<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (cs[i].Overlaps(cs[j].transform.position, cs[j].size)) now.Add((cs[i], cs[j]));
			foreach (var p in now.Except(touching).ToList()) Trigger(p, "OnTriggerEnter2D");
			foreach (var p in touching.Except(now).ToList())
				if (cs.Contains(p.Item1) && cs.Contains(p.Item2)) Trigger(p, "OnTriggerExit2D");
			touching = now;
		}

		static void Trigger((Collider2D a, Collider2D b) p, string message) {
			p.a.gameObject.SendMessage(message, p.b);
			p.b.gameObject.SendMessage(message, p.a);
		}

		// Imprime la pantalla: un objeto por linea
		public static void Show() {
			foreach (var o in objects) {
				var t = o.transform;
				string s = o.name + " " + t.position;
				if (t.eulerAngles.z != 0) s += FormattableString.Invariant($" rot {t.eulerAngles.z:F1}");
				if (t.localScale.x != 1 || t.localScale.y != 1) s += " scale " + t.localScale;
				var r = o.GetComponent<Renderer>();
				if (r is SpriteRenderer sr) s += " sprite " + sr.sprite?.name;
				else if (r != null) s += " texture " + r.material.mainTexture?.name + " offset " + r.material.mainTextureOffset;
				var text = o.GetComponent<Text>();
				if (text != null) s += " text \"" + text.text + "\"";
				Console.WriteLine(o.activeInHierarchy ? s : s + " inactive");
			}
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2();
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public static Vector3 down => new Vector3(0, -1, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random {
		/// <summary>
		/// The fixed seed 1 repeats the same sequence in every process, unlike Unity, which seeds
		/// its generator randomly at startup.
		/// </summary>
		static System.Random random = new System.Random(1);
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 1/30 s, so Time.time is frames / 30; in Unity deltaTime varies
		/// from frame to frame.
		/// </summary>
		public const float deltaTime = 1f / 30;
		public static float time => Engine.frames * deltaTime;
	}

	public enum KeyCode { Space, Alpha1, Alpha2, M, Z }
	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen {
		public const int width = 800, height = 600;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which saves them between
		/// sessions.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static void Quit() { Engine.quit = true; }
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		// Caja centrada en el objeto
		internal bool Overlaps(Vector3 center, Vector2 other) {
			var d = transform.position - center;
			// Boxes ignore rotation and scale, and every overlapping pair gets trigger messages,
			// whereas Unity needs a Rigidbody2D and a trigger collider for OnTriggerEnter2D.
			return Math.Abs(d.x) * 2 < size.x + other.x && Math.Abs(d.y) * 2 < size.y + other.y;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		// Con direccion cero da el collider que contiene el punto
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
			new RaycastHit2D { collider = Engine.Active<Collider2D>().FirstOrDefault(c => c.Overlaps(origin, Vector2.zero)) };
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// Any active camera qualifies, unlike Unity, where Camera.main is the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Active<Camera>().FirstOrDefault();
		// Camara ortografica centrada en su posicion
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float k = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, 0);
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetTexture(string name, Texture value) { mainTexture = value; }
		public Vector2 GetTextureOffset(string name) => mainTextureOffset;
		public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) { Engine.next = sceneBuildIndex; }
	}
}
