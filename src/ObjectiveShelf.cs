/*
 * Slide-out shelf showing the active objective and, when an event is set, a bonus line naming the
 * event's gifts or elves and its district. Clicking the shelf button toggles the shelf, and while
 * it is out it counts frames and slides back in after 200. Update moves the shelf toward the in
 * marker or the out marker every frame. updateObjectiveShelf refreshes both texts and pushes the
 * shelf out.
 */
using UnityEngine;

public class ObjectiveShelf : MonoBehaviour {
	public GameObject objectiveShelfButtonReference;
	public GameObject objectiveTextMeshReference;
    public GameObject bonusObjectiveTextMeshReference;
	public GameObject objectiveShelfReference;
	public GameObject objectiveMarkerInReference;
	public GameObject objectiveMarkerOutReference;
	public Camera mainCamera;
	public AudioSource UIClickSound;	
	
	private TextMesh _objectiveTextMesh;
    private TextMesh _bonusObjectiveTextMesh;
	private bool _shelfOut;	
	private int _shelfOutCount = 0;
	
	// Use this for initialization
	void Start () {		
		_objectiveTextMesh = objectiveTextMeshReference.GetComponent<TextMesh>();
		_objectiveTextMesh.text = ObjectiveHandler.activeObjective().description;
        _bonusObjectiveTextMesh = bonusObjectiveTextMeshReference.GetComponent<TextMesh>();
        getBonusObjectiveText();
	}
	
	void slideShelf() {
		_shelfOut = !_shelfOut;
		// Resetting the counter gives each slide-out the full 200 frames.
		_shelfOutCount = 0;
	}

    void getBonusObjectiveText()
    {
        // -1 means no event. Type values 0 to 4 and location values 0 to 6 map to words, and any
        // other value leaves an empty string in the sentence.
        if (Util.eventLocationType != -1)
        {
            string location = string.Empty;
            string eventType = string.Empty;
            switch (Util.eventLocationType)
            {
                case 0:
                    eventType = "brown gifts";
                    break;
                case 1:
                    eventType = "grey gifts";
                    break;
                case 2:
                    eventType = "silver gifts";
                    break;
                case 3:
                    eventType = "gold gifts";
                    break;
                case 4:
                    eventType = "pesky elves";
                    break;
            }

            switch (Util.eventLocation)
            {
                case 0:
                    location = "Tothill";
                    break;
                case 1:
                    location = "Tottenham";
                    break;
                case 2:
                    location = "Hoxton West";
                    break;
                case 3:
                    location = "Hoxton East";
                    break;
                case 4:
                    location = "Stepney";
                    break;
                case 5:
                    location = "Lock";
                    break;
                case 6:
                    location = "Radrif Fields";
                    break;
            }

            // Checked because the bonus mesh reference may be unset or destroyed.
            if (_bonusObjectiveTextMesh)
            {
                _bonusObjectiveTextMesh.text = "There appears to be lots of " + eventType + " in " + location;
            }
        }
    }

	void Update () {      
		if(Input.GetMouseButtonDown(0)) {
			Ray rayRef = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinf;
			if (Physics.Raycast(rayRef, out hitinf)) {
				if(hitinf.transform.name.Equals(objectiveShelfButtonReference.transform.name)) {
					slideShelf();
					AudioSource.PlayClipAtPoint(UIClickSound.clip, 
                        new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3f ));
				}
			}
		}
		
		if(_shelfOut) {
			_shelfOutCount++;
			// On the 201st frame out, slideShelf toggles the shelf back in.
			if(_shelfOutCount > 200) {
				slideShelf();
			}
			// The shelf moves 0.15 units per frame, so its speed depends on the frame rate.
			objectiveShelfReference.transform.position = Vector3.MoveTowards(objectiveShelfReference.transform.position, 
                objectiveMarkerOutReference.transform.position, 0.005f * 30);
		}
		else {
			objectiveShelfReference.transform.position = Vector3.MoveTowards(objectiveShelfReference.transform.position, 
                objectiveMarkerInReference.transform.position, 0.005f * 30);
		}
	}

    public void updateObjectiveShelf()
    {
        // The mesh is fetched here as well in case this runs before Start has assigned it.
        if (!_objectiveTextMesh)
        {
            _objectiveTextMesh = objectiveTextMeshReference.GetComponent<TextMesh>();
        }

        if (Util.currentObjective < 24)
        {
            _objectiveTextMesh.text = ObjectiveHandler.activeObjective().description;
        }
        else
        {
            _objectiveTextMesh.text = "Objectives Completed!";
        }

        getBonusObjectiveText();
        // Clearing the flag before the toggle always slides the shelf out with a fresh counter,
        // whether or not it was already out.
        _shelfOut = false;
        slideShelf();
    }
}
