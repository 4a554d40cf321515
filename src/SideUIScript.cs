/*
 * Shows one of three side UI backgrounds: element 0 normally, element 1 when Util.cold is set, and
 * element 2 in level 3.
 */
using UnityEngine;

public class SideUIScript : MonoBehaviour {

	public SpriteRenderer[] sideUIBackgrounds;


	// Use this for initialization
	void Start () {
		if(!Util.cold)
		{
			sideUIBackgrounds[0].enabled = true;
			sideUIBackgrounds[1].enabled = false;
			sideUIBackgrounds[2].enabled = false;
		}
		else
		{
			sideUIBackgrounds[1].enabled = true;
			sideUIBackgrounds[0].enabled = false;
			sideUIBackgrounds[2].enabled = false;
		}
		
		// This runs after the cold check, so level 3 overrides whichever background that check
		// chose.
		if(Application.loadedLevel == 3)
		{
			sideUIBackgrounds[0].enabled = false;
			sideUIBackgrounds[1].enabled = false;
			sideUIBackgrounds[2].enabled = true;
		}
	}
}
