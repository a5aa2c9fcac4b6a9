// A small working replacement for iTween, which can't be had here, written from CloudMove's call:
// MoveTo with "position", "time", "axis", "looptype" and "easetype", moved by frame steps.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, pingPong }
	public enum EaseType { linear, easeInOutCirc }

	Vector3 from, to;
	float time, elapsed;
	LoopType loopType;
	EaseType easeType;

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
		if(args["looptype"] != null) tween.loopType = (LoopType)args["looptype"];
		if(args["easetype"] != null) tween.easeType = (EaseType)args["easetype"];
		// An axis keeps the other coordinates where they start.
		string axis = args["axis"] as string;
		if(axis != null)
		{
			Vector3 d = tween.to - tween.from;
			tween.to = tween.from + new Vector3(axis == "x" ? d.x : 0, axis == "y" ? d.y : 0, axis == "z" ? d.z : 0);
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float p = elapsed / time;
		if(loopType == LoopType.pingPong)
		{
			p %= 2;
			if(p > 1) p = 2 - p;
		}
		else p = Math.Min(p, 1);

		if(easeType == EaseType.easeInOutCirc)
			p = p < 0.5f ? (1 - MathF.Sqrt(1 - 4 * p * p)) / 2 : (1 + MathF.Sqrt(1 - (2 - 2 * p) * (2 - 2 * p))) / 2;
		transform.position = from + (to - from) * p;
	}
}
