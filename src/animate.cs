/*
 * Each time it is enabled, sets the target Animator's "state" integer to the configured value.
 */
using UnityEngine;

public class animate : MonoBehaviour {

	public GameObject TargetObject;
	public int state;
	// Use this for initialization
	void OnEnable () {
		Animator anim = TargetObject.GetComponent<Animator> ();
		anim.SetInteger ("state", state);
	}


}
