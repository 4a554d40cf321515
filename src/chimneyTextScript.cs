/*
 * Puts this renderer on the Chimney sorting layer at order 10.
 */
using UnityEngine;

public class chimneyTextScript : MonoBehaviour {
	void Start () {
		renderer.sortingLayerName = "Chimney";
		renderer.sortingOrder = 10;
	}
}
