/*
 * Puts this renderer on the Presents sorting layer at order 10.
 */
using UnityEngine;

public class presentTextScript : MonoBehaviour {
	void Start () {
		renderer.sortingLayerName = "Presents";
		renderer.sortingOrder = 10;
	}
}
