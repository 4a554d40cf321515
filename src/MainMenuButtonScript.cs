/*
 * Main menu button with a normal skin and a hover skin that fades to scene 6 when clicked.
 * Hovering swaps the skins and, outside level 1, locks the spawned player's controls until the
 * pointer leaves.
 */
using UnityEngine;

public class MainMenuButtonScript : MonoBehaviour {
	public GameObject[] skin;	
	public AudioSource UIHoverSound;
	public AudioSource UIClickSound;
	private GameObject _player;
	private PlayerControls _playerControlsScript;
	// Use this for initialization
	void Start () {
		// In level 3 both skins are hidden and the collider is disabled, so the button neither
		// shows nor receives mouse events.
		if(Application.loadedLevel == 3) {			
			skin[0].GetComponent<SpriteRenderer>().enabled = false;
			skin[1].GetComponent<SpriteRenderer>().enabled = false;	
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			skin[0].GetComponent<SpriteRenderer>().enabled = true;
			skin[1].GetComponent<SpriteRenderer>().enabled = false;			
		}
	}
	
	void OnMouseEnter() {
		if (Application.loadedLevel != 1) {
			// The player is looked up by its spawned name on every event, so a player must exist
			// in these levels.
			_player = GameObject.Find("Player(Clone)");
			_playerControlsScript = _player.GetComponent<PlayerControls>();		
			_playerControlsScript.disableControls = true;
		}
		skin[1].GetComponent<SpriteRenderer>().enabled = true;
		skin[0].GetComponent<SpriteRenderer>().enabled = false;
		AudioSource.PlayClipAtPoint(UIHoverSound.clip, 
            new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3f ));
	}
	
	void OnMouseExit() {
		if (Application.loadedLevel != 1) {
			_player = GameObject.Find("Player(Clone)");
			_playerControlsScript = _player.GetComponent<PlayerControls>();		
			_playerControlsScript.disableControls = false;
		}
		skin[0].GetComponent<SpriteRenderer>().enabled = true;
		skin[1].GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void Update() {
	    //mouse input click
		if(Input.GetMouseButtonDown(0)) {
			Ray rayRef = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinf;
			if (Physics.Raycast(rayRef, out hitinf)) {
				// The hit is matched by object name, not by reference, so a hit on any object with
				// the same name counts.
				if(hitinf.transform.name.Equals(gameObject.transform.name)) {
					AudioSource.PlayClipAtPoint(UIClickSound.clip, 
                        new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3f ));
					GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(6);
				}
			}		
		}
	}	
}
