/*
 * Damages any Damageable of a different team that enters this trigger, at the point on the
 * collider's bounds nearest the projectile, and destroys the projectile unless dieOnHit is
 * cleared.
 */
using UnityEngine;

[System.Serializable]
public class Projectile : MonoBehaviour
{
	public Team team;
	public int damage;
	public bool dieOnHit;

	public Projectile()
	{
		dieOnHit = true;
	}

	public virtual void OnTriggerEnter ( Collider aCollider )
	{
		Damageable hitDmgable = (Damageable)aCollider.gameObject.GetComponent(typeof(Damageable));
		if (hitDmgable && hitDmgable.team != team)
		{
			hitDmgable.TakeDamage(damage, aCollider.ClosestPointOnBounds(transform.position));
			if (dieOnHit)
				Destroy(gameObject);
		}
	}

} // class Projectile
