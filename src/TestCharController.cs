using UnityEngine;

public class TestCharController : MonoBehaviour
{

    [SerializeField] float gravityScale = 1.0f;

    CharacterController characterController;
    Vector3 moveDirection;

    private void Awake()
    {
        characterController = GetComponent<CharacterController>();
    }

    void Update()
    {
        // Gravity speeds the fall by its value every second, and the ground stops it.
        if (characterController.isGrounded)
        {
            moveDirection.y = 0;
        }
        moveDirection.y += Physics.gravity.y * gravityScale * Time.deltaTime;
        characterController.Move(moveDirection * Time.deltaTime);
    }
}
