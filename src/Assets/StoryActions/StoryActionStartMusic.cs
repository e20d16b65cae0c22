/*
 * Runs once, starting GameManager's music, then continues the story chain.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionStartMusic : StoryAction
{
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().StartMusic();
		StartCoroutine(FinishedAction());
	}
}
