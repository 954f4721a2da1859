// Stand-in for the Unity engine (UnityEngine): objects, components, assets, Resources, WWW, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	string m_name = "";
	public string name {
		get { Component c = this as Component; return c != null && (object)c.gameObject != null ? c.gameObject.name : m_name; }
		set { Component c = this as Component; if (c != null && (object)c.gameObject != null) c.gameObject.name = value; else m_name = value; }
	}
	public static void Destroy (Object obj) { Engine.Destroy(obj); }
	/// <summary>
	/// The allowDestroyingAssets flag is ignored in this stub, unlike Unity, which refuses to
	/// destroy an asset unless it is true.
	/// </summary>
	public static void DestroyImmediate (Object obj, bool allowDestroyingAssets) { Engine.Destroy(obj); }
	public static void DontDestroyOnLoad (Object target) {
		GameObject go = target as GameObject ?? ((target as Component) != null ? ((Component)target).gameObject : null);
		if (go != null) go.transform.root.gameObject.dontDestroy = true;
	}
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject go = original as GameObject;
		// Anything but a GameObject comes back as a shallow copy with no GameObject of its own,
		// unlike Unity, which clones a component's whole GameObject and returns the copy's
		// matching component.
		if (go == null) return (Object)original.MemberwiseClone();
		GameObject copy = Engine.Clone(go, null);
		copy.name = go.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}
	public static bool operator == (Object a, Object b) {
		if ((object)b == null) return (object)a == null || a.destroyed;
		if ((object)a == null) return b.destroyed;
		return ReferenceEquals(a, b);
	}
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public static implicit operator bool (Object o) { return o != null; }
	public override bool Equals (object o) { return ReferenceEquals(this, o); }
	public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
	public override string ToString () { return name + " (" + GetType().FullName + ")"; }
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool activeField = true;
	internal bool dontDestroy;
	public string tag = "Untagged";
	public GameObject (string name) {
		this.name = name;
		Transform t = new Transform();
		t.gameObject = this;
		components.Add(t);
		Engine.objects.Add(this);
	}
	public Transform transform { get { return (Transform)components[0]; } }
	public bool activeInHierarchy { get { return activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
	public void SetActive (bool value) { activeField = value; }
	public void SetActiveRecursively (bool state) {
		activeField = state;
		foreach (Transform c in transform.children) c.gameObject.SetActiveRecursively(state);
	}
	public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent (Type type) {
		foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
		return null;
	}
	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent (Type type) {
		Component c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		if (c is MonoBehaviour) Engine.Added((MonoBehaviour)c);
		return c;
	}
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public static GameObject Find (string name) {
		string[] parts = name.Split('/');
		int first = 0;
		while (first < parts.Length && parts[first] == "") first++;
		if (first >= parts.Length) return null;
		bool rooted = name.StartsWith("/");
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (go.destroyed || go.name != parts[first]) continue;
			if (rooted && go.transform.parent != null) continue;
			Transform t = go.transform;
			for (int i = first + 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
			if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
		}
		return null;
	}
	public static GameObject[] FindGameObjectsWithTag (string tag) {
		List<GameObject> r = new List<GameObject>();
		// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		foreach (GameObject go in Engine.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) r.Add(go);
		return r.ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Camera camera { get { return gameObject.camera; } }
	public Animation animation { get { return gameObject.animation; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	internal int guiDepth;
	public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	public static void print (object message) { Debug.Log(message); }
}

public class Transform : Component, IEnumerable {
	internal Transform parentField;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Quaternion rotation = Quaternion.identity;
	public Transform parent {
		get { return parentField; }
		set {
			// Setting the parent keeps localPosition, so the world position shifts, unlike Unity's
			// parent setter, which keeps the world position.
			if (parentField != null) parentField.children.Remove(this);
			parentField = value;
			if (value != null) value.children.Add(this);
		}
	}
	public Transform root { get { return parentField == null ? this : parentField.root; } }
	public Vector3 position {
		// Only the parents' positions are added, unlike Unity, which also applies each parent's
		// rotation and scale.
		get { return parentField == null ? localPosition : parentField.position + localPosition; }
		set { localPosition = parentField == null ? value : value - parentField.position; }
	}
	public Transform Find (string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			if (t == null) return null;
			Transform found = null;
			foreach (Transform c in t.children) if (!c.destroyed && c.gameObject.name == part) { found = c; break; }
			t = found;
		}
		return t;
	}
	public Transform FindChild (string name) { return Find(name); }
	public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	public void Rotate (float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
}

public class TextAsset : Object {
	internal byte[] data = new byte[0];
	public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	public byte[] bytes { get { return data; } }
}

public class Texture : Object {
	internal int w = 128, h = 64;
	internal bool placeholder;
	public int width { get { return w; } }
	public int height { get { return h; } }
}

public class Texture2D : Texture {
	Color[] pixels;
	public Texture2D (int width, int height) { w = width; h = height; }
	Color[] Pixels { get { if (pixels == null || pixels.Length != w * h) pixels = new Color[w * h]; return pixels; } }
	public Color[] GetPixels () { return (Color[])Pixels.Clone(); }
	public void SetPixels (Color[] colors) { Array.Copy(colors, Pixels, Math.Min(colors.Length, w * h)); }
	public void SetPixel (int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) Pixels[y * w + x] = color; }
	public void Apply () { }
	/// <summary>
	/// Fills the area with black instead of copying from the active render target, as Unity does.
	/// </summary>
	public void ReadPixels (Rect source, int destX, int destY) {
		for (int y = 0; y < (int)source.height; y++)
			for (int x = 0; x < (int)source.width; x++)
				SetPixel(destX + x, destY + y, Color.black);
	}
	/// <summary>
	/// Writes the characters UTEX, the width, the height and raw float channels, not the PNG data
	/// that Unity returns.
	/// </summary>
	public byte[] EncodeToPNG () {
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		bw.Write("UTEX".ToCharArray());
		bw.Write(w); bw.Write(h);
		foreach (Color c in Pixels) { bw.Write(c.r); bw.Write(c.g); bw.Write(c.b); bw.Write(c.a); }
		return ms.ToArray();
	}
	/// <summary>
	/// Real PNG input yields only the width and height from its header, with the pixels left blank,
	/// and JPEG input returns false, unlike Unity, which decodes both.
	/// </summary>
	public bool LoadImage (byte[] data) {
		if (data == null || data.Length < 12) return false;
		if (data[0] == 'U' && data[1] == 'T' && data[2] == 'E' && data[3] == 'X') {
			BinaryReader br = new BinaryReader(new MemoryStream(data, 4, data.Length - 4));
			w = br.ReadInt32(); h = br.ReadInt32();
			pixels = new Color[w * h];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
			return true;
		}
		if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			pixels = null;
			return true;
		}
		return false;
	}
}

public class RenderTexture : Texture {
	public static RenderTexture active;
	public RenderTexture (int width, int height, int depth) { w = width; h = height; }
}

public class Shader : Object {
	/// <summary>
	/// Any name gives a new shader, unlike Unity, which returns null for a shader it cannot find.
	/// </summary>
	public static Shader Find (string name) { return new Shader { name = name }; }
}

public class Material : Object {
	public Shader shader;
	internal Material () { }
	public Material (Shader shader) { this.shader = shader; }
	public Texture mainTexture;
}

public class Font : Object {
}

public class AudioClip : Object {
}

public class Renderer : Component {
	Material m;
	public bool enabled = true;
	public Material material { get { if (m == null) m = new Material(); return m; } set { m = value; } }
}

public class Camera : Behaviour {
	public RenderTexture targetTexture;
	public void Render () { }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true until Stop, since nothing plays, unlike Unity, where it turns false
	/// once a clip that does not loop ends.
	/// </summary>
	public void Play () { isPlaying = true; }
	public void Stop () { isPlaying = false; }
	public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
}

public static class AudioListener {
	public static float volume = 1;
	public static bool pause;
}

public class Animation : Behaviour {
	public WrapMode wrapMode;
	public string playing;
	public bool Play (string animation) { playing = animation; return true; }
}

public class ParticleEmitter : Component {
	public int emitted;
	public void Emit () { emitted++; }
}

public class TextMesh : Component {
	public string text = "";
}

public class GUIText : Behaviour {
	public string text = "";
}

public class Collider : Component {
}

public class SphereCollider : Collider {
	public float radius = 0.5f;
}

public class InteractiveCloth : Component {
	public bool enabled = true;
}

public class Rigidbody : Component {
	public Vector3 force;
	public void AddForce (float x, float y, float z) { force = force + new Vector3(x, y, z); }
}

public class YieldInstruction {
}

public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal object waiting;
	internal float resumeAt;
	internal bool done;
}

public sealed class WWW {
	static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
	byte[] data;
	public string error;
	/// <summary>
	/// The download finishes inside the constructor and isDone is always true, unlike Unity's WWW,
	/// which loads in the background.
	/// </summary>
	public WWW (string url) {
		try {
			if (url.StartsWith("file://")) data = File.ReadAllBytes(new Uri(url).LocalPath);
			else {
				HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult();
				data = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
		} catch (Exception e) {
			error = e is TaskCanceledException ? "timeout" : e.Message;
			data = new byte[0];
		}
	}
	public bool isDone { get { return true; } }
	public byte[] bytes { get { return data; } }
	public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(data); return t; } }
	public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
}

public static class Resources {
	internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
	/// <summary>
	/// A missing asset becomes a cached 128 by 64 Texture2D named after the path, unlike Unity,
	/// which returns null.
	/// </summary>
	public static Object Load (string path) {
		Object o;
		if (cache.TryGetValue(path, out o) && !o.destroyed) return o;
		string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? "");
		string file = null;
		if (Directory.Exists(dir))
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) && !f.EndsWith(".cs") && !f.EndsWith(".meta") && !f.EndsWith(".sql")) { file = f; break; }
		if (file == null) {
			o = new Texture2D(128, 64);
			o.name = path;
		}
		else o = FromFile(file);
		cache[path] = o;
		return o;
	}
	public static Object Load (string path, Type systemTypeInstance) {
		Object o = Load(path);
		return systemTypeInstance.IsInstanceOfType(o) ? o : null;
	}
	public static Object[] LoadAll (string path) {
		List<Object> r = new List<Object>();
		string dir = Path.Combine(Host.ResourcesPath, path);
		if (Directory.Exists(dir)) {
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (!f.EndsWith(".cs") && !f.EndsWith(".meta") && !f.EndsWith(".sql")) r.Add(Load(path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f)));
		}
		return r.ToArray();
	}
	static Object FromFile (string file) {
		Object o;
		switch (Path.GetExtension(file).ToLowerInvariant()) {
		case ".png": case ".jpg":
			Texture2D t = new Texture2D(128, 64);
			t.LoadImage(File.ReadAllBytes(file));
			o = t;
			break;
		case ".guiskin": o = new GUISkin(); break;
		case ".ttf": o = new Font(); break;
		default: o = new TextAsset { data = File.ReadAllBytes(file) }; break;
		}
		o.name = Path.GetFileNameWithoutExtension(file);
		return o;
	}
}

public sealed class iPhoneKeyboard {
	internal static iPhoneKeyboard open;
	public string text;
	public bool done;
	public bool active;
	public static bool visible { get { return open != null && open.active; } }
	public static iPhoneKeyboard Open (string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) {
		if (open != null) open.active = false;
		open = new iPhoneKeyboard { text = text, active = true };
		return open;
	}
}

}
