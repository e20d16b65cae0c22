/*
 * Fires projectiles along the screen-centre ray when Fire1 is pressed, limited to one shot per
 * timeBetweenShots. Each shot plays the attack animation and queues idle, spawns a projectile
 * moving along the ray, parents a muzzle effect to effectsTransform and plays the firing sound.
 * Activate turns input back on when activated is false.
 */
using UnityEngine;

[System.Serializable]
public class GunHand : MonoBehaviour 
{
	public GameObject weaponModel;
	public Transform shootingTransform;
	public Transform effectsTransform;
	public GameObject shootingEffects;
	
	public Projectile projectilePrefab;
	public float projectileSpeed = 5.0f;
	public float timeBetweenShots = 0.5f;
		
	public AudioSource firingSound;
	
	public bool activated = true;
	
	private Animation weaponAnims;
	
	/// <summary>
	/// Starting far in the past lets the first shot fire at once.
	/// </summary>
	private float lastShootTime = -1000.0f;
	
	void Start () 
	{
		weaponAnims = (Animation)weaponModel.GetComponent(typeof(Animation));
		weaponAnims["idle"].wrapMode = WrapMode.Loop;
		weaponAnims["attack"].wrapMode = WrapMode.Once;
		weaponAnims.Play("idle");
	}
	
	public void Activate() {activated = true;}
	
	void Update () 
	{
		if (!activated)
			return;
			
		if (Input.GetButtonDown("Fire1"))
		{
			// Shooting from the center of the crosshairs
			var shootRay = Camera.mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			
			ShootInDir(shootRay.direction);
			Debug.DrawRay(shootRay.origin, shootRay.direction * 10, Color.yellow, 5);
		}
	}
			
	public bool CanShoot()
	{	
		// The comparison is strict: with 0.5 s spacing, a shot at 1.0 allows the next one only
		// after 1.5.
		return (Time.time - lastShootTime > timeBetweenShots);
	}
	
	public void ShootInDir(Vector3 aDir) 
	{
		if (CanShoot())
		{
			weaponAnims.CrossFade("attack", 0.1f);
			weaponAnims.CrossFadeQueued("idle", 0.4f);
			
			lastShootTime = Time.time;
			Projectile proj = (Projectile)Instantiate(projectilePrefab, shootingTransform.position, shootingTransform.rotation);
			proj.rigidbody.velocity = aDir * projectileSpeed;
		
			var effects = (GameObject)Instantiate(shootingEffects, effectsTransform.position, effectsTransform.rotation);
			effects.transform.parent = effectsTransform;
		
			firingSound.Play();
		}
	}
}
