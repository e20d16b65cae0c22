/*
 * Draws the player's immediate-mode HUD: a top bar with health and charge, plus overlays for
 * winning, recent damage, a checkpoint restore and the charged state. Hit and Restored each show
 * their message for one second and cancel the other's. WinGame turns the win message on for good.
 * Both components are looked up on the same object at start.
 */
using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour 
{
	public GUISkin hudSkin;
	public GUISkin warningSkin;
	public GUISkin chargeSkin;

	private HexTerrainManipulator hexManipulator;
	private Damageable damageable;
	
	private bool displayDamage = false;
	private float damageDispEndTime = -1000;
	
	private bool displayRestore = false;
	private float restoreDispEndTime = -1000;
	
	private bool didWin = false;

	void Start () 
	{
		hexManipulator = (HexTerrainManipulator)GetComponent(typeof(HexTerrainManipulator));
		damageable = (Damageable)GetComponent(typeof(Damageable));
	}
	
	void OnGUI()
	{	
		// Resetting the skin each pass undoes the warning and charge skins set later in the
		// previous pass.
		GUI.skin = hudSkin;
	
		// Health/Charge/Misc
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, 50));
			GUILayout.BeginHorizontal();
			GUILayout.Label(" health: " + damageable.Health());
				GUILayout.FlexibleSpace();
		
				GUILayout.Label("charge: " + hexManipulator.chargeRemaining);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();		
		
		if (didWin)
		{
			if (damageDispEndTime <= Time.time)
				displayDamage = false;
		
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height - 300));
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				
				
				GUILayout.Label("You beat my #7DFPS game. Thanks for playing!\n I'm planning on adding a survival mode shortly.\n\n I hope you're interested :).\n          - Sam Rivers (studio.example)");
				
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		
		// In combat warning
		if (displayDamage)
		{
			// The flag is cleared on the first pass after the end time, but this pass still draws
			// the warning.
			if (damageDispEndTime <= Time.time)
				displayDamage = false;
			
			GUI.skin = warningSkin;
			
			GUILayout.BeginArea(new Rect(0, 100, Screen.width, Screen.height - 300));
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				
				GUILayout.Label("warning!");
				
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		
		// Checkpoint warning
		if (displayRestore)
		{
			if (restoreDispEndTime <= Time.time)
				displayRestore = false;
			
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height - 300));
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				
				GUILayout.Label("health and charge restored!");
				
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		
		// Charged warning
		if (hexManipulator.IsCharged())
		{
			if (restoreDispEndTime <= Time.time)
				displayRestore = false;
			
			GUI.skin = chargeSkin;
			
			// Uses the right half of the screen, with the label centred vertically.
			GUILayout.BeginArea(new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height));
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				
				GUILayout.Label("  charged");
				
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
	
	public void Hit() 
	{
		displayDamage = true;
		displayRestore = false;
		
		// One second from now; a later Hit extends it.
		damageDispEndTime = Time.time + 1;
	}
	
	public void Restored()
	{
		displayRestore = true;
		displayDamage = false;
		
		// This mirrors Hit, and a later Hit clears this message again.
		restoreDispEndTime = Time.time + 1;
	}
	
	public void WinGame()
	{
		didWin = true;
	}
}
