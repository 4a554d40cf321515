/*
 * Keeps an in-memory copy of a fixed set of integer PlayerPrefs entries. initLocalData must run
 * before getLocalData or saveLocalData, which both work only on keys it created, and saveLocalData
 * updates the copy and PlayerPrefs together.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LocalData {
	
	/// <summary>
	/// Null until initLocalData runs, so get or save before then throws.
	/// </summary>
	public static Dictionary<string, int> localDataList;
	
	/// <summary>
	/// Number of itemAmount_ and itemKnowledge_ keys created, for indices 0 to 49.
	/// </summary>
	public static int noOfItems = 50;
	private static int noOfAchievements = 2;
	
	public static void initLocalData () {
		
		// A new dictionary on each call, so calling init again reloads every value without
		// duplicate-key errors. PlayerPrefs.GetInt gives 0 for a key never saved, so a fresh
		// install starts with every value at 0.
		localDataList = new Dictionary<string, int>();
		
		localDataList.Add("food", PlayerPrefs.GetInt("food"));
		localDataList.Add("warmth", PlayerPrefs.GetInt("warmth"));
		localDataList.Add("rent", PlayerPrefs.GetInt("rent"));
		
		localDataList.Add("survivalHighscore", PlayerPrefs.GetInt("survivalHighscore"));
		localDataList.Add("currentDay", PlayerPrefs.GetInt("currentDay"));
		
		//BonusObjective;
		localDataList.Add("bonusObjectiveLocation", PlayerPrefs.GetInt("bonusObjectiveLocation"));
		localDataList.Add("bonusObjectiveType", PlayerPrefs.GetInt("bonusObjectiveType"));
		
		localDataList.Add("jumpHighscore", PlayerPrefs.GetInt("jumpHighscore"));
		localDataList.Add("objectiveItem", PlayerPrefs.GetInt("objectiveItem"));
		
		localDataList.Add("coins", PlayerPrefs.GetInt("coins"));
		
		localDataList.Add("firstTime", PlayerPrefs.GetInt("firstTime"));
		localDataList.Add("shopUpdatedObjective", PlayerPrefs.GetInt("shopUpdatedObjective"));
		localDataList.Add("shopUpdatedHour", PlayerPrefs.GetInt("shopUpdatedHour"));

		localDataList.Add("currentObjective", PlayerPrefs.GetInt("currentObjective"));
		
		for (int i = 0; i < Util.NUMBER_OF_SHOP_ITEMS; i++) {
			localDataList.Add("shopItem_" + i, PlayerPrefs.GetInt("shopItem_" + i));
		}
		
		for (int i = 0; i < noOfItems; i++) {
			localDataList.Add("itemAmount_" + i, PlayerPrefs.GetInt("itemAmount_" + i));
		}
		
		for (int i = 0; i < noOfItems; i++) {
			localDataList.Add("itemKnowledge_" + i, PlayerPrefs.GetInt("itemKnowledge_" + i));
		}
		
		for (int i = 0; i < noOfAchievements; i++) {
			localDataList.Add("achievement_" + i, PlayerPrefs.GetInt("achievement_" + i));
		}
	}
	
	public static int getLocalData (string key) {
		if (localDataList.ContainsKey(key)) {
			return localDataList[key];
		}
		else {
			Debug.Log("The key '" + key + "' does not exist in the local data storage.");
			return 0;
		}
	}
	
	/// <summary>
	/// Only keys created by initLocalData are written; any other key is logged and dropped, so a
	/// new saved value needs a matching Add above. Each successful call flushes PlayerPrefs with
	/// Save.
	/// </summary>
	public static void saveLocalData (string key, int value) {
		if (localDataList.ContainsKey(key)) {
			localDataList[key] = value;
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}
		else {
			Debug.Log("The key '" + key + "' does not exist in the local data storage.");
		}
	}
	
	/// <summary>
	/// Clears PlayerPrefs only; localDataList keeps its values until initLocalData runs again.
	/// </summary>
	public static void deleteEverything () {
		PlayerPrefs.DeleteAll();
	}
	
}
