/*
 * Runs once, cloning spawnedObject at this object's position, then continues the story chain.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionSpawnObject : StoryAction
{
	public GameObject spawnedObject;

	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		Instantiate(spawnedObject, transform.position, Quaternion.identity);
		StartCoroutine(FinishedAction());	
	}
}
