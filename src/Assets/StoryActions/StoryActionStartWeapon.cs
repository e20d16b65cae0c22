/*
 * Runs once, activating the weapon through GameManager, then continues the story chain.
 */
using UnityEngine;


[System.Serializable]
public class StoryActionStartWeapon : StoryAction
{
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().ActivateWeapon();
		StartCoroutine(FinishedAction());
	}
}
