/*
 * Shows a timed achievement banner. initAchievementHandler finds and hides the text box and text
 * and fills the dictionary, so it must run before anything else here. achievementCompleted marks
 * an entry done and shows both, and update, called once per frame, hides them after the allotted
 * time. Time comes from the class's own _currentTime counter, which only update advances.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AchievementHandler{

	private static MeshRenderer _textBox;
	private static Dictionary<int, Achievement> _achievementDictionary;
	private static bool _showAchievement;
	private static int _showAchievementId;
	private static GUIText _achievementText;
	private static float _achievementStartTime;
	private static float _currentTime;
	/// <summary>
	/// Seconds the banner stays visible after achievementCompleted.
	/// </summary>
	private static float _achievementAllocatedTime = 3f;

	public static void initAchievementHandler(){
		_textBox = GameObject.Find("achievementTextBox").GetComponent<MeshRenderer>();
		_textBox.enabled = false;
		_achievementText = GameObject.Find("AchievementText").guiText;
		_achievementText.enabled = false;

		_achievementDictionary = new Dictionary<int, Achievement>();
		_achievementDictionary.Add(0, new Achievement { description = "you click on the map!", completed = false });
		_achievementDictionary.Add(1, new Achievement { description = "you made it to a platform!", completed = false });
	}

	public static void achievementCompleted(int id){
		_showAchievement = true;
		_showAchievementId = id;

		// An id not in the dictionary marks nothing and leaves the previous text, but the banner
		// is still shown.
		foreach(KeyValuePair<int, Achievement> entry in _achievementDictionary){
			if(entry.Key == id){
				_achievementText.text = entry.Value.description;
				entry.Value.completed = true;
			}
		}

		_achievementStartTime = _currentTime;
		_textBox.enabled = true; 
		_achievementText.enabled = true;
	}

	private static void endAchievement(){
		_showAchievement = false;
		_textBox.enabled = false; 
		_achievementText.enabled = false;
	}

	public static void update(){
		if(_showAchievement){
			// With a start of 10 and 3 seconds allotted, the banner is hidden on the first update
			// where the counter has reached 13.
			if(_currentTime >= (_achievementStartTime + _achievementAllocatedTime)){
				endAchievement();
			}
		}
		_currentTime += Time.deltaTime;
	}

	public static bool showAchievement{
		get{ return _showAchievement; }
	}

}

public class Achievement{

	public string description{get; set;}
	public bool completed{get; set;}

	public Achievement(){
	}

}
