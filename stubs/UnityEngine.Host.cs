// Stand-in for the Unity engine (UnityEngine): the host's side (scenes, frames, recorded GUI, input) and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class GuiControl { public int index; public string kind; public Rect rect; public string text; public string texture; public string style; public bool enabled; internal float alpha; }

public static class Host {
	public static string ResourcesPath = AppContext.BaseDirectory + "/Resources";
	public static bool QuitRequested;
	public static List<string> OpenedUrls = new List<string>();
	public static List<string> Errors = new List<string>();
	public static string Scene { get { return Application.loadedLevelName; } }
	public static List<GuiControl> Controls { get { return Engine.lastControls; } }

	public static void Reset (string persistentDataPath) {
		foreach (GameObject go in Engine.objects) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}
		Engine.objects.Clear();
		Engine.behaviours.Clear();
		Engine.coroutines.Clear();
		iTween.tweens.Clear();
		Engine.level = null;
		Engine.pendingLevel = null;
		Engine.lastControls = new List<GuiControl>();
		Engine.click = null;
		Engine.dataPath = persistentDataPath;
		Directory.CreateDirectory(persistentDataPath);
		Time.scaled = Time.unscaled = 0;
		Time.timeScale = 1;
		Input.mouseDown = Input.mouseHeld = false;
		Input.keysUp.Clear();
		iPhoneKeyboard.open = null;
		Resources.cache.Clear();
		RenderTexture.active = null;
		QuitRequested = false;
		OpenedUrls.Clear();
		Errors.Clear();
		PlayerPrefs.Load();
	}

	public static void Seed (int seed) { Random.rnd = new System.Random(seed); }

	public static void RegisterScene (string name, Action build) { Engine.scenes[name] = build; }

	public static void LoadScene (string name) {
		Application.LoadLevel(name);
		Settle();
	}

	public static void Frame () { Engine.Frame(); }

	public static void Settle () {
		string last = null;
		int same = 0;
		for (int i = 0; i < 20 / Engine.Step; i++) {
			Engine.Frame();
			string now = string.Join("\n", Controls.Select(c => c.kind + "|" + c.rect + "|" + c.text + "|" + c.texture + "|" + c.style + "|" + c.enabled + "|" + c.alpha));
			same = now == last ? same + 1 : 0;
			last = now;
			if (i >= 3 && same >= 1 && Engine.pendingLevel == null && Engine.click == null && !iTween.Running && !Engine.coroutines.Any(c => c.waiting is WaitForSeconds)) return;
		}
	}

	public static bool Click (string what) {
		GuiControl c = Find(what);
		if (c == null) return false;
		int occurrence = 0;
		foreach (GuiControl o in Controls) {
			if (o == c) break;
			if (Engine.Key(o) == Engine.Key(c)) occurrence++;
		}
		Press(c.rect.center, c.kind == "Button" ? Engine.Key(c) : null, occurrence);
		Settle();
		return true;
	}

	static GuiControl Find (string what) {
		int n;
		if (int.TryParse(what, out n) && n >= 0 && n < Controls.Count) return Controls[n];
		foreach (StringComparison cmp in new StringComparison[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase }) {
			Func<GuiControl, bool> match = c => string.Equals(c.text, what, cmp) || string.Equals(c.texture, what, cmp) || string.Equals(c.style, what, cmp) || c.texture != null && string.Equals(Path.GetFileName(c.texture), what, cmp);
			GuiControl found = Controls.FirstOrDefault(c => c.kind == "Button" && c.enabled && match(c)) ?? Controls.FirstOrDefault(match);
			if (found != null) return found;
		}
		return null;
	}

	static void Press (Vector2 point, string key, int occurrence) {
		Engine.click = new Engine.Click { point = point, key = key, occurrence = occurrence };
		Input.mouse = new Vector3(point.x, Screen.height - point.y, 0);
		Input.mouseDown = Input.mouseHeld = true;
	}

	public static void Type (string text) {
		iPhoneKeyboard k = iPhoneKeyboard.open;
		if (k == null) { Console.Error.WriteLine("Type: no keyboard is open"); return; }
		k.text = text;
		Engine.Frame();
		k.done = true;
		k.active = false;
		Settle();
	}

	public static void Tap () {
		Press(new Vector2(Screen.width / 2, Screen.height / 2), null, 0);
		Settle();
	}

	public static void Drag (float dx, float dy = 0) {
		for (int i = 0; i <= 10; i++) {
			Input.mouse = new Vector3(Screen.width / 2 + dx * i / 10, Screen.height / 2 + dy * i / 10, 0);
			Input.mouseDown = i == 0;
			Input.mouseHeld = true;
			Engine.Frame();
		}
		Settle();
	}

	public static void Back () {
		Input.keysUp.Add(KeyCode.Escape);
		Settle();
	}

	public static void Wait (float seconds) {
		for (float t = 0; t < seconds - Engine.Step / 2; t += Engine.Step) Engine.Frame();
	}
}

internal static class Engine {
	/// <summary>
	/// Each frame advances time by exactly this step times timeScale, not by the real elapsed time
	/// Unity measures.
	/// </summary>
	internal const float Step = 1f / 30f;
	internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static string level, pendingLevel;
	internal static string dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
	internal static bool building;
	internal static List<GuiControl> controls = new List<GuiControl>(), lastControls = new List<GuiControl>();
	internal static MonoBehaviour guiOwner;
	internal static List<KeyValuePair<Rect, Vector2>> clips = new List<KeyValuePair<Rect, Vector2>>();
	internal static Click click;
	static Dictionary<string, int> seen = new Dictionary<string, int>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	internal class Click { public Vector2 point; public string key; public int occurrence; public bool used; public int frames; }

	internal static void Added (MonoBehaviour mb) {
		behaviours.Add(mb);
		if (!building && mb.gameObject.activeInHierarchy) { mb.awoken = true; Send(mb, "Awake"); }
	}

	static bool Alive (MonoBehaviour mb) { return !mb.destroyed && mb.gameObject != null && !mb.gameObject.destroyed; }
	static bool Running (MonoBehaviour mb) { return Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy; }

	internal static MethodInfo Method (Type type, string name, int args) {
		string key = type.FullName + "." + name + "/" + args;
		MethodInfo m;
		if (methods.TryGetValue(key, out m)) return m;
		for (Type t = type; t != null && m == null; t = t.BaseType)
			m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
		methods[key] = m;
		return m;
	}

	/// <summary>
	/// Methods are matched by name and argument count only, and an exception is recorded once in
	/// Host.Errors and on standard error instead of reaching the caller.
	/// </summary>
	internal static void Send (object target, string name, params object[] args) {
		MethodInfo m = Method(target.GetType(), name, args.Length);
		if (m == null) return;
		try {
			object r = m.Invoke(target, args);
			if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r);
		} catch (TargetInvocationException e) {
			Error(e.InnerException ?? e);
		} catch (ArgumentException e) {
			Error(e);
		}
	}

	internal static void Error (Exception e) {
		string line = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s != "") ?? "";
		string msg = e.GetType().FullName + ": " + e.Message + " " + line;
		if (Host.Errors.Contains(msg)) return;
		Host.Errors.Add(msg);
		Console.Error.WriteLine(msg);
	}

	/// <summary>
	/// Destruction takes effect at once, children and components first, whereas Unity's
	/// Object.Destroy completes only after the current Update loop.
	/// </summary>
	internal static void Destroy (Object obj) {
		if ((object)obj == null || obj.destroyed) return;
		GameObject go = obj as GameObject;
		if (go != null) {
			foreach (Transform c in go.transform.children.ToArray()) Destroy(c.gameObject);
			foreach (Component c in go.components.ToArray()) Destroy(c);
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			return;
		}
		obj.destroyed = true;
		MonoBehaviour mb = obj as MonoBehaviour;
		if (mb != null) {
			if (mb.awoken) Send(mb, "OnDestroy");
			behaviours.Remove(mb);
		}
	}

	/// <summary>
	/// Components are copied with MemberwiseClone, so reference fields such as arrays and lists
	/// stay shared with the source, unlike Unity's Instantiate, which gives the copy its own
	/// serialized data.
	/// </summary>
	internal static GameObject Clone (GameObject go, Transform parent) {
		GameObject copy = new GameObject(go.name);
		copy.tag = go.tag;
		copy.activeField = go.activeField;
		copy.transform.localPosition = go.transform.localPosition;
		copy.transform.localScale = go.transform.localScale;
		copy.transform.rotation = go.transform.rotation;
		copy.transform.parent = parent;
		foreach (Component c in go.components.Skip(1)) {
			Component cc = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
			cc.gameObject = copy;
			copy.components.Add(cc);
			if (cc is MonoBehaviour) { MonoBehaviour mb = (MonoBehaviour)cc; mb.awoken = mb.started = false; Added(mb); }
		}
		foreach (Transform t in go.transform.children) Clone(t.gameObject, copy.transform);
		return copy;
	}

	internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
		Coroutine co = new Coroutine { owner = owner };
		co.stack.Push(routine);
		coroutines.Add(co);
		Resume(co);
		return co;
	}

	static bool Ready (Coroutine co) {
		object w = co.waiting;
		if (w == null) return true;
		if (w is WaitForSeconds) return Time.time >= co.resumeAt;
		if (w is Coroutine) return ((Coroutine)w).done;
		return true;
	}

	static void Resume (Coroutine co) {
		while (co.stack.Count > 0) {
			IEnumerator e = co.stack.Peek();
			bool more;
			try { more = e.MoveNext(); } catch (Exception ex) { Error(ex); co.stack.Clear(); break; }
			if (!more) { co.stack.Pop(); continue; }
			object y = e.Current;
			if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
			co.waiting = y;
			if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			return;
		}
		co.done = true;
		coroutines.Remove(co);
	}

	internal static string Key (GuiControl c) { return c.kind + "|" + c.text + "|" + c.texture + "|" + c.style; }

	internal static void PushClip (Rect position, Vector2 offset) {
		Vector2 o = clips.Count == 0 ? Vector2.zero : clips[clips.Count - 1].Value;
		clips.Add(new KeyValuePair<Rect, Vector2>(new Rect(position.x + o.x, position.y + o.y, position.width, position.height), new Vector2(position.x + o.x + offset.x, position.y + o.y + offset.y)));
	}

	internal static void PopClip () { if (clips.Count > 0) clips.RemoveAt(clips.Count - 1); }

	internal static GuiControl Record (string kind, Rect r, string text, string texture, GUIStyle style) {
		if (clips.Count > 0) {
			Rect clip = clips[clips.Count - 1].Key;
			Vector2 o = clips[clips.Count - 1].Value;
			r = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
			if (r.xMax <= clip.xMin || r.xMin >= clip.xMax || r.yMax <= clip.yMin || r.yMin >= clip.yMax) return null;
		}
		Vector3 a = GUI.matrix.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin, 0)), b = GUI.matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
		Vector3 c = GUI.matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMin, 0)), d = GUI.matrix.MultiplyPoint3x4(new Vector3(r.xMin, r.yMax, 0));
		float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
		float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
		GuiControl gc = new GuiControl { index = controls.Count, kind = kind, rect = new Rect(x0, y0, x1 - x0, y1 - y0), text = text, texture = texture, style = style == null ? null : style.name, enabled = GUI.enabled, alpha = GUI.color.a };
		controls.Add(gc);
		return gc;
	}

	internal static bool Clicked (GuiControl gc) {
		if (gc == null || click == null || click.used) return false;
		string key = Key(gc);
		int n;
		seen.TryGetValue(key, out n);
		seen[key] = n + 1;
		if (!gc.enabled) return false;
		bool hit = click.key != null ? key == click.key && n == click.occurrence : gc.rect.Contains(click.point);
		if (hit) click.used = true;
		return hit;
	}

	internal static void Frame () {
		if (pendingLevel != null) {
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (scenes.TryGetValue(name, out build)) {
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) Destroy(go);
				level = name;
				iPhoneKeyboard.open = null;
				building = true;
				try { build(); } catch (Exception e) { Error(e); }
				building = false;
			} else Error(new ArgumentException("Level '" + name + "' is not registered"));
		}
		foreach (MonoBehaviour mb in behaviours.ToArray())
			if (!mb.awoken && Alive(mb) && mb.gameObject.activeInHierarchy) { mb.awoken = true; Send(mb, "Awake"); }
		foreach (MonoBehaviour mb in behaviours.ToArray())
			if (mb.awoken && !mb.started && Running(mb)) { mb.started = true; Send(mb, "Start"); }
		foreach (MonoBehaviour mb in behaviours.Where(m => m.started && Running(m)).ToArray())
			if (Running(mb)) Send(mb, "Update");
		foreach (Coroutine co in coroutines.ToArray()) {
			if (!Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
			if (coroutines.Contains(co) && Ready(co)) Resume(co);
		}
		iTween.UpdateAll();
		controls = new List<GuiControl>();
		seen.Clear();
		// OnGUI runs once per frame with GUI state reset before each behaviour, while Unity calls
		// it several times per frame for layout, repaint and input events; higher guiDepth runs
		// first, as Unity draws lower depth on top.
		foreach (MonoBehaviour mb in behaviours.Where(m => m.started).OrderByDescending(m => m.guiDepth).ToArray())
			if (Running(mb) && Method(mb.GetType(), "OnGUI", 0) != null) {
				guiOwner = mb;
				GUI.Reset();
				Send(mb, "OnGUI");
				guiOwner = null;
			}
		foreach (GameObject go in objects.Where(o => !o.destroyed && o.activeInHierarchy).ToArray())
			foreach (GUIText t in go.components.OfType<GUIText>())
				if (t.enabled) controls.Add(new GuiControl { index = controls.Count, kind = "GUIText", text = t.text, enabled = true, alpha = 1 });
		lastControls = controls;
		Input.keysUp.Clear();
		Input.mouseDown = Input.mouseHeld = false;
		if (click != null) {
			if (click.used || ++click.frames >= 2) click = null;
			else click.key = null;
		}
		Time.scaled += Step * Time.timeScale;
		Time.unscaled += Step;
	}
}

}
