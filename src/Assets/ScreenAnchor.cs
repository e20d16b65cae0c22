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
		Vector3 cameraTopLeft = Vector3.zero;
		cameraTopLeft.z = transform.position.z - Camera.main.transform.position.z;
		
		Vector3 desiredWorldPos = new Vector3();
		if (goalCorner == goalCornerTopRight)
		{
			cameraTopLeft.x = Camera.main.pixelWidth;
			cameraTopLeft.y = Camera.main.pixelHeight;
			desiredWorldPos = Camera.main.ScreenToWorldPoint(cameraTopLeft);
		}
		else if (goalCorner == goalCornerTopLeft)
		{
			cameraTopLeft.x = 0;
			cameraTopLeft.y = Camera.main.pixelHeight;
			desiredWorldPos = Camera.main.ScreenToWorldPoint(cameraTopLeft);
		}
		else
		{
			desiredWorldPos = Camera.main.ScreenToWorldPoint(cameraTopLeft);
		}

		Vector3 delta = desiredWorldPos - anchorTransform.position;
		Debug.Log(delta);
		transform.position = ( transform.position + delta );
	}

} // class ScreenAnchor
