/*
 * Runs once: triggers every listed Spawner, then hands off to the next story action.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionEnemySpawner : StoryAction
{
	public Spawner[] spawners;

	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		foreach ( Spawner spawner in spawners )
			spawner.SpawnObject();
		StartCoroutine(FinishedAction());
	}
}
