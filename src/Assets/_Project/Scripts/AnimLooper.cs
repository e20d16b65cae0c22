/*
 * Switches the object's legacy Animation to looping wrap mode at start.
 */
using UnityEngine;

[System.Serializable]
public class AnimLooper : MonoBehaviour 
{
	void Start () 
	{
		animation.wrapMode = WrapMode.Loop;
	}
	
	void Update () 
	{
	
	}
}
