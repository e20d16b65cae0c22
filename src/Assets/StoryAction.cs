/*
 * Base class for chained story steps. An autoTrigger action runs itself half a second after start,
 * and the subclasses call FinishedAction, which waits secsUntilNextAction and then runs
 * nextAction.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoryAction : MonoBehaviour
{
	public bool autoTrigger;
	public bool triggered;
	public StoryAction nextAction;
	public float secsUntilNextAction;

	public virtual IEnumerator Start()
	{
		if (autoTrigger)
		{
			yield return new WaitForSeconds(0.5f);
			RunAction();
		}
	}

	public virtual void RunAction()
	{
		Debug.Log("warning, default action impl called!");
	}

	public virtual IEnumerator FinishedAction()
	{
		if (nextAction)
		{
			yield return new WaitForSeconds(secsUntilNextAction);
			nextAction.RunAction();
		}
	}
}
