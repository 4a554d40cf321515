/*
 * Holds game-wide values as static auto-properties, so every script in every scene shares one copy
 * for the whole run; the tutorial scene reads coins for its counter and adds item indices to
 * itemsToStore. Nothing here gives initial values, so the lists and dictionary start null and the
 * numbers start at 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class Util
{
	/// <summary>
	/// As a const, its value is compiled into each place that uses it.
	/// </summary>
	public const int NUMBER_OF_SHOP_ITEMS = 5;
	public static List<KeyValuePair<String, List<Sprite>>> sprites_assets { get; set; }
	public static List<Texture2D> texture_discovered_assets { get; set; }
	public static List<Texture2D> texture_undiscovered_assets { get; set; }
	public static List<Texture2D> texture_delivered_assets { get; set; }
	public static Dictionary<Item, int> items_storage { get; set; }
	public static Sprite sprite_u_present { get; set; }
	public static int currentObjective { get; set; }
	public static List<int> onSaleItemNumbers { get; set; }
	public static int shopUpdatedHour { get; set; }
	public static int shopUpdatedObjective { get; set; }
	public static int firstTime { get; set; }
	public static int coins { get; set; }
	public static int itemsDiscovered { get; set; }
	public static int itemsDelivered { get; set; }
	public static int location { get; set; }
	public static int jumpHighscore { get; set; }
	public static int currentDay { get; set; }
	public static int survivalHighscore { get; set; }
	public static bool masterControlsDisabled { get; set; }
	public static int eventLocation { get; set; }
	public static int eventLocationType { get; set; }
	public static bool areaUnlocked { get; set; }
	public static bool cold { get; set; }
	public static int rent { get; set; }
	public static int food { get; set; }
	public static int warmth { get; set; }
	/// <summary>
	/// Must be assigned before the tutorial present is opened, since that calls Add on it.
	/// </summary>
	public static List<int> itemsToStore { get; set; }
}
