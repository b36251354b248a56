/*
 * An on-screen joystick. Pressing records the touch point on a plane with normal Vector3.back
 * through it. Dragging moves the thumb along that plane within radius of its resting place, and
 * releasing snaps it back. position holds the thumb's offset divided by radius. Each FixedUpdate
 * turns position into the inherited direction and applies it through ChangeDirectionAndRotation.
 */
using UnityEngine;

public class VirtualControls : Controls {

	
	UnityEngine.Plane mPlane;
	Vector3 mLastPos;
	UIPanel mPanel;

	
	Vector3 center;
	[HideInInspector]
	public Vector2 position = Vector2.zero;
	public float radius = 75;
	public Vector3 scale = Vector3.one;

	// Use this for initialization
	void Start () {
		// Resting local position, taken once; clamping and normalising are measured from it.
		center = transform.localPosition;
	}

	void FixedUpdate(){
		hOffset = position.x;
		vOffset = position.y;
		
		direction = new Vector3(hOffset,0,vOffset);
		direction = transform.TransformDirection(direction);

		ChangeDirectionAndRotation();
	}

	void OnPress(bool pressed)
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			if (pressed)
			{
				mLastPos = UICamera.lastHit.point;
				mPlane = new Plane(Vector3.back, mLastPos);
			}
			else
			{
				transform.localPosition = center;
				position = Vector2.zero;
			}
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float dist = 0f;
			
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				
				if (offset.x != 0f || offset.y != 0f)
				{
					offset = transform.InverseTransformDirection(offset);
					offset.Scale(scale);
					offset = transform.TransformDirection(offset);
				}
				
				// Zeroing z keeps the thumb on its plane after scaling.
				offset.z = 0f;
				transform.position += offset;
			
				
				float distance = (transform.localPosition - center).magnitude;
				
				if (distance > radius)
				{
					transform.localPosition = center + Vector3.ClampMagnitude(transform.localPosition - center, radius);
				}

				// Example with radius 75: a thumb 75 right of center gives position.x 1; because
				// the clamp bounds the whole offset, the vector's length never exceeds 1.
				position.x = (transform.localPosition.x-center.x)/radius;
				position.y = (transform.localPosition.y-center.y)/radius;
			}
		}
	}
}
