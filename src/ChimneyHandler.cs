using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Several property setters call Start() themselves, so this component works even when a spawner
/// sets properties before Unity has run Start. The _alreadyStarted guard makes those repeat calls
/// do nothing.
/// </summary>
public class ChimneyHandler : MonoBehaviour
{

    //Variables.
    public GameObject player;                       //the player GameObject
    public GameObject ItemDescriptionTextObject;    //Item Description Text
    public GameObject totalItemAmountTextObject;    //Total Item Amount Text
    public GameObject chimneyHoverTextObject;       //Chimney HoverText

    //Item Rarities and the appropriate sprites.
    public List<Sprite> presentSprites;

    public SpriteRenderer rope;

    public SpriteRenderer[] houseTypes;

    //Normal Chimney sprites.
    public SpriteRenderer[] normalChimneys;
    public SpriteRenderer[] normalChimneyHighlights;

	//Cold Chimney sprites.
	public SpriteRenderer[] coldChimneys;
	public SpriteRenderer[] coldChimneyHighlights;

    //Checkpoint Text
    bool _checkPointAnimationPlay = true; //Do we want to play the animation?
    public GameObject checkPointObject;   //The object this script should play the animation on.

    public AudioSource checkPointSound;
    

    //Which chimney type do we want it to be?
    int _chimneyTopType;
    int _type;              //The chimney type.
    bool _displayPresent;   //Should the chimney be displaying a present?

    GameObject deliverObject;

    SpriteRenderer deliverObjectSpriteRenderer;   //Reference to the deliver present sprite value.
    SpriteRenderer collectObjectSpriteRenderer;   //Reference to the collect present sprite value.

    MeshRenderer deliverObjectMeshRenderer;         //Reference to the deliver present mesh renderer.
    MeshRenderer collectObjectMeshRenderer;         //Reference to the collect present mesh renderer.

    GameObject collectObject;

    Sprite _displayItem;    //Reference to the sprite to display.
    int _displayItemIndex;  //Reference to the index of the sprite sheet to display the item from.
    string _rarity;         //The rarity of item type.
    bool _disabled;         //Whether the chimney should be disabled.
	bool _undiscovered;
    float _distance;
    float _yPos;

    //Text GameObjects
    TextMesh _itemDescriptionText;
    MeshRenderer _itemDescriptionRenderer;
    TextMesh _totalItemAmountText;
    MeshRenderer _totalItemAmountRenderer;
    TextMesh _chimneyHoverText;
    MeshRenderer _chimneyHoverTextRenderer;
    string _itemDescription;    //The description for the item.
    int _totalItemAmount;       //Displays how many items has been delivered(used when player returns to landing.)

    bool _searched;
    SpriteRenderer _presentSpriteRenderer;
    GameObject _present;
    bool _collected;
    int _order = 0;

    bool _alreadyStarted = false;
	bool _onlanding = false;
    bool _checkPoint = false;

    /// <summary>
    /// Initializes the <see cref="ChimneyHandler"/> class.
    /// </summary>
    void Start()
    {
        //Set all variables up, if we havent already.
        if (!_alreadyStarted)
        {
            // The flag must be set before anything else. The displayPresent assignment below calls
            // Start() again, and without the flag set that call would recurse forever.
            _alreadyStarted = true;

            //Grab references to the deliver present and collect present sprite renderers.
            GameObject deliverPresentSprite = transform.Find("PresentContainer/DeliverPresent/DeliverPresent_sprite").gameObject;
            // transform.Find returns null for a missing child path, so every path here must exist
            // under this chimney or .gameObject throws.
            deliverObjectSpriteRenderer = deliverPresentSprite.GetComponent<SpriteRenderer>();
            GameObject collectPresentSprite = transform.Find("PresentContainer/CollectPresent/CollectPresent_sprite").gameObject;
            collectObjectSpriteRenderer = collectPresentSprite.GetComponent<SpriteRenderer>();

            //Grab references to the deliver and collect present texts.
            GameObject deliverObject = transform.Find("PresentContainer/DeliverPresent/DeliverPresent_text").gameObject;
            deliverObjectMeshRenderer = deliverObject.GetComponent<MeshRenderer>();
            GameObject collectObject = transform.Find("PresentContainer/CollectPresent/CollectPresent_text").gameObject;
            collectObjectMeshRenderer = collectObject.GetComponent<MeshRenderer>();

            //Grab references to text and renderer.
            _itemDescriptionText = ItemDescriptionTextObject.GetComponent<TextMesh>();
            _itemDescriptionRenderer = ItemDescriptionTextObject.GetComponent<MeshRenderer>();
            _totalItemAmountText = totalItemAmountTextObject.GetComponent<TextMesh>();
            _totalItemAmountRenderer = totalItemAmountTextObject.GetComponent<MeshRenderer>();
            _chimneyHoverText = chimneyHoverTextObject.GetComponent<TextMesh>();
            _chimneyHoverTextRenderer = chimneyHoverTextObject.GetComponent<MeshRenderer>();

            //hide the text until we need to display it.
            _itemDescriptionRenderer.enabled = false;

            //Grab reference to the present and its sprite renderer.
            _present = transform.Find("PresentContainer/Present/PresentAnimation").gameObject;
            _presentSpriteRenderer = _present.GetComponent<SpriteRenderer>();

            //Set this to false to so the next call through the accessor gets triggered.
            displayPresent = false;

            //Hide the item amount text until needed.
            hideItemAmounts();

			// houseTypes needs at least two entries: index 0 is the normal house and index 1 is
			// the cold one.
			if (Util.cold)
			{
				//We are in a cold location.
                houseTypes[1].enabled = true;
                houseTypes[0].enabled = false;
			}
			else //We are in a normal location.
			{
                houseTypes[0].enabled = true;
                houseTypes[1].enabled = false; 

			}

        }
    }

    /// <summary>
    /// The top of the chimney.
    /// </summary>
    /// <value>
    /// The type of the chimney top.
    /// </value>
    public int chimneyTopType
    {
        get { return _chimneyTopType; }
        set
        {
            // The value indexes coldChimneys or normalChimneys, so it must be within that array.
            // ChimneyHover also uses it to index its highlights. Only the chosen top is enabled
            // here; other tops keep whatever state they already had.
            _chimneyTopType = value;

			//If we are in a cold variation of the overworld then use the currect set.
			if (Util.cold)
			{
                coldChimneys[_chimneyTopType].enabled = true;
			}
			else //else use the normal one instead.
			{
       			normalChimneys[_chimneyTopType].enabled = true;
			}
        }
    }

    /// <summary>
    /// Is the checkpoint.
    /// </summary>
    /// <value>
    /// <c>true</c> if [check point]; otherwise, <c>false</c>.
    /// </value>
    public bool checkPoint
    {
        get { return _checkPoint; }
        set
        {
            // The rope is shown exactly when the chimney is a checkpoint.
            _checkPoint = value;
            if (_checkPoint)
            {
                rope.enabled = true;
            }
            else
            {
                rope.enabled = false;
            }
        }
    }

    /// <summary>
    /// Is the player on landing?
    /// </summary>
    /// <value>
    /// <c>true</c> if [at landing]; otherwise, <c>false</c>.
    /// </value>
    public bool onLanding
    {
        get { return _onlanding; }
        set
        {
            // Setting this to false changes nothing beyond the flag.
            _onlanding = value;

			//if we are back at landing.
            if (_onlanding)
            {
                //only allow picked up chimneys to be selectable.
                if (!searched)
                {
                    // Returning to the landing re-enables only chimneys that have not been
                    // searched. Searched ones stay disabled.
                    disabled = false;
                }


                if (checkPoint)
                {
					// The banner and sound play at most once per chimney instance, and never once
					// the chimney is searched.
					if(_checkPointAnimationPlay && !_searched)
					{
                    //Don't play it again (this one time only)
                    _checkPointAnimationPlay = false;

                    //Get the text object, set it to say CHECK POINT!
                    checkPointObject.GetComponent<TextMesh>().text = "CHECK POINT!";

                    //Get the animation object, set it to play
                    checkPointObject.GetComponent<Animation>().animation.Play();

                    AudioSource.PlayClipAtPoint(checkPointSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 5));
					}
                }
            }
        }
    }

    public int order
    {
        get { return _order; }
        set
        {
            _order = value;
        }
    }

    /// <summary>
    /// Gets or sets the distance.
    /// </summary>
    /// <value>
    /// The distance.
    /// </value>
    public float distance
    {
        get { return _distance; }
        set
        {
            _distance = value;
        }
    }

    /// <summary>
    /// Gets or sets the y position.
    /// </summary>
    /// <value>
    /// The y position.
    /// </value>
    public float yPos
    {
        get { return _yPos; }
        set
        {
            _yPos = value;
        }
    }

	/// <summary>
	/// Gets or sets whether this instance chimney is undiscovered.
	/// </summary>
	/// <value><c>true</c> if undiscovered; otherwise, <c>false</c>.</value>
	public bool undiscovered
	{
		get { return _undiscovered; }
		set 
		{ 
			_undiscovered = value;

			// Setting this to true hides both texts. Setting it to false does not show them again.
			if(_undiscovered)
			{
				collectObjectMeshRenderer.enabled = false;
				deliverObjectMeshRenderer.enabled = false;
			}

		}
	}

    /// <summary>
    /// Is the item now collected.
    /// </summary>
    /// <value>
    /// <c>true</c> if collected; otherwise, <c>false</c>.
    /// </value>
    public bool collected
    {
        get { return _collected; }
        set
        {
            _collected = value;
            // Guarded Start() makes sure the renderers below are assigned even if this runs first.
            Start();
            if (_collected)
            {
                //Chimney no longer being hovered on if just collected.
                ChimneyHover.chimney_hovering = false;
                //if we are collecting an item
                if (type == 1 || type == 6)
                {
                    // Types 1 and 6 are collect chimneys and 2 and 7 are deliver chimneys. The
                    // same codes are used by searched and displayPresent. Only the text matching
                    // the kind is hidden.
                    collectObjectMeshRenderer.enabled = false;
                    //if we are on the landing.
                    if (_itemDescriptionRenderer)
                    {
                        // A Unity object tests false when it is null or destroyed, so this skips a
                        // missing description renderer.
                        _itemDescriptionRenderer.enabled = false;
                    }
                    //DELIVER
                }
                else if (type == 2 || type == 7)
                {
                    deliverObjectMeshRenderer.enabled = false;
                    //if we are on the landing.
                    if (_itemDescriptionRenderer)
                    {
                        _itemDescriptionRenderer.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Is the chimney searched?
    /// </summary>
    /// <value>
    /// <c>true</c> if searched; otherwise, <c>false</c>.
    /// </value>
    public bool searched
    {
        get { return _searched; }
        set
        {
            _searched = value;
            Start();
            if (_searched)
            {
                // Searching disables the chimney and greys its top to half brightness and half
                // alpha. Setting searched back to false restores neither.
                disabled = true;
				//if cold environment then select correct sprite.
				if(Util.cold)
				{
					coldChimneys[_chimneyTopType].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				}
				else//else select the normal sprite.
				{
                	normalChimneys[_chimneyTopType].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				}

                //If we are dealing with a COLLECT chimney, enable the text.
                if (type == 1)
                {
                    // A collect chimney reveals its text once searched.
                    collectObjectMeshRenderer.enabled = true;
                }
                else if (type == 6)
                {
                    collectObjectMeshRenderer.enabled = true;
                }

                //Stop the text from displaying (if needed) somewhere on the map.
				if(_undiscovered)
				{
					// This runs after the collect text was enabled above, so an undiscovered
					// chimney ends up with both texts hidden.
					collectObjectMeshRenderer.enabled = false;
					deliverObjectMeshRenderer.enabled = false;
				}
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ChimneyHandler"/> is disabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if disabled; otherwise, <c>false</c>.
    /// </value>
    public bool disabled
    {
        get { return _disabled; }
        set
        {
            _disabled = value;
        }
    }
    /// <summary>
    /// Sets the type of the object.
    /// </summary>
    /// <value>
    /// The type of the object.
    /// </value>
    public int type
    {
        get
        {
            return _type;
        }
        set
        {
            // searched, collected and displayPresent all branch on this value, so set it before
            // them.
            _type = value;

            Start();
            switch (_type)
            {
                case 6: //COLLECT
                    break;
                case 7: //DELIVER
                    break;
                case 8: //NEITHER
                    break;
            }
        }
    }



    /// <summary>
    /// Gets or sets the rarity.
    /// </summary>
    /// <value>
    /// The rarity.
    /// </value>
    public string rarity
    {
        get { return _rarity; }
        set
        {
            _rarity = value;
            Start();


			//Changes the color of the present depending on its rarity.
			_presentSpriteRenderer = transform.Find("PresentContainer/Present/PresentAnimation").GetComponent<SpriteRenderer>();
			// Rarity names map to presentSprites 0 to 3 (brown, grey, silver, gold), so the list
			// needs four sprites. The match is case-sensitive. Unknown names and undiscovered
			// chimneys leave the sprite as it was.
			switch(_rarity)
			{
                case "brown":
					if(!_undiscovered)
					{
						_presentSpriteRenderer.sprite = presentSprites[0];
					}
                    break;
                case "grey":
					if(!_undiscovered)
					{
						_presentSpriteRenderer.sprite = presentSprites[1];
					}
                	break;
                case "silver":
					if(!_undiscovered)
					{
						_presentSpriteRenderer.sprite = presentSprites[2];
					}
                    break;
                case "gold":
					if(!_undiscovered)
					{
						_presentSpriteRenderer.sprite = presentSprites[3];
					}
                    break;
			}
        }
    }

    /// <summary>
    /// Gets or sets the display item.
    /// </summary>
    /// <value>
    /// The display item.
    /// </value>
    public Sprite displayItem
    {
        get { return _displayItem; }
        set
        {
            _displayItem = value;
        }
    }

    /// <summary>
    /// Gets or sets the index of the display item.
    /// </summary>
    /// <value>
    /// The index of the display item.
    /// </value>
    public int displayItemIndex
    {
        get { return _displayItemIndex; }
        set
        {
            _displayItemIndex = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance display present.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [display present]; otherwise, <c>false</c>.
    /// </value>
    public bool displayPresent
    {
        get { return _displayPresent; }
        set
        {
            _displayPresent = value;
            Start();

            _itemDescriptionText = ItemDescriptionTextObject.GetComponent<TextMesh>();
            _totalItemAmountText = totalItemAmountTextObject.GetComponent<TextMesh>();
            // displayItemIndex must be set first and must be less than the number of keys in
            // Util.items_storage, or ElementAt throws. Start() also runs this setter with the
            // index still 0, so items_storage needs at least one entry by then.
            _itemDescription = Util.items_storage.Keys.ElementAt(displayItemIndex).itemDescription;



            //Deal with displaying present according to type.
            if (type == 1 || type == 6) //Collect type
            {
                //if display is to be set to true.
                if (value)
                {
                    // Showing a collect present enables only the present sprite. The collect
                    // sprite and text are left as they were.
                    _presentSpriteRenderer.enabled = true;
                }
                else
                {
                    collectObjectSpriteRenderer.enabled = false;
                    _presentSpriteRenderer.enabled = false;
                    collectObjectMeshRenderer.enabled = false;
                }
            }
            else if (type == 2 || type == 7) //Deliver type
            {
                if (value)
                {
                    // displayItem must be assigned before this for the deliver sprite to show the
                    // right item.
                    deliverObjectSpriteRenderer.sprite = _displayItem;
                    deliverObjectSpriteRenderer.enabled = true;
                }
                else
                {
                    _presentSpriteRenderer.enabled = false;
                    deliverObjectSpriteRenderer.enabled = false;
                }
            }
            // The texts are refreshed for every type, including chimneys that are neither collect
            // nor deliver.
            _itemDescriptionText.text = _itemDescription;
            // For example, with 12 almanac items and a local total of 50 this reads "Items:
            // 12/50".
            _totalItemAmountText.text = "Items: " + AlmanacManager.noOfItems + "/" + LocalData.noOfItems;
        }
    }

    /// <summary>
    /// Displays the item amounts.
    /// </summary>
    public void displayItemAmounts()
    {
        // Both renderers are assigned in Start, so this and hideItemAmounts need Start to have
        // run.
        _itemDescriptionRenderer.enabled = true;
        _totalItemAmountRenderer.enabled = true;
    }

    /// <summary>
    /// Hides the item amounts.
    /// </summary>
    public void hideItemAmounts()
    {
        _itemDescriptionRenderer.enabled = false;
        _totalItemAmountRenderer.enabled = false;
    }

    /// <summary>
    /// Plays the present animation.
    /// </summary>
    public void playPresentAnimation()
    {
        //To let the animation know where to spawn, we need to upate the objects position in sync with the player clone.
        _present = transform.Find("PresentContainer/Present/PresentAnimation").gameObject;
        // The present is placed at (0, 4, -1) from the chimney that plays the animation.
        _present.transform.position = transform.position + new Vector3(0, 4, -1);
        _present.GetComponent<Animation>().animation.Play("PresentClickAnim");
    }



}
