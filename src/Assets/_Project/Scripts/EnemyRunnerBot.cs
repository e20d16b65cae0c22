/*
 * Pushes a ground enemy toward the player with horizontal forces. While a terrain hex is within 2
 * units ahead, it pushes upward with gravity off and cross-fades to the climb animation, then back
 * to run. Movement and turning are skipped while HexTerrainChild reports a parent terrain or fall
 * damage is active. Die and Hit spawn effects as the flying bot does.
 */
using UnityEngine;

[System.Serializable]
public class EnemyRunnerBot : MonoBehaviour 
{
	public GameObject enemyModel;
	public GameObject deathPrefab;
	public GameObject hitPrefab;
	
	public float moveForce = 50.0f;
	
	private HexTerrainChild hexChild;
	
	private FallDamage fallDamage;
	
	private bool isClimbing;
	
	private Animation enemyAnims;
	
	void Start () 
	{
		hexChild = (HexTerrainChild)GetComponent(typeof(HexTerrainChild));
		
		enemyAnims = (Animation)enemyModel.GetComponent(typeof(Animation));
		
		fallDamage = (FallDamage)GetComponentInChildren(typeof(FallDamage));
		// Gives the child FallDamage this object, so it can change this rigidbody's constraints.
		fallDamage.parent = gameObject;
	}
	
	void FixedUpdate()
	{
		Vector3 playerPos = GameManager.Singleton().PlayerPos();
		
		// Y is zeroed, so the push stays horizontal whatever the height difference.
		Vector3 toPlayer = new Vector3(playerPos.x - transform.position.x, 0, playerPos.z - transform.position.z).normalized;
		
		Vector3 moveVec = toPlayer * moveForce;
		
		// If we end up next to a hex tile..
		Vector3 rayOrigin = transform.position; rayOrigin.y += 0.05f;
		Ray moveRay = new Ray(rayOrigin , toPlayer);
		RaycastHit moveRayInfo;
		
		// Climb!
		if ((Physics.Raycast(moveRay, out moveRayInfo, 2)) && (moveRayInfo.collider.GetComponent(typeof(HexTerrain))))
		{
			if (!isClimbing)
			{
				rigidbody.useGravity = false;
				isClimbing = true;
								
				enemyAnims.CrossFade("climb", 0.2f);
			}
		
			moveVec = Vector3.up * moveForce;
		}
		// Re-enable gravity if no longer next to a hex tile
		else if (isClimbing)
		{
			rigidbody.useGravity = true;
			// Reduce to gravity velocity if there is one
			if (!rigidbody.isKinematic)
				rigidbody.velocity = rigidbody.velocity.normalized;
				
			isClimbing = false;
			
			enemyAnims.CrossFade("run", 0.2f);
		}
	
		// Don't move unless we're on the ground
		if ((!hexChild.HasParentTerrain()) && (!fallDamage.IsActivated()))
		{
	
			rigidbody.AddForce(moveVec);
			
			// Facing the player
			float angle = Mathf.Atan2(toPlayer.x, toPlayer.z);
			float angleInDegrees = angle * Mathf.Rad2Deg;
			var enemyRot = enemyModel.transform.eulerAngles;
			enemyRot.y = angleInDegrees;
			enemyModel.transform.eulerAngles = enemyRot;
		}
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
