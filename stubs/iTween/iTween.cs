// Replacement for the iTween plug-in (not the plug-in itself), written from its callers: a tween
// is a component on its target that moves the position, the scale or a colour value from where it
// is to the given one over "time" seconds, sending "onupdate" every frame and "oncomplete" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string _kind;
	Vector3 _from, _to;
	Color _fromColor, _toColor;
	float _time, _elapsed;
	Hashtable _args;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	/// <summary>A new tween of a kind replaces the one of that kind running on the target.</summary>
	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween tween = null;
		foreach (iTween t in target.GetComponents<iTween>()) if (t._kind == kind) tween = t;
		if (tween == null) tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._args = args;
		tween._elapsed = 0f;
		tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (kind == "move") { tween._from = target.transform.position; tween._to = (Vector3)args["position"]; }
		if (kind == "scale") { tween._from = target.transform.localScale; tween._to = (Vector3)args["scale"]; }
		if (kind == "value") { tween._fromColor = (Color)args["from"]; tween._toColor = (Color)args["to"]; }
	}

	void Update() {
		_elapsed += Time.deltaTime;
		float t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
		object value = null;
		if (_kind == "move") transform.position = Vector3.Lerp(_from, _to, t);
		else if (_kind == "scale") transform.localScale = Vector3.Lerp(_from, _to, t);
		else value = Color.Lerp(_fromColor, _toColor, t);
		Send("onupdatetarget", "onupdate", value);
		if (t >= 1f) {
			Destroy(this);
			_kind = null;
			Send("oncompletetarget", "oncomplete", null);
		}
	}

	void Send(string targetKey, string messageKey, object value) {
		if (!_args.ContainsKey(messageKey)) return;
		GameObject target = _args.ContainsKey(targetKey) ? (GameObject)_args[targetKey] : gameObject;
		if (target != null) target.SendMessage((string)_args[messageKey], value);
	}
}
