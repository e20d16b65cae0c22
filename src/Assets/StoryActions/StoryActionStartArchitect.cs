/*
 * Runs once, telling GameManager to activate the architect, then continues the story chain.
 */
using UnityEngine;


[System.Serializable]
public class StoryActionStartArchitect : StoryAction
{
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().ActivateArchitect();
		StartCoroutine(FinishedAction());
	}
}
