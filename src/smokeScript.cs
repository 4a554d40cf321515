/*
 * Moves this object's particle renderer onto the Chimney sorting layer at startup.
 */
using UnityEngine;

public class smokeScript : MonoBehaviour {

	void Start () {
		particleSystem.renderer.sortingLayerName = "Chimney";
		particleSystem.renderer.sortingOrder = 1;
	}

}
