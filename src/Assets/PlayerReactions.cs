/*
 * Applies a decaying push to the character. SimulateForceFromPoint places the character just above
 * a point, stores the force and sets the motor jumping. Update then moves the CharacterController
 * by a tenth of the force per second while shrinking its magnitude by forceLostPerSec. Landing on
 * a rising HexTerrain reparents the character to it.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (CharacterController))]
public class PlayerReactions : MonoBehaviour
{
	public float forceLostPerSec;
	public CharacterController charController;
	
	private Vector3 currentForce;

	public PlayerReactions()
	{
		forceLostPerSec = 1000.0f;
		currentForce = Vector3.zero;
	}

	public virtual void Start()
	{
		charController = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void Update()
	{
		if (currentForce.magnitude > 0)
		{
			if (charController.enabled)
				charController.Move(currentForce/10.0f * Time.deltaTime);
			
			// With the default 1000 per second, a force of magnitude 500 fades to zero in half a
			// second; the direction is kept while the length shrinks.
			float newMagnitude = currentForce.magnitude - forceLostPerSec*Time.deltaTime;
			if (newMagnitude <= 0)
				currentForce = Vector3.zero;
			else
				currentForce = currentForce.normalized*newMagnitude;
		}
	}
	
	public virtual void SimulateForceFromPoint( Vector3 aForce, Vector3 aPoint )
	{		
		currentForce = aForce;
		Vector3 goalPoint = aPoint;
		goalPoint.y = goalPoint.y + 1;
		transform.position = goalPoint;
		// call Move() to trigger a terrain walk 
		charController.Move(aPoint - transform.position);
		CharacterMotor thePlayerMotor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
		thePlayerMotor.jumping.jumping = true;
	}

	public virtual void OnCollisionEnter ( Collision aCollision )
	{
		HexTerrain hitTerrain = (HexTerrain)aCollision.gameObject.GetComponent(typeof(HexTerrain));
		if (hitTerrain && hitTerrain.IsMovingUp())
		{
			HexTerrainChild thisChild = (HexTerrainChild)GetComponent(typeof(HexTerrainChild));
			thisChild.ForceParentTerrain(hitTerrain,hitTerrain.MoveEndPos());
		}
	}
}
