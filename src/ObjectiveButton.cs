/*
 * Hover-only button that swaps from its normal skin to its hover skin while the pointer is over it
 * and plays a hover sound. Outside level 1 it also finds the spawned player by name, locks its
 * controls on enter and unlocks them on exit. It handles no clicks.
 */
using UnityEngine;

public class ObjectiveButton : MonoBehaviour {
	public GameObject[] skin;	
	public AudioSource UIHoverSound;
	private GameObject _player;
	private PlayerControls _playerControlsScript;
	// Use this for initialization
	void Start () {		
		skin[0].GetComponent<SpriteRenderer>().enabled = true;
		skin[1].GetComponent<SpriteRenderer>().enabled = false;			
	}
	
	void OnMouseEnter() {
		if (Application.loadedLevel != 1) {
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
}
