using UnityEngine;

public class TutorialChimneyHandler : MonoBehaviour {
	
	public GameObject player;
	public GameObject chimneyHoverTextObject;
	public System.Collections.Generic.List<Sprite> presentSprites;
	public SpriteRenderer rope;
	public SpriteRenderer[] normalChimneys;
	
	private int _type;
	private bool _displayPresent;
	private GameObject deliverObject;
	private SpriteRenderer collectObjectSpriteRenderer;
	private MeshRenderer collectObjectMeshRenderer;
	private GameObject collectObject;
	
	private Sprite _displayItem;
	private int _displayItemIndex;
	private string _rarity;
	private bool _disabled;
	
	private TextMesh _chimneyHoverText;
	private MeshRenderer _chimneyHoverTextRenderer;
	
	private bool _searched;
	private bool _collected;
	private bool _uncollectable;
	
	private SpriteRenderer _presentSpriteRenderer;
	private GameObject _present;
	
	private int _cleanOrder;
	
	//is this a checkpoint chimney, it determines whether the rope will hang from the chimney
	private bool _checkPoint;
	
	private bool _onChimney;
	private int _chimneyTopType;
	
	// Use this for initialization
	void Start () {
		// Children are found by path name; renaming CollectChimney or Present children breaks
		// these lookups.
		collectObjectMeshRenderer = transform.Find("CollectChimney/CollectChimney_text").gameObject.GetComponent<MeshRenderer>();
		_displayPresent = false;
		_collected = false;
		_chimneyHoverText = chimneyHoverTextObject.GetComponent<TextMesh>();
		_chimneyHoverTextRenderer = chimneyHoverTextObject.GetComponent<MeshRenderer>();
		
		_present = transform.Find("Present/PresentAnimation").gameObject;
		
		_presentSpriteRenderer = _present.GetComponent<SpriteRenderer>();
		// Every chimney starts disabled; this also clears the shared TutorialChimneyHover hover
		// flag.
		disabled = true;
	}
	
	public int chimneyTopType{
		get{return _chimneyTopType;}
		set{
			 // value must be a valid index into normalChimneys and into the highlights in
			 // TutorialChimneyHover.
			 _chimneyTopType = value;
			//turn on the color of the proper chimney type by default
			normalChimneys[_chimneyTopType].enabled = true;	
		}
	}
	
	public bool onChimney{
		get{return _onChimney;}
		set{_onChimney = value;}
	}
	
	public bool checkPoint{
		get{return _checkPoint;}
		set{_checkPoint = value;
			
			//if the chimney is a checkpoint chimney, display a rope from the rim of the chimney
			if(_checkPoint){
				rope.enabled = true;
			}else{
				rope.enabled = false;
			}
		}
	}
	
	public int cleanOrder{
		set{_cleanOrder = value;}
	}
	
	public bool collected{
		get{return _collected;}
		set{_collected = value;}
	}
	
	public bool uncollectable{
		get{return _uncollectable;}
		set{_uncollectable = value;}
	}
	
	public bool searched{
		get{return _searched;}
		set{
			_searched = value;
			
			//chimney cannot be used if it has been searched
			if(_searched){
				disabled = true;
			}
		}
	}
	
	/// <summary>
	/// Setting disabled also refreshes the hover text. A searched chimney stays disabled whatever
	/// value is passed.
	/// </summary>
	public bool disabled{
		get{return _disabled;}
		set{
			_disabled = value;
			
			//just to be safe, re-cache the variables if they dont exist.
			if(!_chimneyHoverTextRenderer){
				_chimneyHoverTextRenderer = chimneyHoverTextObject.GetComponent<MeshRenderer>();
			}
			if(!_chimneyHoverText){
				_chimneyHoverText = chimneyHoverTextObject.GetComponent<TextMesh>();
			}
			
			//if its not been searched and is not disabled turn on the text.
			if(!(searched)){
				if(!(_disabled)){
					_chimneyHoverTextRenderer.enabled = true;
					//the text shows different instructions if this is the custom event chimney
					if(_type == -1){
						_chimneyHoverText.text = "Click to clean chimney";
					}else{
						_chimneyHoverText.text = "Clean chimney";
					}
				}else{
					// Clearing the shared flag makes TutorialChimneyHover turn its highlight off
					// on its next Update.
					TutorialChimneyHover.tutorial_chimney_hovering = false;
					// Only negative types show the count, e.g. cleanOrder 2 gives "Chimney cleaned
					// (2/5)".
					if(type < 0) //only change for the class and event chimney
						_chimneyHoverText.text = "Chimney cleaned (" + _cleanOrder.ToString() + "/5)";
				}
			}else{
				_chimneyHoverTextRenderer.enabled = true;
				_disabled = true;
				if(type < 0) //only change for the class and event chimney
						_chimneyHoverText.text = "Chimney cleaned (" + _cleanOrder.ToString() + "/5)";
			}
		}
	}
	
	public int type{
		get{return _type;}
		set{_type = value;}
	}
	
	public string rarity{
		get{return _rarity;}
		set{_rarity = value;
			// Looked up again because this setter may run before Start has cached the renderer.
			_presentSpriteRenderer = transform.Find("Present/PresentAnimation").GetComponent<SpriteRenderer>();
			// "normal", "objective" and any unknown string keep the current sprite; presentSprites
			// needs at least four entries.
			switch(_rarity){
				case "normal":
					break;
				case "brown":
					_presentSpriteRenderer.sprite = presentSprites[0];
					break;
				case "grey":
					_presentSpriteRenderer.sprite = presentSprites[1];
					break;
				case "silver":
					_presentSpriteRenderer.sprite = presentSprites[2];
					break;
				case "gold":
					_presentSpriteRenderer.sprite = presentSprites[3];
					break;
				case "objective":
					break;
	
			}
		}
	}
	
	public Sprite displayItem{
		get{return _displayItem;}
		set{_displayItem = value;}
	}
	
	public int displayItemIndex{
		get{return _displayItemIndex;}
		set{_displayItemIndex = value;}
	}
	
	public bool displayPresent{ 
		get{return _displayPresent;}
		set{_displayPresent = value;
			//only these chimney types use this feature where the present will be shown
			if((type == -3) || (type == -5)){
				if(value){
					_presentSpriteRenderer.enabled = true;
				}
				else{
					_presentSpriteRenderer.enabled = false;
					//if we are not displaying the present turn off the "collect" text as well.
					collectObjectMeshRenderer.enabled = false;
				}
			}
		}
	}
	
	public void playPresentAnimation(){
		//repostion the present to fit the chimney correctly
		_present = transform.Find("Present/PresentAnimation").gameObject;
		
		// The present is placed at (0, 4, -1) from its own chimney.
		_present.transform.position = transform.position + new Vector3(0.0f, 4.0f, -1.0f);
		
		//play the present animation
		_present.GetComponent<Animation>().animation.Play("PresentClickAnim");
	}
}
