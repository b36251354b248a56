/*
 * Keeps the main camera following the player at a fixed horizontal offset. Start measures that
 * offset once, from the point hit by this object's forward ray to the main camera's position. Each
 * Update then places the main camera at the player's X and Z plus the offset, at this object's own
 * height.
 */
using UnityEngine;

public class CameraView : MonoBehaviour {

	private GameObject target;
	private GameObject leftBorder;
	private GameObject bottomBorder;
	private GameObject rightBorder;
	private GameObject topBorder;
	
	private Vector3 offset;
	
	private float minDistance = 500f;	

	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player");
		leftBorder = GameObject.Find ("LeftBorder");
		rightBorder = GameObject.Find ("RightBorder");
		topBorder = GameObject.Find ("TopBorder");
		bottomBorder = GameObject.Find ("BottomBorder");
		
		RaycastHit hit;
		Vector3 rayPos= Vector3.zero;
		
		// If the ray hits nothing, rayPos stays at zero and the offset becomes the main camera's
		// position.
		if (Physics.Raycast(transform.position, transform.forward, out hit)) {
			rayPos = hit.point;
		}
		offset = Camera.main.transform.position - rayPos;
	}

	void Update () {
		LookAtTarget ();
	}

	void LookAtTarget(){
		if (enabled) {
			Camera.main.transform.position = new Vector3 (target.transform.position.x + offset.x, 
			                                             transform.position.y, 
			                                             target.transform.position.z + offset.z);
		}
	}

	/// <summary>
	/// True when the player is within 500 units, measured in full 3D, of any of the four border
	/// objects found in Start.
	/// </summary>
	bool isPlayerNearFromBorders(){
		if (
			Vector3.Distance (target.transform.position, leftBorder.transform.position) < minDistance ||
			Vector3.Distance (target.transform.position, rightBorder.transform.position) < minDistance ||
			Vector3.Distance (target.transform.position, topBorder.transform.position) < minDistance ||
			Vector3.Distance (target.transform.position, bottomBorder.transform.position) < minDistance) {
			return true;
		} else {
			return false;	
		}
	}
}
