/*
 * Each frame, if the mouse is over an object with this object's name and the left button was just
 * pressed, tells the bill this item was ticked.
 */
using UnityEngine;

public class ItemTickedScript : MonoBehaviour {

	public GameObject billReference;
	public int item;

	// Update is called once per frame
	void Update () {
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
		if (hit && hit.transform.name.Equals(transform.name)) {
						if (Input.GetMouseButtonDown (0)) {
								billReference.GetComponent<BillScript>().itemTicked(item);
						}
				}
	}
}
