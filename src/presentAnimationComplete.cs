/*
 * Animation event relay: tells _GM's GameMain the present animation has completed.
 */
using UnityEngine;

public class presentAnimationComplete : MonoBehaviour {
	public void onPresentAnimationComplete(float value){
		GameObject.Find("_GM").GetComponent<GameMain>().presentAnimationComplete();
	}
}
