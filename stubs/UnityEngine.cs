// Stand-in for the Unity engine (namespace UnityEngine): a plain headless frame loop with only what the
// game's scripts call. No renderer, physics or audio device; the host (example/) builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Both identity and Euler return an all-zero struct and ignore the angle. In Unity,
		/// identity is (0, 0, 0, 1) and Euler builds the rotation.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static int Abs(int i) { return Math.Abs(i); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Anything other than a GameObject comes back as the same object here, whereas Unity's
			// Instantiate returns a copy.
			if (go == null) return original;
			GameObject copy = Engine.Clone(go, go.name + "(Clone)");
			Engine.Wake(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			if (copy is GameObject) ((GameObject)copy).transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, kept;
		public Transform transform;
		public int layer;
		public bool activeSelf { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (Engine.makingAssets) asset = true; else Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf) Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToList()) received |= Engine.Call(c, methodName);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// The name is matched as a whole here, whereas Unity's Find reads a name containing
			// '/' as a hierarchy path.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			// The parent's scale and rotation are ignored here (position is the parent's position
			// plus localPosition), whereas Unity applies both.
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// This only prints the clip's name; Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound " + clip.name); }
		public void Play() { PlayOneShot(clip); }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads the size from the PNG header; the pixels are not decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24) return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The arguments are ignored and an empty sprite is returned, whereas Unity builds the
		/// sprite from the texture rectangle and pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public struct SortingLayer
	{
		public string name;
		public static SortingLayer[] layers = { new SortingLayer { name = "Default" } };
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A real GET: HttpClient for http, the file for file://.</summary>
	public class WWW
	{
		static HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task<byte[]> task;

		public WWW(string url) { task = Fetch(url); }

		static async Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("file://")) return File.ReadAllBytes(new Uri(url).LocalPath);
			HttpResponseMessage response = await http.GetAsync(url);
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsByteArrayAsync();
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }
		public byte[] bytes { get { return task.Result; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Time
	{
		/// <summary>The fixed frame step, set by the host.</summary>
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host for each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		public static Touch[] touches = new Touch[0];
		/// <summary>
		/// The button index is ignored, so every button reads the same state, whereas Unity tells
		/// the buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return buttonDown; }
		public static bool GetMouseButtonUp(int button) { return buttonUp; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, English }

	public static class Application
	{
		/// <summary>The folder named by GAME_DATA_PATH, else ./data.</summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "data").FullName; }
		}

		public static int loadedLevel;

		public static SystemLanguage systemLanguage
		{
			// The language comes from the LANG variable here: a zh prefix gives ChineseSimplified
			// and anything else gives English. Unity asks the operating system.
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English; }
		}

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		/// <summary>Writes a blank placeholder PNG.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		}

		/// <summary>
		/// The URL is only printed; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open " + url); }
	}

	/// <summary>Kept in prefs.txt in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int values exist here, whereas Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		/// <summary>
		/// Every SetInt writes the file at once, whereas Unity writes on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	/// <summary>Returns what the host registered under a path.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
	}

	/// <summary>
	/// The frame loop that Unity runs: mouse messages, Start, Update, coroutines, end of frame
	/// (destroys, level load). The host registers the build list and drives frames.
	/// </summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float until; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool makingAssets;
		internal static string levelToLoad;
		static bool loading;
		static int frame;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
		static GameObject pressed;

		public static void AddScene(string name, Action build) { buildList.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Objects made in build are assets: outside every scene, never woken.</summary>
		public static void Assets(Action build)
		{
			makingAssets = true;
			try { build(); } finally { makingAssets = false; }
		}

		public static IEnumerable<GameObject> Active { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

		public static void LoadLevel(int index)
		{
			foreach (GameObject o in objects.ToList()) if (!Root(o).kept) Remove(o);
			Application.loadedLevel = index;
			loading = true;
			try { buildList[index].Value(); } finally { loading = false; }
			Console.WriteLine("scene " + buildList[index].Key);
			foreach (GameObject o in objects.ToList()) Wake(o);
		}

		static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }

		/// <summary>Runs one frame; down and up give the mouse button's state in it, target what is pressed.</summary>
		public static void Frame(bool down = false, bool up = false, GameObject target = null)
		{
			Input.buttonDown = down;
			Input.buttonUp = up;
			// The host names the pressed object, and no ray is cast from mousePosition. Unity
			// finds the object under the mouse through its collider.
			if (down) { pressed = target; Mouse("OnMouseDown"); }
			else if (up) { Mouse("OnMouseUp"); pressed = null; }
			else Mouse("OnMouseDrag");

			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				object wait = r.it.Current;
				bool ready = wait is WaitForSeconds ? Time.time >= r.until - 1e-4f : wait is WWW ? ((WWW)wait).isDone : r.frame < frame;
				if (ready && !Step(r)) routines.Remove(r);
			}

			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject) Remove((GameObject)o);
				else { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			}
			destroyQueue.Clear();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				int index = buildList.FindIndex(s => s.Key == name);
				if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				else LoadLevel(index);
			}
			frame++;
			Time.time += Time.deltaTime;
		}

		static void Mouse(string message)
		{
			if (pressed == null) return;
			Collider collider = pressed.GetComponent<Collider>();
			if (!pressed.activeInHierarchy || collider == null || !collider.enabled) return;
			foreach (MonoBehaviour b in pressed.components.OfType<MonoBehaviour>().ToList()) Call(b, message);
		}

		static void Remove(GameObject o)
		{
			foreach (Transform child in o.transform.children.ToList()) Remove(child.gameObject);
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			objects.Remove(o);
			if (o.transform.parent != null && !o.transform.parent.gameObject.destroyed) o.transform.parent = null;
		}

		internal static GameObject Clone(GameObject source, string name)
		{
			GameObject copy = new GameObject(name);
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				if (k is MonoBehaviour) ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Calls Awake on the behaviours of an active object and its children that have not had it.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || go.asset || go.destroyed || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		/// <summary>Calls a method by name, public or private; an exception is printed and the frame goes on.</summary>
		internal static bool Call(Component target, string name)
		{
			string key = target.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null) return false;
			try { method.Invoke(target, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try { if (!r.it.MoveNext()) return false; }
			catch (Exception e) { Console.WriteLine(e); return false; }
			r.frame = frame;
			if (r.it.Current is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.it.Current).seconds;
			return true;
		}
	}
}
