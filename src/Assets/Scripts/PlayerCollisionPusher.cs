/*
 * Pushes any rigidbody it touches or overlaps straight away from itself, along the line between
 * the two bounds centres. The fixed force thePushForce is applied on entry and again on every
 * physics step the contact lasts. Colliders without a rigidbody are ignored.
 */
using UnityEngine;

public class PlayerCollisionPusher : MonoBehaviour {
	public float thePushForce = 50.0f;
	
	
	void  OnCollisionEnter ( Collision aCollision  ){
		if(aCollision.collider.rigidbody) {
			// Normalising keeps the push strength the same at any distance.
			Vector3 pushVec = (aCollision.collider.bounds.center - collider.bounds.center);
			aCollision.collider.rigidbody.AddForce(pushVec.normalized * thePushForce);
		}
	}
		
		
	void  OnCollisionStay ( Collision  aCollision  ){
		if(aCollision.collider.rigidbody) {
			Vector3 pushVec = (aCollision.collider.bounds.center - collider.bounds.center);
			aCollision.collider.rigidbody.AddForce(pushVec.normalized * thePushForce);
		}
	}
		
		
	void  OnTriggerEnter ( Collider  aCollider  ){
		if(aCollider.rigidbody) {
			Vector3 pushVec = (aCollider.bounds.center - collider.bounds.center);
				
			aCollider.rigidbody.AddForce(pushVec.normalized * thePushForce);
		}
	}
		
	void  OnTriggerStay ( Collider  aCollider  ){
		if(aCollider.rigidbody) {
			Vector3 pushVec = (aCollider.bounds.center - collider.bounds.center);
					
			aCollider.rigidbody.AddForce(pushVec.normalized * thePushForce);
		}
	}
}
