// Replacement for NGUI's UICamera: turns the start's taps and drags into OnPress, OnClick and OnDrag
// messages to the touched object. Objects are touched by name: an active one with an enabled
// collider whose panel is shown (alpha > 0).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 totalDelta;
		public ClickNotification clickNotification;
	}

	public static RaycastHit lastHit;
	public static MouseOrTouch currentTouch;
	public static Camera currentCamera;
	static GameObject pressed;

	void Awake() { currentCamera = camera; }

	static GameObject Touched(string name)
	{
		foreach (GameObject g in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			if (g.name != name || !g.activeInHierarchy || g.collider == null || !g.collider.enabled) continue;
			Transform t = g.transform;
			while (t != null && t.GetComponent<UIPanel>() == null) t = t.parent;
			if (t == null || t.GetComponent<UIPanel>().alpha > 0) return g;
		}
		return null;
	}

	static bool Press(string name)
	{
		if (pressed != null && pressed.name == name) return true;
		pressed = Touched(name);
		if (pressed == null) return false;
		currentTouch = new MouseOrTouch { pos = currentCamera.WorldToScreenPoint(pressed.transform.position) };
		lastHit = new RaycastHit { point = pressed.transform.position, collider = pressed.collider };
		pressed.SendMessage("OnPress", true);
		return true;
	}

	/// <summary>Presses and releases the named object; false when none can be touched.</summary>
	public static bool Tap(string name)
	{
		if (!Press(name)) return false;
		Release();
		return true;
	}

	/// <summary>Presses the named object unless it is held, and drags it by delta screen pixels.</summary>
	public static bool Drag(string name, Vector2 delta)
	{
		if (!Press(name)) return false;
		currentTouch.pos += delta;
		currentTouch.totalDelta += delta;
		pressed.SendMessage("OnDrag", delta);
		return true;
	}

	/// <summary>Lets go; it is a click unless the object asked for clicks based on delta and was dragged.</summary>
	public static void Release()
	{
		if (pressed == null) return;
		GameObject g = pressed;
		pressed = null;
		g.SendMessage("OnPress", false);
		if (currentTouch.clickNotification == ClickNotification.Always || currentTouch.totalDelta.magnitude < 10) g.SendMessage("OnClick");
	}
}
