/*
 * Once activated, each Update rotates the Horizontal and Vertical axes by the object's rotation
 * into CharacterMotor's move direction and passes on the Jump button.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (CharacterMotor))]
public class FPSInputController : MonoBehaviour
{
	public bool activated = true;

	private CharacterMotor motor;

	void Start ()
	{
		motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
	}

	public void Activate() {activated = true;}

	void Update ()
	{
		if (!activated)
			return;

		motor.inputMoveDirection = transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		motor.inputJump = Input.GetButton("Jump");
	}
}
