/*
 * Flies an enemy straight at the player each physics step by setting its velocity, and turns its
 * model to face the player. When a terrain hex lies between it and the player, it moves straight
 * up instead. Die spawns a death effect and destroys the enemy; Hit spawns a hit effect.
 */
using UnityEngine;

[System.Serializable]
public class EnemyFixBot : MonoBehaviour 
{
	public GameObject enemyModel;
	public GameObject deathPrefab;
	public GameObject hitPrefab;
	
	public float moveForce = 50.0f;
	
	void Start () 
	{
			
	}
	
	void FixedUpdate()
	{
		Vector3 playerPos = GameManager.Singleton().PlayerPos();
		
		Vector3 toPlayer = new Vector3(playerPos.x - transform.position.x, playerPos.y  - transform.position.y, playerPos.z - transform.position.z).normalized;
		
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step and
		// moveForce 50 the speed is 1 unit per second.
		Vector3 moveVec = toPlayer * moveForce * Time.deltaTime;
		
		// If the enemy ends up walking towards a wall..
		Ray moveRay = new Ray(transform.position, toPlayer);
		RaycastHit moveRayInfo;
		
		// Tell him to climb the wall!
		if ((Physics.Raycast(moveRay, out moveRayInfo, Vector3.Distance(transform.position, playerPos))) && 
			(moveRayInfo.collider.GetComponent(typeof(HexTerrain))))
			moveVec = Vector3.up * Time.deltaTime * moveForce;
	
		rigidbody.velocity = moveVec;
		
		// Facing the player
		float angle = Mathf.Atan2(toPlayer.x, toPlayer.z);
		float angleInDegrees = angle * Mathf.Rad2Deg;
		var enemyRot = enemyModel.transform.eulerAngles;
		enemyRot.y = angleInDegrees;
		enemyModel.transform.eulerAngles = enemyRot;
	}
	
	public void Die()
	{
		Instantiate(deathPrefab, transform.position, enemyModel.transform.rotation);
		Destroy(gameObject);
	}
	
	public void Hit(Vector3 aPoint)
	{
		Instantiate(hitPrefab, aPoint, Quaternion.identity);
	}
}
