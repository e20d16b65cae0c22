/*
 * When the player is closer than suicideDist, spawns an effect, damages the player and sends Die
 * to this enemy's components.
 */
using UnityEngine;

[System.Serializable]
public class EnemyKamikaze : MonoBehaviour 
{
	public GameObject suicideEffect;
	public float suicideDist = 1.0f;
	public int suicideDamage = 10;
	
	void Update () 
	{
		if (Vector3.Distance(GameManager.Singleton().PlayerPos(), transform.position) < suicideDist)
		{ 
			Instantiate(suicideEffect, transform.position, Quaternion.identity);
			GameManager.Singleton().PlayerDamageable().TakeDamage(suicideDamage, transform.position);
			
			SendMessage("Die");
		}
	}
}
