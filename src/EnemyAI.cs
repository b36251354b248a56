/*
 * Shared enemy state and checks used by the subclasses' per-step logic. SetAIParameters stores
 * speeds and view settings, and Init adds a CharacterController and sets animation speeds from
 * them. The range, visibility and line-of-sight tests and Attack are called from the subclasses.
 * SetAIParameters has to run before Init, since Init reads walk_speed, run_speed and attack_speed.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Horizontal distance within which the enemy attacks; subclasses chase only beyond it.
    /// </summary>
    protected const float attack_distance = 30f;
    protected float view_range;
    protected float view_angle;
    protected float walk_speed;
    protected float run_speed;
    protected float attack_speed;
    public Vector3 spawnPosition;
    protected CharacterController enemy_controller;
    protected Animation enemy_animation;
    protected string currentAnimationName;
    protected GamePlay gameplay;

    public void SetAIParameters(float walk_speed, float attack_speed, float view_range, float view_angle)
    {
        this.walk_speed = walk_speed;
        // Running is 1.3 times walking: walk 100 gives run 130.
        this.run_speed = 1.3f * walk_speed;
        this.attack_speed = attack_speed; 
        this.view_range = view_range;
        this.view_angle = view_angle;
    }

    protected void Init()
    {
        enemy_controller = gameObject.AddComponent<CharacterController>();
        enemy_controller.center = new Vector3(0, 0.9f, 0);
        enemy_controller.radius = 0.5f;
        enemy_controller.height = 1.2f;
        enemy_animation = gameObject.GetComponent<Animation>();

        // Example: walk 100 plays Walk at speed 2, and run 130 plays Run at about 0.87.
        enemy_animation["Walk"].speed = walk_speed / 50;
        enemy_animation["Run"].speed = run_speed / 150;
        enemy_animation["Attack1"].speed = attack_speed;

        currentAnimationName = "Walk";
        // Requires a "MAIN" object with a GamePlay component.
        gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
    }

    protected bool isPlayerInRange(float minDistance, float maxDistance)
    {
        // Distance is measured on the ground plane; heights are dropped first.
        Vector3 playerPosition = VectorHelper.getVectorXZ(gameplay.player.transform.position);
        Vector3 position = VectorHelper.getVectorXZ(transform.position);
        float playerDistance = VectorHelper.getDistance(playerPosition, position);
        // Also requires line of sight, so an obstructed player is never in range.
        if ((minDistance <= playerDistance) && (playerDistance <= maxDistance) && isRayReachesPlayer())
        {
            return true;
        }
        return false;
    }

    protected bool isPlayerVisible()
    {
        var vectorToTarget = (gameplay.player.transform.localPosition - transform.localPosition);
        var forward = transform.TransformDirection(Vector3.forward);
        // A positive dot product means the player is anywhere in the half-space in front of the
        // enemy.
        var dot = Vector3.Dot(vectorToTarget, forward);
        if (isRayReachesPlayer() && dot > 0)
        {
            return true;
        }
        return false;
    }

    protected bool isRayReachesPlayer()
    {
        // Both ends are set to height 37 so the ray runs level; it succeeds only if the first
        // collider hit is tagged "Player".
        var playerPosition = VectorHelper.getVectorWithY(gameplay.player.transform.position, 37);
        var position = VectorHelper.getVectorWithY(transform.position, 37);
        RaycastHit hit;
        if (Physics.Raycast(position, playerPosition - position, out hit))
        {
            if (hit.collider.tag == "Player")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    protected void Attack()
    {
        if (currentAnimationName != "Attack1")
        {
            currentAnimationName = "Attack1";
        }
        // The sound plays while the attack animation is at its start.
        if (animation["Attack1"].time == 0)
        {
            gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyAttack, 0.15f / attack_speed);
        }
        if (PlayerPrefs.GetInt("immortal_enabled", 0) != 1)
        {
            // The player dies once the attack animation passes its halfway point, unless the
            // "immortal_enabled" preference is 1.
            if (animation["Attack1"].time > (animation["Attack1"].length / 2))
            {
                gameplay.sound_player.Play(SoundPlayer.SoundType.PlayerDeath);
                gameplay.player.GetComponent<Animation>().Play("Death");
                gameplay.isLose = true;
            }
        }
    }

    public virtual void Reset()
    {

    }
}
