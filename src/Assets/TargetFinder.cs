/*
 * Declares the MoveDir and Team enums and a base component that targets the nearest accepted
 * collider within searchRadius. It sends that object a Targeted message and searches again every
 * frame while it has no target. The base ColliderIsTarget accepts nothing, so only an override
 * finds targets.
 */
using UnityEngine;

[System.Serializable]
public enum MoveDir
{
	 eUp,
	 eDown
}

[System.Serializable]
public enum Team
{
    eNone,
    ePlayer,
    eMonster
}

[System.Serializable]
public class TargetFinder : MonoBehaviour
{
	public float searchRadius;
	private Transform targetTransform;

	public TargetFinder()
	{
		searchRadius = 10;
	}
	
	public virtual void Start()
	{
		FindTarget();
	}
		
	public virtual void Update()
	{
		// Unity's destroyed-object check makes a destroyed target false too, which prompts a new
		// search.
		if (!targetTransform)
			FindTarget();
	}
	
	public virtual void FindTarget()
	{
		float closestDistance = 5000;
		Transform theTransform = null;
		foreach ( Collider collider in Physics.OverlapSphere(transform.position, searchRadius))
			if (ColliderIsTarget(collider))
			{
				float distance = Vector3.Distance(collider.transform.position, transform.position);
				if (distance < closestDistance)
				{
					theTransform = collider.transform;
					closestDistance = distance;
				}
			}
		if (theTransform)
			theTransform.SendMessage("Targeted", this);
		targetTransform = theTransform;
	}
	
	public virtual bool ColliderIsTarget( Collider aCollider )
	{
		return false;
	}
	
	public virtual void TargetKilled()
	{
		targetTransform = null;
	}
	
	public virtual Transform TargetTransform()
	{
		return targetTransform;
	}
	
}
