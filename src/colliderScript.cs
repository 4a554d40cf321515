/*
 * Each frame casts a ray straight down from this object and, on any hit, tells Background to reset
 * using the hit collider's name.
 */
using UnityEngine;

public class colliderScript : MonoBehaviour {
	public GameObject backgroundReference;
	private Background _backgroundScriptReference;
	void Start () {
		_backgroundScriptReference = backgroundReference.GetComponent<Background>();
	}

	void Update () {
		RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up);
		if (hit.collider != null) {
			_backgroundScriptReference.resetPosition(hit.collider.name);
		}
	}
}
