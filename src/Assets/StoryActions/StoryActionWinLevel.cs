/*
 * Runs once, telling GameManager the level is won, then continues the story chain.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionWinLevel : StoryAction
{
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().WinLevel();
		StartCoroutine(FinishedAction());
	}
}
