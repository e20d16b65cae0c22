/*
 * Fades a renderer's material alpha linearly from its starting value to zero over lifespan
 * seconds. It then sends KillFadeObject to the parent set by SetParent; Renew restarts the fade.
 */
using UnityEngine;

[System.Serializable]
public class FadeAndDie : MonoBehaviour 
{
	public float lifespan = 1.0f;
	public Renderer fadedRenderer;
	
	private float spawnTime = -1000.0f;
	private float defaultAlpha = 1.0f;
	
	private GameObject parent;

	void Start () 
	{
		spawnTime = Time.time;
		defaultAlpha = fadedRenderer.material.color.a;
	}
	
	void Update () 
	{
		float localTime = Time.time - spawnTime;
		// Time to go
		if (localTime >= lifespan)
			parent.SendMessage("KillFadeObject");
		// Fade
		else
		{		
			// For example, a default alpha of 0.8, a lifespan of 1 and 0.5 s elapsed give an alpha
			// of 0.4.
			var alpha = defaultAlpha - defaultAlpha * (localTime / lifespan);
			
			var col = fadedRenderer.material.color;
			col.a = alpha;
			fadedRenderer.material.color = col;
		}
	}
	
	public void SetParent(GameObject aParent) {parent = aParent;}
	
	public void Renew() {spawnTime = Time.time;}
}
