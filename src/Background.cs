/*
 * Scrolls layered sprites for a parallax effect and tints the sky on death. Start shows one
 * variant of each sprite array depending on Util.cold. It then wraps each layer element in a
 * BackgroundElement with its own speed and adds a copy beside it, so every layer is a pair of
 * objects that take turns. updateBackground, given a movement amount, shifts every element left by
 * amount.x times its speed. It also jumps any element that has left the screen forward by two
 * widths, which puts it ahead of its partner.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour {

    public SpriteRenderer[] background;
    public SpriteRenderer[] far_background_buildings;
    public SpriteRenderer[] close_background_buildings;
    public SpriteRenderer[] back_fog;
    public SpriteRenderer[] front_fog;

    public GameObject staticBackground;
    public GameObject backgroundStart;

    public GameObject[] farMidGroundElements;
    public GameObject[] midMidGroundElements;
    public GameObject[] nearMidGroundElements;
    public GameObject[] farForeGroundElements;
    public GameObject[] midForeGroundElements;
    public GameObject[] nearForeGroundElements;
    
    /// <summary>
    /// Scales every layer's factor; each BackgroundElement stores the product as its speed.
    /// </summary>
    public float parrallaxSpeed = 1f;

    private List<BackgroundElement> _backgroundElements;
    private bool _deathMode;
    /// <summary>
    /// Tint progress from 0 to 1, raised by 0.01 per frame in death mode, so the full tint takes
    /// about 100 frames.
    /// </summary>
    private float _deathCount;
    /// <summary>
    /// Slightly grey and translucent; the visible background fades toward it.
    /// </summary>
    private static Color _deathColor = new Color(0.8f, 0.8f, 0.8f, 0.9f);
    private static Color _normalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Clones element under the same parent and moves it right by its sprite's width, so the two
    /// sit edge to edge; with useBgStart the clone takes backgroundStart's x instead. The _2 suffix
    /// gives the clone a name of its own for resetPosition to match.
    /// </summary>
    private BackgroundElement getSecondObject(GameObject element, float speed, bool useBgStart) {

        GameObject newSpriteObject = Instantiate(element) as GameObject;
        newSpriteObject.transform.parent = element.transform.parent;
        newSpriteObject.transform.position = element.transform.position;
        newSpriteObject.transform.position = new Vector3(newSpriteObject.transform.position.x + newSpriteObject.transform.GetComponentInChildren<SpriteRenderer>().bounds.size.x, newSpriteObject.transform.position.y, newSpriteObject.transform.position.z);
        if (useBgStart) {
            newSpriteObject.transform.position = new Vector3(backgroundStart.transform.position.x, newSpriteObject.transform.position.y, newSpriteObject.transform.position.z);
        }
        newSpriteObject.name = element.name + "_2";

        return new BackgroundElement(newSpriteObject, parrallaxSpeed * speed, element.transform.position.x);

    }

    void Start(){

        // Index 1 of each array is shown when Util.cold is set and index 0 otherwise, so every
        // array needs at least two entries.
        if (Util.cold) {
            background[0].enabled = false;
            far_background_buildings[0].enabled = false;
            close_background_buildings[0].enabled = false;
            back_fog[0].enabled = false;
            front_fog[0].enabled = false;

            background[1].enabled = true;
            far_background_buildings[1].enabled = true;
            close_background_buildings[1].enabled = true;
            back_fog[1].enabled = true;
            front_fog[1].enabled = true;
        }
        else {
            background[0].enabled = true;
            far_background_buildings[0].enabled = true;
            close_background_buildings[0].enabled = true;
            back_fog[0].enabled = true;
            front_fog[0].enabled = true;

            background[1].enabled = false;
            far_background_buildings[1].enabled = false;
            close_background_buildings[1].enabled = false;
            back_fog[1].enabled = false;
            front_fog[1].enabled = false;
        }

    	_backgroundElements = new List<BackgroundElement>();

    	//create the first BackgroundElement for each bg sprite, then create a copy.
    	//this should cause the sprites to duplicate before going past the start of the camera
        float speed;
		BackgroundElement backgroundElement;

        // Nearer layers get higher factors, from 0.02 here to 0.2 for the near foreground: with
        // parrallaxSpeed 1 and amount.x 10, these move 0.2 units and those move 2.
        foreach (GameObject element in farMidGroundElements) {
            speed = 0.02f;
            backgroundElement = new BackgroundElement(element, (parrallaxSpeed * speed), element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, false);
            _backgroundElements.Add(backgroundSecondElement);
        }
        foreach (GameObject element in midMidGroundElements) {
            speed = 0.03f;
            backgroundElement = new BackgroundElement(element, parrallaxSpeed * speed, element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, false);
            _backgroundElements.Add(backgroundSecondElement);
        }

        foreach (GameObject element in nearMidGroundElements)
        {
            speed = 0.04f;
            backgroundElement = new BackgroundElement(element, parrallaxSpeed * speed, element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, false);
			_backgroundElements.Add(backgroundSecondElement);
		}

        foreach (GameObject element in farForeGroundElements)
        {
            speed = 0.1f;
            backgroundElement = new BackgroundElement(element, parrallaxSpeed * speed, element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, false);
            _backgroundElements.Add(backgroundSecondElement);
        }

        foreach (GameObject element in midForeGroundElements)
        {
            speed = 0.15f;
            backgroundElement = new BackgroundElement(element, parrallaxSpeed * speed, element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            // The mid foreground copies alone are placed at backgroundStart's x rather than beside
            // their source.
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, true);
            _backgroundElements.Add(backgroundSecondElement);
        }

        foreach (GameObject element in nearForeGroundElements)
        {
            speed = 0.2f;
            backgroundElement = new BackgroundElement(element, parrallaxSpeed * speed, element.transform.position.x);
            _backgroundElements.Add(backgroundElement);
            BackgroundElement backgroundSecondElement = getSecondObject(element, speed, false);
            _backgroundElements.Add(backgroundSecondElement);
        }
    }

    public void updateBackground(Vector3 amount){
        //The speed should depend on how far from the camera that the object is. Further away should move the slower.
        //To fake this lets just have different speeds depending on what we are updating

		foreach(BackgroundElement element in _backgroundElements) {
            Vector3 spritePosition = element.backgroundSpriteObject.transform.position;
            // Only x changes; the y and z of amount are ignored.
            element.backgroundSpriteObject.transform.position = spritePosition - new Vector3(amount.x , 0,0) * element.speed;

            // The test uses the position from before this frame's move. Screen point (0,0) gives
            // the world x of the left edge, and adding half the width treats the position as the
            // sprite's centre. This reads a SpriteRenderer on the element object itself, so each
            // element needs one there.
            if (spritePosition.x + element.backgroundSpriteObject.GetComponent<SpriteRenderer>().bounds.size.x/2 < Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x){
            	// resetPosition moves every element with this name, so elements that share a name
            	// all move together.
            	resetPosition(element.backgroundSpriteObject.transform.name);
            }
            
        }
    }

    public void resetPosition(string name) {
        foreach(BackgroundElement element in _backgroundElements) {
            if (name.Equals(element.backgroundSpriteObject.transform.name)) {
                Vector3 spritePosition = element.backgroundSpriteObject.transform.position;
                // Two widths puts the element just past its partner: a pair of width 10 at x 0 and
                // 10 becomes 20 and 10.
                element.backgroundSpriteObject.transform.position = new Vector3(spritePosition.x + element.backgroundSpriteObject.transform.GetComponentInChildren<SpriteRenderer>().bounds.size.x * 2f, spritePosition.y, spritePosition.z);
            }
        }
    }

    /// <summary>
    /// Starts the tint in Update; no method in this class clears the flag again.
    /// </summary>
    public void deathModeOn() {
        _deathMode = true;
    }

    void Update() {
        if(_deathMode) {
            // The count stops rising once it reaches 1, and Lerp clamps anything above 1 in any
            // case.
            if (_deathCount < 1f) {
                _deathCount += 0.01f;
            }

            if (!Util.cold)
            {
                // Only the variant shown for the current Util.cold setting is tinted.
                background[0].color = Color.Lerp(_normalColor, _deathColor, _deathCount);
            }
            else
            {
                background[1].color = Color.Lerp(_normalColor, _deathColor, _deathCount);
            }
        }
    }
}

/// <summary>
/// Pairs a scrolling sprite object with its scaled speed and its source's starting x.
/// </summary>
public class BackgroundElement{

	public GameObject backgroundSpriteObject{ get; set; }
	public float speed{ get; set; }
    public float startX { get; set; }

	public BackgroundElement(GameObject p_backgroundSpriteObject, float p_speed, float p_startX) {
		backgroundSpriteObject = p_backgroundSpriteObject;
		speed = p_speed;
        startX = p_startX;
	}

}
