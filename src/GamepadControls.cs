/*
 * Reads the raw Horizontal and Vertical axes each physics step and passes them to
 * ChangeDirectionAndRotation, which replaces the direction set here once an axis exceeds the dead
 * zone.
 */
using UnityEngine;

public class GamepadControls : Controls
{
    void FixedUpdate()
    {
        hOffset = Input.GetAxisRaw("Horizontal");
        vOffset = Input.GetAxisRaw("Vertical");

        direction = new Vector3(hOffset, 0, vOffset);
        direction = this.transform.TransformDirection(direction);

        ChangeDirectionAndRotation();
    }
}
