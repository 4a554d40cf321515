/*
 * Runs a scripted tutorial level over six chimneys laid out from fixed per-index tables. Only a
 * landing and a target chimney exist at a time, and clicking a hovered chimney pays coins, moves
 * the pair forward and tweens the camera between them. Passed chimneys are queued and destroyed
 * only once the camera has moved past the new landing chimney. A fall below y = -10 rebuilds the
 * player and chimneys from the last checkpoint, reusing the saved clean order so searched chimneys
 * stay searched. Notes and message events run at chimney 3 and the last chimney, and opening the
 * final present ends the scene through the screen fader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialScene_Main : MonoBehaviour {
	public GameObject chimney;
	public GameObject player;
	public GameObject note;
	public GameObject windyChimney;
	public Vector3 landingPlatformPosition;
	public Vector3 targetPlatformPosition;
	public GameObject cameraContainer;
	public GameObject backgroundReference;
	public float cameraMinDistance = -5f;
	public float cameraMaxDistance = 100f;
	public TextMesh coinsTextReference;
	public GameObject coinParticlesReference;
	public AudioSource chimneySearchSound;
	public AudioSource openPresentSound;
	
	private int _totalTutorialChimneysCleaned = 0;	
	/// <summary>
	/// Per-chimney tables indexed by chimney 0..5; the landing reads entry i and the target reads i
	/// + 1, so entry 5 is only ever used for a target.
	/// </summary>
	private string[] _chimneyRarities = {"normal", "objective", "normal", "normal", "normal", "normal"};
	private int[] _chimneyTypes = {0, -1, -2, -3, -4, -5};
	/// <summary>
	/// Gaps between consecutive chimneys; chimney i sits at the sum of entries 0..i, e.g. chimney 3
	/// at 0+5+5+5 = 15.
	/// </summary>
	private int[] _chimneyDistances = {0, 5, 5, 5, 5, 5};
	/// <summary>
	/// Entry k holds the 1-based order in which chimney k + 1 was searched, or 0 if it has not
	/// been; it outlives respawns and becomes the searched flag through Convert.ToBoolean.
	/// </summary>
	private int[] _tutorialChimneysCleaned = new int[5];
	private int[] _chimneyTops = {5, 8, 9, 8, 7, 9};
	/// <summary>
	/// A searched chimney whose entry is true becomes the respawn index, so a fall restarts there
	/// instead of at chimney 0.
	/// </summary>
	private bool[] _chimneyCheckpoints = {false, false, false, true, false, true};
	
	/// <summary>
	/// Index of the last landing step; when _currentChimneyIndex equals it after a further step,
	/// the final chimney has been reached and no new target is built.
	/// </summary>
	private int _levelLength = 5;
	private int _currentChimneyIndex = 0;
	/// <summary>
	/// Coins paid for each chimney searched.
	/// </summary>
	private int _coinAmount = 5;
	private int _respawnIndex = 0;
	
	private GameObject _landingPlatform;
	private GameObject _targetPlatform;
	/// <summary>
	/// Old chimneys wait here until updateCameraPosition finds the camera more than 2 units past
	/// the landing chimney.
	/// </summary>
	private List<GameObject> _chimneysToDelete;
	private GameObject _currentPlatform;
	private GameObject _player;
	private GameObject _currentNote;
	/// <summary>
	/// Camera position at the previous tween step, used to hand per-step movement to the
	/// background.
	/// </summary>
	private Vector3 _savedCameraPosition;
	private Vector3 _cameraTargetPosition;
	private TutorialChimneyHandler _chimneyHandlerReference;
	private PlayerControls _playerControlsReference;
	private Background _backgroundScriptReference;
	private Camera _cameraRef;
	private float _distance;
	private Objective _activeObjective;
	private Sprite _currentItem;
	private Event _openingEvent;
	/// <summary>
	/// Set once the final present is opened; a later fall then ends the scene in spawn.
	/// </summary>
	private bool _endGame;
	/// <summary>
	/// Per-step increment of the coin counter animation, a fifth of the gap to Util.coins.
	/// </summary>
	private float _updatingCoinAmount;
	private bool _coinsUpdating = false;
	private int _currentCoinAmount = 0;
	private int _coinsCount = 0;
	private Event _secondaryEvent;
	
	void Start () {
		_chimneysToDelete = new List<GameObject>();
		
		_backgroundScriptReference = backgroundReference.GetComponent<Background>();
		
		// The container starts at the origin, so the first camera tween and its background deltas
		// are measured from there.
		cameraContainer.transform.position = new Vector3(0, 0, 0);
		_cameraRef = cameraContainer.GetComponentInChildren<Camera>();
		
		spawn();
		
		List<KeyValuePair<string, System.Object>> events = new List<KeyValuePair<string, System.Object>>
		{
			new KeyValuePair<string, System.Object>("message", new Message { allocatedTime = 0.0f, message = "First day on the job? \nHold down and aim with the mouse to jump to the next chimney.", disableControls = false, type = 0 } ),
			new KeyValuePair<string, System.Object>("message", new Message { allocatedTime = 5.0f, message = "You get paid a little amount for each chimney cleaned. \n It's barely enough to survive.", disableControls = false, type = 0 } )
		};
		
		_openingEvent = new Event(events);
		// The label starts at the real balance, so coinsTextUpdate has nothing visible to animate
		// at first.
		coinsTextReference.text = Util.coins.ToString();
	}
	
	/// <summary>
	/// Builds a new player and chimney pair at _respawnIndex; runs at start and after each fall,
	/// when checkForCharacterDeath has already destroyed the old player and queued the old
	/// chimneys.
	/// </summary>
	void spawn(){
		// After the final present is opened a fall ends the scene, though the respawn below still
		// runs.
		if(_endGame) {
			GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(6);
		}
		
		_player = Instantiate(player) as GameObject;
		_playerControlsReference = _player.GetComponent<PlayerControls>();
		_currentChimneyIndex = _respawnIndex;
		_landingPlatform = Instantiate(chimney) as GameObject;
		_targetPlatform = Instantiate(chimney) as GameObject;
		initLevelLayout();
		
		_activeObjective = ObjectiveHandler.activeObjective();
		_activeObjective.resetPlacement();
		
		centerCamera();
	}
	
	/// <summary>
	/// Places and configures the landing chimney, the player and the target chimney for index i
	/// from the tables; the landing uses entry i, the target entry i + 1, and both take their
	/// searched state from _tutorialChimneysCleaned.
	/// </summary>
	void initLevelLayout() {
		_chimneyHandlerReference = _landingPlatform.GetComponent<TutorialChimneyHandler>();
		_chimneyHandlerReference.chimneyTopType = _chimneyTops[_currentChimneyIndex];
		// Chimney 0 is the start and cannot be searched.
		if(_currentChimneyIndex == 0) {
			_chimneyHandlerReference.disabled = true;
		}
		
		// Landing x is the prefix sum of gaps; a respawn at 3 gives 0+5+5+5 = 15.
		int distance = 0;
		for(int i = 0; i <= _currentChimneyIndex; i++) {
			distance += _chimneyDistances[i];
		}

		_landingPlatform.transform.position = new Vector3(distance, 0, 0);
		
		if(_currentChimneyIndex > 0) {
			_chimneyHandlerReference.type = _chimneyTypes[_currentChimneyIndex];
			_chimneyHandlerReference.rarity = _chimneyRarities[_currentChimneyIndex];
			// A nonzero clean order means this chimney was searched before the fall.
			_chimneyHandlerReference.searched = Convert.ToBoolean(_tutorialChimneysCleaned[_currentChimneyIndex - 1]);
			_chimneyHandlerReference.checkPoint = _chimneyCheckpoints[_currentChimneyIndex];
			_chimneyHandlerReference.cleanOrder = _tutorialChimneysCleaned[_currentChimneyIndex - 1];
			_chimneyHandlerReference.disabled = false;
			
			// Chimney 3 gets the same uncollectable brown item that createPlatform gives it when
			// it is first built as a target.
			if(_currentChimneyIndex == 3) {
				Tuple<Sprite, int> dItem = Item.getDisplayItem("brown", 0, true);
				_chimneyHandlerReference.displayItem = dItem.First;
				_chimneyHandlerReference.displayItemIndex = 0;
				_chimneyHandlerReference.rarity = "brown";
				_chimneyHandlerReference.uncollectable = true;
				if(_chimneyHandlerReference.searched) {
					_chimneyHandlerReference.displayPresent = true;
				}
			}
		}
		
		_player.transform.position = new Vector3(distance, 0, 0);
		
		
		distance = 0;
		TutorialChimneyHandler targetHandler = _targetPlatform.GetComponent<TutorialChimneyHandler>();
		targetHandler.type = _chimneyTypes[_currentChimneyIndex + 1];
		targetHandler.rarity = _chimneyRarities[_currentChimneyIndex + 1];
		targetHandler.chimneyTopType = _chimneyTops[_currentChimneyIndex + 1];
		targetHandler.searched = Convert.ToBoolean(_tutorialChimneysCleaned[_currentChimneyIndex]);
		targetHandler.cleanOrder = _tutorialChimneysCleaned[_currentChimneyIndex];
		targetHandler.checkPoint = _chimneyCheckpoints[_currentChimneyIndex + 1];
		
		// Target x is the prefix sum up to i + 1, one gap right of the landing.
		for(int i = 0; i <= _currentChimneyIndex + 1; i++) {
			distance += _chimneyDistances[i];
		}

		_targetPlatform.transform.position = new Vector3(distance, 0, 0);
	}
	
	/// <summary>
	/// Moves one chimney forward. With the landing index below 4, the target becomes the landing, a
	/// new target is built one gap further on and the camera re-centers; at index 4 it only steps
	/// to 5 and marks the existing target as the chimney stood on.
	/// </summary>
	public void createPlatform(){
		if(_currentChimneyIndex < _levelLength - 1) {
			if(_openingEvent.type == 0) {
				_openingEvent.requirement = false;
			}
			
			// The old landing is queued rather than destroyed because the camera is still showing
			// it.
			_chimneysToDelete.Add(_landingPlatform);
			
			_landingPlatform = _targetPlatform;
			_chimneyHandlerReference = _landingPlatform.GetComponent<TutorialChimneyHandler>();
			_currentChimneyIndex++;
			
			_chimneyHandlerReference.disabled = false;
			
			_targetPlatform = Instantiate(chimney) as GameObject;
			TutorialChimneyHandler newPlatformHandler = _targetPlatform.GetComponent<TutorialChimneyHandler>();
			newPlatformHandler.type = _chimneyTypes[_currentChimneyIndex + 1];
			newPlatformHandler.rarity = _chimneyRarities[_currentChimneyIndex + 1];
			newPlatformHandler.chimneyTopType = _chimneyTops[_currentChimneyIndex + 1];
			newPlatformHandler.searched = Convert.ToBoolean(_tutorialChimneysCleaned[_currentChimneyIndex]);
			newPlatformHandler.cleanOrder = _tutorialChimneysCleaned[_currentChimneyIndex];
			newPlatformHandler.checkPoint = _chimneyCheckpoints[_currentChimneyIndex + 1];
			// One gap right of the new landing, e.g. a landing at 10 puts the target at 15.
			_targetPlatform.transform.position = new Vector3(_landingPlatform.transform.position.x + _chimneyDistances[_currentChimneyIndex + 1], 0, 0);
			
			// Landing on chimney 1 (type -1) completes objective 0 when that is the active one.
			if(_chimneyHandlerReference.type == -1) {
				if(_activeObjective.id == 0) {
					ObjectiveHandler.objectiveComplete();
					_activeObjective = ObjectiveHandler.activeObjective();
				}
			} else if(_chimneyHandlerReference.type == -2) {
				Tuple<Sprite, int> dItem = Item.getDisplayItem("brown", 0, true);
				newPlatformHandler.displayItem = dItem.First;
				newPlatformHandler.displayItemIndex = 0;
				newPlatformHandler.rarity = "brown";
				newPlatformHandler.uncollectable = true;
				if(newPlatformHandler.searched) {
					newPlatformHandler.displayPresent = true;
				}
			}
			
			// When the new target is the last chimney (5), it gets a collectable brown item, which
			// Update lets the player open.
			if(_currentChimneyIndex == _levelLength - 1) {
				Tuple<Sprite, int> dItem = Item.getDisplayItem("brown", 0, true);
				newPlatformHandler.displayItem = dItem.First;
				newPlatformHandler.displayItemIndex = 0;
				newPlatformHandler.rarity = "brown";
				if(newPlatformHandler.searched) {
					newPlatformHandler.displayPresent = true;
				}
			}
			
			centerCamera();
		} else if (_currentChimneyIndex < _levelLength) {
			_currentChimneyIndex++;
			_targetPlatform.GetComponent<TutorialChimneyHandler>().onChimney = true;
		}
	}
	
	/// <summary>
	/// Handles a chimney the player arrived on: any chimney other than the landing is taken as the
	/// target and enabled, and if it was already searched before a fall, the level advances at once
	/// without a search click.
	/// </summary>
	public void newPlatform(GameObject go){
		if(go != _landingPlatform) {		
			_targetPlatform.GetComponent<TutorialChimneyHandler>().disabled = false;
			if(_targetPlatform.GetComponent<TutorialChimneyHandler>().searched == true){
				createPlatform();
			}
		} else {
			_currentPlatform = go;
		}
	}
	
	/// <summary>
	/// Tweens the camera container over 2 s to the midpoint of landing and target, raised as the
	/// gap grows, and scales it so Update can turn its x scale into the orthographic size.
	/// </summary>
	void centerCamera(){
		float newDistance, middlePosition, newY, windyYLocation, objectScale;
		
		Vector3 newPosition = _targetPlatform.transform.position;
		newDistance = newPosition.x - _landingPlatform.transform.position.x;
		middlePosition = _landingPlatform.transform.position.x + (newDistance / 2);
		
		// sqrt(d) to the power 1.2 is d^0.6; a gap of 5 gives y = -2.5 + 2.63, about 0.13.
		newY = (-2.5f + Mathf.Pow(Mathf.Sqrt(newDistance), 1.2f));
		windyYLocation = (-2f + Mathf.Pow(Mathf.Sqrt(newDistance), -0.5f));
		// Saved before the tween starts so the first updateCameraPosition delta is measured from
		// the starting point.
		_savedCameraPosition = cameraContainer.transform.position;
		
		iTween.MoveTo(cameraContainer, iTween.Hash(
			"position", new Vector3(middlePosition, newY, cameraMinDistance),
			"time", 2.0f,
			"onupdatetarget", this.gameObject,
			"onupdate", "updateCameraPosition",
			"oncompletetarget", this.gameObject,
			"oncomplete", "cameraReCentered"
		));

		// A gap of 5 gives a scale of 3, which Update copies into orthographicSize.
		objectScale = (newDistance * 1.2f) / 2;
		iTween.ScaleTo(cameraContainer, iTween.Hash(
			"scale", new Vector3(objectScale, objectScale, objectScale / 2)
		));
	}
	
	/// <summary>
	/// Runs on each tween step to clear passed chimneys and move the background by the step's
	/// delta.
	/// </summary>
	void updateCameraPosition() {
		Vector3 posDelta = cameraContainer.transform.position - _savedCameraPosition;
		
		if(_chimneysToDelete.Count > 0) {
			// With a gap of 5 the camera heads for landing x + 2.5, so queued chimneys are
			// destroyed once it passes landing x + 2.
			if(cameraContainer.transform.position.x - _landingPlatform.transform.position.x > 2) {
				foreach (GameObject cToDestroy in _chimneysToDelete) {
					Destroy(cToDestroy);
				}
				
				// A fresh list replaces the emptied one so destroyed objects are no longer held.
				_chimneysToDelete = new List<GameObject>();
			}
		}
		
		_backgroundScriptReference.updateBackground(posDelta);
		_savedCameraPosition = cameraContainer.transform.position;
	}
	
	void revealRandomItem() {
		_targetPlatform.GetComponent<TutorialChimneyHandler>().playPresentAnimation();
	}
	
	/// <summary>
	/// Shows _currentItem, which Update assigns before starting the present animation, on the popup
	/// child of the target chimney.
	/// </summary>
	public void presentAnimationComplete() {
		GameObject popupItemAnimation = _targetPlatform.transform.Find("PopupItem/PopupItemAnimation").gameObject;
		popupItemAnimation.GetComponent<SpriteRenderer>().sprite = _currentItem;
		popupItemAnimation.animation.Play("RevealItemAnim");
	}
	
	public void popupAnimationComplete() {
		GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(6);
	}
	
	void checkForCharacterDeath() {
		// Below y = -10 the player counts as fallen.
		if(_playerControlsReference.rigidbody.position.y < -10) {
			// Unity's object test skips a chimney already destroyed; both chimneys are queued and
			// removed later by updateCameraPosition.
			if(_landingPlatform) {
				_chimneysToDelete.Add(_landingPlatform);
			}
			
			if(_targetPlatform) {
				_chimneysToDelete.Add(_targetPlatform);
			}
			
			Destroy(_player);
			spawn();
		}
	}
	
	/// <summary>
	/// Runs a two-step note chain on mouse release once the current note is finished: note 1
	/// (chimney 3) leads to the player's note 2, note 3 (last chimney) to note 4 shifted 5.2 left,
	/// and notes 2 and 4 close the chain and give controls back.
	/// </summary>
	void noteUpdate() {
		if(_currentNote && _currentNote.GetComponent<NoteScript>().noteComplete == true) {
			if(Input.GetMouseButtonUp(0)) {
				switch(_currentNote.GetComponent<NoteScript>().order) {
					case 1:
						_currentNote.GetComponent<NoteScript>().reset();
						Destroy(_currentNote);
						// The follow-up is the player's own note object, so cases 2 and 4 reset it
						// without destroying it.
						_currentNote = _playerControlsReference.playerNote;
						_currentNote.GetComponent<NoteScript>().type("medium");
						_currentNote.GetComponent<NoteScript>().order = 2;
						_currentNote.GetComponent<NoteScript>().player = player;
						_currentNote.GetComponent<NoteScript>().updateText("I probably shouldn’t take this, it looks like \nit was meant for somebody else.");
						_currentNote.GetComponent<NoteScript>().init();
							
						break;
					case 2:
						_currentNote.GetComponent<NoteScript>().reset();
						_playerControlsReference.disableControls = false;
						_currentNote = null;	
						break;
					case 3:						
						_currentNote.GetComponent<NoteScript>().reset();
						Destroy(_currentNote);
						_currentNote = _playerControlsReference.playerNote;
						_currentNote.transform.position = new Vector3(_currentNote.transform.position.x - 5.2f, _currentNote.transform.position.y, 0);
						_currentNote.GetComponent<NoteScript>().type("medium");
						_currentNote.GetComponent<NoteScript>().order = 4;
						_currentNote.GetComponent<NoteScript>().player = player;
						_currentNote.GetComponent<NoteScript>().updateText("If I don’t take this I won’t have enough money to\nsurvive the winter. I’m sure they won’t mind.");
						_currentNote.GetComponent<NoteScript>().init();
							
						break;
					case 4:
						_currentNote.GetComponent<NoteScript>().reset();
						_playerControlsReference.disableControls = false;
						_currentNote = null;
						// Closing note 4 completes objective 1 when that is the active one.
						if(_activeObjective.id == 1) {
							ObjectiveHandler.objectiveComplete();
							_activeObjective = ObjectiveHandler.activeObjective();
						}
						
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Steps the opening event until it completes; controls are only switched off here, and
	/// noteUpdate switches them back on.
	/// </summary>
	void eventUpdate() {
		if(_openingEvent != null) {
			if(_openingEvent.eventComplete == false) {
				_openingEvent.Update();
			}
			
			if(_openingEvent.disableControls == true) {
				_playerControlsReference.disableControls = true;
			}
		}
		
		// The secondary event is created when chimney 3 is searched.
		if (_secondaryEvent != null && _secondaryEvent.eventComplete == false) {
			_secondaryEvent.Update();
		}
	}
	
	/// <summary>
	/// Animates the coin label toward Util.coins in about five steps, one every 15 frames.
	/// </summary>
	void coinsTextUpdate() {
		if(_coinsUpdating == false) {
			if(_currentCoinAmount != Util.coins) {
				// Starts from the number currently shown, so a new animation carries on from the
				// visible value.
				_currentCoinAmount = IntParseFast(coinsTextReference.text);
				_updatingCoinAmount = (Util.coins - _currentCoinAmount) / 5f;
				_coinsUpdating = true;
				_coinsCount = 0;
			}
		} else {
			_coinsCount++;
			if(_currentCoinAmount < Util.coins) {
				if(_coinsCount % 15 == 0) {
					// From 10 to 22 the step is 2.4, rounded up to 3: 13, 16, 19, 22 on frames 15,
					// 30, 45 and 60.
					_currentCoinAmount += (int)Mathf.Ceil(_updatingCoinAmount);
					coinsTextReference.text = _currentCoinAmount.ToString();
				}
			} else if(_currentCoinAmount >= Util.coins) {
				_currentCoinAmount = Util.coins;
				coinsTextReference.text = Util.coins.ToString();
			}
			
			if(_currentCoinAmount == Util.coins) {
				_coinsUpdating = false;
			}
		}
	}
	
	/// <summary>
	/// Parses ASCII digits by subtracting 48 and shifting by 10, so "407" goes 4, 40, 407; an empty
	/// string gives 0, and it expects digits only.
	/// </summary>
	public static int IntParseFast(string value) {
	    int result = 0;
	    for (int i = 0; i < value.Length; i++) {
	        char letter = value[i];
	        result = (10 * result) + (letter - 48);
	    }
	      
	    return result;
	}
	
	/// <summary>
	/// On a mouse release over a hovered chimney, pays _coinAmount, advances with createPlatform
	/// and then records the search, so _currentChimneyIndex already points at the searched chimney.
	/// </summary>
	void chimneyHoverAndClickCheck() {
		if(TutorialChimneyHover.tutorial_chimney_hovering == true) {		
			if(Input.GetMouseButtonUp(0)) {
				CoinManager.addCoins(_coinAmount);
				coinParticlesReference.GetComponent<CoinsParticleScript>().playCoinParticleScript(_coinAmount);
				createPlatform();
				
				// Below 5 the searched chimney is the new landing; at 5 it is the final target,
				// which createPlatform left in place.
				if(_currentChimneyIndex != _levelLength) {
					_totalTutorialChimneysCleaned += 1;
					
					// Searching chimney 3 shows the first note and a message event; a click while
					// a note is still open removes the note instead.
					if(_currentChimneyIndex == 3) {
						if(!_currentNote) {
							_currentNote = Instantiate(note) as GameObject;
							_currentNote.transform.position = new Vector3(_chimneyHandlerReference.transform.position.x + 3.75f, 3.75f, 0);
							_currentNote.GetComponent<NoteScript>().type("large");
							_currentNote.GetComponent<NoteScript>().order = 1;
							_currentNote.GetComponent<NoteScript>().player = player;
							_currentNote.GetComponent<NoteScript>().updateText("Merry Christmas Terrance!\nThis should help keep you warm for the rest of the winter!\nFrom Santa.");
							_currentNote.GetComponent<NoteScript>().init();
							
							List<KeyValuePair<string, System.Object>> events = new List<KeyValuePair<string, System.Object>>
							{
								new KeyValuePair<string, System.Object>("message", new Message { allocatedTime = 6.0f, message = "It's almost Christmas, \n Santa must have started delivering presents early this year.", disableControls = false, type = 0 } ),
							};
							
							_secondaryEvent = new Event(events);
						} else {
							Destroy(_currentNote);
							_currentNote = null;
						}
					}
					
					// Saves the clean order at entry index - 1, e.g. searching chimney 1 first
					// writes 1 to entry 0, so a respawn restores it.
					_tutorialChimneysCleaned[_currentChimneyIndex - 1] = _totalTutorialChimneysCleaned;
					_chimneyHandlerReference.cleanOrder = _totalTutorialChimneysCleaned;
					_chimneyHandlerReference.disabled = true;
					_chimneyHandlerReference.displayPresent = true;
					_chimneyHandlerReference.searched = true;
				} else {		
					if(!_currentNote) {
						_currentNote = Instantiate(note) as GameObject;
						// The landing is still chimney 4 here, so the note sits 1.4 right of it.
						_currentNote.transform.position = new Vector3(_chimneyHandlerReference.transform.position.x + 1.4f, 3.75f, 0);
						_currentNote.GetComponent<NoteScript>().type("large");
						_currentNote.GetComponent<NoteScript>().order = 3;
						_currentNote.GetComponent<NoteScript>().player = player;
						_currentNote.GetComponent<NoteScript>().updateText("Merry Christmas Melony!\nHere’s something a little extra!\nFrom Santa.");
						_currentNote.GetComponent<NoteScript>().init();
					} else {
						Destroy(_currentNote);
						_currentNote = null;
					}
					
					_totalTutorialChimneysCleaned += 1;
					_tutorialChimneysCleaned[_currentChimneyIndex - 1] = _totalTutorialChimneysCleaned;
					_targetPlatform.GetComponent<TutorialChimneyHandler>().cleanOrder = _totalTutorialChimneysCleaned;
					_targetPlatform.GetComponent<TutorialChimneyHandler>().disabled = true;
					_targetPlatform.GetComponent<TutorialChimneyHandler>().displayPresent = true;
					_targetPlatform.GetComponent<TutorialChimneyHandler>().searched = true;
				}
				
				// A checkpoint landing becomes the respawn point, e.g. searching chimney 3 sets
				// _respawnIndex to 3.
				if(_chimneyHandlerReference.checkPoint == true) {
					_respawnIndex = _currentChimneyIndex;
				}
				
				// The clip plays 3 units in front of the main camera.
				AudioSource.PlayClipAtPoint(chimneySearchSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3.0f));
			}	
		}
	}
	
	void Update () {
		// The death check runs first so the rest of the frame works on the respawned objects.
		checkForCharacterDeath();
		noteUpdate();
		eventUpdate();
		chimneyHoverAndClickCheck();
		coinsTextUpdate();
		
		
		if(_currentChimneyIndex != _levelLength){
			coinParticlesReference.transform.position = new Vector3(_landingPlatform.transform.position.x, _landingPlatform.transform.position.y + 1.25f, _landingPlatform.transform.position.z);
		} else {
			coinParticlesReference.transform.position = new Vector3(_targetPlatform.transform.position.x, _targetPlatform.transform.position.y + 1f, _targetPlatform.transform.position.z);
		}
		
		// The tweened container scale doubles as the camera zoom.
		_cameraRef.orthographicSize = cameraContainer.transform.localScale.x;
		
		// Once the final chimney is searched and stood on, a click on its present opens it.
		if(_targetPlatform.GetComponent<TutorialChimneyHandler>().searched == true && _currentChimneyIndex == _levelLength) {
			if(Input.GetMouseButtonUp(0) && TutorialPresentHover.tutorial_present_hovering == true) {
				AudioSource.PlayClipAtPoint(openPresentSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3.0f));
				
				// The item is registered and queued before the reveal, whose completion reads
				// _currentItem.
				AlmanacManager.itemAdded(_targetPlatform.GetComponent<TutorialChimneyHandler>().displayItemIndex);
				Util.itemsToStore.Add(_targetPlatform.GetComponent<TutorialChimneyHandler>().displayItemIndex);
				_currentItem = _targetPlatform.GetComponent<TutorialChimneyHandler>().displayItem;
				revealRandomItem();
				_targetPlatform.GetComponent<TutorialChimneyHandler>().disabled = true;
				_targetPlatform.GetComponent<TutorialChimneyHandler>().collected = true;
				// Clearing the flag stops the same hover from opening the present again until the
				// hover script sets it anew.
				TutorialPresentHover.tutorial_present_hovering = false;
				
				if(_activeObjective.id == 2) {
					ObjectiveHandler.objectiveComplete();
					_activeObjective = ObjectiveHandler.activeObjective();
					_activeObjective.itemIndex = 0;
				}
				
				// From now on a fall ends the scene in spawn.
				_endGame = true;
			}
		}
	}
}
