/*
 * On start, gives a non-kinematic rigidbody a random velocity whose length is at most
 * theSpeedScale.
 */
using UnityEngine;

[System.Serializable]
public class RandVelocity : MonoBehaviour
{
	public float theSpeedScale;

	public RandVelocity()
	{
		theSpeedScale = 1.0f;
	}

	public virtual void Start()
	{
		if (!rigidbody.isKinematic)
			rigidbody.velocity = Random.insideUnitSphere*theSpeedScale;
	}

} // class RandVelocity
