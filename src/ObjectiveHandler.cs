/*
 * Holds 24 objectives in a static list indexed by Util.currentObjective. initObjectives must run
 * before any other call, since it builds that list from two parallel lists of descriptions and
 * types. objectiveComplete and rollBackObjective move the index and refresh the shelf on the
 * object named "CurrentObjective". saveObjectives stores the index in local data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ObjectiveHandler {
    private static List<Objective> objectives;
    private static List<string> objectiveDescriptions;
    private static List<int> objectiveTypes;

    public static void initObjectives()
    {
        objectives = new List<Objective>();
        bool completed;

        // Entry i here pairs with entry i of objectiveTypes, and the loop below reads exactly 24
        // entries from each list.
        objectiveDescriptions = new List<string>
        {
            "Jump across the gap!",
			"Clean the chimneys.",
            "Steal the present.",
            "(Totthill) Find the first stash.",
            "(Totthill) Find the second stash.",				
            "(Totthill) Reach the other side of town.",
            "(Tottenham) Find the first stash.",
            "(Tottenham) Find the second stash.",				
            "(Tottenham) Reach the other side of town.",
            "(Hoxton West) Find the first stash.",
            "(Hoxton West) Find the second stash.",				
            "(Hoxton West) Reach the other side of town.",
            "(Hoxton East) Find the first stash.",
            "(Hoxton East) Find the second stash.",				
            "(Hoxton East) Reach the other side of town.",
            "(Stepney) Find the first stash.",
            "(Stepney) Find the second stash.",				
            "(Stepney) Reach the other side of town.",
            "(Lock) Find the first stash.",
            "(Lock) Find the second stash.",				
            "(Lock) Reach the other side of town.",
            "(Radrif fields) Find the first stash.",
            "(Radrif fields) Find the second stash.",				
            "(Radrif fields) Reach the other side of town.",
		};

        objectiveTypes = new List<int>
        {
            -3,
			-2,
            -1,
            6,
            6,
            8,
            6,
            6,
            8,
            6,
            6,
            8,
            6,
            6,
            8,
            6,
            6,
            8,
            6,
            6,
            8,
            6,
            6,
            8,
		};

        for (int i = 0; i < 24; i++)
        {
            if (i < Util.currentObjective)
            {
                completed = false;
            }
            else
            {
                completed = true;
            }

            // Each objective takes its list position as its id and starts with item index -1.
            objectives.Add(new Objective(i, objectiveDescriptions[i], objectiveTypes[i], completed, -1));
        }
    }

    public static Objective activeObjective()
    {
        // 24 means every objective is done, so the last one is returned rather than indexing past
        // the end.
        if (Util.currentObjective == 24)
        {
            return objectives[23];
        }

        return objectives[Util.currentObjective];
    }

    public static void objectiveComplete()
    {
        Util.currentObjective++;
        GameObject.Find("CurrentObjective").GetComponent<ObjectiveShelf>().updateObjectiveShelf();
    }

    public static void saveObjectives()
    {
        LocalData.saveLocalData("currentObjective", Util.currentObjective);
    }

    public static Objective nextObjective()
    {
        // Returns null when the current objective is the last one in the list or beyond it.
        if ((Util.currentObjective + 1) < objectives.Count)
        {
            return objectives[Util.currentObjective + 1];
        }
        else
        {
            return null;
        }
    }

    public static Objective previousObjective()
    {
        if (Util.currentObjective > 0)
        {
            return objectives[Util.currentObjective - 1];
        }
        else
        {
            // At index 0 there is no earlier objective, so the current one is returned.
            return objectives[Util.currentObjective];
        }
    }

    public static void rollBackObjective(int rollBackAmount)
    {
        // The result is not clamped, so callers must keep the index within 0 to 24 for
        // activeObjective to work.
        Util.currentObjective -= rollBackAmount;
        GameObject.Find("CurrentObjective").GetComponent<ObjectiveShelf>().updateObjectiveShelf();
    }
}

public class Objective {
    public int id { get; set; }
    public string description { get; set; }
    public int type { get; set; }
    public int itemIndex { get; set; }
    private int _startPlacement;
    public int successfulJumps { get; set;}
    public int placement { get; set; }


    public Objective(int p_id, string p_description, int p_type, bool p_complete, int p_itemIndex)
    {
        itemIndex = p_itemIndex;
        id = p_id;
        description = p_description;
        type = p_type;
        // Integer Range excludes its maximum, so placement is 4, 5 or 6. The starting value is
        // kept for resetPlacement.
        placement = UnityEngine.Random.Range(4, 7);
        _startPlacement = placement;
    }

    /// <summary>
    /// Picks a random item from Util.items_storage that is not yet discovered and stores its index.
    /// With no undiscovered items the list is empty and indexing it throws.
    /// </summary>
    public void findUndiscoveredItem()
    {
        List<Item> list_of_items = new List<Item>();
        foreach(KeyValuePair<Item, int> entry in Util.items_storage)
        {
            if (!entry.Key.discovered)
            {
                list_of_items.Add(entry.Key);
            }
        }
        itemIndex = list_of_items[UnityEngine.Random.Range(0, list_of_items.Count)].index;
    }

    public void resetPlacement()
    {
        placement = _startPlacement;   
    }
}
