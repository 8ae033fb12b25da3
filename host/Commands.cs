/*
 * Turns one typed line into engine input and returns a text reply. The line is split into words:
 * the first picks the command, and the rest are parsed as invariant-culture numbers. Taps and
 * drags then feed touches to EngineHost one frame at a time, converting world points through
 * Camera.main, while show reads the active objects back out. Any command with the wrong words
 * falls through to the usage string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// The typed commands (world coordinates). Tests use the same call.
public static class Commands {
	const string Usage = "commands: tap X Y | tap NAME | drag X1 Y1 X2 Y2 | wait S | key escape | show | alert N | quit";
	/// <summary>
	/// A drag steps 13 frames: one Began, these ten Moved, one Ended and one with the touch
	/// cleared.
	/// </summary>
	const int DragSteps = 10;

	// Answers the open native alert with a button number; the Android plugin stand-in sets it.
	public static Action<int> AlertAnswer;

	public static string Execute(string line) {
		// Splitting on null separators splits on any whitespace, and dropping empties lets "  tap
		// 1 2 " parse like "tap 1 2". A null line counts as empty and gets the usage.
		string[] words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return Usage;
		// This is parsed once for every command: "tap 1 2" gives {1, 2} and "tap Play" gives null.
		// The coordinate branch therefore needs exactly three words, all numbers after the first.
		float[] n = Numbers(words);
		switch(words[0]) {
			case "tap":
				if(words.Length == 3 && n != null)
					return Tap(new Vector3(n[0], n[1], 0f));
				// Anything else after tap is a name, rejoined with single spaces, so "tap 3" looks
				// for an object named "3".
				if(words.Length >= 2)
					return TapObject(string.Join(" ", words, 1, words.Length - 1));
				break;
			case "drag":
				if(words.Length == 5 && n != null)
					return Drag(new Vector3(n[0], n[1], 0f), new Vector3(n[2], n[3], 0f));
				break;
			case "wait":
				if(words.Length == 2 && n != null) {
					EngineHost.Run(n[0]);
					return "waited " + F(n[0]) + " s";
				}
				break;
			case "key":
				if(words.Length == 2 && words[1] == "escape") {
					EngineHost.PressKey(KeyCode.Escape);
					EngineHost.Step();
					return "key escape";
				}
				break;
			case "show":
				if(words.Length == 1)
					return Show();
				break;
			case "alert":
				if(words.Length == 2 && n != null) {
					if(AlertAnswer == null)
						return "no alert open";
					// The cast truncates, so "alert 1.9" answers button 1; one Step lets the game
					// see the answer before the reply.
					AlertAnswer((int)n[0]);
					EngineHost.Step();
					return "alert " + (int)n[0];
				}
				break;
			case "quit":
				return "bye";
		}
		return Usage;
	}

	// The numbers after the command word, or null if one is not a number.
	static float[] Numbers(string[] words) {
		// A bare command word gives an empty array, not null; "1,5" fails to parse because of the
		// invariant culture.
		float[] n = new float[words.Length - 1];
		for(int i = 1; i < words.Length; i++)
			if(!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]))
				return null;
		return n;
	}

	static Vector2 ToScreen(Vector3 world) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	// Down for one frame, up the next, then no touch.
	static string Tap(Vector3 world) {
		if(Camera.main == null)
			return "no camera";
		Vector2 p = ToScreen(world);
		// Each phase is held for exactly one Step, and the last frame clears the touch so later
		// frames see none.
		EngineHost.SetTouch(p, TouchPhase.Began);
		EngineHost.Step();
		EngineHost.SetTouch(p, TouchPhase.Ended);
		EngineHost.Step();
		EngineHost.ClearTouch();
		EngineHost.Step();
		return "tapped " + Pos(world);
	}

	// The centre of the active object of that name (one with a BoxCollider first).
	static string TapObject(string name) {
		GameObject found = null;
		// The first match with a BoxCollider wins at once; otherwise the first match in
		// ActiveObjects order is kept.
		foreach(GameObject go in EngineHost.ActiveObjects())
			if(go.name == name) {
				if(go.GetComponent<BoxCollider>() != null) {
					found = go;
					break;
				}
				if(found == null)
					found = go;
			}
		if(found == null)
			return "no active object named \"" + name + "\"";
		BoxCollider box = found.GetComponent<BoxCollider>();
		return Tap(box != null ? box.bounds.center : found.transform.position);
	}

	// Down at the first point, moves in steps one frame each, up at the second.
	static string Drag(Vector3 from, Vector3 to) {
		if(Camera.main == null)
			return "no camera";
		EngineHost.SetTouch(ToScreen(from), TouchPhase.Began);
		EngineHost.Step();
		for(int i = 1; i <= DragSteps; i++) {
			// From (0,0) to (10,0), move i lands at (i, 0), so move 10 already sits on the end
			// point before Ended.
			EngineHost.SetTouch(ToScreen(from + (to - from) * (i / (float)DragSteps)), TouchPhase.Moved);
			EngineHost.Step();
		}
		EngineHost.SetTouch(ToScreen(to), TouchPhase.Ended);
		EngineHost.Step();
		EngineHost.ClearTouch();
		EngineHost.Step();
		return "dragged " + Pos(from) + " to " + Pos(to);
	}

	// The active menus and overlay, then every visible text and sprite, top to bottom, left to right.
	static string Show() {
		List<string> menus = new List<string>();
		List<KeyValuePair<Vector3, string>> items = new List<KeyValuePair<Vector3, string>>();
		foreach(GameObject go in EngineHost.ActiveObjects()) {
			// An object carrying both scripts is listed only as an overlay; its sprite and text
			// are still listed below.
			if(go.GetComponent("OverlayScript") != null)
				menus.Add("overlay " + go.name);
			else if(go.GetComponent("aMenu") != null)
				menus.Add("menu    " + go.name);
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if(sprite != null && sprite.sprite != null && sprite.color.a > 0.01f)
				items.Add(new KeyValuePair<Vector3, string>(go.transform.position, "sprite " + Pos(go.transform.position) + "  " + sprite.sprite.name));
			TextMesh text = go.GetComponent<TextMesh>();
			if(text != null && !string.IsNullOrEmpty(text.text) && text.color.a > 0.01f)
				items.Add(new KeyValuePair<Vector3, string>(go.transform.position, "text   " + Pos(go.transform.position) + "  \"" + text.text.Replace("\n", "\\n") + "\""));
		}
		StringBuilder sb = new StringBuilder();
		foreach(string m in menus)
			sb.AppendLine(m);
		// Rounding to two decimals puts y 1.001 and y 0.999 in one row, which is then sorted by x.
		foreach(KeyValuePair<Vector3, string> item in items.OrderBy(i => -Math.Round(i.Key.y, 2)).ThenBy(i => Math.Round(i.Key.x, 2)))
			sb.AppendLine(item.Value);
		return sb.Length == 0 ? "(nothing on screen)" : sb.ToString().TrimEnd();
	}

	static string Pos(Vector3 p) { return "(" + F(p.x) + ", " + F(p.y) + ")"; }

	/// <summary>
	/// Up to two decimals with no trailing zeros: 2.5f gives "2.5" and 3f gives "3".
	/// </summary>
	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
}
