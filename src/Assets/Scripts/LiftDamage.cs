/*
 * Turns the TakeLiftDamage message from a rising tile into liftDamage through Damageable.
 */
using UnityEngine;

public class LiftDamage : MonoBehaviour {
	public int liftDamage = 1;

	Damageable damageable;

	void  Start (){
		damageable = GetComponent<Damageable>();
	}
	
	public void TakeLiftDamage (){
		damageable.TakeDamage(liftDamage, transform.position);
	}
}
