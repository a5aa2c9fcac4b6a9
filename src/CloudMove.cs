/*
 * On Start, passes iTween a MoveTo built from a Hashtable of options, moving the object toward
 * endPos over duration seconds and, with the default pingPong loop, back and forth.
 */
using UnityEngine;
using System.Collections;

public class CloudMove : MonoBehaviour {
	public Transform endPos;
	public iTween.LoopType loopType = iTween.LoopType.pingPong;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutCirc;
	public float duration = 5;
	
	void Start () {
		Hashtable args = new Hashtable();
		args.Add("axis", "x");
		args.Add("looptype", loopType);
		args.Add("easetype", easeType);
		args.Add("time", duration);
		// endPos must be assigned; its position is copied once here, so moving it later has no
		// effect.
		args.Add("position", endPos.position);
		
		iTween.MoveTo(gameObject, args);
	}
}
