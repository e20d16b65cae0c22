/*
 * Lets one hex tile of terrain be raised or lowered in fixed steps, and shows selection highlights
 * on it and its neighbours. A move runs as a coroutine lasting 0.1 seconds. It sets a velocity
 * that Update applies each frame, then snaps to the exact end position and recolours the tile if
 * it has reached a height limit. Before an upward move, a sphere sweep gathers HexTerrainChild
 * objects to ride along and sends lift damage to anything else in the path; after the move, the
 * riders are released and thrown. Neighbours are found by building a table of ring points around
 * the tile and casting a ray down at each point.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class HexTerrain : MonoBehaviour {
	/// <summary>
	/// This transform, not the component's own, is the one that moves; highlights are parented to
	/// it and every height check reads its y.
	/// </summary>
	public Transform terrainTransform;

	public Color disabledColor;

	public FadeAndDie primaryHighlightPrefab;
	public FadeAndDie secondaryHighlightPrefab;
	public AudioSource moveSound;
	/// <summary>
	/// Allowed travel above or below the starting height, in world units; a move toward a limit
	/// already reached is refused.
	/// </summary>
	public int maxYMovement = 15;
	/// <summary>
	/// The current highlight instance on this tile, either primary or secondary; at most one is
	/// kept at a time.
	/// </summary>
	FadeAndDie highlight;

	bool isMoving;
	
	Vector3 moveVelocity = Vector3.zero;
	Vector3 moveEndPos = Vector3.zero;
	
	/// <summary>
	/// HexTerrainChild objects riding the current upward move; filled by GetChildrenForMove and
	/// AddHexChild, and emptied when the riders are released.
	/// </summary>
	Array hexChildren = new Array();

	/// <summary>
	/// World y captured in Start; both movement limits are measured from it.
	/// </summary>
	float originalHeight;

	Color originalColor;

	void  Start (){
		originalHeight = terrainTransform.position.y;

		// Colour of the first child renderer, restored by DidMove when the tile is back inside its
		// limits.
		originalColor = GetComponentInChildren<Renderer>().material.color;
	}
	
	void  Update (){
		// Only the move coroutines set isMoving; this per-frame step gives smooth motion, and the
		// coroutine then snaps to moveEndPos so frame-time drift does not add up.
		if(isMoving) terrainTransform.position += moveVelocity * Time.deltaTime;
	}

	/// <summary>
	/// Called every frame by the picker for the aimed tile. An existing primary highlight is
	/// renewed only while the tile can still move in the selected direction; otherwise it is
	/// replaced, and CreateHighlight makes none when the limit is reached. A radius of 0 builds an
	/// empty table, so only this tile is lit; a radius of 1 also gives the surrounding tiles a
	/// secondary highlight.
	/// </summary>
	public void HighlightHexRadius (int aHexRadius, MoveDir  aSelMoveDir){
		if(highlight) {
			if(highlight.GetComponent<HighlightInfo>().isPrimary && CanMoveInDir(aSelMoveDir)) highlight.Renew();
			else
			{
				Destroy(highlight.gameObject);
				CreateHighlight(primaryHighlightPrefab, aSelMoveDir);
			}
		}
		else CreateHighlight(primaryHighlightPrefab, aSelMoveDir);

		Hashtable theSearchTable = new Hashtable();
		
		// Search points sit at y 150 so the downward rays in SearchForHexes start above the
		// terrain.
		BuildHexSearchTable(new Vector3(terrainTransform.position.x,150,terrainTransform.position.z), aHexRadius , theSearchTable);
		
		SearchForHexes(theSearchTable);
		
		// Values stay null for points with no tile under them, and deeper rings can lead back to
		// this tile, so both cases are skipped.
		foreach (HexTerrain theCurTerrain in theSearchTable.Values) {
			if (theCurTerrain && theCurTerrain != this) {
				theCurTerrain.SecondaryHighlightHex(aSelMoveDir);
			}
		}
	}
	
	/// <summary>
	/// Mirror of the primary case: a secondary highlight is renewed, and a primary one is swapped
	/// for a secondary one.
	/// </summary>
	public void SecondaryHighlightHex (MoveDir aSelMoveDir){
		if(highlight) {
			if( ! highlight.GetComponent<HighlightInfo>().isPrimary) highlight.Renew();
			else
			{
				Destroy(highlight.gameObject);
				CreateHighlight(secondaryHighlightPrefab, aSelMoveDir);
			}
		}
		else CreateHighlight(secondaryHighlightPrefab, aSelMoveDir);
	}
	
	/// <summary>
	/// False only when the tile is at or past the limit in the chosen direction; with
	/// originalHeight 0 and maxYMovement 15, a tile at y 15 cannot go up but can still go down.
	/// </summary>
	bool CanMoveInDir ( MoveDir  aSelMoveDir  ){
		return  ! (((aSelMoveDir == MoveDir.eUp) && (terrainTransform.position.y >= originalHeight + maxYMovement)) 
			|| ((aSelMoveDir == MoveDir.eDown) && (terrainTransform.position.y <= originalHeight - maxYMovement))) ;
	}
	
	void CreateHighlight ( FadeAndDie aPrefab, MoveDir  aSelMoveDir  ){
		// No highlight appears for a blocked direction, which shows the player that the tile has
		// hit its limit.
		if(!CanMoveInDir(aSelMoveDir)) return;

		Vector3 thePos = terrainTransform.position;
		// Raised by 0.1 and grown by 0.1 on each axis so the highlight sits just outside the
		// tile's surface.
		thePos.y += 0.1f;
		
		highlight = Instantiate(aPrefab, thePos, terrainTransform.rotation) as FadeAndDie;
			
		Vector3 theScale = terrainTransform.localScale;
		theScale.x += 0.1f;
		theScale.y += 0.1f;
		theScale.z += 0.1f;
		highlight.transform.localScale = theScale;
		
		
		highlight.SetParent(gameObject);

		// Parenting to the moving transform makes the highlight travel with the tile.
		highlight.transform.parent = terrainTransform;
	}
	
	public void KillFadeObject (){
		Destroy(highlight.gameObject);
		highlight = null;
	}
	
	/// <summary>
	/// Raises this tile by 10 and each neighbouring tile found in the ring by a random amount up to
	/// 7.5; the random value is passed as the move distance.
	/// </summary>
	public void BurstUp (){
		StartCoroutine(MoveUp(10));
		Hashtable theBurstTable = new Hashtable();
		
		BuildHexSearchTable(new Vector3(terrainTransform.position.x,150,terrainTransform.position.z), 1 , theBurstTable);
		
		SearchForHexes(theBurstTable);
		
		Random.seed = (int)Time.time;
		
		foreach (HexTerrain theCurUpTerrain in theBurstTable.Values) {
			if (theCurUpTerrain && theCurUpTerrain != this) {
				
				float theWaitTime = 7.5f * Random.value ;
				
				theCurUpTerrain.StartCoroutine(theCurUpTerrain.MoveUp(theWaitTime));
			}
		}
	}
	
	public void ShiftUp (){
		StartCoroutine(MoveUp(5));
	}
	
	/// <summary>
	/// Lowering counterpart of BurstUp, using the same distances.
	/// </summary>
	public void BurstDown (){
		StartCoroutine(MoveDown(10));
		Hashtable theBurstTable = new Hashtable();
		
		BuildHexSearchTable(new Vector3(terrainTransform.position.x,150,terrainTransform.position.z), 1 , theBurstTable);
		
		SearchForHexes(theBurstTable);
		
		Random.seed = (int)Time.time;
		
		foreach (HexTerrain theCurDownTerrain in theBurstTable.Values) {
			if (theCurDownTerrain && theCurDownTerrain != this) {
				
				float theWaitTime = 7.5f * Random.value;
				
				theCurDownTerrain.StartCoroutine(theCurDownTerrain.MoveDown(theWaitTime));
			}
		}
	}
	
	public void ShiftDown (){
		StartCoroutine(MoveDown(5));
	}

	/// <summary>
	/// True only during an upward move, because the velocity is reset to zero when a move ends.
	/// </summary>
	public bool IsMovingUp() {
		return isMoving && moveVelocity.y > 0;
	}

	public Vector3 MoveEndPos() {
		return moveEndPos;
	}

	/// <summary>
	/// A child already in the list is ignored, so repeated ForceParentTerrain calls add no
	/// duplicates.
	/// </summary>
	public void AddHexChild( HexTerrainChild  aChild ){
		foreach (HexTerrainChild theCurChild in hexChildren) {
			if (theCurChild == aChild) return;
		}
		
		hexChildren.Add(aChild);
	}
	
	/// <summary>
	/// Refused while another move is running or when the tile is already at its upper limit. Only
	/// the start height is checked, so a 10-unit burst begun 2 below the limit ends 8 above it, and
	/// DidMove then marks the tile disabled.
	/// </summary>
	IEnumerator MoveUp ( float  aMoveDist  ){
		if(isMoving) yield break;
		if(terrainTransform.position.y >= originalHeight + maxYMovement) yield break;

		isMoving = true;

		float theWaitTime = 0.1f;
		
		// The distance is spread over 0.1 seconds: a 5-unit move gives a velocity of 50 per
		// second, and moveEndPos is the start position plus 5.
		moveVelocity = new Vector3(0,aMoveDist / theWaitTime , 0);
		moveEndPos = terrainTransform.position + moveVelocity * theWaitTime ;

		// Riders are collected before motion starts so the sweep covers the whole path from the
		// start position.
		GetChildrenForMove(moveEndPos);
		
		moveSound.Play();

		yield return new WaitForSeconds(theWaitTime) ;

		terrainTransform.position = moveEndPos;

		// Riders are released only after the snap, so they sit at the final height before being
		// thrown.
		DetachChildrenForMoveVel(moveVelocity);
		
		isMoving = false;
		moveVelocity = Vector3.zero;

		DidMove();
	}
	
	/// <summary>
	/// Downward counterpart of MoveUp. It gathers no riders, but tells whatever overlaps the tile
	/// to begin taking fall damage.
	/// </summary>
	IEnumerator MoveDown ( float  aMoveDist  ){
		if(isMoving) yield break;
		if(terrainTransform.position.y <= originalHeight - maxYMovement) yield break;

		isMoving = true;

		float theWaitTime = 0.1f;
		
		moveVelocity = new Vector3(0,-aMoveDist / theWaitTime , 0);
		moveEndPos = terrainTransform.position + moveVelocity * theWaitTime ;
		
		ActivateFallDamages();
		
		moveSound.Play();

		yield return new WaitForSeconds(theWaitTime) ;

		terrainTransform.position = moveEndPos;
		
		isMoving = false;
		moveVelocity = Vector3.zero;
		
		DidMove();
	}

	/// <summary>
	/// A tile at or beyond either limit gets disabledColor; any other height restores the colour
	/// captured in Start.
	/// </summary>
	void DidMove() {
		if(terrainTransform.position.y <= originalHeight - maxYMovement || terrainTransform.position.y >= originalHeight + maxYMovement) {
			GetComponentInChildren<Renderer>().material.color = disabledColor;
		}
		else GetComponentInChildren<Renderer>().material.color = originalColor;
	}
	
	/// <summary>
	/// Sweeps a sphere whose radius is the tile's half-width plus 0.5. It starts offset from the
	/// tile's centre by that radius plus 0.1 in the direction of travel, and runs for the move
	/// distance plus the sphere's diameter. Each HexTerrainChild hit is told to follow this tile to
	/// aEndPos; every other collider hit gets a TakeLiftDamage message, which LiftDamage handles.
	/// </summary>
	void  GetChildrenForMove ( Vector3  aEndPos  ){
		hexChildren.Clear();
		Vector3 theMoveVel = aEndPos - terrainTransform.position;

		float theDistFromSurface = 0;
		float theSphereRadius = collider.bounds.extents.x + 0.5f ;

		if(theMoveVel.y >= 0) theDistFromSurface = theSphereRadius + 0.1f;
		else theDistFromSurface = -theSphereRadius - 0.1f;

		Vector3 theCastBegin = terrainTransform.position;
		theCastBegin.y += theDistFromSurface;
	
		RaycastHit[] theSweepHits = Physics.SphereCastAll(theCastBegin, theSphereRadius, theMoveVel.normalized , theMoveVel.magnitude + theSphereRadius*2);
		
		foreach (RaycastHit theCurHit in theSweepHits) {
			HexTerrainChild theCurChild = theCurHit.collider.GetComponent<HexTerrainChild>();
			
			if(theCurChild) {
				theCurChild.WaitForParentTerrain(this, aEndPos);
				
				hexChildren.Add(theCurChild);
			}
			else
			{
				theCurHit.collider.gameObject.BroadcastMessage("TakeLiftDamage",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Every collider overlapping a sphere of the tile's half-width around its centre is sent
	/// ActivateFallDamage; with DontRequireReceiver, colliders without a handler are passed over.
	/// </summary>
	void  ActivateFallDamages (){
		float theRadius = collider.bounds.extents.x ;
		Vector3 theCenter = terrainTransform.position;
		
		Collider[] theColliders = Physics.OverlapSphere(theCenter, theRadius );
		
		foreach (Collider theCurCol in theColliders) {
			theCurCol.BroadcastMessage("ActivateFallDamage",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Releases each rider that still belongs to this tile; RemoveParentTerrain returns false for a
	/// rider that a tile moving higher has claimed, and that rider is left alone. On an upward
	/// move, a rigidbody rider is pushed with 15 times the move velocity plus a random vector no
	/// longer than the speed, spun by that same vector, and told to take fall damage. Other riders
	/// get the same base push through PlayerReactions.
	/// </summary>
	void  DetachChildrenForMoveVel ( Vector3  aMoveVelocity  ){
		bool theIsUp = aMoveVelocity.y > 0;
		
		foreach (HexTerrainChild theHexChild in hexChildren) {
			if(theHexChild.RemoveParentTerrain(this)) {
				if(theIsUp) {
					Random.seed = (int)Time.time;
					
					if(theHexChild.rigidbody) {
						Vector3 theRandVec = Random.insideUnitSphere * aMoveVelocity.magnitude * Random.value ;
						
						theHexChild.rigidbody.AddForce(aMoveVelocity * 15 + theRandVec);
						theHexChild.rigidbody.angularVelocity = theRandVec ;
						
						theHexChild.BroadcastMessage("ActivateFallDamage",SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						PlayerReactions thePR = theHexChild.GetComponent<PlayerReactions>();

						thePR.SimulateForceFromPoint(aMoveVelocity * 15 , terrainTransform.position);
						
					}
				}
			}
		}
		
		hexChildren.Clear();
	}
	
	/// <summary>
	/// Adds six points 3.7 from aSearchCenter at 60-degree steps (cos 0.5, sin 0.866), then
	/// recurses from each point with one less depth. Depth 1 gives one ring of six points; depth 2
	/// adds the rings around those six, which include the centre again. ContainsKey stops an equal
	/// point from being added twice, and every value stays null until SearchForHexes fills it.
	/// </summary>
	void  BuildHexSearchTable ( Vector3  aSearchCenter , int  aDepth , Hashtable  aTable  ){
		if(aDepth <= 0) return;
		
		float theMaxDist = 3.7f;
		
		float theCosVal = 0.5f;
		float theSinVal = 0.8660254f;
		
		
		Vector3[] theOffsetVecs = new Vector3[6]; 
		
		theOffsetVecs[0] = new Vector3(aSearchCenter.x + theMaxDist, aSearchCenter.y, aSearchCenter.z);
		theOffsetVecs[1] = new Vector3(aSearchCenter.x + theMaxDist * theCosVal, aSearchCenter.y, aSearchCenter.z + theMaxDist * theSinVal);
		theOffsetVecs[2] = new Vector3(aSearchCenter.x - theMaxDist * theCosVal, aSearchCenter.y, aSearchCenter.z + theMaxDist * theSinVal);
		theOffsetVecs[3] = new Vector3(aSearchCenter.x - theMaxDist, aSearchCenter.y, aSearchCenter.z);
		theOffsetVecs[4] = new Vector3(aSearchCenter.x - theMaxDist * theCosVal, aSearchCenter.y, aSearchCenter.z - theMaxDist * theSinVal);
		theOffsetVecs[5] = new Vector3(aSearchCenter.x + theMaxDist * theCosVal, aSearchCenter.y, aSearchCenter.z - theMaxDist * theSinVal);
		
		foreach (Vector3 theCurOffsetVec in theOffsetVecs) {
			if (! aTable.ContainsKey(theCurOffsetVec)) aTable.Add(theCurOffsetVec, null );
			
			if (aDepth > 1) BuildHexSearchTable(theCurOffsetVec,aDepth-1,aTable);
		}
	}
	
	/// <summary>
	/// Keys are copied to an array first because setting values through the indexer while
	/// enumerating the Hashtable's Keys would break that enumeration.
	/// </summary>
	void  SearchForHexes ( Hashtable aTable ){
		
		Vector3[] theSearchVecs = new Vector3[aTable.Count];
		
		int n = 0;
		
		foreach (Vector3 theCurVecHash in aTable.Keys) {
			theSearchVecs[n] = theCurVecHash;
			
			n+=1;
		}
		
		foreach (Vector3 theCurSearchVec in theSearchVecs) {
			
			Ray theDownRay = new Ray(theCurSearchVec, new Vector3(0,-1,0));
			
			// Each ray runs 200 units down, reaching y -50 from a start at 150; if several tiles
			// are hit, the last matching hit in the returned array is kept.
			RaycastHit[] theHits = Physics.RaycastAll(theDownRay, 200.0f);
			
			foreach (RaycastHit theCurHit in theHits) {
				HexTerrain theHexTerrain = theCurHit.collider.GetComponent<HexTerrain>();
				
				if(theHexTerrain) aTable[theCurSearchVec] = theHexTerrain;
			}
		}
	
	}
}
