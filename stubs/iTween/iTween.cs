// Stand-in for the iTween library: each tween is a component on its target that moves the value over the simulated time and sends its callbacks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	public static GameObject cameraFade;

	public string type, method;
	public Hashtable tweenArguments;
	public float time, delay, percentage, runningTime;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning, isLocal;

	bool waiting = true, loop, reverse;
	float waitLeft;
	Vector3 v0, v1, last;
	object valFrom, valTo;

	// ---- the calls ----

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		// An odd last argument is dropped silently here, where iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

	// Puts the target at the given place at once, then moves it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 here = local ? target.transform.localPosition : target.transform.position;
		Vector3 from = Override(here, args, "position");
		if (local) target.transform.localPosition = from; else target.transform.position = from;
		args["position"] = here;
		Launch(target, args, "move", "to");
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	// Plays the audio clip on the target's AudioSource (added if missing) after the delay.
	public static void Stab(GameObject target, Hashtable args) { Launch(target, args, "stab", "stab"); }

	// The screen fade object; nothing is drawn, so the fades only take their time and send their callbacks.
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (cameraFade != null) return null;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.transform.position = new Vector3(0.5f, 0.5f, depth);
		return cameraFade;
	}

	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }
	public static void CameraFadeTo(Hashtable args) { if (cameraFade != null) Launch(cameraFade, args, "camerafade", "to"); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	// Stops the target's tweens of one kind ("value", "move"...).
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>()) if (t.type == type) t.Dispose();
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable h = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
		{
			// Numbers become floats (keys are case-blind); callback params are handed on as given.
			string key = e.Key.ToString().ToLower();
			object v = e.Value;
			if (!key.EndsWith("params")) { if (v is int) v = (float)(int)v; else if (v is double) v = (float)(double)v; }
			h[key] = v;
		}
		return h;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		args = Clean(args);
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.tweenArguments = args;
		// Only time, delay, islocal, easetype and looptype are read here, so options such as
		// speed, path or ignoretimescale have no effect, unlike in iTween.
		t.time = args.Contains("time") ? (float)args["time"] : 1f;
		t.delay = args.Contains("delay") ? (float)args["delay"] : 0f;
		t.waitLeft = t.delay;
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		t.easeType = args.Contains("easetype") ? Parse(args["easetype"], EaseType.easeOutExpo) : EaseType.easeOutExpo;
		t.loopType = args.Contains("looptype") ? Parse(args["looptype"], LoopType.none) : LoopType.none;
	}

	static T Parse<T>(object v, T def) where T : struct
	{
		if (v is T) return (T)v;
		T r;
		return Enum.TryParse(v.ToString(), true, out r) ? r : def;
	}

	// The start vector with the "key" (Vector3 or Transform) or "x", "y", "z" entries put in.
	static Vector3 Override(Vector3 v, Hashtable args, string key)
	{
		if (args.Contains(key)) return args[key] is Transform ? ((Transform)args[key]).position : (Vector3)args[key];
		if (args.Contains("x")) v.x = (float)args["x"];
		if (args.Contains("y")) v.y = (float)args["y"];
		if (args.Contains("z")) v.z = (float)args["z"];
		return v;
	}

	// ---- the run ----

	protected void Update()
	{
		if (!isRunning)
		{
			if (!waiting) return;
			if (waitLeft > 0f) { waitLeft -= Time.deltaTime; return; }
			waiting = false;
			TweenStart();
		}
		if (!reverse ? percentage < 1f : percentage > 0f)
		{
			Apply();
			CallBack("onupdate");
			runningTime += Time.deltaTime;
			percentage = reverse ? 1f - runningTime / time : runningTime / time;
		}
		else TweenComplete();
	}

	void TweenStart()
	{
		CallBack("onstart");
		if (!loop)
		{
			if (ConflictCheck()) return;
			GenerateTargets();
		}
		if (type == "stab")
		{
			AudioSource src = GetComponent<AudioSource>();
			if (src.clip != null) src.PlayOneShot(src.clip);
		}
		isRunning = true;
	}

	void TweenComplete()
	{
		isRunning = false;
		percentage = percentage > 0.5f ? 1f : 0f;
		Apply();
		if (type == "value") CallBack("onupdate");
		if (loopType == LoopType.none) Dispose();
		else
		{
			if (loopType == LoopType.loop) { percentage = 0f; runningTime = 0f; Apply(); }
			else { reverse = !reverse; runningTime = 0f; }
			loop = true;
			waiting = true;
			waitLeft = delay;
		}
		CallBack("oncomplete");
	}

	// A new tween of the same kind replaces a running one on the object, or is dropped when it is the same (value tweens run side by side).
	bool ConflictCheck()
	{
		if (type == "value") return false;
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item == this || !item.isRunning || item.type != type || item.method != method) continue;
			bool same = item.tweenArguments.Count == tweenArguments.Count;
			foreach (DictionaryEntry e in tweenArguments)
				if ((string)e.Key != "id" && (!item.tweenArguments.Contains(e.Key) || !Equals(item.tweenArguments[e.Key], e.Value))) same = false;
			if (same) { Dispose(); return true; }
			item.Dispose();
		}
		return false;
	}

	void GenerateTargets()
	{
		Hashtable a = tweenArguments;
		switch (type)
		{
			case "move":
				v0 = isLocal ? transform.localPosition : transform.position;
				v1 = Override(v0, a, "position");
				break;
			case "scale":
				v0 = transform.localScale;
				v1 = Override(v0, a, "scale");
				break;
			case "rotate":
				v0 = last = transform.eulerAngles;
				v1 = v0 + Override(Vector3.zero, a, "amount") * 360f;
				break;
			case "shake":
				v0 = isLocal ? transform.localPosition : transform.position;
				v1 = Override(Vector3.zero, a, "amount");
				break;
			case "value":
				valFrom = a["from"];
				valTo = a["to"];
				break;
			case "stab":
				AudioSource src = GetComponent<AudioSource>();
				if (src == null) src = gameObject.AddComponent<AudioSource>();
				src.playOnAwake = false;
				if (a.Contains("audioclip")) src.clip = (AudioClip)a["audioclip"];
				src.volume = a.Contains("volume") ? (float)a["volume"] : 1f;
				src.pitch = a.Contains("pitch") ? (float)a["pitch"] : 1f;
				time = src.clip != null && src.pitch > 0f ? src.clip.length / src.pitch : 0f;
				break;
		}
	}

	void Apply()
	{
		float f = Ease(easeType, percentage);
		switch (type)
		{
			case "move":
				if (isLocal) transform.localPosition = v0 + (v1 - v0) * f; else transform.position = v0 + (v1 - v0) * f;
				break;
			case "scale":
				transform.localScale = v0 + (v1 - v0) * f;
				break;
			case "rotate":
				Vector3 cur = v0 + (v1 - v0) * f;
				transform.localRotation = transform.localRotation * Quaternion.Euler(cur - last);
				last = cur;
				break;
			case "shake":
				float d = 1f - percentage;
				Vector3 r = new Vector3(UnityEngine.Random.Range(-v1.x * d, v1.x * d), UnityEngine.Random.Range(-v1.y * d, v1.y * d), UnityEngine.Random.Range(-v1.z * d, v1.z * d));
				if (isLocal) transform.localPosition = v0 + r; else transform.position = v0 + r;
				break;
			case "value":
				tweenArguments["onupdateparams"] = Lerp(valFrom, valTo, f);
				break;
		}
	}

	static object Lerp(object a, object b, float f)
	{
		if (a is float) return (float)a + ((float)b - (float)a) * f;
		if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * f;
		if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * f;
		if (a is Color) { Color x = (Color)a, y = (Color)b; return new Color(x.r + (y.r - x.r) * f, x.g + (y.g - x.g) * f, x.b + (y.b - x.b) * f, x.a + (y.a - x.a) * f); }
		return f < 1f ? a : b;
	}

	// Sends the callback named by the key to its target (this object if none) with its params.
	void CallBack(string key)
	{
		if (!tweenArguments.Contains(key)) return;
		GameObject target = tweenArguments.Contains(key + "target") ? (GameObject)tweenArguments[key + "target"] : gameObject;
		target.SendMessage((string)tweenArguments[key], tweenArguments[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		isRunning = false;
		waiting = false;
		Destroy(this);
	}

	// ---- easing: the share of the way done at t (0..1), by the Penner curves iTween uses ----

	static float Ease(EaseType e, float t)
	{
		if (e == EaseType.linear || e == EaseType.punch) return t;
		if (e == EaseType.spring)
		{
			t = Mathf.Clamp01(t);
			return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		}
		string n = e.ToString().Substring(4);
		if (n.StartsWith("InOut")) { string k = n.Substring(5); return t < 0.5f ? In(k, 2f * t) * 0.5f : 1f - In(k, 2f - 2f * t) * 0.5f; }
		if (n.StartsWith("In")) return In(n.Substring(2), t);
		return 1f - In(n.Substring(3), 1f - t);
	}

	static float In(string kind, float t)
	{
		switch (kind)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case "Expo": return Mathf.Pow(2f, 10f * (t - 1f));
			case "Circ": return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Bounce": return 1f - BounceOut(1f - t);
			case "Elastic":
				if (t <= 0f || t >= 1f) return Mathf.Clamp01(t);
				return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
		}
		return t;
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
