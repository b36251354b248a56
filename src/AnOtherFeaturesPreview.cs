/*
 * Draws a single button that switches on immersive mode when clicked.
 */
using UnityEngine;

public class AnOtherFeaturesPreview : MonoBehaviour {


	void OnGUI() {
		if(GUI.Button( new Rect(20, 20, 180, 50), "Enable Immersive Mode")) {
			ImmersiveMode.instance.EnableImmersiveMode();
		}

	}

}
