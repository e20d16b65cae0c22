/*
 * Destroys its object lifeSeconds after Start through a coroutine and, if shouldShrink is set,
 * scales it down linearly over the final shrinkTime seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelfDestructor : MonoBehaviour
{
	public float lifeSeconds;
	public float shrinkTime;
	public bool shouldShrink;

	private float spawnTime;
	private Vector3 originalScale;

	public SelfDestructor()
	{
		lifeSeconds = 1.0f;
		shrinkTime = 0.5f;
	}
	
	public virtual void Start()
	{
		spawnTime = Time.time;
		originalScale = transform.localScale;
		// Clamped so the shrink never begins before spawn.
		if ( shrinkTime > lifeSeconds )
			shrinkTime = lifeSeconds;
		StartCoroutine(SelfDestruct());
	}

	public virtual void Update()
	{
		if (shouldShrink)
		{
			float timeDiff = Time.time - spawnTime;
			float shrinkStart = lifeSeconds - shrinkTime;
			if (timeDiff > shrinkStart)
			{
				// With lifeSeconds 1 and shrinkTime 0.5, at 0.75 seconds diff is 0.5; the 0.01
				// floor keeps the scale from reaching zero.
				float diff = 1 - (timeDiff-shrinkStart)/shrinkTime;
				diff = Mathf.Max(0.01f, diff);
				Vector3 newScale = originalScale*diff;
				transform.localScale = newScale;
			}
		}
	}

	public virtual IEnumerator SelfDestruct()
	{
		yield return new WaitForSeconds(lifeSeconds);
		Destroy(gameObject);
	}

} // class SelfDestructor
