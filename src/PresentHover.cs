/*
 * Drives the present highlight sprites for one chimney: while nothing is hovered they pulse for a
 * searched, uncollected chimney that has a display item, and on hover they become fully opaque and
 * player controls are paused. The hover flag is static, so one hovered present stops the pulsing
 * on every instance.
 */
using UnityEngine;

public class PresentHover : MonoBehaviour {

	public static bool present_hovering=false;
	public static bool disableHover = false;

	public GameObject chimney;
	public SpriteRenderer[] presentHoverRenderers;
	private ChimneyHandler _chimneyHandlerScript;

	public bool active { get; set; }
	
	private bool _glow = false;
	private float _presentHighlightCount = 0f;
	private int _presentMulti = -1;

	// Use this for initialization
	void Start () {
		_chimneyHandlerScript = chimney.GetComponent<ChimneyHandler> ();
	}
	
	/// <summary>
	/// Hover is ignored for chimney types 0, 3, 5 and 8, and unless the chimney is searched,
	/// uncollected, discovered and onLanding.
	/// </summary>
	void OnMouseEnter() { 
		if (_chimneyHandlerScript.type == 0
		    || _chimneyHandlerScript.type == 3
		    || _chimneyHandlerScript.type == 5
		    || _chimneyHandlerScript.type == 8 
		    || !_chimneyHandlerScript.searched || 
		    _chimneyHandlerScript.collected ||
		    _chimneyHandlerScript.undiscovered || !_chimneyHandlerScript.onLanding) 
			return;
		foreach(SpriteRenderer i in presentHoverRenderers) {
			i.enabled=true;
			present_hovering = true;
			// PlayerControls ignores this setting while Util.masterControlsDisabled is set.
			GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = true;
		}
	}
	
	void OnMouseExit() { 
		foreach(SpriteRenderer i in presentHoverRenderers) {
			i.enabled=false;
			present_hovering = false;
			GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!present_hovering) {
			foreach (SpriteRenderer i in presentHoverRenderers) {
					i.enabled = false;
				}
				
				if (_chimneyHandlerScript.displayItem != null) {

					if (_chimneyHandlerScript.searched && !_chimneyHandlerScript.collected) {
							foreach (SpriteRenderer r in presentHoverRenderers) {
									r.enabled = true;
							}
							// Alpha bounces between 0 and 1 in steps of 0.01 per frame, taking
							// about 100 frames each way.
							if (_presentHighlightCount <= 0) {
									_presentMulti = 1;
							} else if (_presentHighlightCount >= 1) {
									_presentMulti = -1;
							}
							_presentHighlightCount += _presentMulti * 0.01f;

							foreach (SpriteRenderer i in presentHoverRenderers) {
									i.color = new Color (1, 1, 1, _presentHighlightCount);
							}

					} else {
							foreach (SpriteRenderer i in presentHoverRenderers) {
									i.color = new Color (1, 1, 1, 1);
									i.enabled = false;
							}
					}
				}
		}else {
			foreach (SpriteRenderer i in presentHoverRenderers) {
					i.color = new Color (1, 1, 1, 1);
			}
		}
	}
}
