/*
 * Runs once, turning on every Renderer on enabledObject and its children, then continues the story
 * chain.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionObjectEnabler : StoryAction
{
	public GameObject enabledObject;
	
	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		foreach ( Renderer renderer in enabledObject.GetComponentsInChildren(typeof(Renderer)) )
		{
			renderer.enabled = true;
		}
		StartCoroutine(FinishedAction());
	}
}
