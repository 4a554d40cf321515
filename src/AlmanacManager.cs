using UnityEngine;
using System.Collections.Generic;

public static class AlmanacManager{

	public static List<int> itemsToSave;
    public static List<int> itemsToRemove;
	public static int noOfItems;

	public static void initAlmanacManager(){
		noOfItems = 0;

		itemsToSave = new List<int>();
        itemsToRemove = new List<int>();
		
		//probably not necessary but incase
		foreach(KeyValuePair<Item, int> entry in Util.items_storage){
			if(entry.Value > 0){
				noOfItems++;
			}
		}
	}

	//add item into items to save for updating almanac
	public static void itemAdded(int index){
		// Matches on the item's index rather than the dictionary key.
		foreach(KeyValuePair<Item, int> entry in Util.items_storage){
			if(entry.Key.index == index){
				// Writing to the dictionary while enumerating it is only safe because the loop
				// breaks immediately afterwards.
				Util.items_storage[entry.Key] += 1;

				itemsToSave.Add(index);

				// entry holds the count from before the increment, so noOfItems only grows when an
				// item goes from zero to one.
				if(entry.Value == 0){
					noOfItems++;
				}
				break;
			}
		}
	}

    public static void itemRemoved(int index){
        foreach (KeyValuePair<Item, int> entry in Util.items_storage) {
            if (entry.Key.index == index) {
                Util.items_storage[entry.Key] -= 1;

                itemsToRemove.Add(index);

                // entry holds the count from before the decrement, so noOfItems only drops when an
                // item goes from one to zero.
                if (entry.Value == 1) {
                    noOfItems--;
                }

                break;
            }
        }
    }

	//write data into local storage when it is to be saved
	private static void addAndSaveItem(int index){
		foreach(KeyValuePair<Item, int> entry in Util.items_storage){
			if(entry.Key.index == index){
				LocalData.saveLocalData("itemAmount_" + index, Util.items_storage[entry.Key]);
				Debug.Log("item discovered there is now " + Util.items_storage[entry.Key] + "  " + entry.Key.discoveredIcon.name + " in storage.");
			}
		}
	}

    private static void removeAndSaveItem(int index) {
        foreach (KeyValuePair<Item, int> entry in Util.items_storage) {
            if (entry.Key.index == index) {
                LocalData.saveLocalData("itemAmount_" + index, Util.items_storage[entry.Key]);
                Debug.Log("item removed there is now " + Util.items_storage[entry.Key] + "  " + entry.Key.discoveredIcon.name + " in storage.");
            }
        }
    }

	/// <summary>
	/// Additions are written before removals, and each writes the current count, so repeated
	/// indexes just rewrite the same value.
	/// </summary>
	public static void saveAlmanacData(){
		foreach(int i in itemsToSave){
			addAndSaveItem(i);
		}
        foreach(int i in itemsToRemove){
            removeAndSaveItem(i);
        }
	}

}
