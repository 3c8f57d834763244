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
        // Gravity is added every frame and the y speed is never reset, so it keeps growing while
        // the object falls.
        moveDirection.y += Physics.gravity.y * gravityScale;
        characterController.Move(moveDirection * Time.deltaTime);
    }
}
