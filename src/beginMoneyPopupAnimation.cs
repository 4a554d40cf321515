/*
 * Animation event relay: asks _GM's GameMain to start the money animation.
 */
using UnityEngine;

public class beginMoneyPopupAnimation : MonoBehaviour {
	public void popupAnimBegin(float value){
		GameObject.Find("_GM").GetComponent<GameMain>().beginMoneyAnimation();
	}
}
