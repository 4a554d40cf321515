/*
 * Passes onReadyToJump to the ElfHandler on this object or a parent; the float argument is
 * ignored.
 */
using UnityEngine;

public class ElfJumpScript : MonoBehaviour {

	public void onReadyToJump(float value){
		gameObject.GetComponentInParent<ElfHandler>().readyToJump();
	}

}
