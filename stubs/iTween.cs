// Stand-in for the iTween tweening plug-in: MoveTo to a position or along a path, with linear and
// easeInOutBack easing, pingPong looping and an oncomplete message, keys in any letter case; Stop.
// Like the plug-in, a tween is a component on the object it moves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutBack
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	Vector3[] points;
	float duration, elapsed;
	EaseType easeType;
	LoopType loopType;
	string oncomplete;
	GameObject oncompletetarget;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Replaces the object's running tween with a move to "position" or along "path".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.points = args.Contains("path") ? (Vector3[])args["path"] : new[] { target.transform.position, (Vector3)args["position"] };
		tween.duration = Convert.ToSingle(args["time"]);
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
		{
			if (c is iTween tween)
			{
				tween.stopped = true;
				Destroy(tween);
			}
		}
	}

	void Update()
	{
		if (stopped)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
		transform.position = At(Ease(t));
		if (t < 1f)
		{
			return;
		}
		if (loopType == LoopType.pingPong)
		{
			Array.Reverse(points);
			elapsed = 0f;
			return;
		}
		stopped = true;
		Destroy(this);
		if (oncomplete != null)
		{
			PlayerLoop.SendMessage(oncompletetarget, oncomplete, null);
		}
	}

	float Ease(float t)
	{
		if (easeType == EaseType.linear)
		{
			return t;
		}
		const float s = 1.70158f * 1.525f;
		t *= 2f;
		if (t < 1f)
		{
			return 0.5f * (t * t * ((s + 1f) * t - s));
		}
		t -= 2f;
		return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
	}

	// The point at fraction u of the polyline's length; beyond its ends for an ease that overshoots.
	Vector3 At(float u)
	{
		float total = 0f;
		for (int i = 1; i < points.Length; i++)
		{
			total += (points[i] - points[i - 1]).magnitude;
		}
		float left = u * total;
		for (int i = 1; i < points.Length; i++)
		{
			float length = (points[i] - points[i - 1]).magnitude;
			if (left <= length || i == points.Length - 1)
			{
				return points[i - 1] + (points[i] - points[i - 1]) * (length == 0f ? 1f : left / length);
			}
			left -= length;
		}
		return points[0];
	}
}
