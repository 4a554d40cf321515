/*
 * Animation event relay: asks _GM's GameMain to end the money animation.
 */
using UnityEngine;

public class endPopupMoneyAnimation : MonoBehaviour {
	public void popupAnimComplete(float value){
		GameObject.Find("_GM").GetComponent<GameMain>().endMoneyAnimation();
	}
}
