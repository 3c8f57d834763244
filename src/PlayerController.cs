/*
 * Reads the touch joystick and touchpad each frame. It turns them into movement relative to the
 * player's facing, a yaw rotation and a camera pitch, and hands these to PlayerMotor to apply. It
 * also shows the interact button from PlayerInteraction and skips attacks while an interactive
 * object is targeted. Rage switches it between walk and run speed, and it reports level completion
 * on entering a LevelEnd trigger.
 */
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private float walkSpeed = 5f;
    [SerializeField] private float runSpeed = 10f;
    [SerializeField] private float lookSensitivity = 3f;

    private float speed;

    private PlayerMotor playerMotor;
    private PlayerAttack playerAttack;
    private PlayerInteraction playerInteraction;


    
    private void Awake()
    {
        playerMotor = GetComponent<PlayerMotor>();
        playerAttack = GetComponent<PlayerAttack>();
        playerInteraction = transform.GetComponentInChildren<PlayerInteraction>();
        lookSensitivity = 2f;

        speed = walkSpeed;
    }

    private void Update()
    {
        Vector2 moveVec = Vector2.zero;
        Vector2 rotateVec = Vector2.zero;

        moveVec = TCKInput.GetAxis("Joystick");
        float xMov = moveVec.x;
        float zMov = moveVec.y;

        rotateVec = TCKInput.GetAxis("Touchpad");
        // The touchpad's vertical axis drives camera pitch and its horizontal axis drives body
        // yaw.
        float xRatation = rotateVec.y;
        float yRotation = rotateVec.x;

        GameController.Instance.ShowIntetactBtn(playerInteraction.LookAtInteractiveObject);
            
        
        float _cameraRotationX = xRatation * lookSensitivity;

        // Calculate movement velocity as 3d vector
        Vector3 _xMov = transform.right * xMov;
        // transform.right and transform.forward make the joystick move the player relative to
        // where it faces.
        Vector3 _zMov = transform.forward * zMov;
        // Final movement vector
        Vector3 _velocity = (_xMov + _zMov).normalized * speed * Time.deltaTime;
        // Normalizing keeps diagonal input from being faster, but any nonzero tilt moves at full
        // speed: input (0.1, 0) moves as fast as (1, 0).
        playerMotor.Move(_velocity);

        Vector3 _rotation = new Vector3(0f, yRotation, 0f) * lookSensitivity;
        playerMotor.Rotate(_rotation);

        playerMotor.RotateCamera(_cameraRotationX);
    }

    public void Attack()
    {
        if (playerInteraction.LookAtInteractiveObject)
        {
            return;
        }

        playerAttack.Attack();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("LevelEnd"))
        {
            if (GameController.Instance)
            {
                GameController.Instance.LevelCompleted();
            }
        }
    }

    public void RageOn()
    {
        // Rage raises the movement speed from walkSpeed to runSpeed, 5 to 10 with the defaults.
        speed = runSpeed;
    }

    public void RageOff()
    {
        speed = walkSpeed;
    }

}
