/*
 * Draws the crosshair texture in a 65-pixel square at screen centre on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class Crosshairs : MonoBehaviour 
{
	public Texture crosshairTexture;
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 32, Screen.height / 2 - 32, 65, 65), crosshairTexture, ScaleMode.ScaleToFit, true);
	}
}
