/*
 * Clears the shared animator's HitGround flag; the float argument is ignored.
 */
using UnityEngine;

public class AnimationLandHandler : MonoBehaviour {

	public void characterLand(float value){
		CharacterAnimationHandler.characterAnimator.SetBool("HitGround", false);
	}

}
