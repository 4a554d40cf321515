/*
 * Animation callback that asks GameMain on the "_GM" object to remove the elf, ignoring the value.
 */
using UnityEngine;

public class RemoveElfScript : MonoBehaviour {	
	public void onElfAnimationCompelte (float value) {
		GameObject.Find("_GM").GetComponent<GameMain>().removeElf();
	}
}
