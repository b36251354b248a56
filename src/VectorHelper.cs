/*
 * Static vector helpers for flattening, replacing height, Euclidean distance, dot product, length
 * and the angle between two vectors.
 */
using UnityEngine;

public class VectorHelper : MonoBehaviour
{
    public static Vector3 getVectorXZ(Vector3 v) // (x z)
    {
        return new Vector3(v.x, 0, v.z);
    }

    public static Vector3 getVectorWithY(Vector3 v, float y) // (x y, z)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static float getDistance(Vector3 v1, Vector3 v2)
    {
        // Full 3D distance; call getVectorXZ first to get a ground distance.
        return Mathf.Sqrt(Mathf.Pow(v1.x - v2.x, 2) + Mathf.Pow(v1.y - v2.y, 2)+ Mathf.Pow(v1.z - v2.z, 2));
    }

    /// <summary>
    /// The result is in degrees from 0 to 180, since Acos returns 0 to pi; a zero-length vector
    /// divides by zero and gives NaN.
    /// </summary>
    public static float getAngle(Vector3 v1, Vector3 v2)
    {
        /* Angle = (180/pi) * arccos( (v1 * v2) / (|v1| * |v2|) ) */
        float angle = (180 / Mathf.PI) * Mathf.Acos(VectorHelper.dotProduct(v1, v2) / (VectorHelper.vectorLength(v1) * VectorHelper.vectorLength(v2)));
        if (angle < 180)
        {
            return angle;
        }
        else
        {
            return 360 - angle;
        }
    }

    public static float dotProduct(Vector3 v1, Vector3 v2)
    {
        // Example: (1,2,3) and (4,5,6) give 32.
        return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
    }

    public static float vectorLength(Vector3 v)
    {
        return Mathf.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    }
}
