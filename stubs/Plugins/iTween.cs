// Stand-in for the iTween tweening plug-in, written from the game's calls: MoveTo, RotateTo, FadeTo,
// ShakePosition, ShakeRotation and PunchPosition run frame by frame on their target as an added
// iTween component. Every ease type runs as a linear curve. Keys of the args are matched
// case-insensitively. A new tween replaces a running one of the same kind on the same target, unless that one loops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeOutBack, easeInOutBack, easeInOutBounce }

	string kind;
	Hashtable args;
	float duration = 1f, wait, elapsed;
	LoopType loopType;
	bool started, done;
	Vector3 from, to, last;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch ("move", target, args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch ("rotate", target, args); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch ("fade", target, args); }
	public static void ShakePosition (GameObject target, Hashtable args) { Launch ("shakeposition", target, args); }
	public static void ShakeRotation (GameObject target, Hashtable args) { Launch ("shakerotation", target, args); }
	public static void PunchPosition (GameObject target, Hashtable args) { Launch ("punchposition", target, args); }

	static void Launch (string kind, GameObject target, Hashtable args) {
		if (target == null)
			return;
		foreach (iTween old in target.GetComponents<iTween> ()) {
			if (old.kind == kind && !old.done) {
				if (old.loopType != LoopType.none)
					return;
				old.done = true;
				Destroy (old);
			}
		}
		iTween t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.args = args;
		t.duration = t.Number ("time", 1f);
		t.wait = t.Number ("delay", 0f);
		object l = t.Arg ("looptype");
		if (l is string)
			t.loopType = (LoopType)Enum.Parse (typeof(LoopType), (string)l, true);
		else if (l != null)
			t.loopType = (LoopType)l;
	}

	object Arg (string key) {
		foreach (DictionaryEntry e in args)
			if (string.Equals (e.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return e.Value;
		return null;
	}

	float Number (string key, float otherwise) {
		object v = Arg (key);
		return v == null ? otherwise : Convert.ToSingle (v);
	}

	// The vector under key (or basis), with any of "x", "y", "z" put in its place.
	Vector3 Goal (string key, Vector3 basis) {
		object v = Arg (key);
		Vector3 g = v is Vector3 ? (Vector3)v : basis;
		return new Vector3 (Number ("x", g.x), Number ("y", g.y), Number ("z", g.z));
	}

	void Begin () {
		if (kind == "move") {
			from = transform.position;
			to = Goal ("position", from);
		} else if (kind == "rotate") {
			from = transform.eulerAngles;
			to = Goal ("rotation", from);
		} else if (kind == "fade") {
			from.x = renderer != null ? renderer.material.color.a : 1f;
			to.x = Number ("alpha", 0f);
		} else {
			to = Goal ("amount", Vector3.zero);
		}
	}

	void Update () {
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < wait)
			return;
		if (!started) {
			started = true;
			Begin ();
		}
		float run = elapsed - wait;
		if (loopType == LoopType.none && run >= duration) {
			Apply (1f, run);
			Finish ();
			return;
		}
		float p = 1f;
		if (duration > 0f) {
			if (loopType == LoopType.pingPong) {
				float c = run % (2f * duration);
				p = c <= duration ? c / duration : 2f - c / duration;
			} else {
				p = (run % duration) / duration;
			}
		}
		Apply (p, run);
	}

	void Apply (float p, float run) {
		if (kind == "move") {
			transform.position = Vector3.Lerp (from, to, p);
		} else if (kind == "rotate") {
			transform.eulerAngles = new Vector3 (Mathf.LerpAngle (from.x, to.x, p), Mathf.LerpAngle (from.y, to.y, p), Mathf.LerpAngle (from.z, to.z, p));
		} else if (kind == "fade") {
			if (renderer == null)
				return;
			Color c = renderer.material.color;
			c.a = Mathf.Lerp (from.x, to.x, p);
			renderer.material.color = c;
		} else {
			// Shakes wobble and punches swing, both by an amount that dies away to nothing at the end.
			float w = kind == "punchposition" ? Mathf.Sin (p * Mathf.PI * 3f) : Mathf.Sin (run * 50f);
			Vector3 offset = to * (w * (1f - p));
			if (kind == "shakerotation")
				transform.eulerAngles = transform.eulerAngles + offset - last;
			else
				transform.position = transform.position + offset - last;
			last = offset;
		}
	}

	void Finish () {
		done = true;
		GameObject receiver = Arg ("oncompletetarget") as GameObject;
		if (receiver == null)
			receiver = gameObject;
		string method = Arg ("oncomplete") as string;
		Destroy (this);
		if (method != null)
			receiver.SendMessage (method);
	}
}
