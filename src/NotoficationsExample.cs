/*
 * Draws one button that shows a long-duration Android toast reading "Hello Toast" each time it is
 * clicked.
 */
using UnityEngine;

public class NotoficationsExample : MonoBehaviour {



	void OnGUI() {
		if(GUI.Button(new Rect(330, 70, 150, 50), "Show Toast Notification")) {
			AndroidToast.ShowToastNotification ("Hello Toast",  AndroidToast.LENGTH_LONG);
		}

	}
}
