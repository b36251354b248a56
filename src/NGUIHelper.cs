using UnityEngine;

/// <summary>
/// Builds the NGUI widgets in code: the root, the UI camera, panels, sprites, labels, buttons,
/// anchors and the virtual joystick. One local unit under the root is one screen pixel.
/// </summary>
public class NGUIHelper {
	public enum ButtonType { MenuButton, GameButton }

	public NGUIHelper(MonoBehaviour mb) {
	}

	public void AddRootObject(GameObject root) {
		root.AddComponent<UIRoot>();
	}

	/// <summary>
	/// The UI camera on the GUI layer; over_level makes it draw over the level's own camera.
	/// </summary>
	public void AddCamera(GameObject camera, Transform parent, bool over_level = false) {
		Attach(camera, parent);
		Camera ui_camera = camera.AddComponent<Camera>();
		ui_camera.orthographicSize = 1f;
		ui_camera.nearClipPlane = -10f;
		if (over_level)
			ui_camera.depth = 1f;
		camera.AddComponent<UICamera>();
		camera.layer = LayerMask.NameToLayer("GUI");
	}

	/// <summary>
	/// Anchors go to a side of the screen. A Transform target becomes its parent, and a GameObject
	/// target is the container whose side it takes instead; null means neither.
	/// </summary>
	public void AddAnchor(GameObject go, UIAnchor.Side side, float x, float y, Object target = null) {
		Transform parent = target as Transform;
		if (parent != null)
			Attach(go, parent);
		UIAnchor anchor = go.AddComponent<UIAnchor>();
		anchor.side = side;
		anchor.relativeOffset = new Vector2(x, y);
		anchor.container = target as GameObject;
	}

	public void SetAnchor(GameObject go, float x, float y) {
		go.GetComponent<UIAnchor>().relativeOffset = new Vector2(x, y);
	}

	public void AddPanel(GameObject panel, AnimationClip clip, bool visible, Transform parent) {
		Attach(panel, parent);
		panel.AddComponent<UIPanel>().alpha = visible ? 1f : 0f;
		panel.AddComponent<Animation>().AddClip(clip, clip.name);
	}

	/// <summary>
	/// With stretch the sprite becomes a full-screen background.
	/// </summary>
	public void AddSprite(GameObject go, Texture texture, bool stretch, Transform parent) {
		Attach(go, parent);
		go.AddComponent<UITexture>().mainTexture = texture;
		if (stretch)
			addStretch(go, UIStretch.Style.Both, 0);
	}

	public void AddLabel(GameObject go, string text, UIFont font, UILabel.Effect effect, int effect_size, Color color, Vector3 size, Transform parent) {
		AddLabel(go, text, font, effect, effect_size, color, size, null, parent);
	}

	/// <summary>
	/// The label is scaled by size. With a key, Translation keeps it and gives it the current
	/// language's text.
	/// </summary>
	public void AddLabel(GameObject go, string text, UIFont font, UILabel.Effect effect, int effect_size, Color color, Vector3 size, string key, Transform parent) {
		Attach(go, parent);
		go.transform.localScale = size;
		UILabel label = go.AddComponent<UILabel>();
		label.font = font;
		label.effectStyle = effect;
		label.effectDistance = new Vector2(effect_size, effect_size);
		label.color = color;
		label.text = text;
		if (key != null)
			Translation.getInstance().Add(label, key, text);
	}

	/// <summary>
	/// The label is a child named "Label", translated under the button's own name.
	/// </summary>
	public void AddTextButton(GameObject go, string text, UIFont font, UILabel.Effect effect, int effect_size, Color color, Color pressed_color, Vector3 size, Transform parent, ButtonType type) {
		Attach(go, parent);
		GameObject label = new GameObject("Label");
		AddLabel(label, text, font, effect, effect_size, color, size, go.name, go.transform);
		AddButton(go, label, type).pressed = pressed_color;
	}

	/// <summary>
	/// The texture is a child named "Sprite".
	/// </summary>
	public void AddImageButton(GameObject go, Texture texture, Transform parent, ButtonType type) {
		Attach(go, parent);
		GameObject sprite = new GameObject("Sprite");
		AddSprite(sprite, texture, false, go.transform);
		AddButton(go, sprite, type);
	}

	/// <summary>
	/// A collider the size of the target widget, a UIButton tinting it, and the listener of the
	/// button's type, named after the object.
	/// </summary>
	private UIButton AddButton(GameObject go, GameObject target, ButtonType type) {
		go.AddComponent<BoxCollider>().size = Vector3.Scale(target.GetComponent<UIWidget>().localSize, target.transform.localScale);
		UIButton button = go.AddComponent<UIButton>();
		button.tweenTarget = target;
		if (type == ButtonType.GameButton)
			go.AddComponent<GameButtonsListener>().buttonName = go.name;
		else
			go.AddComponent<MenuButtonsListener>().buttonName = go.name;
		return button;
	}

	/// <summary>
	/// A label's font size as its scale: 16 gives lines 16 pixels high.
	/// </summary>
	public Vector3 fontSizeToVector(int size) {
		return new Vector3(size, size, 1f);
	}

	public void ChangeGUILayer(GameObject go, int layer) {
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = layer;
	}

	/// <summary>
	/// The pad's three sprites and the knob "Joystick", which VirtualControls drags, anchored to the
	/// bottom left of the screen.
	/// </summary>
	public void addVirtualJoystick(GameObject go, Texture background, Texture top, Texture bottom, Texture cross, Transform parent) {
		Attach(go, parent);
		AddAnchor(go, UIAnchor.Side.BottomLeft, 0.15f, 0.25f);
		AddSprite(new GameObject("PadBackground"), background, false, go.transform);
		AddSprite(new GameObject("PadTop"), top, false, go.transform);
		AddSprite(new GameObject("PadBottom"), bottom, false, go.transform);
		GameObject joystick = new GameObject("Joystick");
		AddSprite(joystick, cross, false, go.transform);
		joystick.AddComponent<BoxCollider>().size = new Vector3(cross.width, cross.height, 0);
		joystick.AddComponent<VirtualControls>();
	}

	public void addStretch(GameObject go, UIStretch.Style style, int padding) {
		UIStretch stretch = go.AddComponent<UIStretch>();
		stretch.style = style;
		stretch.padding = padding;
	}

	public void ChangeCollider(GameObject go, Vector3 size, Vector3 center) {
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.size = size;
		box.center = center;
	}

	public static string getLevelName(int level) {
		return level.ToString();
	}

	private void Attach(GameObject go, Transform parent) {
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}
}
