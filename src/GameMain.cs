/*
 * Runs a chimney-jumping level. Start sets up references and difficulty, then spawn builds the
 * player plus a landing and a target chimney, either fresh or rebuilt from the saved list. Each
 * landing reported through newPlatform advances the chimney index. It then either replays the next
 * chimney from _savedChimneys or generates a new one with a random gap, height, reward and a
 * possible elf or windy chimney, and recenters the camera. Update polls for falls, chimney and
 * present clicks, and elf catches. On a fall the current pair is saved and destroyed, and spawn
 * rebuilds from _respawnIndex, so saved entries must stay indexed by their order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class GameMain : MonoBehaviour {
	public GameObject chimney;
	public GameObject elf;
	public GameObject player;

	public GameObject windyChimney;
		
	public GameObject cameraContainer;
	public GameObject backgroundReference;
	public TextMesh coinsTextReference;
	public GameObject coinParticlesReference;
	public TextMesh numberOfJumpsTextReference;
	public TextMesh highScoreTextReference;

	public AudioSource chimneySearchSound;
	public AudioSource openPresentSound;
	
	public TextMesh livesText;
	public SpriteRenderer[] livesRemainingIcon;
	/// <summary>
	/// Falls allowed before the game ends. Each fall below -10 takes one, and the player respawns
	/// while it is still 0 or more, so starting from 3 the fourth fall ends the scene. Death mode
	/// sets it to 0, which leaves a single fall.
	/// </summary>
	private int _livesRemaining = 3;
	
	public float wind { get; set; }
	/// <summary>
	/// Used as the z of the camera container's tween target in centerCamera.
	/// </summary>
	public float cameraMinDistance = -5;
	public float cameraMaxDistance = 100;

	private GameObject _landingPlatform;
	private GameObject _targetPlatform;
	/// <summary>
	/// PresentContainer of the chimney prefab, used as the base scale when centerCamera sizes each
	/// spawned chimney's present.
	/// </summary>
	private GameObject _presentToScaleReference;
	
	private ChimneyHandler _landingPlatformReference;
	private ChimneyHandler _targetPlatformReference;
	private PlayerControls _playerControlsReference;
	private Background _backgroundScriptReference;
	private ElfHandler _elfReference;
	
	/// <summary>
	/// Windy chimney decorations for the current gap. They are destroyed on every jump and on
	/// respawn, and centerCamera resets their height.
	/// </summary>
	private List<GameObject> _windyChimneys;
	/// <summary>
	/// Chimneys the player has left. They stay alive until updateCameraPosition sees the camera
	/// more than 2.5 units past the landing chimney, or they are destroyed at once on respawn.
	/// </summary>
	private List<GameObject> _chimneysToDelete;
	
	/// <summary>
	/// Snapshots of passed chimneys, indexed by their order (the first chimney is order 0), so
	/// respawn and replay can rebuild the same course. updateSavedPlatform indexes it by order and
	/// newPlatform by _currentChimneyIndex.
	/// </summary>
	private List<SavedChimney> _savedChimneys;
	
	/// <summary>
	/// Snapshot of a ChimneyHandler's state. distance is the gap from the previous chimney (0 for
	/// the first one), while yPos is the absolute height, so x positions are rebuilt by summing
	/// distances.
	/// </summary>
	public class SavedChimney {
		public int type { get; set; }
		public float distance { get; set; }
		public string rarity { get; set; }
		public int displayItemIndex { get; set; }
		public Sprite displayItem { get; set;}
		public bool searched { get; set; }
		public bool collected { get; set; }
		public bool displayPresent { get; set; }
		public int order { get; set; }
		public bool undiscovered { get; set; }
		public bool checkPoint { get; set; }
		public int chimneyTopType { get; set; }
    	public float yPos { get; set; }
		
		public SavedChimney(int p_type, float p_distance, string p_rarity, int p_displayItemIndex, Sprite p_displayItem, 
				bool p_searched, bool p_collected, bool p_displayPresent, int p_order, bool p_undiscovered, bool p_checkpoint, 
				int p_chimneyTopType, float p_yPos) {	
			type = p_type;
			distance = p_distance;
			rarity = p_rarity;
			displayItemIndex = p_displayItemIndex;
			displayItem = p_displayItem;
			searched = p_searched;
			collected = p_collected;
			displayPresent = p_displayPresent;
			order = p_order;
			undiscovered = p_undiscovered;
			checkPoint = p_checkpoint;
			chimneyTopType = p_chimneyTopType;
			yPos = p_yPos;
		}	
	} // End of SavedChimney	
	
	
	private Vector3 _cameraTargetPosition;
	private Vector3 _savedCameraPosition;
	/// <summary>
	/// Position of the latest generated chimney; newPlatform adds each new gap to its x. The
	/// saved-layout path in initLevelLayout leaves it untouched, so after a replay, new chimneys
	/// continue from the last generated one.
	/// </summary>
	private Vector3 _savedTargetPlatformPosition;
	
	private Camera _cameraRef;
	
	private Event _openingEvent;
	private Objective _activeObjective;
	private Sprite _currentItem;
	private GameObject _currentPlatform;
	private GameObject _player;
	private GameObject _elf;
	
	// Flags
	private bool _disableObjectives;
	
	private float _difficulty;
	private float _distance;
	private float _yPos;
	
	private int _numberOfSuccessfulJumps;
	private int _currentChimneyIndex;
	
	/// <summary>
	/// Saved-list index that spawn restarts from. It starts at 0 and moves only when a newly
	/// generated landing chimney is a checkpoint.
	/// </summary>
	private int _respawnIndex;
	
	// Money given when searching a chimney
	private int _coinAmount;
	
	// Objectives
	private bool _elfActive;
	private bool _bonusObjectivesEnabled;
	private bool _deathMode;
	/// <summary>
	/// Guards the game-over calls in checkForCharacterDeath. The fall check keeps firing on later
	/// frames while the player is still below -10, and this flag lets the coin update and scene end
	/// run once.
	/// </summary>
	private bool _deathValuesUpdate = true;
	
	void Start() {
		_windyChimneys = new List<GameObject>();
		_chimneysToDelete = new List<GameObject>();
		_savedChimneys = new List<SavedChimney>();
		_playerControlsReference = player.GetComponent("PlayerControls") as PlayerControls;
		
		_backgroundScriptReference = backgroundReference.GetComponent<Background>();
		wind = 0f;		
		cameraContainer.transform.position = new Vector3(0f, 0f, 0f);
		_cameraRef = cameraContainer.GetComponentInChildren<Camera>();
		
		coinsTextReference.text = Util.coins.ToString();

		_presentToScaleReference = chimney.transform.Find("PresentContainer").gameObject;
		
		highScoreTextReference.text = "Highscore: " + Util.jumpHighscore.ToString();
		highScoreTextReference.gameObject.GetComponent<MeshRenderer>().enabled = true;
		numberOfJumpsTextReference.gameObject.GetComponent<MeshRenderer>().enabled = true;
		
		// Each objective step adds 0.4 to the spread of gaps and heights. For example, objective 5
		// gives 2.0, so fresh gaps fall between 5 and 7 units.
		_difficulty = Util.currentObjective * 0.40f;
		
		// Past a location-dependent objective count (5 at location 0, 8 at location 1), objectives
		// are turned off and death mode starts at once, for example at objective 6 in location 0.
		if (Util.currentObjective > 5 + 3 * Util.location) {
			_disableObjectives	= true; 
			enableDeathMode();
		}
		if (Util.location == Util.eventLocation) {
			_bonusObjectivesEnabled = true;
		}
			
		spawn();
		centerCamera();	
	}
	
	/// <summary>
	/// Builds a fresh player and chimney pair and restarts the jump counter at zero. The chimney
	/// index resets to _respawnIndex, so initLevelLayout rebuilds from saved data after a death and
	/// generates a new start when nothing is saved.
	/// </summary>
	private void spawn() {
		_player = Instantiate(player) as GameObject;
		_playerControlsReference = _player.GetComponent<PlayerControls>();
		
		_currentChimneyIndex = _respawnIndex;
		_numberOfSuccessfulJumps = 0;
		numberOfJumpsTextReference.text = "Jumps: " + _numberOfSuccessfulJumps.ToString();
		
		_landingPlatform = Instantiate(chimney) as GameObject;
		_targetPlatform = Instantiate(chimney) as GameObject;
		
		// Windy chimneys left from before a respawn would sit at the old gap, so they are cleared
		// before the layout is rebuilt.
		foreach (GameObject g in _windyChimneys) {
			Destroy(g);
		}
		_windyChimneys = new List<GameObject>();
		
		initLevelLayout();
		
		_activeObjective = ObjectiveHandler.activeObjective();
		_activeObjective.resetPlacement();

		centerCamera();
	}	
	
	/// <summary>
	/// Positions and configures the two chimneys. With saved data it copies entries
	/// _currentChimneyIndex and _currentChimneyIndex + 1, so both must exist; without saved data it
	/// creates a chimney at the origin and one random target.
	/// </summary>
	private void initLevelLayout() {
		_landingPlatformReference = _landingPlatform.GetComponent<ChimneyHandler>();
		_targetPlatformReference = _targetPlatform.GetComponent<ChimneyHandler>();
		
		if (_savedChimneys.Count > 0) {
			_landingPlatformReference.type = _savedChimneys[_currentChimneyIndex].type;
		
			// This adds up all savedChimneys-distances until it's at the current step, so we get the absolute distance i.e. total amount from origo
			float totalDistance = 0f;
			// Worked example: distances [0, 6, 7, 5] and index 2 give 0 + 6 = 6 here. Adding 7
			// puts the landing chimney at x 13, and the target lands at 13 + 5 = 18.
			for (int i = 0; i < _currentChimneyIndex; i++) {
				totalDistance += _savedChimneys[i].distance;
			}
		
			_landingPlatform.transform.position = new Vector3(totalDistance + _savedChimneys[_currentChimneyIndex].distance, 
				_savedChimneys[_currentChimneyIndex].yPos, 0f);
			           
			_landingPlatformReference.rarity = _savedChimneys[_currentChimneyIndex].rarity;
			_landingPlatformReference.displayItemIndex = _savedChimneys[_currentChimneyIndex].displayItemIndex;
			_landingPlatformReference.displayItem = _savedChimneys[_currentChimneyIndex].displayItem;
			_landingPlatformReference.chimneyTopType = _savedChimneys[_currentChimneyIndex].chimneyTopType;
			_landingPlatformReference.searched = _savedChimneys[_currentChimneyIndex].searched;
			_landingPlatformReference.collected = _savedChimneys[_currentChimneyIndex].collected;
			_landingPlatformReference.displayPresent = _savedChimneys[_currentChimneyIndex].displayPresent;
			_landingPlatformReference.order = _savedChimneys[_currentChimneyIndex].order;
			_landingPlatformReference.checkPoint = _savedChimneys[_currentChimneyIndex].checkPoint;
		
			_targetPlatformReference.type = _savedChimneys[_currentChimneyIndex + 1].type;
				
			_targetPlatform.transform.position = new Vector3(_landingPlatform.transform.position.x + _savedChimneys[_currentChimneyIndex + 1].distance, 
					_savedChimneys[_currentChimneyIndex + 1].yPos, 0f);
            
			_targetPlatformReference.rarity = _savedChimneys[_currentChimneyIndex + 1].rarity;
			_targetPlatformReference.displayItemIndex = _savedChimneys[_currentChimneyIndex + 1].displayItemIndex;
			_targetPlatformReference.displayItem = _savedChimneys[_currentChimneyIndex + 1].displayItem;
			_targetPlatformReference.chimneyTopType = _savedChimneys[_currentChimneyIndex + 1].chimneyTopType;
			_targetPlatformReference.searched = _savedChimneys[_currentChimneyIndex + 1].searched;
			_targetPlatformReference.collected = _savedChimneys[_currentChimneyIndex + 1].collected;
			_targetPlatformReference.displayPresent = _savedChimneys[_currentChimneyIndex + 1].displayPresent;
			_targetPlatformReference.order = _savedChimneys[_currentChimneyIndex + 1].order;
			_targetPlatformReference.checkPoint = _savedChimneys[_currentChimneyIndex + 1].checkPoint;
			// The target stays disabled until the player lands on it and newPlatform enables it.
			_targetPlatformReference.disabled = true;
			
			// Reset the player's position
			_player.transform.position = _landingPlatformReference.transform.position;
		} else {
			// Get a normalized random value for the distance between the chimneys, always big enough
			_distance = UnityEngine.Random.value * _difficulty + 5.0f;
			// Worked example: difficulty 2.0 and Random.value 0.5 give 6.0; the cap only matters
			// once difficulty exceeds 7. The starting cap is 12, while newPlatform caps later gaps
			// at 11.
			if (_distance > 12.0f) {
				_distance = 12.0f;
			}
		
			_yPos = UnityEngine.Random.value * (_difficulty / 5f) - 0.5f;	// (diff / 5) - 0.5, may possible be in a different altitude
			// Heights start at -0.5 and only rise with difficulty. For example, difficulty 2.0
			// gives -0.5 to -0.1, and reaching the cap of 2 needs difficulty above 12.5.
			if (_yPos > 2f) {
				_yPos = 2f;
			}
		
			// Landing platform stays in (0, 0)
			_landingPlatformReference.distance = 0.0f;
			_landingPlatformReference.yPos = 0.0f;

			// Target platform is the game object that the next platform spawns at
			_targetPlatformReference.distance = _distance;
			_targetPlatformReference.yPos = _yPos;
		
			// First chimney will always be the player's
			_landingPlatformReference.order = 0;

			_targetPlatformReference.order = 1;
			_targetPlatformReference.rarity = "normal";
			_landingPlatform.transform.position = new Vector3(0f,0f,0f);
			// Also seeds _savedTargetPlatformPosition, which newPlatform advances for every
			// chimney generated after this one.
			_targetPlatform.transform.position = _savedTargetPlatformPosition = new Vector3(_distance, _yPos, 0f);
        	// Random visual top variant for each chimney, taken from Random.value times 10,
        	// floored.
        	_landingPlatformReference.chimneyTopType = Mathf.FloorToInt(UnityEngine.Random.value * 10f);
			_targetPlatformReference.chimneyTopType = Mathf.FloorToInt(UnityEngine.Random.value * 10f);	
			_targetPlatformReference.disabled = true;
		}
	}
	
	/// <summary>
	/// Appends a snapshot of the landing chimney for "landing" and of the target chimney for any
	/// other string. Callers must append in order so that the new entry's index matches its order.
	/// </summary>
	private void savePlatform(string type) {
		if (type == "landing") {
			// Fill in landing platforms variables
			SavedChimney obj = new SavedChimney (_landingPlatformReference.type, _landingPlatformReference.distance, 
						_landingPlatformReference.rarity, _landingPlatformReference.displayItemIndex, _landingPlatformReference.displayItem, 
						_landingPlatformReference.searched, _landingPlatformReference.collected, _landingPlatformReference.displayPresent, 
						_landingPlatformReference.order, _landingPlatformReference.undiscovered, _landingPlatformReference.checkPoint, 
						_landingPlatformReference.chimneyTopType, _landingPlatformReference.yPos);
			_savedChimneys.Add(obj);
		} else {
			// Fill in target platform's variables
			SavedChimney obj = new SavedChimney(_targetPlatformReference.type, _targetPlatformReference.distance, 
				_targetPlatformReference.rarity, _targetPlatformReference.displayItemIndex, _targetPlatformReference.displayItem, 
				_targetPlatformReference.searched, _targetPlatformReference.collected, _targetPlatformReference.displayPresent, 
				_targetPlatformReference.order, _targetPlatformReference.undiscovered, _targetPlatformReference.checkPoint, 
				_targetPlatformReference.chimneyTopType, _targetPlatformReference.yPos);
			_savedChimneys.Add(obj);
		}
	}
	
	/// <summary>
	/// order is used directly as the list index, which relies on entry k holding the chimney with
	/// order k. Only the searched and collected flags are refreshed.
	/// </summary>
	private void updateSavedPlatform(int order) {
		_savedChimneys[order].collected = _landingPlatformReference.collected;
		_savedChimneys[order].searched = _landingPlatformReference.searched;
	}
	
	// GameObject go is the platform that the player will land on
	public void newPlatform(GameObject go) {
		// Landing again on the current chimney only restores onLanding; landing on a different
		// chimney counts as a jump.
		if (go != _landingPlatform) {
			_currentChimneyIndex++;
			_numberOfSuccessfulJumps++;
			
			numberOfJumpsTextReference.text = "Jumps: " + _numberOfSuccessfulJumps.ToString();
				
			// A new record is written to local data on every jump that beats it, not only at game
			// over.
			if (_numberOfSuccessfulJumps > Util.jumpHighscore) {
				Util.jumpHighscore = _numberOfSuccessfulJumps;
				LocalData.saveLocalData("jumpHighscore", Util.jumpHighscore);
				highScoreTextReference.text = "Highscore: " + Util.jumpHighscore.ToString();
			}
			
			// Replay branch: while the next chimney already exists in the saved list (index + 1 <
			// Count), the new target is rebuilt from it instead of generated. For example, with 5
			// saved entries, indexes 1 to 3 replay and index 4 falls through to the generating
			// branch.
			if (_currentChimneyIndex < _savedChimneys.Count - 1) {
				foreach (GameObject g in _windyChimneys) {
					Destroy(g);
				}
				_windyChimneys = new List<GameObject>();
				
				_landingPlatformReference.onLanding = false;
				// The old landing chimney is queued rather than destroyed, so it stays visible
				// until the camera has moved past it.
				_chimneysToDelete.Add(_landingPlatform);

				_landingPlatform = _targetPlatform;
				_landingPlatformReference = _landingPlatform.GetComponent("ChimneyHandler") as ChimneyHandler;

				_landingPlatformReference.onLanding = true;
				_landingPlatformReference.disabled = false;
			
				_targetPlatform = Instantiate(chimney) as GameObject;
				_targetPlatformReference = _targetPlatform.GetComponent<ChimneyHandler>();
            
				_targetPlatformReference.type = _savedChimneys[_currentChimneyIndex + 1].type;
				
				_targetPlatform.transform.position = new Vector3(_landingPlatform.transform.position.x + _savedChimneys[_currentChimneyIndex + 1].distance, 
					_savedChimneys[_currentChimneyIndex + 1].yPos, 0f);
            
				_targetPlatformReference.rarity = _savedChimneys[_currentChimneyIndex + 1].rarity;
				_targetPlatformReference.displayItemIndex = _savedChimneys[_currentChimneyIndex + 1].displayItemIndex;
				_targetPlatformReference.displayItem = _savedChimneys[_currentChimneyIndex + 1].displayItem;
				_targetPlatformReference.order = _savedChimneys[_currentChimneyIndex + 1].order;
				_targetPlatformReference.undiscovered = _savedChimneys[_currentChimneyIndex + 1].undiscovered;
				_targetPlatformReference.chimneyTopType = _savedChimneys[_currentChimneyIndex + 1].chimneyTopType;
				_targetPlatformReference.searched = _savedChimneys[_currentChimneyIndex + 1].searched;
				_targetPlatformReference.collected = _savedChimneys[_currentChimneyIndex + 1].collected;
				_targetPlatformReference.displayPresent = _savedChimneys[_currentChimneyIndex + 1].displayPresent;
				_targetPlatformReference.checkPoint = _savedChimneys[_currentChimneyIndex + 1].checkPoint;
			} else {
				foreach (GameObject g in _windyChimneys) {
					Destroy(g);
				}
				_windyChimneys = new List<GameObject>();

				_landingPlatformReference.disabled = true;
				_landingPlatformReference.onLanding = false; //also done in chimneyHandler.cs but need to be here for decreasing artefacts due to lag

				// The chimney just left has order _currentChimneyIndex - 1 and is missing from the
				// list only when the index exceeds Count. For example, with nothing saved, the
				// first jump gives 1 > 0 and saves order 0; after a replay, entries already saved
				// are skipped.
				if (_currentChimneyIndex > _savedChimneys.Count) {
					savePlatform("landing");
				}
				
				_chimneysToDelete.Add(_landingPlatform);

				_landingPlatform = _targetPlatform;
				_landingPlatformReference = _landingPlatform.GetComponent("ChimneyHandler") as ChimneyHandler;

				_landingPlatformReference.disabled = false;
				_landingPlatformReference.onLanding = true;
				
				// Checkpoints move the respawn point only in this branch, that is, when reached on
				// a newly generated stretch.
				if (_landingPlatformReference.checkPoint) {
					_respawnIndex = _currentChimneyIndex;
				}

				_targetPlatform = Instantiate(chimney) as GameObject;
			
				// Death mode raises difficulty about seven times faster per jump (0.5 against
				// 0.075).
				if (_deathMode) {
					_difficulty += 0.5f;
				} else {
					_difficulty += 0.075f;
				}
			
				// Get a normalized random value for the distance between the chimneys
				_distance = UnityEngine.Random.value * _difficulty + 5.0f;
				// Later gaps are capped at 11. For example, difficulty 3.0 and Random.value 0.8
				// give 5 + 2.4 = 7.4, which also triggers a windy chimney below.
				if(_distance > 11.0f) {
					_distance = 11.0f;
				}

            	_yPos = UnityEngine.Random.value * (_difficulty / 5.0f) - 0.5f;
				if(_yPos > 2.0f) {
					_yPos = 2.0f;
				}

				// Gaps accumulate: a chimney at x 20 and a gap of 7.4 put the new one at x 27.4.
				_savedTargetPlatformPosition.x += _distance;
				_savedTargetPlatformPosition.y = _yPos;
			
				_targetPlatform.transform.position = _savedTargetPlatformPosition;
			
				_targetPlatformReference = _targetPlatform.GetComponent("ChimneyHandler") as ChimneyHandler;
				_targetPlatformReference.distance = _distance;	
				_targetPlatformReference.yPos = _yPos;
				// Generated orders follow the jump index, which keeps each order equal to its
				// saved-list position as chimneys are appended.
				_targetPlatformReference.order = _currentChimneyIndex + 1;
				_targetPlatformReference.disabled = true;
            	_targetPlatformReference.chimneyTopType = Mathf.FloorToInt(UnityEngine.Random.value * 10f);
			
				// With objectives off, the target created at indexes 5, 10 and so on (orders 6,
				// 11, ...) becomes a checkpoint.
				if (_disableObjectives && _currentChimneyIndex % 5 == 0) {
					_targetPlatformReference.checkPoint = true;
				}
			
				spawnElf();
				
				// An elf that is not yet catchable follows the player forward to the new target.
				if (_elfActive && !_elfReference.catchable) {
					_elfReference.jumpToNextPlatform(_landingPlatform, _targetPlatform);
				}
			
				// Hardcoded for now, >7.0f distances get a wind-ish chimney
				if (_distance > 7.0f) {
					// Placed halfway across the gap: a target at x 27.4 with a gap of 7.4 gives x
					// 23.7. Its height is then overwritten by centerCamera.
					GameObject g = Instantiate(windyChimney) as GameObject;
					g.transform.position = new Vector3(_savedTargetPlatformPosition.x - _distance / 2, 
						_savedTargetPlatformPosition.y, _savedTargetPlatformPosition.z);
					_windyChimneys.Add(g);
				}
			
				// Checked against the chimney just landed on, so a type 8 objective completes when
				// the player reaches the type 8 chimney that was created earlier as a target.
				if (_landingPlatformReference.type == 8 && !_disableObjectives && _activeObjective.type == 8) {
					ObjectiveHandler.objectiveComplete();
					
					// Below 24, the next objective becomes active and an area is flagged as
					// unlocked. Either way, objectives stop and death mode begins.
					if (Util.currentObjective < 24) {
						_activeObjective = ObjectiveHandler.activeObjective();
						Util.areaUnlocked = true;
					}
					
					_disableObjectives	= true;
					// Enable Death-mode, make background red and lock jump counter to one life
					enableDeathMode();
				}
				
				// Objective chimney: placed as the target when the jump count reaches the
				// objective's placement. Types other than 6 and 8 keep the default chimney type
				// but still get the "objective" rarity and a checkpoint.
				if (_numberOfSuccessfulJumps == _activeObjective.placement && !_disableObjectives) {
					string rarity = "objective";
					switch(_activeObjective.type) {
						case 6:
							_targetPlatformReference.type = 6;
							
							// Find an item to put in the chimney
							_activeObjective.findUndiscoveredItem();
							
							// Copies the chosen item index into the next objective as well.
							ObjectiveHandler.nextObjective().itemIndex = _activeObjective.itemIndex;
						
							Tuple<Sprite, int> displayItem = Item.getDisplayItem(Item.getRarity(_activeObjective.itemIndex), Item.getSpriteIndex(_activeObjective.itemIndex), true);
							_targetPlatformReference.displayItem = displayItem.First;
							_targetPlatformReference.displayItemIndex = _activeObjective.itemIndex;
						
							rarity = Item.getRarity(_activeObjective.itemIndex);
						
							break;
						case 8:
							_targetPlatformReference.type = 8;
							break;
					}

					_targetPlatformReference.rarity = rarity;
					_targetPlatformReference.checkPoint = true;
				} else {
					// Regular chimney: 70% of rolls give a plain chimney (type 0); otherwise it is
					// a present chimney whose rarity band is picked from the same random value.
					float rand = UnityEngine.Random.value;
					if (rand < 0.7) {
						string rarity = "normal";
						_targetPlatformReference.type = 0;
						_targetPlatformReference.rarity = rarity;
					} else {
						// At an event location the rarity is forced by event type: 0.71 gives
						// brown, 0.83 grey, 0.96 silver and 0.99 gold. Other types keep the rolled
						// value, so for example type 2 always yields silver.
						if (_bonusObjectivesEnabled) {
							switch (Util.eventLocationType) {
								case 0:
							       	rand = 0.71f;			
							       	break;
								case 1:
									rand = 0.83f; 
									break;
								case 2:
									rand = 0.96f;
									break;
								case 3:
									rand = 0.99f;
									break;
							}
						}
					
						if (rand >= 0.7) {
							_targetPlatformReference.type = 1;
						
							string rarity = "";
							Tuple<Sprite, int> displayItem;
							if (rand >= 0.7 && rand < 0.825) {	// Brown: 12.5%
								// Random.Range with ints excludes the upper bound, so the index is
								// a valid position in that rarity's sprite list.
								int index = UnityEngine.Random.Range(0, Util.sprites_assets[0].Value.Count);
								displayItem = Item.getDisplayItem(Item.RARITY_BROWN, index, true);
								rarity = Item.RARITY_BROWN;			
							} else if (rand >= 0.825 && rand < 0.95) {	// Grey: 12.5%
								int index = UnityEngine.Random.Range(0, Util.sprites_assets[1].Value.Count);
								displayItem = Item.getDisplayItem(Item.RARITY_GREY, index, true);
								rarity = Item.RARITY_GREY;
							} else if (rand >= 0.95 && rand < 0.985) {	// Silver: 3.5%
								int index = UnityEngine.Random.Range(0, Util.sprites_assets[2].Value.Count);
								displayItem = Item.getDisplayItem(Item.RARITY_SILVER, index, true);
								rarity = Item.RARITY_SILVER;
							} else {	// Gold: 1.5%
								int index = UnityEngine.Random.Range(0, Util.sprites_assets[3].Value.Count);
								displayItem = Item.getDisplayItem(Item.RARITY_GOLD, index, true);
								rarity = Item.RARITY_GOLD;
							}							
							
							_targetPlatformReference.displayItem = displayItem.First;
							// The stored index is getDisplayItem's second value, not the random
							// index picked above.
							_targetPlatformReference.displayItemIndex = displayItem.Second;
							_targetPlatformReference.rarity = rarity;
						}
					} // else normal
				} // End of float check
			}
			// Runs for both replayed and generated targets, tweening the camera to the new gap.
			centerCamera();
		} else {
			_landingPlatformReference.onLanding = true;
		}
	}
	
	// Death mode: background changes and no lives remain
	private void enableDeathMode() {
		_deathMode = true;
		_backgroundScriptReference.deathModeOn();
		_livesRemaining = 0;
		livesText.text = _livesRemaining.ToString();
		// Icons 0 and 1 are swapped, so livesRemainingIcon needs at least two entries.
		livesRemainingIcon[0].enabled = false;
		livesRemainingIcon[1].enabled = true;
	}
	
	/// <summary>
	/// Tweens the camera container to the middle of the current gap and scales it with the gap;
	/// Update turns that scale into the orthographic size. For a gap of 8 starting at x 20, this
	/// gives x 24, y 8^0.6 - 2.5 ≈ 0.98 and scale 4.8, and windy chimneys move to -2 + 8^-0.25 ≈
	/// -1.41.
	/// </summary>
	private void centerCamera() {
		Vector3 cameraTargetPosition = _targetPlatform.transform.position;
		float newDistance = cameraTargetPosition.x - _landingPlatform.transform.position.x;
		float xPos = (_landingPlatform.transform.position.x + (newDistance) / 2);
		float newY = -2.5f + Mathf.Pow(Mathf.Sqrt(newDistance), 1.2f);
		float windyYLocation = -2.0f + Mathf.Pow(Mathf.Sqrt(newDistance), -0.5f);
		foreach (GameObject g in _windyChimneys) {
			g.transform.position = new Vector3(g.transform.position.x, windyYLocation, g.transform.position.z);
		}
		// Stored before the tween starts, so the first updateCameraPosition delta is measured from
		// here.
		_savedCameraPosition = cameraContainer.transform.position;
		// Each tween step calls updateCameraPosition, which scrolls the background and clears
		// chimneys left behind.
		iTween.MoveTo(cameraContainer, iTween.Hash("position", new Vector3(xPos, newY, cameraMinDistance), 
				"time", 2f, "onupdatetarget", this.gameObject, "onupdate", "updateCameraPosition"));
		float newScale = (newDistance * 1.2f) / 2f;
		iTween.ScaleTo(cameraContainer, iTween.Hash("scale", new Vector3(newScale, newScale, newScale / 2.0f)));
		GameObject cont = _landingPlatform.transform.Find("PresentContainer").gameObject;
		
		// Presents grow with the zoom. A scale above 5 (gap above about 8.3) doubles the prefab
		// size, a scale above 4 (gap above about 6.7) uses 1.5 times, and smaller gaps leave the
		// present as it is.
		if (newScale > 5f) {
			// Scaled from the prefab's present container, so a second call on the same chimney
			// sets the same scale.
			cont.transform.localScale = _presentToScaleReference.transform.localScale * 2.0f;
		} else if (newScale <= 5f && newScale > 4f) {
			cont.transform.localScale = _presentToScaleReference.transform.localScale * 1.5f;
		}
	}
	
	/// <summary>
	/// Called on every MoveTo step. It passes only the movement since the previous step to the
	/// background, then stores the current position for the next step.
	/// </summary>
	private void updateCameraPosition() {
		Vector3 posDelta = cameraContainer.transform.position - _savedCameraPosition;
		if (_chimneysToDelete.Count > 0) {
			// Left chimneys are destroyed once the camera center is more than 2.5 units ahead of
			// the landing chimney, for example with the landing at x 20 and the camera at x 22.6.
			if (cameraContainer.transform.position.x - _landingPlatform.transform.position.x > 2.5f) {
				foreach (GameObject g in _chimneysToDelete) {
					Destroy(g);
				}
				_chimneysToDelete = new List<GameObject>();
			}
		}
		_backgroundScriptReference.updateBackground(posDelta);
		_savedCameraPosition = cameraContainer.transform.position;
	}
	
	/// <summary>
	/// At most one elf exists. With none active there is a 5% chance per generated chimney, raised
	/// to about 45% at an event location of type 4, since 0.4 is added to the roll.
	/// </summary>
	private void spawnElf() {
		if (_elfActive == false) {
			float rand = UnityEngine.Random.value;
			if (_bonusObjectivesEnabled && Util.eventLocationType == 4) {
				rand += 0.4f;
			}
			
			if (rand > 0.95) {
				_elfActive = true;
				_elf = Instantiate(elf) as GameObject;
				_elf.transform.position = _targetPlatform.transform.position;
				_elfReference = _elf.GetComponent<ElfHandler>();
				// Gives 3 to 5 jumps for ordinary rolls; for example, Random.value 0.5 gives
				// floor(4.5) = 4.
				_elfReference.jumpsRemaining = Mathf.FloorToInt(3f + UnityEngine.Random.value * 3f);
			}
		}
	}
	
	/// <summary>
	/// Also called on every respawn, whether or not an elf exists.
	/// </summary>
	public void removeElf() {
		Destroy(_elf);
		_elfReference = null;
		_elfActive = false;
	}
	
	private void revealRandomItem() {
		_landingPlatformReference.playPresentAnimation();
	}
	
	/// <summary>
	/// Uses _currentPlatform and _currentItem, which Update sets when the present is opened.
	/// </summary>
	public void presentAnimationComplete() {
		GameObject item = _currentPlatform.transform.Find("PresentContainer/PopupItem/PopupItemAnimation").gameObject;
		item.GetComponent<SpriteRenderer>().sprite = _currentItem;
		item.animation.Play("RevealItemAnim");
		_currentPlatform.GetComponent<ChimneyHandler>().displayItemAmounts();
		_landingPlatformReference.displayPresent = false;
	}
	
	public void popupAnimationComplete() {
		_currentPlatform.GetComponent<ChimneyHandler>().hideItemAmounts();
	}
	
	/// <summary>
	/// Runs every frame. A fall below y -10 costs a life. With lives left, the unsaved chimneys of
	/// the current pair are appended, all chimneys and the player are destroyed, and spawn rebuilds
	/// from _respawnIndex. Below zero, the coins are settled and the scene ends.
	/// </summary>
	private void checkForCharacterDeath() {
		if (_playerControlsReference.rigidbody.position.y < -10f) {
			_livesRemaining--;
			if (_livesRemaining < 0) {
				if (_deathValuesUpdate) {
					_deathValuesUpdate = false;
					CoinManager.updateCoinAmount();
					GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(6);
				}
			} else {
				if (_deathValuesUpdate) {
					livesText.text = "x" + _livesRemaining.ToString();
				}
				
				bool found_lp = false;
				bool found_tp = false;
				
				// The reference for savedChimneys clear any object-transforms on respawn
				foreach (SavedChimney s in _savedChimneys) {
					// Matching by order avoids duplicates. For example, with orders 0 to 2 saved,
					// a landing of order 3 and a target of order 4 are appended in that order,
					// making 5 entries.
					if (s.order == _landingPlatformReference.order) {
						found_lp = true;
					}
					if (s.order == _targetPlatformReference.order) {
						found_tp = true;
					}
				}
				if (!found_lp) {
					savePlatform("landing");
				}
				if (!found_tp) {
					savePlatform("target");
				}
			
				// The pair is destroyed immediately, together with any chimneys still waiting for
				// the camera, because spawn instantiates a new pair.
				_chimneysToDelete.Add(_landingPlatform);
				_chimneysToDelete.Add(_targetPlatform);
			
				foreach (GameObject g in _chimneysToDelete) {
					Destroy(g);
				}
				_chimneysToDelete = new List<GameObject>();
			
				Destroy(_player);
			
				removeElf();
			
				// A new spawn will happen on respawn
				spawn();
			}
		}
	}
	
	// Animates a +x popup on the coin
	public void beginMoneyAnimation() {
		// Alpha 0.8 shows the popup; endMoneyAnimation sets alpha to 0 to hide it again.
		GameObject.Find("CoinsContainer/MoneyPopup").gameObject.GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, 0.8f);
	}
	
	public void endMoneyAnimation() {
		GameObject.Find("CoinsContainer/MoneyPopup").gameObject.GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, 0);
	}

	/// <summary>
	/// On mouse release over a chimney, awards coins by the landing chimney's rarity and marks it
	/// searched, which enables the present check in Update.
	/// </summary>
	private void chimneyHoverAndClickCheck() {
		if (ChimneyHover.chimney_hovering && Input.GetMouseButtonUp(0)) {
			ChimneyHover.chimney_hovering = false;
			
			GameObject popup = GameObject.Find("CoinsContainer/MoneyPopup").gameObject;
					
			// Ranges after rounding up: normal 3 to 6, brown and grey 3 to 11, silver 6 to 18,
			// gold 12 to 36. For example, silver with Random.value 0.25 gives ceil(9) = 9. Any
			// other rarity, such as "objective", keeps the previous _coinAmount.
			switch(_landingPlatformReference.rarity) {
				case "normal":	_coinAmount = Mathf.CeilToInt(3f + UnityEngine.Random.value * 3f);
					break;
				case "brown":	_coinAmount = Mathf.CeilToInt(3f + UnityEngine.Random.value * 8f);
					break;
				case "grey":	_coinAmount = Mathf.CeilToInt(3f + UnityEngine.Random.value * 8f);
					break;
				case "silver":	_coinAmount = Mathf.CeilToInt(6f + UnityEngine.Random.value * 12f);
					break;
				case "gold":	_coinAmount = Mathf.CeilToInt(12f + UnityEngine.Random.value * 24f);
					break;
			}

			// Update money amount on the popup
			
			popup.GetComponent<TextMesh>().text = "+" + _coinAmount.ToString();
			popup.animation.Play("MoneyPopup");
			
			CoinManager.addCoins(_coinAmount);
			
			// The particles move to the chimney's MoneyLocation child before playing.
			coinParticlesReference.transform.position = _landingPlatform.transform.FindChild("MoneyLocation").gameObject.transform.position;
			coinParticlesReference.GetComponent<CoinsParticleScript>().playCoinParticleScript(_coinAmount);
			
			// The label is refreshed from Util.coins after the coins are added.
			coinsTextReference.text = Util.coins.ToString();
			
			// Setting displayPresent here lets Update open the present on a click for type 1 and 6
			// chimneys.
			_landingPlatformReference.disabled = true;
			_landingPlatformReference.searched = true;
			_landingPlatformReference.displayPresent = true;
			
			// Only chimneys already in the saved list have entries to update. Later chimneys are
			// saved when they are passed or on death.
			if (_currentChimneyIndex < _savedChimneys.Count) {
				updateSavedPlatform(_landingPlatformReference.order);
			}

			// Played 3 units in front of the main camera in z.
			AudioSource.PlayClipAtPoint(chimneySearchSound.clip, 
					new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 
					Camera.main.transform.position.z + 3f));
		}
	}
	
	/// <summary>
	/// Each frame runs the fall check first, then the chimney click, then the camera zoom, the elf
	/// catch and present opening.
	/// </summary>
	private void Update() {
		checkForCharacterDeath();
		chimneyHoverAndClickCheck();
		// The orthographic size follows the container's x scale, so the ScaleTo tween in
		// centerCamera drives the zoom; for example, a gap of 8 ends at size 4.8.
		_cameraRef.orthographicSize = cameraContainer.transform.localScale.x;
		
		// The elf can be caught only while it targets the chimney the player stands on.
		if (_elfActive && _elfReference.catchable && _elfReference.hovering && 
				_landingPlatform == _elfReference.targetChimney && Input.GetMouseButtonUp(0)) {
			_elfReference.caught();
		}
		
		// If present is not collected, mouse button click will open it
		if(_landingPlatformReference.displayPresent)
		{
			// Only chimneys given a present item (type 1) or an objective item (type 6) hold an
			// item to open.
			if (_landingPlatformReference.type == 1 || _landingPlatformReference.type == 6)
			{
				if (Input.GetMouseButtonUp(0) && PresentHover.present_hovering)
				{			
					AudioSource.PlayClipAtPoint(openPresentSound.clip, new Vector3(Camera.main.transform.position.x, 
						Camera.main.transform.position.y, Camera.main.transform.position.z + 3f));
			
					Util.itemsToStore.Add(_landingPlatformReference.displayItemIndex);
					AlmanacManager.itemAdded(_landingPlatformReference.displayItemIndex);
				
					// Item and platform are kept for presentAnimationComplete, which reads them
					// when called.
					_currentItem = _landingPlatformReference.displayItem;
					_landingPlatformReference.collected = true;
					

					_currentPlatform = _landingPlatform;
				
					revealRandomItem();
				
					if (_landingPlatformReference.type == 6) {
						ObjectiveHandler.objectiveComplete();
						_activeObjective = ObjectiveHandler.activeObjective();
						// The next objective's placement is shifted by the current jump count, so
						// it counts from now; for example, a placement of 10 after 14 jumps
						// becomes 24.
						_activeObjective.placement += _numberOfSuccessfulJumps;
					}
			
					_landingPlatformReference.disabled = true;
					PresentHover.present_hovering = false;
			
					if (_currentChimneyIndex < _savedChimneys.Count) {
						updateSavedPlatform(_landingPlatformReference.order);
					}
				} // Mouse up
			} // if chimney type == item || == award item
		} // If display present
	} // end of update
}
