/*
 * Holds the player object and last checkpoint position in one static instance, and forwards calls
 * from other scripts to the player's components or by message. SetPlayerObject must run before any
 * player-dependent method except PlayerPos, which returns the origin when no player is set.
 */
using UnityEngine;

[System.Serializable]
public class GameManager 
{
	private GameObject playerObject;
	
	private Vector3 lastCheckpoint;
	
	static private GameManager instance = new GameManager();	
	static public GameManager Singleton() {return instance;}
	
	public void Restart()
	{
		Reset();
	}
	public void Reset()
	{
	}
	
	public void SetPlayerObject(GameObject aPlayer) 
	{
		playerObject = aPlayer;
		// The player's starting position serves as the checkpoint until one is touched.
		lastCheckpoint = aPlayer.transform.position;
	}
	
	public Vector3 PlayerPos() 
	{
		// Unity's bool conversion also treats a destroyed player object as missing.
		if (!playerObject)
			return Vector3.zero;
			
		return playerObject.transform.position;
	}
	
	public Damageable PlayerDamageable() { return (Damageable)playerObject.GetComponent(typeof(Damageable)); }
	
	public void SetLastCheckpoint(Checkpoint aCheckpoint) {lastCheckpoint = aCheckpoint.transform.position;}
	public Vector3 LastCheckpoint() {return lastCheckpoint;}
	
	public void RestorePlayerHealthAndCharge() 
	{
		var playerDamageable = (Damageable)playerObject.GetComponent(typeof(Damageable));
		var hexMan = (HexTerrainManipulator)playerObject.GetComponent(typeof(HexTerrainManipulator));
		
		// Makes sure it doesn't display useless warning if health/charge is already at max
		if (!playerDamageable.FullHealth() || !hexMan.FullCharge())
		{
			playerDamageable.RestoreHealth();
			hexMan.RestoreCharge();
			
			var hud = (HUD)playerObject.GetComponent(typeof(HUD));
			hud.Restored();
		}
	}
	
	/// <summary>
	/// The music calls go through SendMessage, so any player component with these method names
	/// responds.
	/// </summary>
	public void StartMusic() {playerObject.SendMessage("StartMusic");}
	public void HushMusic() {playerObject.SendMessage("HushMusic");}
	public void RaiseMusic() {playerObject.SendMessage("RaiseMusic");}
	
	public void PlaySound(AudioClip aClip) 
	{
		var playerLogic = (PlayerLogic)playerObject.GetComponent(typeof(PlayerLogic));
		playerLogic.PlaySound(aClip);
	}
	
	public void ActivatePlayer() 
	{
		var playerController = (FPSInputController)playerObject.GetComponent(typeof(FPSInputController));
		playerController.Activate();
	}
	
	public void ActivateWeapon() 
	{
		var playerWeapon = (GunHand)playerObject.GetComponent(typeof(GunHand));
		playerWeapon.Activate();
	}

	public void ActivateArchitect() 
	{
		var playerArchitect = (HexTerrainManipulator)playerObject.GetComponent(typeof(HexTerrainManipulator));
		playerArchitect.Activate();
	}
	
	public void WinLevel()
	{
		var hud = (HUD)playerObject.GetComponent(typeof(HUD));
			
		hud.WinGame();
	}
}
