using UnityEngine;

/// <summary>
/// Every frame, highlights the hex tile at the screen centre together with hexHighlightRadius rings
/// of its neighbours.
/// </summary>
public class HexTerrainPicker : MonoBehaviour {
	public int hexHighlightRadius;
	public float maxPickDist = 100.0f;

	public MoveDir selMoveDir = MoveDir.eUp;

	void  Start (){
	}
	
	void  Update (){
		HexTerrain curHex = GetHex();
		
		if(curHex) {
			curHex.HighlightHexRadius(hexHighlightRadius, selMoveDir);
		}
	}
	
	/// <summary>
	/// Returns the nearest HexTerrain among all hits within maxPickDist; nearer colliders without
	/// one do not block it, and null means no tile was hit.
	/// </summary>
	public HexTerrain GetHex (){
	
		Ray theFireRay = Camera.mainCamera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0)); 
		RaycastHit[] theFireHits = Physics.RaycastAll(theFireRay,maxPickDist);
					
		float theClosestDist = maxPickDist + 1 ;
		HexTerrain theClosestHex = null;
				
		foreach (RaycastHit theCurHit in theFireHits) {
			if(theCurHit.distance < theClosestDist) {
				HexTerrain theHexTerrain = theCurHit.collider.GetComponent<HexTerrain>();
				
				if(theHexTerrain) {
					theClosestDist = theCurHit.distance;
					theClosestHex = theHexTerrain;
				}
			}
		}
		
		return theClosestHex;
	}
}
