// Stand-in for iTween: MoveTo, ScaleTo and RotateTo add an iTween component to the target that moves the value over
// "time" seconds (after "delay") in its Update, eased by "easetype", then sends "oncomplete" to "oncompletetarget"
// (the target by default) and removes itself. A new tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	bool isLocal;
	string easeType = "easeoutexpo";
	float elapsed;
	bool started;
	Vector3 start;
	Vector3 end;

	// Keys are kept in lower case, so "easeType" and "easetype" are one key.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind)
			{
				Destroy(running);
				running.enabled = false;
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("easetype")) tween.easeType = args["easetype"].ToString().ToLowerInvariant();
	}

	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Move: return isLocal ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Apply(Vector3 value)
	{
		switch (kind)
		{
			case Kind.Move:
				if (isLocal) transform.localPosition = value; else transform.position = value;
				break;
			case Kind.Scale:
				transform.localScale = value;
				break;
			default:
				if (isLocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value);
				break;
		}
	}

	// The end value: the whole vector under "position"/"scale"/"rotation", else the start with "x", "y", "z" replaced.
	void Begin()
	{
		start = Current();
		string whole = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
		if (args.Contains(whole))
		{
			end = (Vector3)args[whole];
		}
		else
		{
			end = start;
			if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z")) end.z = Convert.ToSingle(args["z"]);
		}
		if (kind == Kind.Rotate)
		{
			// Turn the short way round.
			end = new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x), start.y + Mathf.DeltaAngle(start.y, end.y), start.z + Mathf.DeltaAngle(start.z, end.z));
		}
		started = true;
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
		{
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Vector3.LerpUnclamped(start, end, Ease(easeType, t)));
		if (t >= 1f)
		{
			Apply(end);
			enabled = false;
			Destroy(this);
			if (args.Contains("oncomplete"))
			{
				GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	static float Ease(string name, float t)
	{
		switch (name)
		{
			case "linear": return t;
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2f - t);
			case "easeinoutquad": return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case "easeinsine": return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case "easeoutsine": return Mathf.Sin(t * Mathf.PI * 0.5f);
			case "easeinoutsine": return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
