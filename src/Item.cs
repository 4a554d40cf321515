/*
 * Maps item positions between one flat index spanning four rarity bands and an index within each
 * band. Band sizes are the counts of the first four sprite lists in Util.sprites_assets, in the
 * order brown, grey, silver, gold, so each conversion re-reads those counts. getDisplayItem
 * combines these maps with Util.items_storage to pick a normal or alternate sprite. Item instances
 * carry one entry's state and icons.
 */
using UnityEngine;
using System.Linq;

public class Item {

	/// <summary>
	/// The switches below compare against these same literal strings, so the values must stay in
	/// step with them.
	/// </summary>
	public static string RARITY_BROWN = "brown";
	public static string RARITY_GREY = "grey";
	public static string RARITY_SILVER = "silver";
	public static string RARITY_GOLD = "gold";


	public int index { get; set; }
	public string itemDescription { get; set; }
	public string type { get; set; }
	public Sprite discoveredIcon { get; set; }
	public Sprite undiscoveredIcon { get; set; }
	public Sprite deliveredIcon { get; set; }
	public bool discovered { get; set; }
	public bool delivered { get; set; }

	public Item(int p_index, string p_itemDescription, string p_type, bool p_discovered, bool p_delivered, Sprite p_deliveredIcon, Sprite p_discoveredIcon, Sprite p_undiscoveredIcon) {
		index = p_index;
		itemDescription = p_itemDescription;
		type = p_type;
		discovered = p_discovered;
		delivered = p_delivered;
		discoveredIcon = p_discoveredIcon;
		undiscoveredIcon = p_undiscoveredIcon;
		deliveredIcon = p_deliveredIcon;

	}

	/// <summary>
	/// Subtracts the sizes of all bands below the one holding normalIndex. With band sizes 10, 8,
	/// 6, 4, index 20 is at least 18 but below 24, so it is in silver and gives 2. Anything at or
	/// past the start of gold counts as gold.
	/// </summary>
	public static int getSpriteIndex(int normalIndex) {
		if (normalIndex >= Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count+Util.sprites_assets[2].Value.Count)
			return normalIndex - (Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count+Util.sprites_assets[2].Value.Count);
		else if (normalIndex >=Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count)
			return normalIndex - (Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count);
		else if (normalIndex >= Util.sprites_assets[0].Value.Count)
			return normalIndex - (Util.sprites_assets[0].Value.Count);
		else
			return normalIndex;
	}

	/// <summary>
	/// Inverse of getSpriteIndex: adds the sizes of the bands before the named rarity, so with
	/// sizes 10, 8, 6, 4, silver index 2 gives 20. Any other string yields 0.
	/// </summary>
	public static int getNormalIndex(string rarity, int spriteIndex) {
		switch (rarity) {
		case "brown":
			return spriteIndex;
		case "grey":
			return spriteIndex + Util.sprites_assets [0].Value.Count;
		case "silver":
			return spriteIndex + Util.sprites_assets [0].Value.Count + Util.sprites_assets [1].Value.Count;
		case "gold":
			return spriteIndex + Util.sprites_assets [0].Value.Count + Util.sprites_assets [1].Value.Count + Util.sprites_assets [2].Value.Count;
		}
		return 0;
	}

	/// <summary>
	/// Same mapping with rarity given as 0 to 3 in brown-to-gold order; any other number yields -1.
	/// </summary>
	public static int getNormalIndex(int rarity, int spriteIndex) {
		switch (rarity) {
		case 0:
			return spriteIndex;
		case 1:
			return spriteIndex + Util.sprites_assets [0].Value.Count;
		case 2:
			return spriteIndex + Util.sprites_assets [0].Value.Count + Util.sprites_assets [1].Value.Count;
		case 3:
			return spriteIndex + Util.sprites_assets [0].Value.Count + Util.sprites_assets [1].Value.Count + Util.sprites_assets [2].Value.Count;
		}
		return -1;
	}

	/// <summary>
	/// Uses the same band bounds as getSpriteIndex, so both agree on which band an index is in.
	/// </summary>
	public static string getRarity(int normalIndex) {
		if (normalIndex >= Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count+Util.sprites_assets[2].Value.Count)
			return RARITY_GOLD;
		else if (normalIndex >= Util.sprites_assets[0].Value.Count+Util.sprites_assets[1].Value.Count)
			return RARITY_SILVER;
		else if (normalIndex >= Util.sprites_assets[0].Value.Count)
			return RARITY_GREY;
		else 
			return RARITY_BROWN;
	}

	public static string getRarityFromInt(int rarity) {
		switch (rarity) {
		case 0: return "brown";
		case 1: return "grey";
		case 2: return "silver";
		case 3: return "gold";
		}
		return null;
	}

	/// <summary>
	/// Returns a sprite and its flat index. Unless collectChimney forces the first choice, the
	/// value at the flat index's position in Util.items_storage's enumeration decides: above zero
	/// picks from sprite lists 0 to 3, otherwise from the matching list 4 to 7 at the same in-band
	/// index. Unknown rarity gives null.
	/// </summary>
	public static Tuple<Sprite, int> getDisplayItem(string rarity, int index, bool collectChimney) {
		int canDropType;
		if (collectChimney) 
			canDropType = 1;
		else
			canDropType = Util.items_storage.Values.ElementAt(Item.getNormalIndex(rarity, index));

		switch (rarity)
		{
		case "brown":
			if (canDropType > 0)
				return Tuple.New(Util.sprites_assets[0].Value[index], index);
			else
				return Tuple.New(Util.sprites_assets[4].Value[index], index);
		case "grey":
			if (canDropType > 0)
				return Tuple.New(Util.sprites_assets[1].Value[index], index + Util.sprites_assets[0].Value.Count);
			else
				return Tuple.New(Util.sprites_assets[5].Value[index], index + Util.sprites_assets[0].Value.Count);
		case "silver":
			if (canDropType > 0)
				return Tuple.New(Util.sprites_assets[2].Value[index], index + Util.sprites_assets[0].Value.Count + Util.sprites_assets[1].Value.Count);
			else
				return Tuple.New(Util.sprites_assets[6].Value[index], index + Util.sprites_assets[0].Value.Count + Util.sprites_assets[1].Value.Count);
		case "gold":
			if (canDropType > 0)
				return Tuple.New(Util.sprites_assets[3].Value[index], index + Util.sprites_assets[0].Value.Count + Util.sprites_assets[1].Value.Count + Util.sprites_assets[2].Value.Count);
			else
				return Tuple.New(Util.sprites_assets[7].Value[index], index + Util.sprites_assets[0].Value.Count + Util.sprites_assets[1].Value.Count + Util.sprites_assets[2].Value.Count);
		}

		return null;
	}
}
