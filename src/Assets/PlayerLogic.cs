/*
 * Registers the player with the GameManager, quits on Escape, plays sounds and scales music
 * volume; Die respawns the player above the last checkpoint with health and charge restored,
 * cycling through the respawn sounds.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLogic : MonoBehaviour
{
	public AudioSource soundPlayer;
	public AudioSource musicPlayer;
	public AudioClip[] respawnSounds;

	private float originalMusicVol;

	private int respawnSoundIndex;

	public virtual void Start()
	{
		GameManager.Singleton().SetPlayerObject(gameObject);
		// Stored so HushMusic can halve it and RaiseMusic can put it back.
		originalMusicVol = musicPlayer.volume;
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}

	public virtual void Die()
	{
		Respawn();
	}

	public virtual void Hit( Vector3 aPos )
	{
	}

	public virtual void PlaySound ( AudioClip aClip )
	{
		// A new clip is dropped, not queued, while any sound is playing.
		if (soundPlayer.isPlaying)
			return;
		soundPlayer.PlayOneShot(aClip);
	}

	public virtual void StartMusic()
	{
		musicPlayer.loop = true;
		musicPlayer.Play();
	}

	public virtual void HushMusic()
	{
		musicPlayer.volume = 0.5f * originalMusicVol;
	}

	public virtual void RaiseMusic()
	{
		musicPlayer.volume = originalMusicVol;
	}

	public virtual void Respawn()
	{
		// Wraps to 0 at the array length: with three clips the order is 0, 1, 2, 0.
		if (respawnSounds.Length <= respawnSoundIndex)
			respawnSoundIndex = 0;
		PlaySound(respawnSounds[respawnSoundIndex]);

		GameManager.Singleton().RestorePlayerHealthAndCharge();
		Vector3 checkpoint = GameManager.Singleton().LastCheckpoint();
		checkpoint.y = checkpoint.y + 5;
		transform.position = checkpoint;
		respawnSoundIndex++;
	}
}
