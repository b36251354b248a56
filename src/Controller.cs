/*
 * Drives the player character from an input source. Start finds the "Player"-tagged object, sets
 * its animation speeds and wrap modes, and picks either gamepad or virtual joystick controls,
 * passing them the walk speed and dead zone. While the game is active, FixedUpdate moves the
 * character by the displacement the controls computed and picks the Walk or Idle animation. Update
 * turns toward the controls' rotation.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    private GameObject player;
    private Animation playerAnimation;
    private string currentAnimationName;
    private CharacterController controller;
    private Controls controls;
    /// <summary>
    /// Always false here, so the VirtualControls on the "Joystick" object are used.
    /// </summary>
    private bool isGamepadEnabled = false;
    private GamePlay gameplay;

    /* Скорость анимации */
    private float idleAnimationSpeed = 0.3f;
    private float walkAnimationSpeed = 1;
    private float jumpAnimationSpeed = 1;
    private float deathAnimationSpeed = 1;
    private float shockAnimationSpeed = 3;

    /// <summary>
    /// Handed to the controls, which multiply it by Time.deltaTime to get a per-step displacement.
    /// </summary>
    private float walkSpeed = 120;
    private float rotateSpeed = 10;

    /* Смещение кнопок для виртуального контроллера */
    private float minButtonOffset = 0.05f;

    void Awake()
    {

    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        controller = player.GetComponent<CharacterController>();
        playerAnimation = player.GetComponent<Animation>();

        playerAnimation["Idle"].speed = idleAnimationSpeed;
        playerAnimation["Idle"].wrapMode = WrapMode.PingPong;
        playerAnimation["Walk"].speed = walkAnimationSpeed;
        playerAnimation["Jump"].speed = jumpAnimationSpeed;
        playerAnimation["Death"].speed = deathAnimationSpeed;
        playerAnimation["Shock"].speed = shockAnimationSpeed;
        playerAnimation["Shock"].wrapMode = WrapMode.Loop;

        currentAnimationName = "Idle";

        if (isGamepadEnabled)
        {
            // Added to the player object itself.
            controls = player.AddComponent<GamepadControls>();
        }
        else
        {
            controls = GameObject.Find("Joystick").GetComponent<VirtualControls>();
        }

        controls.walkSpeed = walkSpeed;
        controls.minButtonOffset = minButtonOffset;

        gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
    }

    void FixedUpdate()
    {
        if (gameplay.isGameActive())
        {
            playerAnimation.CrossFade(currentAnimationName);
            MoveCharacter(controls.hOffset, controls.vOffset, controls.getDirection());
        }
    }

    void Update()
    {
        if (gameplay.isGameActive())
        {
            RotateCharacter(controls.getRotation());
        }
    }

    /* Функция движения персонажа */
    private void MoveCharacter(float h, float v, Vector3 direction)
    {
        // Any non-zero offset, even one inside the dead zone, switches to Walk.
        if (Mathf.Abs(h) > 0 || Mathf.Abs(v) > 0)
        {
            currentAnimationName = "Walk";
            playerAnimation[currentAnimationName].speed = walkAnimationSpeed;
        }
        else if ((h == 0) && (v == 0))
        {
            currentAnimationName = "Idle";
            playerAnimation[currentAnimationName].speed = idleAnimationSpeed;
        }

        if (direction != Vector3.zero)
        {
            // The controls have already scaled direction per step, so it is passed to Move as a
            // displacement.
            controller.Move(direction);
        }
    }

    /// <summary>
    /// A default Quaternion has all four components zero, which is what rotationToDirection holds
    /// before the first input above the dead zone.
    /// </summary>
    bool isZeroQuaternion(Quaternion q)
    {
        return q.x == 0 && q.y == 0 && q.z == 0 && q.w == 0;
    }

    /* Функция поворота персонажа */
    private void RotateCharacter(Quaternion rotateDirection)
    {
        if (!isZeroQuaternion(rotateDirection))
        {
            // Rotates the transform this component is on, while movement goes through the player's
            // CharacterController; rotateSpeed 10 at deltaTime 0.02 slerps 20% of the way each
            // frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotateDirection, Time.deltaTime * rotateSpeed);
        }
    }
}
