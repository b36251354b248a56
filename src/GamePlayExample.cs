/*
 * Exposes one public GUIStyle field, and its Awake and OnGUI bodies are empty.
 */
using UnityEngine;

public class GamePlayExample : MonoBehaviour {




  	public GUIStyle style;

	void Awake () {



	}
	void OnGUI() {

	}

}
