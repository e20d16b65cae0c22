/*
 * Once activated, lifts all rigidbody constraints on the parent. The next trigger contact with a
 * terrain hex deactivates it, re-freezes rotation, resets orientation and deals fallDamage at the
 * nearest contact point.
 */
using UnityEngine;

[System.Serializable]
public class FallDamage : MonoBehaviour 
{
	public Damageable damageable;
	
	public int fallDamage = 2;
	
	public GameObject parent;

	private bool activated = false;
	
	public void ActivateFallDamage()
	{
		activated = true;
		parent.rigidbody.constraints = RigidbodyConstraints.None;
	}
		
	void OnTriggerEnter(Collider aCollider)
	{
		if ((activated) && (aCollider.GetComponent(typeof(HexTerrain))))
		{
			activated = false;
			parent.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			parent.transform.rotation = Quaternion.identity;
			
			damageable.TakeDamage(fallDamage, aCollider.ClosestPointOnBounds(transform.position));

		}
	}
	
	public bool IsActivated() {return activated;}
}
