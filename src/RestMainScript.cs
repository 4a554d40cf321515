/*
 * Shows a rest screen with the day, the survival highscore and the rent, food and warmth gauges,
 * then moves to another scene after a fixed number of frames. Start may reset the stats held in
 * Util and save them through LocalData. needHover and needUnHover drive a tooltip that explains
 * each need.
 */
using UnityEngine;
using System;

public class RestMainScript : MonoBehaviour {
	public string[] needsTexts;
	public SpriteRenderer[] needsRenderers;
	public TextMesh[] needsText;
	public SpriteRenderer hoverBox;
	public TextMesh hoverBoxText;
	public SpriteRenderer[] foodBar;
	public SpriteRenderer[] rentBar;
	public SpriteRenderer[] warmthBar;
	public TextMesh currentDayText;
	public TextMesh survivalHighscoreText;
	
	private int _count;
	
	// Use this for initialization
	void Start () {
		// firstTime 0 starts stats at 3 with 110 coins. firstTime 2 starts them at 3 with 0 coins,
		// sets objective 3, clears the event location and changes firstTime to 1.
		if(Util.firstTime == 0){
			Util.currentDay = 1;
			Util.rent = 3;
			Util.food = 3;
			Util.warmth = 3;
			Util.coins = 110;
			LocalData.saveLocalData("rent", Util.rent);
			LocalData.saveLocalData("food", Util.food);
			LocalData.saveLocalData("warmth", Util.warmth);
			LocalData.saveLocalData("coins", Util.coins);
		}else if(Util.firstTime == 2){
			Util.currentDay = 1;
			Util.rent = 3;
			Util.food = 3;
			Util.warmth = 3;
			Util.coins = 0;
			LocalData.saveLocalData("rent", Util.rent);
			LocalData.saveLocalData("food", Util.food);
			LocalData.saveLocalData("warmth", Util.warmth);
			LocalData.saveLocalData("coins", Util.coins);
			Util.currentObjective = 3;
			Util.firstTime = 1;
			Util.eventLocationType = -1;
			Util.eventLocation = -1;
		}else if(Util.currentDay == 0){
			Util.currentDay = 1;
		}
		
		currentDayText.text = "Day: " + Util.currentDay.ToString();
		survivalHighscoreText.text = "Survival Highscore: " + Util.survivalHighscore.ToString();
		
		// Bars are indexed in reverse, so each stat must be 0–3. A value of 3 lights element 0 and
		// a value of 0 lights element 3.
		foodBar[3 - Util.food].enabled = true;
		rentBar[3 - Util.rent].enabled = true;
		warmthBar[3 - Util.warmth].enabled = true;
	}
	
	void Update(){
		_count++;
		// _count keeps increasing past 300, so the scene change fires once, about 300 frames after
		// Start.
		if(_count == 300){
			// firstTime 0 leaves for scene 3 without saving the day. Otherwise the day is saved
			// and scene 1 loads.
			if(Util.firstTime == 0){
				Util.eventLocationType = -1;
				Util.eventLocation = -1;
				GameObject.Find ("ScreenFader").GetComponent<FaderScript>().EndScene(3);
			}else{
				LocalData.saveLocalData("currentDay", Util.currentDay);
				GameObject.Find ("ScreenFader").GetComponent<FaderScript>().EndScene(1);
			}
		}
	}
	
	public void needHover(int type){
		
		hoverBox.enabled = true;
		// needsTexts holds one group of texts per need. Food 2, for example, gives 6-2 = index 4.
		switch(type){
			case 0:
				hoverBoxText.text = needsTexts[3 - Util.rent];
			break;
			case 1:
				hoverBoxText.text = needsTexts[6-Util.food];
			break;
			case 2:
				hoverBoxText.text = needsTexts[9-Util.warmth];
			break;
		}
	}
	
	public void needUnHover(){
		hoverBox.enabled = false;
		hoverBoxText.text = String.Empty;
	}
}
