/*
 * Enemy behaviour that moves along A* paths. It chases the player, attacks at close range, keeps
 * chasing for a while after losing contact, and otherwise wanders between nearby waypoints.
 * FixedUpdate picks a mode each physics step, and Walk either steps along the current path or
 * requests a new one from the AStarPathfinder on the "MAIN" object. The request's callback
 * replaces path and resets pathIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdvancedEnemyAI : EnemyAI
{
    private AStarPathfinder pathfinder;
    private GameObject[] waypoints;
    private GameObject target;
    /// <summary>
    /// World points from the pathfinder; null means a new path must be requested.
    /// </summary>
    private List<Vector3> path;
    /// <summary>
    /// Set while the player is in contact and cleared by StopFollowAfterSeconds, which keeps the
    /// chase going after contact ends.
    /// </summary>
    private bool isFollow = false;
    /// <summary>
    /// Time at which the enemy first came within 10 units of the current point; 0 means no wait has
    /// started.
    /// </summary>
    private float curTime;
    private float delay;
    /// <summary>
    /// Index of the next path point to move toward.
    /// </summary>
    int pathIndex = 1;

    void Start()
    {
        Init();
        pathfinder = GameObject.Find("MAIN").GetComponent<AStarPathfinder>();
    }

    void FixedUpdate()
    {
        enemy_animation.CrossFade(currentAnimationName);
        // Checked in order: a visible player beyond attack range up to 1000 units, then any player
        // in line of sight within view_range, then attack range, then the follow memory. Each
        // contact branch stops a pending timer, so the 10-second countdown starts only once
        // contact is lost.
        if (!gameplay.isLose && isPlayerInRange(attack_distance + 0.1f, 1000f) && isPlayerVisible())
        {
            Walk(true);
            StopCoroutine("StopFollowAfterSeconds");
            isFollow = true;
        }
        else if (!gameplay.isLose && isPlayerInRange(attack_distance + 0.1f, view_range))
        {
            Walk(true);
            StopCoroutine("StopFollowAfterSeconds");
            isFollow = true;
        }
        else if (!gameplay.isLose && isPlayerInRange(0f, attack_distance))
        {
            Attack();
            StopCoroutine("StopFollowAfterSeconds");
            isFollow = true;
        }
        else if (!gameplay.isLose && isFollow)
        {
            StartCoroutine("StopFollowAfterSeconds", 10f);
            Walk(true);
        }
        else
        {
            Walk(false);
        }
    }

    IEnumerator StopFollowAfterSeconds(float afterSeconds)
    {
        yield return new WaitForSeconds(afterSeconds);
        isFollow = false;
    }
    
    private GameObject[] getNearWaypoints(float range)
    {
        List<GameObject> result = new List<GameObject>();
        GameObject[] all_waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        foreach (GameObject wp in all_waypoints)
        {
            float distance = VectorHelper.getDistance(gameObject.transform.position, wp.transform.position);
            // The lower bound of 0 leaves out a waypoint at the enemy's own position.
            if (0 < distance && distance <= range)
            {
                result.Add(wp);
            }
        }
        return result.ToArray();
    }

    private void Walk(bool walkToPlayer)
    {
        // Height is pinned to 17.4 on every call.
        transform.position = VectorHelper.getVectorWithY(transform.position, 17.4f);
        if (walkToPlayer)
        {
            if (currentAnimationName != "Run")
            {
                currentAnimationName = "Run";
                // Switching between chase and wander drops the old path, so a path toward the new
                // kind of target is requested.
                path = null;
            }
        }
        else
        {
            if (currentAnimationName != "Walk")
            {
                currentAnimationName = "Walk";
                path = null;
            }
        }

        // Движение по пути

        if ((path != null) && (pathIndex < path.Count))
        {
            Vector3 destPoint = path[pathIndex];
            destPoint.y = transform.position.y;
            Vector3 destination = destPoint - transform.position;
            // Within 10 units counts as arrival; the index advances once delay seconds have passed
            // since arrival.
            if (destination.magnitude < 10)
            {
                if (curTime == 0f)
                {
                    curTime = Time.time;
                }
                if ((Time.time - curTime) >= delay)
                {
                    pathIndex++;
                    curTime = 0;
                }
            }
            else
            {
                Quaternion rotation = Quaternion.LookRotation(destination);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6);
                if (walkToPlayer)
                {
                    enemy_controller.Move(destination.normalized * run_speed * Time.deltaTime);
                }
                else
                {
                    enemy_controller.Move(destination.normalized * walk_speed * Time.deltaTime);
                }
            }
        }
        else
        {
            // Reached with no path or after the last point; a new request goes out on each call
            // until a callback sets path.
            if (walkToPlayer)
            {
                target = gameplay.player;
            }
            else
            {
                waypoints = getNearWaypoints(700);
                if (waypoints.Length == 0)
                {
                    return;
                }
                // Random.Range with ints excludes the upper bound, so any index of the array can
                // be picked.
                target = waypoints[Random.Range(0, waypoints.Length)];
            }
            pathfinder.FindPath(transform.position, target.transform.position, p =>
            {
                // A failed search leaves path unchanged, so the next call requests again.
                if (p == null)
                {
                    return;
                }

                path = new List<Vector3>();
                path.AddRange(p);
                // Index 0 is the start cell's own point.
                pathIndex = 0;
            });
        }
    }
    
    public override void Reset()
    {
        // Forces a fresh path request on the next Walk.
        path = null;
    }
     
}
