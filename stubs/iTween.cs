// Stand-in for iTween, the tweening plug-in: Hash, MoveTo and ScaleTo as the scripts call them. The
// motion itself is drawing, so the end value is applied at once; then "oncomplete" is sent to
// "oncompletetarget", else to the moved object. Each pair of Hash is a name and its value; names are
// read whatever their case, and a name that is not a string throws.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeOutBounce, linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[(string)args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>To "position", or to "x", "y" and "z", local with "islocal".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = true.Equals(args["islocal"]);
		Vector3 end = local ? target.transform.localPosition : target.transform.position;
		if (args["position"] is Vector3)
			end = (Vector3)args["position"];
		end = new Vector3(Number(args, "x", end.x), Number(args, "y", end.y), Number(args, "z", end.z));
		if (local)
			target.transform.localPosition = end;
		else
			target.transform.position = end;
		Complete(target, args);
	}

	/// <summary>To "x", "y" and "z" of the local scale.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = new Vector3(Number(args, "x", scale.x), Number(args, "y", scale.y), Number(args, "z", scale.z));
		Complete(target, args);
	}

	static void Complete(GameObject target, Hashtable args)
	{
		string method = args["oncomplete"] as string;
		if (method != null)
			((args["oncompletetarget"] as GameObject) ?? target).SendMessage(method);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		object value = args[key];
		return value == null ? otherwise : Convert.ToSingle(value);
	}
}
