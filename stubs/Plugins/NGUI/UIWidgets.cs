// Replacement for the NGUI widgets the scripts build: root, panel, widget, label, texture, font,
// button, anchor and stretch. Nothing is drawn; sizes and places are kept in the UI's pixel units.
using UnityEngine;

/// <summary>Scales its object so that one local unit below it is one screen pixel.</summary>
public class UIRoot : MonoBehaviour
{
	void Awake() { transform.localScale = Vector3.one * (2f / Screen.height); }
}

/// <summary>Its widgets are shown while alpha is above 0.</summary>
public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UIFont : MonoBehaviour { }

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public Color color = Color.white;
	public int depth;
	public int width, height;
	public Pivot pivot;

	/// <summary>Size in its own local units.</summary>
	internal virtual Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Where a side or pivot lies across a rectangle: 0 left or bottom, 1 right or top.</summary>
	internal static Vector2 Fraction(string side)
	{
		return new Vector2(side.Contains("Left") ? 0 : side.Contains("Right") ? 1 : 0.5f, side.Contains("Bottom") ? 0 : side.Contains("Top") ? 1 : 0.5f);
	}

	/// <summary>The lower left corner and the size, in world units.</summary>
	internal Rect worldRect
	{
		get
		{
			Vector2 f = Fraction(pivot.ToString()), s = localSize;
			Vector3 a = transform.TransformPoint(new Vector3(-f.x * s.x, -f.y * s.y, 0));
			Vector3 b = transform.TransformPoint(new Vector3((1 - f.x) * s.x, (1 - f.y) * s.y, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public string text = "";
	public UIFont font;
	public Effect effectStyle;
	public Vector2 effectDistance;

	/// <summary>A glyph is half as wide as the line is high; the line is one unit high.</summary>
	internal override Vector2 localSize { get { return new Vector2(text.Length * 0.5f, 1); } }
}

public class UITexture : UIWidget
{
	Texture texture;

	/// <summary>Setting a texture takes its size.</summary>
	public Texture mainTexture
	{
		get { return texture; }
		set
		{
			texture = value;
			if (value != null) { width = value.width; height = value.height; }
		}
	}
}

/// <summary>Tints its target widget with the pressed colour while held.</summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color pressed = Color.gray;
	Color normal;

	void OnPress(bool isPressed)
	{
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (isPressed) normal = widget.color;
		widget.color = isPressed ? pressed : normal;
	}
}

/// <summary>
/// Places its object each frame at a side of its container's widget, or of the screen seen by
/// uiCamera, moved by relativeOffset times that rectangle's size.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { Center, BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight }

	public Side side;
	public Vector2 relativeOffset;
	public GameObject container;
	public Camera uiCamera;

	void Update()
	{
		Rect r;
		if (container != null)
		{
			UIWidget widget = container.GetComponentInChildren<UIWidget>();
			Vector3 p = container.transform.position;
			r = widget != null ? widget.worldRect : new Rect(p.x, p.y, 0, 0);
		}
		else
		{
			Camera cam = uiCamera != null ? uiCamera : UICamera.currentCamera;
			if (cam == null) return;
			Vector3 a = cam.ScreenPointToRay(Vector3.zero).origin, b = cam.ScreenPointToRay(new Vector3(Screen.width, Screen.height, 0)).origin;
			r = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}
		Vector2 f = UIWidget.Fraction(side.ToString());
		transform.position = new Vector3(r.x + (f.x + relativeOffset.x) * r.width, r.y + (f.y + relativeOffset.y) * r.height, transform.position.z);
	}
}

/// <summary>Sizes its widget to the screen's width, or to the whole screen, plus padding pixels.</summary>
public class UIStretch : MonoBehaviour
{
	public enum Style { Horizontal, Both }

	public Style style;
	public int padding;

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		widget.width = Screen.width + padding;
		if (style == Style.Both) widget.height = Screen.height + padding;
	}
}
