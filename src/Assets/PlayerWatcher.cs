/*
 * Turns this object each frame about its vertical axis to face the GameManager's player position,
 * keeping its other rotation angles.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWatcher : MonoBehaviour
{

	public virtual void Update()
	{
		Vector3 playerPos = GameManager.Singleton().PlayerPos();
		Vector3 desiredForward = new Vector3(playerPos.x - transform.position.x, playerPos.y - transform.position.y, playerPos.z - transform.position.z);
		desiredForward = desiredForward.normalized;
		// Atan2(x, z) measures the heading from +Z toward +X, as Unity's Y angle does.
		float desiredHeading = Mathf.Atan2(desiredForward.x, desiredForward.z);
		float desiredDegrees = desiredHeading * Mathf.Rad2Deg;
		Vector3 currentRot = transform.eulerAngles;
		currentRot.y = desiredDegrees;
		transform.eulerAngles = currentRot;
	}

} // class PlayerWatcher
