/*
 * Runs the world map. On start it unlocks areas according to the active objective's id, possibly
 * rolls a new bonus objective and shows its marker. Every frame it tracks which unlocked area is
 * under the mouse: entering an area plays a sound and shows its medal count, and a click stores
 * the area index in Util.location and loads scene 2. Each area needs at least two SpriteRenderers
 * in its hierarchy: the first is shown once the area is unlocked, and the second while it is
 * hovered.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapScript : MonoBehaviour {

	public List<Sprite> presents;
	
	public List<GameObject> mapAreas;
	/// <summary>
	/// 1 for unlocked and 0 for locked, one entry per area in mapAreas order.
	/// </summary>
	private List<int> _mapAreaStatus;
	/// <summary>
	/// -1 when no unlocked area is hovered; comparing against it lets the hover sound play only on
	/// entering an area.
	/// </summary>
	private int _currentMapSelection = -1;
	/// <summary>
	/// Set while an area is hovered, so the next frame hides every hover renderer before re-showing
	/// the one still under the cursor.
	/// </summary>
	private bool _mapSelectionChange;
	
	public List<GameObject> bonusObjectiveLocations;
	
	public Sprite elfHeadSprite;
	
	public AudioSource mapHoverSound;
	
	public SpriteRenderer[] objectiveMedals;
	public TextMesh medalsText, totalMedalsText;
	
	void Start () {
		
		float ran = Random.value;
		
		if (ran > 0.5f) Util.cold = true; else Util.cold = false;
		
		if (Util.cold) Util.cold = false; else Util.cold = true;
		
		fillMapAreaStatus();
		
		// An active objective id of 9 shows 6/21; currentObjective 24 overrides this with 21/21.
		totalMedalsText.text = (ObjectiveHandler.activeObjective().id - 3) + "/21";
		
		if (Util.currentObjective == 24) totalMedalsText.text = "21/21";
	
	}
	
	private void fillMapAreaStatus () {
		
		_mapAreaStatus = new List<int>();
		_mapAreaStatus.Add(1); // The village is always unlocked so show it
		_mapAreaStatus.Add(0);
		_mapAreaStatus.Add(0);
		_mapAreaStatus.Add(0);
		_mapAreaStatus.Add(0);
		_mapAreaStatus.Add(0);
        _mapAreaStatus.Add(0);
		
		//Look at which objective the player is on and see if the gray area should be displayed or not
		SpriteRenderer[] sp = mapAreas[0].GetComponentsInChildren<SpriteRenderer>();
		sp[0].enabled = true;
		
		// Area i opens once the id reaches 3 + 3i, so area 1 opens at 6 and area 6 at 21.
		for (int i = 1; i < 7; i++) {
			if (ObjectiveHandler.activeObjective().id >= 3 + i * 3) {
				_mapAreaStatus[i] = 1;
				
				sp = mapAreas[i].GetComponentsInChildren<SpriteRenderer>();
				sp[0].enabled = true;
			}
		}
		
		newBonusObjective();
		
		displayCurrentBonusObjective();
		
	}
	
	private void displayCurrentBonusObjective () {
		//We need to clear previous stuff first!
		for (int i = 0; i < bonusObjectiveLocations.Count; i++) {
			
			// Every marker is hidden first, and only the one at Util.eventLocation is shown again.
			bonusObjectiveLocations[i].gameObject.GetComponent<SpriteRenderer>().enabled = false;
			
			if (i == Util.eventLocation) {
				bonusObjectiveLocations[i].gameObject.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
				
		// Types 0 to 3 take the matching present sprite and type 4 the elf head; any other value
		// leaves the marker's sprite unchanged.
		switch (Util.eventLocationType) {
			case 0: bonusObjectiveLocations[Util.eventLocation].gameObject.GetComponent<SpriteRenderer>().sprite = presents[0]; break;
			case 1: bonusObjectiveLocations[Util.eventLocation].gameObject.GetComponent<SpriteRenderer>().sprite = presents[1]; break;
			case 2: bonusObjectiveLocations[Util.eventLocation].gameObject.GetComponent<SpriteRenderer>().sprite = presents[2]; break;
			case 3: bonusObjectiveLocations[Util.eventLocation].gameObject.GetComponent<SpriteRenderer>().sprite = presents[3]; break;
			case 4: bonusObjectiveLocations[Util.eventLocation].gameObject.GetComponent<SpriteRenderer>().sprite = elfHeadSprite; break;
		}
	}
	
	public void newBonusObjective () {
		Util.areaUnlocked = false;
		
		// For example, id 15 gives (15 - 3) / 4 = 3. Below id 11 the result is at most 1, so
		// nothing is rolled and the previously loaded location and type stay in effect.
		int tmp = Mathf.FloorToInt((ObjectiveHandler.activeObjective().id - 3) / 4);
		
		if (tmp > 1) {
			float r = Random.value;
			
			// The same random value picks both location and type. With tmp 3, the location is 0
			// for r below 0.5 and 1 otherwise, so r = 0.7 gives location 1 and type 3.
			Util.eventLocation = Mathf.FloorToInt(r * (tmp - 1));

			if (r < 0.2f) {  Util.eventLocationType = 0; }
			else if (r >= 0.2f && r < 0.4f) { Util.eventLocationType = 1; }
			else if (r >= 0.4f && r < 0.6f) { Util.eventLocationType = 2; }
			else if (r >= 0.6f && r < 0.8f) { Util.eventLocationType = 3; }
			else { Util.eventLocationType = 4; }
			
			LocalData.saveLocalData("bonusObjectiveLocation", Util.eventLocation);
			LocalData.saveLocalData("bonusObjectiveType", Util.eventLocationType);
		}
	}
	
	void Update () {
		
		if (_mapSelectionChange) {
			_mapSelectionChange = false;
			
			foreach (GameObject go in mapAreas) {
				SpriteRenderer[] spriteRenderers = go.GetComponentsInChildren<SpriteRenderer>();
				spriteRenderers[1].enabled = false;
				
			}
		}
	
		// A zero-length ray at the cursor's world point returns the 2D collider under the mouse,
		// if any.
		RaycastHit2D r2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
	
	    if (r2D) {
			
			for (int i = 0; i < mapAreas.Count; i++) {
	
				if (r2D.transform.name.Equals(mapAreas[i].transform.name)) {
					
					if (_mapAreaStatus[i] == 1) {
						
						//Play sound if coming from NULL or from some other index
						if (_currentMapSelection != i) {
							
							AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,
								Camera.main.transform.position.z + 4.0f));
							_currentMapSelection = i;
							
							int numberOfDiscoveredObjectives = 0;
							
							// Area i shows all 3 medals once the id reaches 3i + 6; otherwise it
							// shows (id - 3) % 3, so area 2 with id 10 shows 1.
							if (ObjectiveHandler.activeObjective().id >= (i+1) * 3 + 3) {
								numberOfDiscoveredObjectives = 3;
							}
							else {
								numberOfDiscoveredObjectives = (ObjectiveHandler.activeObjective().id - 3) % 3;
								if (Util.currentObjective == 24) numberOfDiscoveredObjectives = 3;
							}
							
							for (int j = 0; j < 3; j++) {
								objectiveMedals[j].enabled = false;
							}
							
							for (int j = 0; j < numberOfDiscoveredObjectives; j++) {
								objectiveMedals[j].enabled = true;
							}
							
							medalsText.text = numberOfDiscoveredObjectives + "/3";
						}
						
						_mapSelectionChange = true;
						SpriteRenderer[] spriteRenderers = mapAreas[i].GetComponentsInChildren<SpriteRenderer>();
						spriteRenderers[1].enabled = true;
	
						if (Input.GetMouseButtonDown(0)) {
							Util.location = i;
							Application.LoadLevel(2);
						}
						
						// Stops the search once an unlocked area matches.
						break;
					}
					else {
						// A locked area under the cursor resets the selection and medals just as
						// an empty hit does, so moving on to an unlocked area plays the sound
						// again.
						_currentMapSelection = -1;
					
						for (int j = 0; j < 3; j++) {
							objectiveMedals[j].enabled = false;
						}
						
						medalsText.text = "0/3";
					}
				}
			}
		}
		else {
			_currentMapSelection = -1;
			
			for (int j = 0; j < 3; j++) {
				objectiveMedals[j].enabled = false;
			}
			
			medalsText.text = "0/3";
		}
	}
}
