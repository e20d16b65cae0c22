/*
 * Restores the player's health and charge and records this checkpoint when the player comes within
 * triggerRadius. On the first entry only, it also hushes the music and plays its own clip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Checkpoint : MonoBehaviour 
{
	public float triggerRadius = 2.0f;
	
	private bool didTrigger = false;
	
	void Update () 
	{
		if (Vector3.Distance(GameManager.Singleton().PlayerPos(), transform.position) <= triggerRadius)
			StartCoroutine(HandlePlayerEntry());
	}
	
	IEnumerator HandlePlayerEntry()
	{
		GameManager.Singleton().SetLastCheckpoint(this);
		GameManager.Singleton().RestorePlayerHealthAndCharge();
		
		if (!didTrigger)
		{
			didTrigger = true;
		
			GameManager.Singleton().HushMusic();
			
			audio.Play();
			// The music stays hushed for exactly the clip's length before RaiseMusic is called.
			yield return new WaitForSeconds(audio.clip.length);
			
			GameManager.Singleton().RaiseMusic();
		}
	}
}
