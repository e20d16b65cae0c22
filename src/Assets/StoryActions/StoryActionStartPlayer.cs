/*
 * Runs once, activating the player through GameManager, then continues the story chain.
 */
using UnityEngine;


[System.Serializable]
public class StoryActionStartPlayer : StoryAction
{
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().ActivatePlayer();
		StartCoroutine(FinishedAction());
	}
}
