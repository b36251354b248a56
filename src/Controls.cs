/*
 * Base for input sources: subclasses fill hOffset and vOffset, and ChangeDirectionAndRotation
 * turns them into a camera-relative displacement for this step and a yaw-only facing, read through
 * getDirection and getRotation.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    public float hOffset;
    public float vOffset;
    public float walkSpeed;
    public float minButtonOffset;
    public Vector3 direction;
    public Quaternion rotationToDirection;
    private Vector3 cameraDirection;
    private Vector3 characterDirection;

    public Vector3 getDirection()
    {
        return direction;
    }

    public Quaternion getRotation()
    {
        return rotationToDirection;
    }
    
    public void ChangeDirectionAndRotation()
    {
        // Inside the dead zone nothing is written, so direction and rotation keep their last
        // values.
        if (Mathf.Abs(hOffset) > minButtonOffset || Mathf.Abs(vOffset) > minButtonOffset)
        {
            Vector3 cameraForward = Camera.main.transform.TransformDirection(Vector3.forward);
            cameraForward.y = 0;
            cameraForward = cameraForward.normalized;
            // Forward turned 90 degrees clockwise about up: forward (0,0,1) gives right (1,0,0).
            Vector3 cameraRight = new Vector3(cameraForward.z, 0, -cameraForward.x);

            direction = (hOffset * cameraRight + vOffset * cameraForward).normalized;

            // Falls back to the raw offsets when the camera-relative sum is zero, such as when the
            // camera looks straight down.
            if (direction == Vector3.zero)
            {
                direction = new Vector3(hOffset, 0, vOffset).normalized;
            }

            // Example: walkSpeed 120 at deltaTime 0.02 gives 2.4 units this step.
            direction = direction * walkSpeed * Time.deltaTime;

            rotationToDirection = Quaternion.LookRotation(direction);
            // Keeps only yaw so the character stays upright.
            rotationToDirection = Quaternion.Euler(0, rotationToDirection.eulerAngles.y, 0);
        }
    }
}
