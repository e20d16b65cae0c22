/*
 * Runs the linked story action whenever a collider with a PlayerLogic component enters this
 * trigger.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionTrigger : MonoBehaviour
{
	public StoryAction action;
	
	public virtual void OnTriggerEnter ( Collider aCollider )
	{
		if ( aCollider.GetComponent(typeof(PlayerLogic)) )
			action.RunAction();
	}

} // class StoryActionTrigger
