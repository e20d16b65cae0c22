using UnityEngine;

[System.Serializable]
public class ScreenAnchor : MonoBehaviour
{
	public int goalCorner;
	public Transform anchorTransform; // the part of this object we want to corner at another point

	// alignment constants
	private int goalCornerBottLeft;
	private int goalCornerTopLeft;
	private int goalCornerTopRight;

	public ScreenAnchor()
	{
		goalCornerBottLeft = 1;
		goalCornerTopLeft = 2;
		goalCornerTopRight = 3;
	}

	// at level start we move the thing to its goal screen corner
	public virtual void Start()
	{
		Vector3 screenCorner = Vector3.zero;
		// Screen z is depth from the camera, so the corner lands at this object's depth.
		screenCorner.z = transform.position.z - Camera.main.transform.position.z;
		
		Vector3 desiredWorldPos;
		if (goalCorner == goalCornerTopRight)
		{
			screenCorner.x = Camera.main.pixelWidth;
			screenCorner.y = Camera.main.pixelHeight;
			desiredWorldPos = Camera.main.ScreenToWorldPoint(screenCorner);
		}
		else if (goalCorner == goalCornerTopLeft)
		{
			screenCorner.x = 0;
			screenCorner.y = Camera.main.pixelHeight;
			desiredWorldPos = Camera.main.ScreenToWorldPoint(screenCorner);
		}
		else
		{
			desiredWorldPos = Camera.main.ScreenToWorldPoint(screenCorner);
		}

		// Offset between the anchor and the corner moves the whole object, so anchorTransform, not
		// the pivot, sits at the corner.
		Vector3 delta = desiredWorldPos - anchorTransform.position;
		Debug.Log(delta);
		transform.position = ( transform.position + delta );
	}

} // class ScreenAnchor
