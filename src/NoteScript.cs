/*
 * Shows a note popup in one of three sizes with text, and after two seconds fades in a matching
 * click-to-continue hint. Callers set player, which locks the player's controls and the master
 * controls. They then call type and updateText to choose the sprite and text, and init to start
 * the timer and enable the collider. Update raises noteComplete once the time has passed, and
 * reset hides everything and releases both locks.
 */
using System.Collections;
using UnityEngine;

public class NoteScript : MonoBehaviour {

    public GameObject smallNoteGameobject;
    public GameObject mediumNoteGameobject;
    public GameObject largeNoteGameobject;
    public GameObject textNoteGameobject;
    public TextMesh smallClickToContinue;
    public TextMesh mediumClickToContinue;
    public TextMesh largeClickToContinue;
	/// <summary>
	/// Seconds, compared against the accumulated frame time.
	/// </summary>
	private int _noteTime = 2;
    private SpriteRenderer _smallNoteSpriteRenderer;
    private SpriteRenderer _mediumNoteSpriteRenderer;
    private SpriteRenderer _largeNoteSpriteRenderer;
    private TextMesh _textNoteMesh;	
	private float _currentTime;	
	private int _order;
	private bool _noteComplete = false;	
	private GameObject _player;
	/// <summary>
	/// 0 is small, 1 is medium and 2 is large, as set by type.
	/// </summary>
	private int _type;
    private TextMesh _meshToFadeIn;
    private bool _enabled;

    // Update is called once per frame
	void Update () {
	    if (_enabled)
	    {
            _currentTime += Time.deltaTime;
            // The complete flag makes the fade start only once per showing.
            if (_currentTime > _noteTime && _noteComplete == false)
            {
                _noteComplete = true;
                clickToContinueFadeIn();
            }
	    }
	}

    public void init()
    {
        _enabled = true;
        textNoteGameobject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// reset reads _meshToFadeIn, _textNoteMesh and _player. These are assigned only by
    /// clickToContinueFadeIn, updateText and the player setter, so all three must have run first.
    /// </summary>
    public void reset()
    {
        _enabled = false;
        textNoteGameobject.GetComponent<MeshRenderer>().enabled = false;
        _currentTime = 0;
        _noteComplete = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // The hint is hidden at once, so the next showing starts transparent and fades in from
        // zero.
        _meshToFadeIn.color = new Color(_meshToFadeIn.color.r, _meshToFadeIn.color.g, _meshToFadeIn.color.b, 0);

        switch (_type)
        {
            case 0:
                _smallNoteSpriteRenderer = smallNoteGameobject.GetComponent<SpriteRenderer>();
                _smallNoteSpriteRenderer.enabled = false;
                break;
            case 1:
                _mediumNoteSpriteRenderer = mediumNoteGameobject.GetComponent<SpriteRenderer>();
                _mediumNoteSpriteRenderer.enabled = false;
                break;
            case 2:
                _largeNoteSpriteRenderer = largeNoteGameobject.GetComponent<SpriteRenderer>();
                _largeNoteSpriteRenderer.enabled = false;
                break;
        }

        _textNoteMesh.text = string.Empty;

        // Undoes the locks taken when the player setter ran.
        Util.masterControlsDisabled = false;
        _player.GetComponent<PlayerControls>().disableControls = false;
    }

    private void clickToContinueFadeIn()
    {
        switch (_type)
        {
            case 0:
                _meshToFadeIn = smallClickToContinue;
                break;
            case 1:
                _meshToFadeIn = mediumClickToContinue;
                break;
            case 2:
                _meshToFadeIn = largeClickToContinue;
                break;
        }

        // Tweens the hint's colour from its current value to full alpha over 0.25 seconds, with
        // iTween calling OnColorUpdated on this object at each step.
        Hashtable args = new Hashtable();
        args.Add("from", _meshToFadeIn.color);
        args.Add("to", new Color(_meshToFadeIn.color.r, _meshToFadeIn.color.g, _meshToFadeIn.color.b, 1));
        args.Add("time", 0.25);
        args.Add("onupdatetarget", gameObject);
        args.Add("onupdate", "OnColorUpdated");
        iTween.ValueTo(_meshToFadeIn.gameObject, args);
    }

    private void OnColorUpdated(Color color)
    {
        _meshToFadeIn.color = color;

        // A tween still running after reset would show the hint again, so alpha is forced back to
        // zero while the note is disabled.
        if (_enabled == false)
        {
            _meshToFadeIn.color = new Color(_meshToFadeIn.color.r, _meshToFadeIn.color.g, _meshToFadeIn.color.b, 0);
        }
    }	
	public bool noteComplete {
		get { return _noteComplete; }
	}	

	public int order {
		get {return _order;} 
		set {_order = value;}
	}

    public GameObject player
	{
		set
		{
			_player = value;
			_player.GetComponent<PlayerControls>().disableControls = true;

            Util.masterControlsDisabled = true;
		}
	}

    public void updateText(string s)
    {
        _textNoteMesh = textNoteGameobject.GetComponent<TextMesh>();
        _textNoteMesh.text = s;
    }

    /// <summary>
    /// An unrecognised string keeps the previous type and shows no sprite.
    /// </summary>
    public void type(string s)
    {
        switch (s)
        {
            case "small":
                _type = 0;
                _smallNoteSpriteRenderer = smallNoteGameobject.GetComponent<SpriteRenderer>();
                _smallNoteSpriteRenderer.enabled = true;
                break;
            case "medium":
                _type = 1;
                _mediumNoteSpriteRenderer = mediumNoteGameobject.GetComponent<SpriteRenderer>();
                _mediumNoteSpriteRenderer.enabled = true;
                break;
            case "large":
                _type = 2;
                _largeNoteSpriteRenderer = largeNoteGameobject.GetComponent<SpriteRenderer>();
                _largeNoteSpriteRenderer.enabled = true;
                break;
        }
    }
}
