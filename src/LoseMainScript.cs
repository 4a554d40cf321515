/*
 * Shows the day reached and the survival highscore. After a delay it fades in the restart text,
 * and a click then wipes all saved data and loads scene 0.
 */
using UnityEngine;

public class LoseMainScript : MonoBehaviour {

	public TextMesh currentDayText, survivalHighscoreText, restartText;
	
	private int _count;
	private float _restartCount;
	
	void Start () {
	
		currentDayText.text = "Day: " + Util.currentDay;
	    survivalHighscoreText.text = "Survival Highscore: " + Util.survivalHighscore;
	
	}
	
	void Update () {
	
		// _count rises once per frame, so this branch starts after 300 frames; the alpha then
		// climbs 0.01 per frame until it passes 1.
		if (_count >= 300) {
	
			if (_restartCount <= 1.0f) {
				_restartCount += 0.01f;
	            restartText.color = new Color(1.0f, 1.0f, 1.0f, _restartCount);
			}
	        
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
		    if (hit && hit.transform.name.Equals(this.gameObject.transform.name) && Input.GetMouseButtonUp(0)) {
				LocalData.deleteEverything();
				// Set after the wipe so that LoadingMain, seeing a positive value, writes it back
				// into storage.
				Util.firstTime = 2;
				Application.LoadLevel(0);
			}
		}
		else {
			_count++;
		}
	
	}
}
