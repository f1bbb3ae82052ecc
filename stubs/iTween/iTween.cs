// Stand-in for the iTween tweening plugin in the game's build. Each tween is a component on the
// object it moves; it waits out its delay, interpolates linearly over its time (easing is not
// modelled), lands on the end value, sends the named callbacks and removes itself. Disabling or
// destroying the component stops the tween.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeOutCubic,
		easeInQuint,
		easeInBack,
		easeOutBack,
		easeOutElastic,
	}

	public enum LoopType
	{
		none,
		pingPong,
	}

	enum Kind { Move, Scale, Value }

	Kind kind;
	Dictionary<string, object> args;
	bool isLocal;
	float time;
	float delay;
	LoopType loopType = LoopType.none;
	bool started;
	float elapsed;
	bool forward = true;

	// Move/Scale: each axis goes from start to end unless left out of the tween.
	Vector3 start;
	Vector3 end;
	bool[] axes = new bool[3];
	// Value: the number handed to onupdate.
	float fromValue;
	float toValue;
	// MoveFrom: the values jumped to and the place to return to, fixed when it is called.
	bool isFrom;

	/// <summary>Builds the argument table from name/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: the arguments must come in name/value pairs.");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args, false);
	}

	/// <summary>Puts the object at the given place at once and tweens it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args, false);
	}

	/// <summary>Counts a number from "from" to "to" and hands each value to onupdate.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args, false);
	}

	static void Launch(GameObject target, Kind kind, Hashtable table, bool isFrom)
	{
		if (target == null || table == null) return;
		var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in table)
			args[e.Key.ToString()] = e.Value;

		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isFrom = isFrom;
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		if (args.ContainsKey("looptype"))
		{
			object loop = args["looptype"];
			tween.loopType = loop is LoopType ? (LoopType)loop : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
		}

		if (isFrom)
		{
			// The jump happens now, so the object waits out the delay at the given place.
			tween.end = tween.Current();
			tween.start = tween.Target(tween.end);
			tween.axes = new[] { true, true, true };
			tween.Apply(tween.start);
		}
	}

	void Update()
	{
		// A copy made by Instantiate carries no tween.
		if (args == null)
		{
			Destroy(this);
			return;
		}
		float delta = Time.deltaTime;
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= delta;
				if (delay > 0f) return;
				delta = -delay;
			}
			Begin();
			if (this == null || !enabled) return;
		}

		elapsed += delta;
		while (time <= 0f || elapsed >= time)
		{
			if (loopType == LoopType.none || time <= 0f)
			{
				Step(forward ? 1f : 0f);
				Finish();
				return;
			}
			elapsed -= time;
			if (loopType == LoopType.pingPong) forward = !forward;
		}
		float t = elapsed / time;
		Step(forward ? t : 1f - t);
	}

	void Begin()
	{
		started = true;
		if (kind != Kind.Value)
		{
			// A newer tween of the same kind takes the object over from older ones.
			foreach (var other in GetComponents<iTween>())
			{
				if (other != this && other.kind == kind && other.started)
					Destroy(other);
			}
		}

		switch (kind)
		{
			case Kind.Value:
				fromValue = Convert.ToSingle(args["from"]);
				toValue = Convert.ToSingle(args["to"]);
				break;
			default:
				if (!isFrom)
				{
					start = Current();
					end = Target(start);
				}
				break;
		}
		Send("onstart", null);
	}

	/// <summary>Sets the tweened values at the given fraction of the way from start to end.</summary>
	void Step(float t)
	{
		if (kind == Kind.Value)
		{
			float value = t >= 1f ? toValue : t <= 0f ? fromValue : fromValue + (toValue - fromValue) * t;
			Send("onupdate", value);
			return;
		}
		float[] now = ToArray(Current()), a = ToArray(start), b = ToArray(end);
		for (int i = 0; i < 3; i++)
		{
			if (!axes[i]) continue;
			now[i] = t >= 1f ? b[i] : t <= 0f ? a[i] : a[i] + (b[i] - a[i]) * t;
		}
		Apply(new Vector3(now[0], now[1], now[2]));
		Send("onupdate", null);
	}

	void Finish()
	{
		Send("oncomplete", null);
		Destroy(this);
	}

	Vector3 Current()
	{
		if (kind == Kind.Scale) return transform.localScale;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 value)
	{
		if (kind == Kind.Scale) transform.localScale = value;
		else if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	/// <summary>The end values the arguments name; axes they leave out keep the given values.</summary>
	Vector3 Target(Vector3 from)
	{
		var target = ToArray(from);
		string whole = kind == Kind.Scale ? "scale" : "position";
		if (args.ContainsKey(whole))
		{
			target = ToArray(ToVector3(args[whole], from));
			axes[0] = axes[1] = axes[2] = true;
		}
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			if (!args.ContainsKey(names[i])) continue;
			target[i] = Convert.ToSingle(args[names[i]]);
			axes[i] = true;
		}
		return new Vector3(target[0], target[1], target[2]);
	}

	static float[] ToArray(Vector3 v)
	{
		return new[] { v.x, v.y, v.z };
	}

	static Vector3 ToVector3(object value, Vector3 fallback)
	{
		if (value is Vector3) return (Vector3)value;
		if (value is Vector2) { var v = (Vector2)value; return new Vector3(v.x, v.y, fallback.z); }
		if (value is Transform) return ((Transform)value).position;
		return fallback;
	}

	/// <summary>Calls the method named by the key on its target (the tweened object by default).</summary>
	void Send(string key, object value)
	{
		object name;
		if (!args.TryGetValue(key, out name) || name == null) return;
		object target;
		var receiver = args.TryGetValue(key + "target", out target) && target is GameObject ? (GameObject)target : gameObject;
		object parameters;
		if (args.TryGetValue(key + "params", out parameters)) value = parameters;
		if (receiver == null) return;
		receiver.SendMessage(name.ToString(), value, SendMessageOptions.DontRequireReceiver);
	}
}
