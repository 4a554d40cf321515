/*
 * Each frame, turns this object toward the mouse and limits its z rotation to the arc from 295
 * through 0 to 65 degrees; updateArrowSize scales it uniformly.
 */
using UnityEngine;

public class ArrowRotation : MonoBehaviour {

    private Vector3 mousePosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z - Camera.main.transform.position.z));

        // Atan2 gives the angle to the cursor, and subtracting 90 makes the object's local up axis
        // face it.
        transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(mousePosition.y - transform.position.y, mousePosition.x - transform.position.x) * Mathf.Rad2Deg - 90);

        // Angles in the blocked band snap to the nearer limit: 100 becomes 65, and 200 becomes
        // 295.
        if(transform.eulerAngles.z < 295 && transform.eulerAngles.z > 65) {
            if ((transform.eulerAngles.z - 180) < 0)
                transform.eulerAngles = new Vector3(0f, 0f, 65f);
            else
               transform.eulerAngles = new Vector3(0f, 0f, 295f);
        }
    }

    public void updateArrowSize(float scale){
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
