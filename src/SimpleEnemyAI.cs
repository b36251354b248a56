/*
 * Enemy that steers straight at the player instead of pathfinding, and otherwise wanders using
 * RaycastWalk. FixedUpdate uses the same mode order as the A* enemy, without any follow memory.
 * rayPath holds the current wander target, and a zero direction in it signals that a new one is
 * needed.
 */
using UnityEngine;

public class SimpleEnemyAI : EnemyAI
{
    RaycastWalk raycastwalker;
    /// <summary>
    /// A zero direction marks that there is no wander target yet.
    /// </summary>
    private Ray rayPath = new Ray(Vector3.zero, Vector3.zero);

    void Start()
    {
        Init();
    }

    void FixedUpdate()
    {
        enemy_animation.CrossFade(currentAnimationName);
        
        if (!gameplay.isLose && isPlayerInRange(attack_distance + 0.1f, 1000f) && isPlayerVisible())
        {
            Walk(true);
        }
        else if (!gameplay.isLose && isPlayerInRange(attack_distance + 0.1f, view_range))
        {
            Walk(true);
        }
        else if (!gameplay.isLose && isPlayerInRange(0f, attack_distance))
        {
            Attack();
        }
        else
        {
            Walk(false);
        }
    }

    void PlayVoiceSound(int sound)
    {
        switch (sound)
        {
            case 1:
                gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyVoice1);
                break;
            case 2:
                gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyVoice2);
                break;
            case 3:
                gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyVoice3);
                break;
            case 4:
                gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyVoice4);
                break;
        }
    }

    public void Walk(bool walkToPlayer)
    {
        if (walkToPlayer)
        {
            if (currentAnimationName != "Run")
            {
                currentAnimationName = "Run";
                // With ints, Random.Range excludes the upper bound, so one of voices 1 to 4 plays,
                // once per switch into Run.
                PlayVoiceSound(UnityEngine.Random.Range(1, 5));
            }
            if (rayPath.direction != Vector3.zero)
            {
                // Clears the wander target so wandering restarts from a fresh direction after a
                // chase.
                rayPath.direction = Vector3.zero;
            }
            // Faces the player directly, including any height difference.
            transform.forward = gameplay.player.transform.position - transform.position;
            enemy_controller.Move(transform.forward * run_speed * Time.deltaTime);
        }
        else
        {
            if (currentAnimationName != "Walk")
            {
                currentAnimationName = "Walk";
            }
            if (raycastwalker == null)
            {
                // Added on the first wander and reused afterwards.
                raycastwalker = gameObject.AddComponent<RaycastWalk>();
            }
            // True at start, after a chase and after Reset.
            if (rayPath.direction == Vector3.zero)
            {
                transform.forward = rayPath.direction;
                rayPath = raycastwalker.FindDirection(gameObject);
                transform.forward = rayPath.direction;
            }
            // The enemy walks until it is within attack_distance of the ray origin. The origin
            // sits at y 0, so the enemy's height adds to the distance: at height 17.2, a ground
            // gap of 24 gives about 29.5 and triggers a new direction.
            if (VectorHelper.getDistance(gameObject.transform.position, rayPath.origin) > attack_distance)
            {
                enemy_controller.Move(transform.forward * walk_speed * Time.deltaTime);
            }
            else
            {
                rayPath = raycastwalker.FindDirection(gameObject);
                transform.forward = rayPath.direction;
            }
        }
    }
    
    public override void Reset()
    {
        Debug.Log("Reset");
        // Makes the next wander step choose a new direction.
        rayPath.direction = Vector3.zero;
    }
}
