/*
 * Lets an object ride a moving hex tile: while it waits on its parent tile, its physics or
 * character control is off and Update copies the tile's height onto it, until the tile releases
 * it.
 */
using UnityEngine;

public class HexTerrainChild : MonoBehaviour {
	HexTerrain hexTerrainParent;
	
	float currentParentEndHeight = -1000;
	
	bool isWaitingForParent;

	void  Update (){
		if(isWaitingForParent) {
			// The object follows only once the tile's y reaches the bottom of its collider, so it
			// stays still until the tile catches up.
			if(hexTerrainParent.terrainTransform.position.y >= LowestY()) {
				Vector3 thePos = transform.position;
				thePos.y = hexTerrainParent.terrainTransform.position.y;
				transform.position = thePos;
			}
		}
	}
	
	public void WaitForParentTerrain ( HexTerrain  aHexParent , Vector3  aEndPos  ){
		// A second tile takes over only if its move ends higher, so the highest lift wins; the
		// starting value of -1000 lets any first claim through.
		if(!hexTerrainParent || currentParentEndHeight < aEndPos.y) {
			if(rigidbody && ! rigidbody.isKinematic) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.isKinematic = true;
			}
			else
			{
				PlayerReactions thePR = GetComponent<PlayerReactions>();
				if(thePR) thePR.charController.enabled = false;
			}
		
			isWaitingForParent = true;
			hexTerrainParent = aHexParent;
			
			currentParentEndHeight = aEndPos.y;
		}
	}
	
	/// <summary>
	/// Claims the object whatever the end height, and registers with the tile so that tile's
	/// release step covers it.
	/// </summary>
	public void ForceParentTerrain ( HexTerrain  aHexParent , Vector3  aEndPos  ){
		if(aHexParent == hexTerrainParent) return;

		if(rigidbody && ! rigidbody.isKinematic) {
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}
		else
		{
			PlayerReactions thePR = GetComponent<PlayerReactions>();
			if(thePR) thePR.charController.enabled = false;
		}

		isWaitingForParent = true;
		hexTerrainParent = aHexParent;
		
		currentParentEndHeight = aEndPos.y;
		
		aHexParent.AddHexChild(this);
	}
	
	/// <summary>
	/// Only the current parent can release the object; the result tells that tile whether to throw
	/// it.
	/// </summary>
	public bool RemoveParentTerrain ( HexTerrain  aHexParent  ){
		if(hexTerrainParent == aHexParent) {
			isWaitingForParent = false;
			hexTerrainParent = null;
			
			if(rigidbody) {
				rigidbody.isKinematic = false;
			}
			else
			{
				PlayerReactions thePR = GetComponent<PlayerReactions>();
				if(thePR) thePR.charController.enabled = true;
			}
			
			transform.parent = null ;
			
			return  true;
		}
		
		return  false;
	}
	
	public bool HasParentTerrain (){
		return hexTerrainParent != null ;
	}
	
	 float LowestY() {
		return collider.bounds.center.y - collider.bounds.extents.y ;
	}
}
