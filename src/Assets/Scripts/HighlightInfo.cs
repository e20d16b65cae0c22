/*
 * Marks a highlight instance as primary (the aimed tile) or secondary (a neighbour).
 */
using UnityEngine;

public class HighlightInfo : MonoBehaviour {
	public bool isPrimary = true;
}
