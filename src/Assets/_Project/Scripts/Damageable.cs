/*
 * Tracks hit points and reports damage to sibling components by message. It sends Die when health
 * drops to zero or below, and Hit otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Damageable : MonoBehaviour 
{
	public Team team;
	public int maxHealth = 1;
	
	private int health;
	
	private bool invincible;

	void Start () 
	{
		health = maxHealth;
	}
	
	public void TakeDamage(int aDamage, Vector3 aHitPosition)
	{
		// Dead or invincible objects ignore damage, so Die is not sent again until health is
		// restored.
		if ((health > 0) && (!invincible))
		{
			health -= aDamage;
			
			if (health <= 0)
				SendMessage("Die");
			else
				SendMessage("Hit", aHitPosition);
		}
	}
	
	public int Health() {return health;}
	public bool FullHealth() {return health >= maxHealth;}
	public void RestoreHealth() {health = maxHealth;}
	
	public void MakeInvincible() {invincible = true;}
	public void MakeVincible() {invincible = false;}
}
