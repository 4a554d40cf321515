/*
 * Animation callback that tells GameMain on the "_GM" object the popup animation finished,
 * ignoring the value.
 */
using UnityEngine;

public class PopupAnimCompleteScript : MonoBehaviour {

	public void popupAnimComplete (float value) {
		GameObject.Find("_GM").GetComponent<GameMain>().popupAnimationComplete();
	}
}
