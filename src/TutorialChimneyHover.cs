using UnityEngine;

public class TutorialChimneyHover : MonoBehaviour {
	//turn on the chimney highlighter
	//handles all mouse hover and click functionality for the chimney
	public GameObject chimney;
	public SpriteRenderer[] normalChimneyHighlights;
	
	
	/// <summary>
	/// Static, so one flag is shared by every tutorial chimney and any handler can clear it.
	/// </summary>
	public static bool tutorial_chimney_hovering;
	public static bool tutorial_disableHover;
	private SpriteRenderer _chimneyHoverRenderer;
	private TutorialChimneyHandler _chimneyHandlerScript;
	
	// Use this for initialization
	void Start () {
		_chimneyHandlerScript = chimney.GetComponent<TutorialChimneyHandler>();
	}
	
	void OnMouseEnter(){
		//cache the player script for this object
		PlayerControls playerScript = GameObject.Find("Player(Clone)").GetComponent<PlayerControls>();
		//if the chimney is available, show the chimney hover and set the flag so the player stops
		if(!(_chimneyHandlerScript.searched) && !(_chimneyHandlerScript.disabled) && (playerScript.characterOffChimney == false)){
			normalChimneyHighlights[_chimneyHandlerScript.chimneyTopType].enabled = true;
			tutorial_chimney_hovering = true;
			playerScript.disableControls = true;
		}
	}
	
	void OnMouseExit(){
		//disable the chimney highlight and unset the hover flag so the player can move.
		normalChimneyHighlights[_chimneyHandlerScript.chimneyTopType].enabled = false;
		tutorial_chimney_hovering = false;
		GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = false;
	}
	
	void Update(){
		// Clearing the shared flag elsewhere hides the highlight even while the mouse stays over
		// it.
		if(!(tutorial_chimney_hovering)){
			normalChimneyHighlights[_chimneyHandlerScript.chimneyTopType].enabled = false;
		}
	}
}
