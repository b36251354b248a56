/*
 * Chooses a wandering direction for an enemy by casting rays forward, left and right and measuring
 * how far each goes before hitting anything outside the "Walkable" layer. The result is a Ray
 * whose origin is the hit point on the ground plane and whose direction is the cast direction.
 * SimpleEnemyAI walks toward that origin.
 */
using UnityEngine;

public class RaycastWalk : MonoBehaviour
{
    /// <summary>
    /// Directions whose obstacle is this close or closer are not chosen.
    /// </summary>
    private float minDistance = 10;

    public Ray FindDirection(GameObject enemy)
    {
        // Height is pinned to 17.2 before casting so all rays leave from the same level.
        enemy.transform.position = VectorHelper.getVectorWithY(enemy.transform.position, 17.2f);
        Path forwardPath, leftPath, rightPath;

        var forward = enemy.transform.TransformDirection(Vector3.forward);
        var left = enemy.transform.TransformDirection(Vector3.left);
        var right = enemy.transform.TransformDirection(Vector3.right);
        var origin = enemy.transform.position;

        forwardPath = getPath(origin, forward);
        leftPath = getPath(origin, left);
        rightPath = getPath(origin, right);

        Path[] available_direction_paths = new Path[] { forwardPath, leftPath, rightPath };

        /* Если слева, спереди и cправа нет земли */
        if (Path.getLongestPath(available_direction_paths).distance <= minDistance)
        {
            Vector3 backward = enemy.transform.TransformDirection(Vector3.back);

            Path reverseWay = getPath(origin, backward);

            // Turning back uses the backward hit whatever its distance; with no hit, the Ray has a
            // zero origin and direction.
            return new Ray(reverseWay.endPoint, reverseWay.direction);
        }
        else // В остальных случаях двигаться в сторону любой доступной длинны пути больше минимального растояния
        {
            // Picks uniformly among directions of at least minDistance; the longest one exceeded
            // it, so at least one qualifies.
            Path randomPath = Path.getRandomPath(available_direction_paths, minDistance);
            return new Ray(randomPath.endPoint, randomPath.direction);
        }
    }

    private class Path
    {
        public float distance;
        public Vector3 direction;
        public Vector3 endPoint;

        /// <summary>
        /// Ties keep the earliest entry, so forward wins over left and right.
        /// </summary>
        public static Path getLongestPath(Path[] path_array)
        {
            Path longestPath = path_array[0];
            for (int i = 1; i < path_array.Length; i++)
            {
                if (path_array[i].distance > longestPath.distance)
                {
                    longestPath = path_array[i];
                }
            }
            return longestPath;
        }

        public static Path getRandomPath(Path[] path_array, float minDistance) // если minDistance = 0 , то код будет работать неправильно!!
        {
            System.Collections.Generic.List<Path> listWithCorrectDistance = new System.Collections.Generic.List<Path>();
            for (int i = 0; i < path_array.Length; i++)
            {
                if (path_array[i].distance >= minDistance)
                {
                    listWithCorrectDistance.Add(path_array[i]);
                }
            }
            path_array = listWithCorrectDistance.ToArray();
            if (path_array.Length > 0)
            {
                return path_array[Random.Range(0, path_array.Length)];
            }
            else
            {
                return getZeroPath();
            }
        }

        /// <summary>
        /// Stands for a direction with no hit: zero distance, direction and end point.
        /// </summary>
        public static Path getZeroPath()
        {
            Path path = new Path();
            path.distance = 0;
            path.direction = Vector3.zero;
            path.endPoint = Vector3.zero;
            return path;
        }

        /// <summary>
        /// Field-by-field comparison; a null argument is never equal.
        /// </summary>
        public bool equals(Path otherPath)
        {
            if (otherPath == null)
            {
                return false;
            }
            else
            {
                return direction == otherPath.direction && distance == otherPath.distance && endPoint == otherPath.endPoint;
            }
        }
    }

    private Path getPath(Vector3 point, Vector3 dir)
    {
        RaycastHit hit;
        var path = new Path();
        // Every layer except "Walkable" is hit, so walkable ground is ignored and only other
        // geometry stops a ray.
        int mask = ~(1 << LayerMask.NameToLayer("Walkable"));
        // No length limit; a ray that hits nothing yields a distance of 0, which getLongestPath
        // treats as the shortest.
        if (Physics.Raycast(point, dir, out hit, Mathf.Infinity, mask))
        {
            path.distance = hit.distance;
            path.direction = dir;
            // The end point is flattened to y 0.
            path.endPoint = VectorHelper.getVectorXZ(hit.point);
        }
        else
        {
            path.distance = 0;
            path.direction = Vector3.zero;
            path.endPoint = Vector3.zero;
        }
        return path;
    }
}
