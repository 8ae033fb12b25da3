// A stand-in for the iTween plugin, written from its callers: only the calls the scripts make.
// A tween is this component on the target; it runs in Update on the engine's frames (so not while
// the object is inactive), eases out as iTween does by default, sends "oncomplete" and removes
// itself. The *Update calls set the value at once, one smooth step toward it when given a time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public static class Defaults {
		public static bool isLocal;
	}

	string kind;
	Hashtable args;
	float time, delay, clock, lastEase;
	bool isLocal, running, finished;
	Vector3 from, to;
	SpriteRenderer[] sprites;
	TextMesh[] texts;
	float[] spriteAlphas, textAlphas;

	#region calls

	// Key/value pairs; keys are matched without regard to case.
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fadeto"); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	// Every tween on the target ends at once, delayed ones too, with no oncomplete.
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.finished = true;
			Destroy(tween);
		}
	}

	public static void FadeUpdate(GameObject target, float alpha, float time) {
		foreach (SpriteRenderer s in target.GetComponentsInChildren<SpriteRenderer>()) {
			Color c = s.color;
			c.a = Approach(c.a, alpha, time);
			s.color = c;
		}
		foreach (TextMesh t in target.GetComponentsInChildren<TextMesh>()) {
			Color c = t.color;
			c.a = Approach(c.a, alpha, time);
			t.color = c;
		}
	}

	public static void MoveUpdate(GameObject target, Vector3 position, float time) {
		MoveUpdate(target, Hash("position", position, "time", time));
	}

	public static void MoveUpdate(GameObject target, Hashtable args) {
		Transform tr = target.transform;
		float time = args.ContainsKey("time") ? F(args["time"]) : 1f;
		Vector3 position = (Vector3)args["position"];
		if (args.ContainsKey("islocal") ? (bool)args["islocal"] : Defaults.isLocal)
			tr.localPosition = Approach(tr.localPosition, position, time);
		else
			tr.position = Approach(tr.position, position, time);
	}

	public static void ScaleUpdate(GameObject target, Vector3 scale, float time) {
		target.transform.localScale = Approach(target.transform.localScale, scale, time);
	}

	#endregion

	static void Launch(GameObject target, Hashtable args, string kind) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.ContainsKey("time") ? F(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? F(args["delay"]) : 0f;
		// Defaults.isLocal counts as it is at the call (MissionInfoScript sets it around its calls).
		tween.isLocal = args.ContainsKey("islocal") ? (bool)args["islocal"] : Defaults.isLocal;
		// one that starts now stops an older one of the same kind before that one updates again
		if (tween.delay <= 0f)
			tween.StopOlder();
	}

	void Update() {
		if (finished)
			return;
		clock += Time.deltaTime;
		if (!running) {
			if (clock < delay)
				return;
			StartTween();
		}
		float t = time > 0f ? (clock - delay) / time : 1f;
		if (t >= 0.9999f)
			t = 1f;
		// iTween's default ease (easeOutExpo), ending exactly on the target
		ApplyTween(t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t));
		if (t < 1f)
			return;
		finished = true;
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (method == null)
			return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.ContainsKey("oncompleteparams"))
			target.SendMessage(method, args["oncompleteparams"]);
		else
			target.SendMessage(method);
	}

	void StopOlder() {
		foreach (iTween other in GetComponents<iTween>()) {
			if (other != this && other.running && !other.finished && other.kind == kind) {
				other.finished = true;
				Destroy(other);
			}
		}
	}

	// At the end of the delay: an older running tween of the same kind stops, the start values are taken.
	void StartTween() {
		running = true;
		StopOlder();
		Transform tr = transform;
		switch (kind) {
		case "fadeto":
			bool fades = args.ContainsKey("alpha");
			sprites = fades ? GetComponentsInChildren<SpriteRenderer>() : new SpriteRenderer[0];
			texts = fades ? GetComponentsInChildren<TextMesh>() : new TextMesh[0];
			spriteAlphas = new float[sprites.Length];
			for (int i = 0; i < sprites.Length; i++)
				spriteAlphas[i] = sprites[i].color.a;
			textAlphas = new float[texts.Length];
			for (int i = 0; i < texts.Length; i++)
				textAlphas[i] = texts[i].color.a;
			if (fades)
				to.x = F(args["alpha"]);
			break;
		case "moveto":
			from = isLocal ? tr.localPosition : tr.position;
			to = (Vector3)args["position"];
			break;
		case "moveby":
			to = (Vector3)args["amount"];
			break;
		case "rotateto":
			// each given angle is reached the shorter way round
			from = tr.eulerAngles;
			to = from;
			if (args.ContainsKey("x")) to.x = from.x + DeltaAngle(from.x, F(args["x"]));
			if (args.ContainsKey("z")) to.z = from.z + DeltaAngle(from.z, F(args["z"]));
			break;
		case "rotateby":
			// the amount (z, the only one given) is in whole turns, as in iTween (-0.25 is a quarter turn back)
			from = tr.eulerAngles;
			to = from + new Vector3(0f, 0f, F(args["z"]) * 360f);
			break;
		case "scaleto":
			from = tr.localScale;
			object scale = args["scale"];
			to = scale is Vector3 ? (Vector3)scale : new Vector3(F(scale), F(scale), F(scale));
			break;
		}
	}

	void ApplyTween(float e) {
		Transform tr = transform;
		switch (kind) {
		case "fadeto":
			for (int i = 0; i < sprites.Length; i++) {
				Color c = sprites[i].color;
				c.a = spriteAlphas[i] + (to.x - spriteAlphas[i]) * e;
				sprites[i].color = c;
			}
			for (int i = 0; i < texts.Length; i++) {
				Color c = texts[i].color;
				c.a = textAlphas[i] + (to.x - textAlphas[i]) * e;
				texts[i].color = c;
			}
			break;
		case "moveto":
			if (isLocal)
				tr.localPosition = from + (to - from) * e;
			else
				tr.position = from + (to - from) * e;
			break;
		case "moveby":
			// by steps, so that other movement of the object adds up with it
			if (isLocal)
				tr.localPosition = tr.localPosition + to * (e - lastEase);
			else
				tr.position = tr.position + to * (e - lastEase);
			lastEase = e;
			break;
		case "rotateto":
		case "rotateby":
			tr.eulerAngles = from + (to - from) * e;
			break;
		case "scaleto":
			tr.localScale = from + (to - from) * e;
			break;
		}
	}

	// int, double and float values alike
	static float F(object value) {
		return Convert.ToSingle(value);
	}

	static float DeltaAngle(float current, float target) {
		return ((target - current) % 360f + 540f) % 360f - 180f;
	}

	// One frame of a smooth approach that takes about "time" (SmoothDamp from rest); 0 jumps.
	static float Approach(float current, float target, float time) {
		if (time <= 0f)
			return target;
		float x = 2f / time * Time.deltaTime;
		return target + (current - target) * (1f + x) / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
	}

	static Vector3 Approach(Vector3 current, Vector3 target, float time) {
		return new Vector3(Approach(current.x, target.x, time), Approach(current.y, target.y, time), Approach(current.z, target.z, time));
	}
}
