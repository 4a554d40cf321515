/*
 * Loads the saved game into the shared static fields of Util when its scene starts, then moves on
 * to scene index 4. Start first has LocalData read every known key from PlayerPrefs. It then
 * copies player stats, highscores, the bonus objective, coins and shop slots into Util and sets up
 * objectives. Next it walks the four rarity groups of Inspector lists in a fixed order (brown,
 * grey, silver, gold), giving each item a running index that selects its saved knowledge and
 * amount keys, and builds a standalone texture for each of the item's three sprite states. The
 * almanac is initialised only after all items exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingMain : MonoBehaviour {
	/// <summary>
	/// Each rarity group has parallel lists: entry i of the descriptions and of the discovered,
	/// undiscovered and delivered sprite lists all describe the same item. The discovered list's
	/// length sets how many items of that rarity exist, so each of the other lists needs at least
	/// that many entries or indexing them throws.
	/// </summary>
	public List<string> brown_itemDescriptions;
	public List<Sprite> sprites_discoveredBrownItems;
	
	public List<string> grey_itemDescriptions;
	public List<Sprite> sprites_discoveredGreyItems;
	
	public List<string> silver_itemDescriptions;
	public List<Sprite> sprites_discoveredSilverItems;
	
	public List<string> gold_itemDescriptions;
	public List<Sprite> sprites_discoveredGoldItems;
	
	public List<Sprite> sprites_undiscoveredBrownItems;
	public List<Sprite> sprites_undiscoveredGreyItems;
	public List<Sprite> sprites_undiscoveredSilverItems;
	public List<Sprite> sprites_undiscoveredGoldItems;
	
	public List<Sprite> sprites_deliveredBrownItems;
	public List<Sprite> sprites_deliveredGreyItems;
	public List<Sprite> sprites_deliveredSilverItems;
	public List<Sprite> sprites_deliveredGoldItems;
	
	/// <summary>
	/// The three present lists are only registered in Util.sprites_assets below; no Item is built
	/// from them.
	/// </summary>
	public List<Sprite> sprites_undiscoveredPresents;
	public List<Sprite> sprites_discoveredPresents;
	public List<Sprite> sprites_deliveredPresents;
	
	/// <summary>
	/// LocalData.initLocalData must run first, because every getLocalData call below reads the
	/// dictionary it builds; a key it did not create would only log a message and give 0.
	/// </summary>
	void Start () {
	
		LocalData.initLocalData();
		
		Util.rent = LocalData.getLocalData("rent");
		Util.food = LocalData.getLocalData("food");
		Util.warmth = LocalData.getLocalData("warmth");

		// For firstTime and the two highscores, a positive value already in Util wins and is
		// written back to storage instead of being read. So firstTime = 2, set by the lose screen
		// right after it wipes PlayerPrefs, survives into the new save. A value of 0 or less loads
		// the stored one.
		if (Util.firstTime > 0) LocalData.saveLocalData("firstTime", Util.firstTime); else Util.firstTime = LocalData.getLocalData("firstTime");
	    Util.currentDay = LocalData.getLocalData("currentDay");
		if (Util.survivalHighscore > 0) LocalData.saveLocalData("survivalHighscore", Util.survivalHighscore); else Util.survivalHighscore = LocalData.getLocalData("survivalHighscore");
		
	    // Read under the bonusObjective keys, the same keys MapScript saves them under.
	    Util.eventLocationType = LocalData.getLocalData("bonusObjectiveType");
	    Util.eventLocation = LocalData.getLocalData("bonusObjectiveLocation");
	    
		Util.coins = LocalData.getLocalData("coins");
		
		if (Util.jumpHighscore > 0) LocalData.saveLocalData("jumpHighscore", Util.jumpHighscore); else Util.jumpHighscore = LocalData.getLocalData("jumpHighscore");

		// Emptied on every load; nothing here fills it from saved data.
		Util.itemsToStore = new List<int>();
		
		Util.shopUpdatedObjective = LocalData.getLocalData("shopUpdatedObjective");
		
		Util.onSaleItemNumbers = new List<int>();
		// One saved slot per shop item, from shopItem_0 up to shopItem_(NUMBER_OF_SHOP_ITEMS - 1),
		// the same range of keys LocalData creates. The list therefore always has
		// NUMBER_OF_SHOP_ITEMS entries, with 0 for a slot never saved.
		for (int i = 0; i < Util.NUMBER_OF_SHOP_ITEMS; i++) Util.onSaleItemNumbers.Add(LocalData.getLocalData("shopItem_" + i));
		
		//Objectives
		Util.currentObjective = LocalData.getLocalData("currentObjective");
		
		// Objectives are set up after currentObjective is loaded, and the saved item index is
		// applied afterwards to whichever objective activeObjective() then returns.
		ObjectiveHandler.initObjectives();
		
		ObjectiveHandler.activeObjective().itemIndex = LocalData.getLocalData("objectiveItem");
		
		// Rebuilt on every load and filled in item-index order, so entry k of each of the three
		// texture lists belongs to the item with index k.
		Util.texture_discovered_assets = new List<Texture2D>();
		Util.texture_undiscovered_assets = new List<Texture2D>();
		Util.texture_delivered_assets = new List<Texture2D>();
		
		// Built only once per run: the static list outlives scene changes, so a later load keeps
		// the first set of sprite lists. Each entry pairs a key with one Inspector list; for
		// example, "di_grey" maps to sprites_discoveredGreyItems.
		if (Util.sprites_assets == null) {
			Util.sprites_assets = new List<KeyValuePair<string, List<Sprite>>>();
	
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("di_brown", sprites_discoveredBrownItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("di_grey", sprites_discoveredGreyItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("di_silver", sprites_discoveredSilverItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("di_gold", sprites_discoveredGoldItems));
			
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("un_brown", sprites_undiscoveredBrownItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("un_grey", sprites_undiscoveredGreyItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("un_silver", sprites_undiscoveredSilverItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("un_gold", sprites_undiscoveredGoldItems));
			
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("de_brown", sprites_deliveredBrownItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("de_grey", sprites_deliveredGreyItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("de_silver", sprites_deliveredSilverItems));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("de_gold", sprites_deliveredGoldItems));
			
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("di_presents", sprites_discoveredPresents));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("de_presents", sprites_deliveredPresents));
			Util.sprites_assets.Add(new KeyValuePair<string, List<Sprite>>("un_presents", sprites_undiscoveredPresents));
		}
			
		// Maps each Item to its saved amount, rebuilt from scratch on every load.
		Util.items_storage = new Dictionary<Item, int>();
		
		bool bol_isDiscovered, bol_isDelivered;
		
		int index = 0;
		
		// Brown items take indices 0 to brownCount - 1, and each later group starts where the
		// earlier ones end.
		for (int i = 0; i < sprites_discoveredBrownItems.Count; i++) {
	
			// Saved knowledge codes: 1 is discovered but not delivered, 2 is discovered and
			// delivered, and any other value (including 0 for a never-saved key) is neither. A
			// delivered item adds to itemsDelivered only, not to itemsDiscovered.
			if (LocalData.getLocalData("itemKnowledge_" + i) == 1) {
				bol_isDiscovered = true;
				bol_isDelivered = false;
				Util.itemsDiscovered++;
			}
			else if (LocalData.getLocalData("itemKnowledge_" + i) == 2) {
				bol_isDiscovered = true;
				bol_isDelivered = true;
				Util.itemsDelivered++;
			}
			else {
				bol_isDiscovered = false;
				bol_isDelivered = false;
			}
			
			// The item's amount comes from itemAmount_ with the same index. LocalData creates item
			// keys only for indices 0 to noOfItems - 1, so an item beyond that reads knowledge and
			// amount 0 and logs a message.
			Util.items_storage.Add(new Item(i, brown_itemDescriptions[i], Item.RARITY_BROWN, bol_isDiscovered, bol_isDelivered, sprites_deliveredBrownItems[i], sprites_discoveredBrownItems[i], sprites_undiscoveredBrownItems[i]), LocalData.getLocalData("itemAmount_" + i));
			
			// Copies the sprite's region out of its shared source texture into a new texture of
			// the sprite's size. GetPixels reads the textureRect block, which needs a readable
			// source texture; SetPixels fills the new texture, and Apply uploads it. SetPixels
			// needs exactly as many pixels as the new texture holds, so rect and textureRect must
			// match in size.
			Texture2D tex = new Texture2D((int)sprites_deliveredBrownItems[i].rect.width, (int)sprites_deliveredBrownItems[i].rect.height);
			
			Color[] pix = sprites_deliveredBrownItems[i].texture.GetPixels((int)sprites_deliveredBrownItems[i].textureRect.x, (int)sprites_deliveredBrownItems[i].textureRect.y, (int)sprites_deliveredBrownItems[i].textureRect.width, (int)sprites_deliveredBrownItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_delivered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_discoveredBrownItems[i].rect.width, (int)sprites_discoveredBrownItems[i].rect.height);
			
			pix = sprites_discoveredBrownItems[i].texture.GetPixels((int)sprites_discoveredBrownItems[i].textureRect.x, (int)sprites_discoveredBrownItems[i].textureRect.y, (int)sprites_discoveredBrownItems[i].textureRect.width, (int)sprites_discoveredBrownItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_discovered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_undiscoveredBrownItems[i].rect.width, (int)sprites_undiscoveredBrownItems[i].rect.height);
			
			pix = sprites_undiscoveredBrownItems[i].texture.GetPixels((int)sprites_undiscoveredBrownItems[i].textureRect.x, (int)sprites_undiscoveredBrownItems[i].textureRect.y, (int)sprites_undiscoveredBrownItems[i].textureRect.width, (int)sprites_undiscoveredBrownItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_undiscovered_assets.Add(tex);
			
		}
		
		// Grey indices continue after brown: with 10 brown items, grey item 0 gets index 10 and
		// reads itemKnowledge_10 and itemAmount_10.
		index = sprites_discoveredBrownItems.Count;
		
		for (int i = 0; i < sprites_discoveredGreyItems.Count; i++) {
			
			if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 1) {
				bol_isDiscovered = true;
				bol_isDelivered = false;
				Util.itemsDiscovered++;
			}
			else if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 2) {
				bol_isDiscovered = true;
				bol_isDelivered = true;
				Util.itemsDelivered++;
			}
			else {
				bol_isDiscovered = false;
				bol_isDelivered = false;
			}
			
			Util.items_storage.Add(new Item(index + i, grey_itemDescriptions[i], Item.RARITY_GREY, bol_isDiscovered, bol_isDelivered, sprites_deliveredGreyItems[i], sprites_discoveredGreyItems[i], sprites_undiscoveredGreyItems[i]), LocalData.getLocalData("itemAmount_" + (index + i)));
			
			Texture2D tex = new Texture2D((int)sprites_deliveredGreyItems[i].rect.width, (int)sprites_deliveredGreyItems[i].rect.height);
			
			Color[] pix = sprites_deliveredGreyItems[i].texture.GetPixels((int)sprites_deliveredGreyItems[i].textureRect.x, (int)sprites_deliveredGreyItems[i].textureRect.y, (int)sprites_deliveredGreyItems[i].textureRect.width, (int)sprites_deliveredGreyItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_delivered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_discoveredGreyItems[i].rect.width, (int)sprites_discoveredGreyItems[i].rect.height);
			
			pix = sprites_discoveredGreyItems[i].texture.GetPixels((int)sprites_discoveredGreyItems[i].textureRect.x, (int)sprites_discoveredGreyItems[i].textureRect.y, (int)sprites_discoveredGreyItems[i].textureRect.width, (int)sprites_discoveredGreyItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_discovered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_undiscoveredGreyItems[i].rect.width, (int)sprites_undiscoveredGreyItems[i].rect.height);
			
			pix = sprites_undiscoveredGreyItems[i].texture.GetPixels((int)sprites_undiscoveredGreyItems[i].textureRect.x, (int)sprites_undiscoveredGreyItems[i].textureRect.y, (int)sprites_undiscoveredGreyItems[i].textureRect.width, (int)sprites_undiscoveredGreyItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_undiscovered_assets.Add(tex);
			
		}
		
		// With 10 brown and 12 grey items, the first silver item gets index 22.
		index = sprites_discoveredBrownItems.Count + sprites_discoveredGreyItems.Count;
		
		for (int i = 0; i < sprites_discoveredSilverItems.Count; i++) {
			
			if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 1) {
				bol_isDiscovered = true;
				bol_isDelivered = false;
				Util.itemsDiscovered++;
			}
			else if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 2) {
				bol_isDiscovered = true;
				bol_isDelivered = true;
				Util.itemsDelivered++;
			}
			else {
				bol_isDiscovered = false;
				bol_isDelivered = false;
			}
			
			Util.items_storage.Add(new Item(index + i, silver_itemDescriptions[i], Item.RARITY_SILVER, bol_isDiscovered, bol_isDelivered, sprites_deliveredSilverItems[i], sprites_discoveredSilverItems[i], sprites_undiscoveredSilverItems[i]), LocalData.getLocalData("itemAmount_" + (index + i)));
			
			Texture2D tex = new Texture2D((int)sprites_deliveredSilverItems[i].rect.width, (int)sprites_deliveredSilverItems[i].rect.height);
			
			Color[] pix = sprites_deliveredSilverItems[i].texture.GetPixels((int)sprites_deliveredSilverItems[i].textureRect.x, (int)sprites_deliveredSilverItems[i].textureRect.y, (int)sprites_deliveredSilverItems[i].textureRect.width, (int)sprites_deliveredSilverItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_delivered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_discoveredSilverItems[i].rect.width, (int)sprites_discoveredSilverItems[i].rect.height);
			
			pix = sprites_discoveredSilverItems[i].texture.GetPixels((int)sprites_discoveredSilverItems[i].textureRect.x, (int)sprites_discoveredSilverItems[i].textureRect.y, (int)sprites_discoveredSilverItems[i].textureRect.width, (int)sprites_discoveredSilverItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_discovered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_undiscoveredSilverItems[i].rect.width, (int)sprites_undiscoveredSilverItems[i].rect.height);
			
			pix = sprites_undiscoveredSilverItems[i].texture.GetPixels((int)sprites_undiscoveredSilverItems[i].textureRect.x, (int)sprites_undiscoveredSilverItems[i].textureRect.y, (int)sprites_undiscoveredSilverItems[i].textureRect.width, (int)sprites_undiscoveredSilverItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_undiscovered_assets.Add(tex);
			
		}
		
		// Gold comes last, so the final gold item's index is the total item count minus one, which
		// must stay below LocalData.noOfItems to have saved keys.
		index = sprites_discoveredBrownItems.Count + sprites_discoveredGreyItems.Count + sprites_discoveredSilverItems.Count;
		
		for (int i = 0; i < sprites_discoveredGoldItems.Count; i++) {
			
			if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 1) {
				bol_isDiscovered = true;
				bol_isDelivered = false;
				Util.itemsDiscovered++;
			}
			else if (LocalData.getLocalData("itemKnowledge_" + (index + i)) == 2) {
				bol_isDiscovered = true;
				bol_isDelivered = true;
				Util.itemsDelivered++;
			}
			else {
				bol_isDiscovered = false;
				bol_isDelivered = false;
			}
			
			Util.items_storage.Add(new Item(index + i, gold_itemDescriptions[i], Item.RARITY_GOLD, bol_isDiscovered, bol_isDelivered, sprites_deliveredGoldItems[i], sprites_discoveredGoldItems[i], sprites_undiscoveredGoldItems[i]), LocalData.getLocalData("itemAmount_" + (index + i)));
			
			Texture2D tex = new Texture2D((int)sprites_deliveredGoldItems[i].rect.width, (int)sprites_deliveredGoldItems[i].rect.height);
			
			Color[] pix = sprites_deliveredGoldItems[i].texture.GetPixels((int)sprites_deliveredGoldItems[i].textureRect.x, (int)sprites_deliveredGoldItems[i].textureRect.y, (int)sprites_deliveredGoldItems[i].textureRect.width, (int)sprites_deliveredGoldItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_delivered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_discoveredGoldItems[i].rect.width, (int)sprites_discoveredGoldItems[i].rect.height);
			
			pix = sprites_discoveredGoldItems[i].texture.GetPixels((int)sprites_discoveredGoldItems[i].textureRect.x, (int)sprites_discoveredGoldItems[i].textureRect.y, (int)sprites_discoveredGoldItems[i].textureRect.width, (int)sprites_discoveredGoldItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_discovered_assets.Add(tex);
			
			tex = new Texture2D((int)sprites_undiscoveredGoldItems[i].rect.width, (int)sprites_undiscoveredGoldItems[i].rect.height);
			
			pix = sprites_undiscoveredGoldItems[i].texture.GetPixels((int)sprites_undiscoveredGoldItems[i].textureRect.x, (int)sprites_undiscoveredGoldItems[i].textureRect.y, (int)sprites_undiscoveredGoldItems[i].textureRect.width, (int)sprites_undiscoveredGoldItems[i].textureRect.height);
			tex.SetPixels(pix);
			tex.Apply();
			Util.texture_undiscovered_assets.Add(tex);
			
		}
		
		// Runs only once every item has been built and counted; loading scene 4 then leaves this
		// loading scene.
		AlmanacManager.initAlmanacManager();
		Application.LoadLevel(4);

	}
	
}
