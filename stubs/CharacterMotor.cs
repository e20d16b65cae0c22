// Stand-in for CharacterMotor, a script of Unity's Standard Assets (outside code), written for
// this project from its callers because Unity can't be had here: walks the CharacterController
// along inputMoveDirection, jumps on inputJump and falls under gravity.
using UnityEngine;

public class CharacterMotorJumping
{
	public bool jumping;
}

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;
	public float maxSpeed = 6;
	public float gravity = 20;
	public float jumpSpeed = 8;
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	CharacterController controller;
	float verticalSpeed;

	void Start()
	{
		controller = GetComponent<CharacterController>();
	}

	void Update()
	{
		if (!controller.enabled)
			return;
		if (controller.isGrounded)
		{
			jumping.jumping = inputJump;
			verticalSpeed = inputJump ? jumpSpeed : 0;
		}
		verticalSpeed -= gravity * Time.deltaTime;
		Vector3 walk = inputMoveDirection * maxSpeed;
		controller.Move(new Vector3(walk.x, verticalSpeed, walk.z) * Time.deltaTime);
	}
}
