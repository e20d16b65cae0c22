/*
 * Player tool that turns input into tile moves. One button switches between raising and lowering,
 * another toggles a charged mode, and firing moves the tile that HexTerrainPicker aims at. A
 * charged shot bursts the tile and its neighbours and uses one of maxCharge charges. The picker's
 * highlight radius follows the charge state: 1 when charged, 0 otherwise.
 */
using UnityEngine;

public class HexTerrainManipulator : MonoBehaviour {
	public GameObject  itemModel ;
	public Transform switchTransform;

	public ParticleEmitter chargeEffects;
	public GameObject  switchEffects ;

	public int maxCharge = 3;
	public int chargeRemaining;

	public float timeBetweenShots = 0.5f;	
	
	public bool activated = true;
	
	HexTerrainPicker hexPicker;
	Animation itemAnims ;
	
	MoveDir selMoveDir;
	
	bool isCharged;
	
	float lastShootTime = -1000;

	/// <summary>
	/// Starting lastShootTime at -1000 lets the first shot through; each later shot needs more than
	/// timeBetweenShots seconds since the last one.
	/// </summary>
	public bool CanShoot (){
		return  ! (Time.time - lastShootTime <= timeBetweenShots) ;
	}

	public void Activate (){
		activated = true;
	}
	
	void  Start (){
		hexPicker = GetComponent<HexTerrainPicker>();
		hexPicker.selMoveDir = selMoveDir;

		itemAnims = itemModel.GetComponent<Animation>();
		itemAnims["up-weak"].wrapMode = WrapMode.Once ;
		itemAnims["up-strong"].wrapMode = WrapMode.Once ;
		itemAnims["down-weak"].wrapMode = WrapMode.Once ;
		itemAnims["down-strong"].wrapMode = WrapMode.Once ;

		chargeRemaining = maxCharge;

		itemAnims.Play("up-idle");
	}
	
	void  Update (){
		if( ! activated) return;
		
		if(Input.GetButtonDown("Switch Weapons")) SwitchWeapons();
		
		if(Input.GetButtonDown("Charge/Uncharge Weapon")) {
			isCharged = ! isCharged;

			// With no charges left, the toggle always ends in the uncharged state.
			if(chargeRemaining <= 0) isCharged = false;
			
			if(isCharged) 
			{
				hexPicker.hexHighlightRadius = 1;
				chargeEffects.emit = true;
			}
			else
			{
				hexPicker.hexHighlightRadius = 0;
				chargeEffects.emit = false;
			}
		}
		
		if(Input.GetButtonDown("Fire2")) {
			
			if( ! CanShoot()) return;

			// The cooldown starts even when no tile is under the aim.
			lastShootTime = Time.time;

			HexTerrain theHex = hexPicker.GetHex();
			
			if(theHex) {
				
				if(selMoveDir == MoveDir.eUp) {
					if(isCharged) 
					{
						theHex.BurstUp();
						
						--chargeRemaining;
						
						itemAnims.CrossFade("up-strong",0.1f);
					}
					else
					{
						theHex.ShiftUp();
						
						itemAnims.CrossFade("up-weak",0.1f);
					}
					itemAnims.CrossFadeQueued("up-idle",0.1f);
				}
				else
				{
					if(isCharged) 
					{
						theHex.BurstDown();
						
						--chargeRemaining;
		
						itemAnims.CrossFade("down-strong",0.1f);
					}
					else
					{
						theHex.ShiftDown();
						
						itemAnims.CrossFade("down-weak",0.1f);
					}
					itemAnims.CrossFadeQueued("down-idle",0.3f);
				}

				// Spending the last charge drops the tool back to uncharged mode.
				if(chargeRemaining == 0) {
					isCharged = false;
					hexPicker.hexHighlightRadius = 0;
					chargeEffects.emit = false;
				}
			}
		}
	}
	
	public void  SwitchWeapons (){
		if(selMoveDir == MoveDir.eUp) {
			itemAnims.CrossFade("down-idle",0.3f);
			selMoveDir = MoveDir.eDown;
		}
		else
		{
			itemAnims.CrossFade("up-idle",0.3f);
			selMoveDir = MoveDir.eUp;
		}
		
		// The picker keeps its own copy of the direction for highlights, so it must be updated on
		// every switch.
		hexPicker.selMoveDir = selMoveDir;

		GameObject theEffect = Instantiate(switchEffects,switchTransform.position, switchTransform.rotation) as GameObject;
		theEffect.transform.parent = switchTransform;
	}

	public bool FullCharge (){
		return chargeRemaining >= maxCharge;
	}

	public void RestoreCharge (){
		chargeRemaining = maxCharge;
	}
	
	public bool IsCharged (){
		return isCharged;
	}
}
