// Stand-in for iTween (third-party Unity tweening plug-in): ValueTo with callbacks by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every ValueTo tween in one static list that UpdateAll advances by Time.deltaTime, unlike
/// iTween, which adds a component to the target that Unity updates each frame; the EaseType enum
/// here holds only four curves.
/// </summary>
public class iTween {
	public enum EaseType { easeInCubic, easeOutCubic, easeOutBounce, linear }

	internal static List<iTween> tweens = new List<iTween>();
	GameObject target, updateTarget, completeTarget, startTarget;
	string name, onupdate, oncomplete, onstart;
	object oncompleteparams;
	object from, to;
	float time = 1, delay, elapsed;
	EaseType ease = EaseType.easeOutCubic;
	bool begun, chained;
	static bool completing;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// A missing onupdate, from or to is accepted here and the tween still starts, while iTween
	/// logs an error and starts no tween.
	/// </summary>
	public static void ValueTo (GameObject target, Hashtable args) {
		Dictionary<string, object> a = new Dictionary<string, object>();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween t = new iTween { target = target, from = Get(a, "from"), to = Get(a, "to"), chained = completing };
		t.name = Get(a, "name") as string;
		t.onupdate = Get(a, "onupdate") as string;
		t.oncomplete = Get(a, "oncomplete") as string;
		t.onstart = Get(a, "onstart") as string;
		t.oncompleteparams = Get(a, "oncompleteparams");
		t.updateTarget = Get(a, "onupdatetarget") as GameObject ?? target;
		t.completeTarget = Get(a, "oncompletetarget") as GameObject ?? target;
		t.startTarget = Get(a, "onstarttarget") as GameObject ?? target;
		if (a.ContainsKey("time")) t.time = Convert.ToSingle(a["time"]);
		if (a.ContainsKey("delay")) t.delay = Convert.ToSingle(a["delay"]);
		object ease = Get(a, "easetype");
		if (ease is EaseType) t.ease = (EaseType)ease;
		else if (ease is string && !Enum.TryParse((string)ease, true, out t.ease)) t.ease = EaseType.linear;
		tweens.Add(t);
	}

	internal static bool Running { get { return tweens.Exists(t => t.target != null && t.target.activeInHierarchy && !(t.chained && t.elapsed < t.delay)); } }

	static object Get (Dictionary<string, object> a, string key) { object v; return a.TryGetValue(key, out v) ? v : null; }

	public static void Stop () { tweens.Clear(); }

	public static void StopByName (GameObject target, string name) { tweens.RemoveAll(t => t.target == target && t.name == name); }

	internal static void UpdateAll () {
		foreach (iTween t in tweens.ToArray()) {
			if (!tweens.Contains(t)) continue;
			if (t.target == null) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy) continue;
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay) continue;
			if (!t.begun) {
				t.begun = true;
				if (t.onstart != null) Send(t.startTarget, t.onstart, null);
			}
			float p = t.time <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.time);
			if (t.onupdate != null) Send(t.updateTarget, t.onupdate, t.Value(Ease(t.ease, p)));
			if (p >= 1) {
				tweens.Remove(t);
				completing = true;
				if (t.oncomplete != null) Send(t.completeTarget, t.oncomplete, t.oncompleteparams);
				completing = false;
			}
		}
	}

	object Value (float p) {
		if (from is Rect) {
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.width + (b.width - a.width) * p, a.height + (b.height - a.height) * p);
		}
		float f = Convert.ToSingle(from), g = Convert.ToSingle(to);
		return f + (g - f) * p;
	}

	static float Ease (EaseType e, float p) {
		switch (e) {
		case EaseType.easeInCubic: return p * p * p;
		case EaseType.easeOutCubic: p -= 1; return p * p * p + 1;
		case EaseType.easeOutBounce:
			if (p < 1 / 2.75f) return 7.5625f * p * p;
			if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + .75f; }
			if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + .9375f; }
			p -= 2.625f / 2.75f; return 7.5625f * p * p + .984375f;
		default: return p;
		}
	}

	static void Send (GameObject go, string method, object arg) {
		if (go == null) return;
		foreach (Component c in go.components.ToArray()) {
			if (!(c is MonoBehaviour) || c.destroyed) continue;
			if (arg == null && Engine.Method(c.GetType(), method, 0) != null) Engine.Send(c, method);
			else if (Engine.Method(c.GetType(), method, 1) != null) Engine.Send(c, method, arg);
		}
	}
}
