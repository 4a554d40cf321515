/*
 * An animation event target that tells TutorialScene_Main on _GM that the present animation has
 * ended.
 */
using UnityEngine;

public class TutorialPresentAnimationComplete : MonoBehaviour {

	public TutorialPresentAnimationComplete(){}
	public void onPresentAnimationComplete(float value){
		GameObject.Find("_GM").GetComponent<TutorialScene_Main>().presentAnimationComplete(); 
	}
}
