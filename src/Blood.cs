/*
 * Plays the default clip of this object's Animation when shown.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

	public void Show(){
		GetComponent<Animation> ().Play ();
	}
}
