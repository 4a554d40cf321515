/*
 * Puts this renderer on the UI sorting layer at order 10.
 */
using UnityEngine;

public class uiTextScript : MonoBehaviour {
	void Start () {
		renderer.sortingLayerName = "UI";
		renderer.sortingOrder = 10;
	}
}
