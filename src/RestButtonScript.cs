/*
 * Highlights the rest button while the mouse is over it and calls BillScript.restButtonClicked on
 * a left click. All of this happens only while mainRef.navigation is true.
 */
using UnityEngine;

public class RestButtonScript : MonoBehaviour {
	public ResourcesScript mainRef;
	public AudioSource mapHoverSound;
	public GameObject billReference;
	public SpriteRenderer restButtonDownRenderer;
	
	private SpriteRenderer _restButtonUpRenderer;
	
	// Use this for initialization
	void Start () {
		_restButtonUpRenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(mainRef.navigation == true){
			// A zero-length ray only tests what lies under the cursor's world point.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit){
				if(hit.transform.name.Equals(transform.name)){
					// The down sprite is still off only on the first hovered frame, so the hover
					// sound plays once per entry rather than every frame.
					if(!(restButtonDownRenderer.enabled)){
						AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 5));
					}
					restButtonDownRenderer.enabled = true;
					if(Input.GetMouseButtonDown(0)){
						billReference.GetComponent<BillScript>().restButtonClicked();
					}
				}else{
					restButtonDownRenderer.enabled = false;
				}
			}else{
				restButtonDownRenderer.enabled = false;
			}
		}
	}
}
