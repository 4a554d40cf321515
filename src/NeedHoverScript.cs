/*
 * Each frame, casts a ray at the mouse and reports hover to RestMainScript when it hits a collider
 * with this object's name, or un-hover when it hits nothing.
 */
using UnityEngine;

public class needHoverScript : MonoBehaviour {
	public int type;
	public GameObject mainReference;
	
	void Update () {
		RaycastHit2D hoverHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		
		if(hoverHit) {
			if (hoverHit.transform.name.Equals(transform.name)){
				mainReference.GetComponent<RestMainScript>().needHover(type);
			}	
		} else {
			mainReference.GetComponent<RestMainScript>().needUnHover();
		}
	}
}
