using UnityEngine;

/// <summary>
/// Input sets the targets each frame; FixedUpdate applies them.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerMotor : MonoBehaviour 
{	
	[SerializeField] private Camera cam;
	[SerializeField]
	private bool isGrounded;

	private Vector3 velocity = Vector3.zero;
	private Vector3 rotation = Vector3.zero;
	private float cameraRotationX = 0f;
	private float currentCameraRotationX = 0f;
	private float cameraRotationLimit = 85f;

	[SerializeField] private float gravityScale = 1f;

	private CharacterController characterController;
	
	private void Awake()
	{
		characterController = GetComponent<CharacterController>();
	}

	private void Update()
	{
		isGrounded = characterController.isGrounded;
	}

	private void FixedUpdate()
	{
		PerformMovement();
		PerformRotation();
	}

	/// <summary>
	/// The input is this frame's motion. Gravity is added per call, not accumulated: with gravity
	/// -9.81 and scale 1, y becomes the input y minus 9.81 times the frame time on every call.
	/// </summary>
	public void Move(Vector3 velocity)
	{
		// gavity affects falling even on flat
		velocity.y += Physics.gravity.y * gravityScale * Time.deltaTime;
		this.velocity = velocity;  
	}

	private void PerformMovement()
	{
		// Skipped only for an exact zero vector. With nonzero gravity, that happens only when
		// gravityScale is 0 and there is no input.
		if(velocity != Vector3.zero)
		{
			// player moves on a ground
			characterController.Move(velocity);
		}
	}

	public void Rotate(Vector3 rotation)
	{
		this.rotation = rotation;
	}

	public void RotateCamera(float cameraRotationX)
	{
		this.cameraRotationX = cameraRotationX;
	}

	/// <summary>
	/// Body yaw is applied directly. Camera pitch accumulates and is clamped, e.g. a total of 80
	/// with input -10 gives 90, which clamps to 85.
	/// </summary>
	private void PerformRotation()
	{
		transform.Rotate(rotation);

		// Without a camera, only the body turns.
		if(cam != null)
		{
			currentCameraRotationX -= cameraRotationX;
			currentCameraRotationX = Mathf.Clamp(currentCameraRotationX, -cameraRotationLimit, cameraRotationLimit);

			cam.transform.localEulerAngles = new Vector3(currentCameraRotationX, 0f, 0f);
		}
	}
}
