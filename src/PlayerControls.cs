using UnityEngine;

/// <summary>
/// Drives charging, aiming and jumping from mouse input, and tracks landings so _GM is asked for a
/// new platform once per landing.
/// </summary>
public class PlayerControls : MonoBehaviour {
	public GameObject arrowContainerReference; //reference to the GameObject on which the ArrowGrower Script is
	public GameObject arrowPositionalReference; //reference to the origin trunk of the arrow
	public GameObject arrowReference; //reference to the actual arrow
	public GameObject powerUpReference; //reference to the square on the right fo the arrow
	public GameObject note; //reference to the little note animating when a new objective hit
	public AudioSource jumpAudioSource; //jump sound
	public AudioSource landAudioSource; //land sound

	public AudioSource powerUpAudioSource; //power up sound

	private bool _canJump = true;
	private SpriteRenderer _arrowSpriteRenderer; //sprite renderer of the arrow to change its opacity
	private float _power = 1; //the power of the current jump 
	private bool _newCollision; //used to get all the platform names only once after being in air, this is set to false when a new score-or-fail has been got
	private bool _powerUp; //if the mouse is clicked and is actually charging power
	private Rigidbody _playerBody; //the rigidbody of the character
	public GameObject playerNote {get{return note;}}
	public Rigidbody playerBody { get { return _playerBody; } }
	
	//these two are used to stop controlling the character when scanning buildings by dragging the mouse
	public bool disableControls{
		// Writes are ignored while Util.masterControlsDisabled is set, so the value last stored
		// stays in force. There is no getter.
		set{ 
			if(!Util.masterControlsDisabled)
				_disableControls = value;} 
	}
	private bool _disableControls = false;
	
	public bool characterOffChimney {get{return _newCollision;}} 
	private GameObject _mainObject; //reference to the _GM object
	private int _powerMulti = 0; //direction of the power growth, up or down

	void Start(){
		_mainObject = GameObject.Find ("_GM"); //get the GM
		_playerBody = rigidbody;
		_arrowSpriteRenderer = arrowReference.GetComponent<SpriteRenderer>(); //get arrow sprite renderer
		_arrowSpriteRenderer.color = new Color(_arrowSpriteRenderer.color.r, _arrowSpriteRenderer.color.g, _arrowSpriteRenderer.color.b, .3f); //set arrow opacity
	}
		
	
	void Update () {
		if (!_disableControls) { //if controls are enabled 
			//code to rotate the arrow growing towards the click, get the angle of the bow and calculate the normal for X and Y
			float tempZAngle = arrowContainerReference.transform.eulerAngles.z * Mathf.PI / 180f - Mathf.PI; //angle of the arrow 
			float tempSinR = Mathf.Sin (tempZAngle); //normal of the arrow for X axis
			float tempCosR = - Mathf.Cos (tempZAngle); //normal of the arrow for Y axis 

			if (Input.GetMouseButtonDown (0) && _canJump) {
				_powerUp = true;//start powering up, true until player let click go
				AudioSource.PlayClipAtPoint(powerUpAudioSource.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+1.5f));
				powerUpReference.GetComponent<PowerUpScript> ().play = true; //show power up indicator
				_powerMulti = 1;

				CharacterAnimationHandler.characterAnimator.SetBool("PowerUp", true);
				CharacterAnimationHandler.characterAnimator.SetBool("HitGround", false);
				CharacterAnimationHandler.characterAnimator.SetBool("LittleLand", false);
				CharacterAnimationHandler.characterAnimator.SetBool("Jump", false);
				CharacterAnimationHandler.characterAnimator.SetBool("LittleJump", false);

				_arrowSpriteRenderer.color = new Color(_arrowSpriteRenderer.color.r, _arrowSpriteRenderer.color.g, _arrowSpriteRenderer.color.b, 1f);//set arrow opacity					
			}
			if (_powerUp) { //if the arrow is charging
				// Power bounces while charging, moving 0.25 per Update call. Starting at 1 it
				// climbs to 15.25, then turns and falls to 0.75, so the usable range is roughly
				// 0.75 to 15.25.
				if (_power < 1) { //it goes between 0 and 15, with too strong jumps sometimes it was powering up too sharply
					_powerMulti = 1;
					powerUpReference.GetComponent<PowerUpScript>().multi = 1;
				}else if (_power > 15) {
					_powerMulti = -1;
					powerUpReference.GetComponent<PowerUpScript>().multi = -1;
				}
				_power += 0.25f * _powerMulti;

				// The arrow scale follows the power: power 10 gives 0.5 + 10/20 = 1.0.
				arrowPositionalReference.transform.localScale = new Vector3 ((0.5f + (_power / 20)),(0.5f + (_power / 20)),(0.5f + (_power / 20))); //at the same time the arrow grows a bit
			}
			//when the player stops to charge and actually jumps






			if (Input.GetMouseButtonUp (0)) {
				if (_canJump) { //execute the jump only if he was on solid environment
					
					// A power of 4 or less sets no jump animation, only PowerUp is cleared.
					if(_power < 9 && _power > 4) {
						CharacterAnimationHandler.characterAnimator.SetBool("LittleJump", true);
					} else if(_power >= 9) {
						CharacterAnimationHandler.characterAnimator.SetBool("Jump", true);
					}
					//when jumping, remove the power up image and make a force to the character 
					CharacterAnimationHandler.characterAnimator.SetBool("PowerUp", false);
					// The force magnitude equals _power along the arrow direction, and there is no
					// z component.
					rigidbody.AddForce (tempSinR * _power, tempCosR * _power, 0);
					_canJump = false;//now character cant jump
					// Arms FixedUpdate so that the next ground contact sends newPlatform exactly
					// once.
					_newCollision = true; //I know it sucks but again, this is needed since on update the check(fixed update) is not always done and when still flying again at 3 improvisly the call for new segment happens again 
					_power = 1; //reset power
					arrowPositionalReference.transform.localScale = new Vector3 (1, 1, 1); //reset arrow scale
					_powerUp = false; //reset it for next jump
					powerUpReference.GetComponent<PowerUpScript> ().play = false; // hide powerUp square from view
					jumpAudioSource.audio.Play (); //play sound
					AudioSource.PlayClipAtPoint(jumpAudioSource.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+4f));
				}
				// The arrow fades back on every release, even when no jump happened.
				_arrowSpriteRenderer.color = new Color(_arrowSpriteRenderer.color.r, _arrowSpriteRenderer.color.g, _arrowSpriteRenderer.color.b, .3f); //set arrow opacity					

			}
		}
	}




	void FixedUpdate(){
		//do a raycast from the character below
		Vector3 childPosition = transform.position;
		// The ray starts 1 unit in front of the character on z, so it hits the platform and not
		// the character.
		childPosition.z += 1f;
		RaycastHit tempHit;
		//it raycasts from infront of the character down the platform, but between the platform and the other elements, so from 2.5 to 2
		if (Physics.Raycast (childPosition, Vector3.down, out tempHit)) {
			float distToGround = tempHit.distance;
			//get the distance to the platform and if it is  between 0.49+0.5 => because the raycast start is infront of the character
			if (distToGround < 0.51f) {
				//and only if a new platform has been encountered
				if (_newCollision) {
					//send a message to the main program to generate a new segment to have at least 3
					_mainObject.SendMessage ("newPlatform", tempHit.collider.gameObject);//send the name of the element raycasted on
					_newCollision = false; //reset the new collision flag
				}
			} else {
				_newCollision = true; //only when it leaves the platform, also here in do not leave the statement free but wrote it twice so it is inside the distance range (e.g. the distance has to be >1.4) 
			}
		}
	}



	void OnTriggerEnter(Collider other){

		// A WindyChimney never counts as a landing. Each entry into one only pushes the body up by
		// 3.
		if(other.transform.name != "WindyChimney(Clone)") {
		_canJump = true;
		AudioSource.PlayClipAtPoint(landAudioSource.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+3.5f));

		// The animator is static and may not exist yet, so it is checked before any bool is read.
		if(CharacterAnimationHandler.characterAnimator!=null) {
			if(CharacterAnimationHandler.characterAnimator.GetBool("Jump")) {
				CharacterAnimationHandler.characterAnimator.SetBool("HitGround", true);
			}
			if(CharacterAnimationHandler.characterAnimator.GetBool("LittleJump")) {
				CharacterAnimationHandler.characterAnimator.SetBool("LittleLand", true);
			}
		}

		} else {
			rigidbody.AddForce(0f, 3f, 0f);
		}
	}

	void OnTriggerStay(Collider other){
		if (other != gameObject.collider && other.transform.name != "WindyChimney(Clone)") {
			_canJump = true;
		}
	}
	void OnTriggerExit(Collider other){
		// Leaving any trigger removes the ability to jump until OnTriggerEnter or OnTriggerStay
		// sets it again.
		_canJump = false;
	}
	
}
