/*
 * Sends Die to any collider entering this trigger that has PlayerLogic.
 */
using UnityEngine;

public class PlayerKiller : MonoBehaviour {
	void OnTriggerEnter ( Collider  aCollider  ){
		if(aCollider.GetComponent<PlayerLogic>()) aCollider.SendMessage("Die");
	}
}
