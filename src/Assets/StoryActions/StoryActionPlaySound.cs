/*
 * Runs once: hushes the music and plays clip; Update later restores the music and continues the
 * chain.
 */
using UnityEngine;

[System.Serializable]
public class StoryActionPlaySound : StoryAction
{
	public AudioClip clip;
	private bool isPlaying;
	private float finishTime;

	public StoryActionPlaySound()
	{
		finishTime = -1000;
	}

	public virtual void Update()
	{
		if ( isPlaying && (Time.time > finishTime) )
		{
			isPlaying = false;
			GameManager.Singleton().RaiseMusic();
			StartCoroutine(FinishedAction());
		}
	}

	public override void RunAction()
	{
		if (triggered)
			return;
		triggered = true;
		GameManager.Singleton().HushMusic();
		GameManager.Singleton().PlaySound(clip);
		// For example, a 3-second clip with a 2-second delay ends the wait 5 seconds later.
		finishTime = Time.time + clip.length + secsUntilNextAction;
		isPlaying = true;		
	}
}
