using UnityEngine;

/// <summary>
/// chimney_hovering and disableHover are static and shared by every chimney. One chimney's exit
/// clears the flag for all of them.
/// </summary>
public class ChimneyHover : MonoBehaviour {

	//Script that handles chimney hovering.
	public GameObject chimney;

	public static bool chimney_hovering = false;
	public static bool disableHover = false;

	//Normal Chimney sprites.
	public SpriteRenderer[] normalChimneyHighlights;
	
	//Cold Chimney sprites.
	public SpriteRenderer[] coldChimneyHighlights;

	//This will get assigned with the environment we are in.
	private SpriteRenderer[] highlights;
	
	ChimneyHandler _chimneyHandlerScript;
	
	void Start()
	{
		//Grab reference to chimney handler script on the given chimney.
		_chimneyHandlerScript = chimney.GetComponent<ChimneyHandler>();

		//Select the correct set of highlights to use.
		if (Util.cold)
		{
			highlights = coldChimneyHighlights;
		}
		else
		{
			highlights = normalChimneyHighlights;
		}
	}

	/// <summary>
	/// Hover is ignored on searched or disabled chimneys. OnMouseExit still runs for them and
	/// re-enables the player's controls.
	/// </summary>
	void OnMouseEnter()
	{
		//Ensures no hovering if the player has searched the chhimney/its disabled.
		if (!_chimneyHandlerScript.searched  && !_chimneyHandlerScript.disabled)
		{
			//Hover highlights.
			highlights[_chimneyHandlerScript.chimneyTopType].enabled = true;
			chimney_hovering = true;

			//Disable Player Controls as the player is hovering over chimney.
			GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = true;
		}
	}
	
	void OnMouseExit()
	{
		//Ensure we stop hovering.
		highlights[_chimneyHandlerScript.chimneyTopType].enabled = false;
		chimney_hovering = false;

		//Re-enable player controls as the player is not hovering over the chimney.
		GameObject.Find("Player(Clone)").GetComponent<PlayerControls>().disableControls = false;
	}

	/// <summary>
	/// Because chimney_hovering is shared, an exit from any chimney also removes this one's
	/// highlight on the next frame.
	/// </summary>
	void Update()
	{
		//Remove the highlight if we are no longer hovering or the chimney has been searched.
		if (!chimney_hovering || _chimneyHandlerScript.searched)
		{
			highlights[_chimneyHandlerScript.chimneyTopType].enabled = false;
		}
	}

}
