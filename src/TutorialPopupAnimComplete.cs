/*
 * An animation event target that reports a finished popup animation to TutorialScene_Main on _GM.
 */
using UnityEngine;

public class TutorialPopupAnimComplete : MonoBehaviour {

	public TutorialPopupAnimComplete(){}
	public void popupAnimComplete(float value){
		GameObject.Find("_GM").GetComponent<TutorialScene_Main>().popupAnimationComplete(); 
	}
}
