/*
 * Highlights a chimney's present under the mouse during the tutorial and locks player controls
 * while it is hovered. The two highlight renderer lists come from named children of the linked
 * chimney. The static tutorial_present_hovering flag is shared by every instance, and Update
 * clears both highlight lists whenever it is false or the present has been collected.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPresentHover : MonoBehaviour {
	public GameObject chimney;
	
	public static bool tutorial_present_hovering;
	public static bool tutorial_disableHover;
	
	private List<SpriteRenderer> _itemHoverRenderers;
	private List<SpriteRenderer> _presentHoverRenderers;
	private TutorialChimneyHandler _chimneyHandlerScript;
	
	// Use this for initialization
	void Start () {
		_chimneyHandlerScript = chimney.GetComponent<TutorialChimneyHandler>();
		_itemHoverRenderers = new List<SpriteRenderer>();
		_itemHoverRenderers.Add(chimney.transform.Find("Item_HighLightForeground").GetComponent<SpriteRenderer>());
		_itemHoverRenderers.Add(chimney.transform.Find("Item_HighLightBackground").GetComponent<SpriteRenderer>());
		
		_presentHoverRenderers = new List<SpriteRenderer>();
		_presentHoverRenderers.Add(chimney.transform.Find("Present_HighLightForeground").GetComponent<SpriteRenderer>());
		_presentHoverRenderers.Add(chimney.transform.Find("Present_HighLightBackground").GetComponent<SpriteRenderer>());
	} 
	
	void OnMouseEnter(){
		// Present hovering works only for chimneys of type -5.
		if(_chimneyHandlerScript.type == -5){
			PlayerControls playerScript = GameObject.Find("Player(Clone)").GetComponent<PlayerControls>();
			// The present must be searched, not collected, not marked uncollectable, and the
			// player must be on this chimney.
			if(_chimneyHandlerScript.searched && !(_chimneyHandlerScript.collected) && !(_chimneyHandlerScript.uncollectable) && _chimneyHandlerScript.onChimney && (playerScript.characterOffChimney == false)){
				foreach(SpriteRenderer renderer in _presentHoverRenderers){
					renderer.enabled = true;
					tutorial_present_hovering = true;
					playerScript.disableControls = true;
				}
			}
		}
	}
	
	void OnMouseExit(){
		foreach(SpriteRenderer renderer in _itemHoverRenderers){
			renderer.enabled = false;
			tutorial_present_hovering = false;
			GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = false;
		}
	}
	
	void Update(){
		// This runs every frame, so highlights drop as soon as the shared flag clears, even from
		// another instance.
		if(!tutorial_present_hovering || _chimneyHandlerScript.collected){
			foreach(SpriteRenderer renderer in _itemHoverRenderers){
				renderer.enabled = false;
			}
			foreach(SpriteRenderer renderer in _presentHoverRenderers){
				renderer.enabled = false;
			}
		}
	}
}
