/*
 * Drives the spending and items screen. Hovering either of two bottom buttons slides the camera
 * container between two background panels. On panel 0, a row of rarity buttons picks which group
 * of stored items is laid out as a grid of sprites with counts. Clicking a discovered item hands
 * its index to the SellItemRenderer on the same GameObject and opens its window; while the window
 * is open navigation stays off, and the next click closes it and refreshes that item's count. On a
 * first run, a four-message tutorial Event also gates navigation and pulses the almanac highlight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
public class ResourcesScript : MonoBehaviour {

    public GameObject cameraContainer;
    public List<GameObject> buttons;
    public List<GameObject> backgroundSprites;
    public float transitionSpeed = 1.0f;
    /// <summary>
    /// Index into buttons and backgroundSprites of the selected panel; it starts at 1, so the items
    /// panel (0) is entered only by hovering button 0.
    /// </summary>
    private int currentSelection = 1;
    public TextMesh _coinsTextReference;
    public AudioSource mapHoverSound;
    public AudioSource bottomUIHoverSound;
    public SpriteRenderer AlmanacHighlight;

    /// <summary>
    /// These arrays are indexed by the same rarity-button index as _buttonItemSelection and
    /// itemButtons, and itemAmountBGs/itemAmountTexts follow the brown, grey, silver, gold order of
    /// _noOfNewItems.
    /// </summary>
    public SpriteRenderer[] itemAmountBGs;
    public SpriteRenderer[] PresentTypesSelected;
    public SpriteRenderer[] PresentTypesUnSelected;
    public TextMesh[] itemAmountTexts;
    public SpriteRenderer[] Presents;
    public GameObject[] itemButtons;
    private Font _arialFont;
    private static readonly Color presentHover = new Color(1, 1, 1);
    private static readonly Color presentUnHover = new Color(0.8f, 0.8f, 0.8f);

    /// <summary>
    /// World-space origin of the item grid; createAlmanacItem adds per-item offsets to the right of
    /// and below this point.
    /// </summary>
    private float itemXOffset = 15.5f;
    private float itemYOffset = 1.0f;

    private List<int> _mapAreaStatus;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Set when a hover changes currentSelection and consumed by the restyle pass at the top of the
    /// next navigating frame.
    /// </summary>
    private bool menuSelectionChange = false;
    private bool mapSelectionChange = false;
    /// <summary>
    /// Rarity group currently shown (0 to 3); it picks the item range in updateAlmanacItems and the
    /// highlighted present visuals.
    /// </summary>
    private int _buttonItemSelection = 0;
    /// <summary>
    /// _itemSprites and _itemAmountTexts are filled together, one entry each per item, so position
    /// k in both lists belongs to the same grid item.
    /// </summary>
    private List<GameObject> _itemSprites;
    private List<GameObject> _itemAmountTexts;
    private bool _navigation = true;
    private SellItemRenderer _sellItemRendererScriptReference;
    /// <summary>
    /// List position (not the global index in the object name) of the item whose sell window is
    /// open, used to refresh its count on close.
    /// </summary>
    private int _almanacItemSelected;
    private Event _openingEvent;
    /// <summary>
    /// Pulse direction (+1 or -1) and current alpha of AlmanacHighlight.
    /// </summary>
    private int _almanacMulti = 0;
    private float _almanacHighlightCount = 0;
    private List<int> _noOfNewItems;

    // Use this for initialization
    void Start() {
        // The tutorial runs only when Util.firstTime is 0, and navigation starts off until Update
        // reads the event's disableControls.
        if (Util.firstTime == 0)
        {
            List<KeyValuePair<string, object>> events = new List<KeyValuePair<string, object>>()
            {
                new KeyValuePair<string,object>("message", new Message{allocatedTime=5.0f,message="This is the spending screen, \n  here you can click the tickboxs to alocate spending.",disableControls=true, type = 1}),   
                new KeyValuePair<string,object>("message", new Message{allocatedTime=0f,message="Hover over the items Icon to move to view your items.",disableControls=false, type = 0}),    
                new KeyValuePair<string,object>("message", new Message{allocatedTime=5.0f,message="If you don't have enough cash you can \n sell any items that you have found.",disableControls=true, type = 1}),   
                new KeyValuePair<string,object>("message", new Message{allocatedTime=5.0f,message="When you've finished spending press the \n 'Rest' button on the spending screen.",disableControls=false, type = 1})    
            };
            _navigation = false;
            _openingEvent = new Event(events);
        }
        // Util.cold is flipped on every Start, so the two branches alternate between successive
        // loads of this screen.
        if (Util.cold)
        {
            //do initialisation that you only want to happen once
            Util.cold = false;
        }
        else
        {
            //do initialisation that you want to happen each time
            Util.cold = true;
        }

        // The font must be loaded before updateAlmanacItems below builds text meshes from it.
        _arialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");


        // A SellItemRenderer is expected on this GameObject; Update dereferences this reference
        // without a null check.
        _sellItemRendererScriptReference = GetComponent<SellItemRenderer>();
        _itemSprites = new List<GameObject>();
        _itemAmountTexts = new List<GameObject>();
        // The grid opens on rarity group 0, matching the initial _buttonItemSelection.
        updateAlmanacItems(_buttonItemSelection);
        findNewItems();
    }

    /// <summary>
    /// Counts the item ids waiting in Util.itemsToStore per rarity and shows a number badge for
    /// each non-zero group, then empties the list so later loads don't count them again. For
    /// example, rarities grey, grey, gold give {0, 2, 0, 1}, so badges 1 and 3 show "2" and "1".
    /// </summary>
    private void findNewItems()
    {
        _noOfNewItems = new List<int> { 0, 0, 0, 0 }; //order is brown, grey, silver, gold
        foreach (int itemToFind in Util.itemsToStore)
        {
            string itemRarity = Item.getRarity(itemToFind);
            // Null rarities and unrecognised strings are both skipped and counted nowhere.
            if (itemRarity == null)
            {
                continue;
            }
            switch (itemRarity)
            {
                case "brown":
                    _noOfNewItems[0] += 1;
                    break;
                case "grey":
                    _noOfNewItems[1] += 1;
                    break;
                case "silver":
                    _noOfNewItems[2] += 1;
                    break;
                case "gold":
                    _noOfNewItems[3] += 1;
                    break;
                default:
                    break;
            }
        }
        // Groups with zero new items are not touched here, so their badges keep whatever state the
        // scene gives them.
        for (int i = 0; i < _noOfNewItems.Count; i++)
        {
            if (_noOfNewItems[i] > 0)
            {
                itemAmountBGs[i].enabled = true;
                itemAmountTexts[i].text = _noOfNewItems[i].ToString();
            }
        }
        Util.itemsToStore = new List<int>();
    }

    /// <summary>
    /// Clears Util.areaUnlocked, and once the active objective's id is high enough, randomly picks
    /// a bonus location and type and saves both through LocalData. locationCount is floor((id - 3)
    /// / 4): id 11 gives 2, and any id below 7 gives 0 or less, so nothing is chosen.
    /// </summary>
    public void newBonusObjective()
    {
        Util.areaUnlocked = false;
        int locationCount = Mathf.FloorToInt((ObjectiveHandler.activeObjective().id - 3) / 4);
        //define next placement of event
        if (locationCount > 0)
        {
            float v = UnityEngine.Random.value;
            // The same random v chooses both the location and the type, so the two are not
            // independent; v = 0.45 with locationCount = 2 gives location 0 and type 2.
            Util.eventLocation = Mathf.FloorToInt(v * locationCount);
            // The thresholds split v into five equal bands, mapped to types 0 through 4.
            if (v < 0.2)
            {
                Util.eventLocationType = 0;
            }
            else if (v >= 0.2 && v < 0.4)
            {
                Util.eventLocationType = 1;
            }
            else if (v >= 0.4 && v < 0.6)
            {
                Util.eventLocationType = 2;
            }
            else if (v >= 0.6 && v < 0.8)
            {
                Util.eventLocationType = 3;
            }
            else
            {
                Util.eventLocationType = 4;
            }
            LocalData.saveLocalData("bonusObjectiveLocation", Util.eventLocation);
            LocalData.saveLocalData("bonusObjectiveType", Util.eventLocationType);
        }
    }
    

    public bool navigation
    {
        get { return _navigation; }
    }

    /// <summary>
    /// For each global item index from minValue up to (not including) maxValue, builds a sprite
    /// object with a 2x2 collider and a child count label, lays it out in a five-column grid and
    /// appends it to both lists; count is the item's position within the group.
    /// </summary>
    private void createAlmanacItem(int minValue, int maxValue, float xIncrement, float yIncrement, int count)
    {
        for (int i = minValue; i < maxValue; i++)
        {
            bool undis = false;
            GameObject almanacItem = new GameObject();
            almanacItem.AddComponent<SpriteRenderer>();
            almanacItem.AddComponent<BoxCollider2D>();
            almanacItem.GetComponent<BoxCollider2D>().size = new Vector2(2.0f, 2.0f);
            // The name carries the global index; Update finds clicked items by comparing names.
            almanacItem.name = "almanacItem_" + i;
            almanacItem.renderer.sortingLayerName = "UI";
            // A stored count above zero means discovered: it shows the delivered icon and a
            // number. Otherwise it shows the undiscovered icon and leaves the label empty.
            if (Util.items_storage.Values.ElementAt(i) > 0)
            {
                almanacItem.GetComponent<SpriteRenderer>().sprite = Util.items_storage.Keys.ElementAt(i).deliveredIcon;
            }
            else
            {
                almanacItem.GetComponent<SpriteRenderer>().sprite = Util.items_storage.Keys.ElementAt(i).undiscoveredIcon;
                undis = true;
            }
            almanacItem.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            // Column is count % 5, and each new row adds 1.5 to yIncrement. With the starting
            // yIncrement of -2, count 7 lands at column 2, row 1: x = 15.5 + 3 = 18.5, y = 1 - 1 =
            // 0.
            xIncrement = (count % 5) * 1.5f;
            if (count % 5 == 0)
            {
                yIncrement += 1.5f;
            }
            count++;
            GameObject amountText = new GameObject();
            amountText.AddComponent<TextMesh>();
            amountText.AddComponent<uiTextScript>();
            // The mesh renderer uses the font's own material so the Arial glyphs render.
            amountText.GetComponent<MeshRenderer>().material = _arialFont.material;

            TextMesh newText = amountText.GetComponent<TextMesh>();
            newText.font = _arialFont;
            if (!undis)
            {
                newText.text = Util.items_storage.Values.ElementAt(i).ToString();
            }
            newText.fontSize = 27;
            newText.characterSize = 0.1f;
            newText.offsetZ = -1.0f;
            newText.anchor = TextAnchor.MiddleCenter;
            newText.alignment = TextAlignment.Center;
            newText.fontStyle = FontStyle.Bold;
            newText.color = new Color(0, 0, 0);

            amountText.transform.parent = almanacItem.transform;
            // This world position is set while the parent is still at the origin, so after the
            // parent moves below, the label sits 0.55 world units under its item.
            amountText.transform.position = new Vector3(0.0f, -0.55f, 0.0f);

            _itemAmountTexts.Add(amountText);
            almanacItem.transform.position = new Vector3(itemXOffset + xIncrement, itemYOffset - yIncrement, 0);
            _itemSprites.Add(almanacItem);
        }
    }

    /// <summary>
    /// index is a list position; Item.getNormalIndex maps it, together with the current rarity
    /// group, to the items_storage entry whose count is shown.
    /// </summary>
    private void updateAlmanacTextAmount(int index)
    {
        _itemAmountTexts[index].GetComponent<TextMesh>().text = Util.items_storage.Values.ElementAt(Item.getNormalIndex(_buttonItemSelection, index)).ToString();
    }

    /// <summary>
    /// Destroys the previous grid, recreates both lists, and builds the contiguous index range for
    /// the selected group by summing the sizes of the leading entries of Util.sprites_assets. This
    /// relies on items_storage listing items grouped in that same order. With group sizes 6, 4, 3
    /// and 2, selection 2 covers indices 10 to 12. A selection outside 0 to 3 leaves the grid
    /// empty.
    /// </summary>
    private void updateAlmanacItems(int selection)
    {
        //destroy items
        float xIncrement = 0;
        // Starting at -2 means the first row's +1.5 brings yIncrement to -0.5, which puts row 0 at
        // y = 1.5.
        float yIncrement = -2;
        int count = 0;
        foreach (GameObject obj in _itemSprites)
        {
            Destroy(obj);
        }
        foreach (GameObject obj in _itemAmountTexts)
        {
            Destroy(obj);
        }
        _itemAmountTexts = new List<GameObject>();
        _itemSprites = new List<GameObject>();
        int minValue;
        int maxValue;
        switch (selection)
        {
            case 0:
                minValue = 0;
                maxValue = Util.sprites_assets.ElementAt(0).Value.Count;
                createAlmanacItem(minValue, maxValue, xIncrement, yIncrement, count);
                break;

            case 1:
                minValue = Util.sprites_assets.ElementAt(0).Value.Count;
                maxValue = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count;
                createAlmanacItem(minValue, maxValue, xIncrement, yIncrement, count);
                break;
            case 2:
                minValue = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count;
                maxValue = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count;
                createAlmanacItem(minValue, maxValue, xIncrement, yIncrement, count);
                break;
            case 3:
                minValue = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count;
                maxValue = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count + Util.sprites_assets.ElementAt(3).Value.Count;
                createAlmanacItem(minValue, maxValue, xIncrement, yIncrement, count);
                break;

        }
    }


    // Update is called once per frame
    void Update() {
        // The event's current message drives the navigation lock (an open sell window keeps it)
        // and the pulsing highlight on every frame.
        if (_openingEvent != null)
        {
            // The event is advanced only until it completes, but its disableControls and type are
            // still read after that.
            if (!_openingEvent.eventComplete)
            {
                _openingEvent.Update();
            }
            if (_openingEvent.disableControls)
            {
                _navigation = false;
            }
            else if (!_sellItemRendererScriptReference.render)
            {
                _navigation = true;
            }
            // While a type-0 message is showing, alpha steps 0.01 per frame and reverses at 0 and
            // 1, about 100 frames each way, so the pulse speed depends on frame rate.
            if (_openingEvent.type == 0)
            {
                AlmanacHighlight.enabled = true;
                if (_almanacHighlightCount <= 0)
                {
                    _almanacMulti = 1;
                }
                else if (_almanacHighlightCount >= 1)
                {
                    _almanacMulti = -1;
                }
                _almanacHighlightCount += _almanacMulti * 0.01f;
                AlmanacHighlight.color = new Color(1, 1, 1, _almanacHighlightCount);
            }
            else
            {
                AlmanacHighlight.enabled = false;
            }
        }
        // The coin label is refreshed every frame so sales show immediately.
        _coinsTextReference.text = Util.coins.ToString();
        if (_navigation) { 
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        
            // The restyle runs one frame after the hover that changed the selection, because the
            // flag is set further down, after this check.
            if (menuSelectionChange)
            {
                for (int i = 0; i < buttons.Count; i++)
                {
                    if (currentSelection == i)
                    {
                        // While a type-0 message is showing, applying a restyle clears the event's
                        // requirement.
                        if (_openingEvent != null && _openingEvent.type == 0)
                        {
                            _openingEvent.requirement = false;
                        }
                        //current selection
                        buttons[i].transform.position = new Vector3(buttons[i].transform.position.x, buttons[i].transform.position.y, -5);
                        buttons[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                    }
                    else
                    {
                        //current are non selection
                        buttons[i].transform.position = new Vector3(buttons[i].transform.position.x, buttons[i].transform.position.y, -0);
                        buttons[i].transform.localScale = new Vector3(1, 1, 1);

                    }
                }
                menuSelectionChange = false;
            }
            // A 3D hover alone, with no click, switches panels; matching is by name, so these
            // button names must be distinct from other hit colliders.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals(buttons[0].transform.name))
                {
                    if (currentSelection != 0)
                    {
                        AudioSource.PlayClipAtPoint(bottomUIHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 1.5f));
                        // The container is tweened to the x of the matching background with y and
                        // z at 0, over transitionSpeed seconds.
                        iTween.MoveTo(cameraContainer, iTween.Hash("position", new Vector3(backgroundSprites[0].transform.position.x, 0, 0), "time", transitionSpeed));
                        currentSelection = 0;
                        menuSelectionChange = true;
                    }
                }
                else if (hit.transform.name.Equals(buttons[1].transform.name))
                {
                    if (currentSelection != 1)
                    {
                        AudioSource.PlayClipAtPoint(bottomUIHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 1.5f));
                        iTween.MoveTo(cameraContainer, iTween.Hash("position", new Vector3(backgroundSprites[1].transform.position.x, 0, 0), "time", transitionSpeed));
                        currentSelection = 1;
                        menuSelectionChange = true;
                    }
                }
            }
        }
        // The items-panel logic runs even when _navigation is false, which is what lets a click
        // close the sell window.
        if (currentSelection == 0)
        {
            // Every frame, all present visuals are reset to unhovered and the selected and hovered
            // states are then reapplied below, so a hover tint lasts only while the pointer stays
            // over the button.
            foreach (SpriteRenderer item in PresentTypesUnSelected)
            {
                item.enabled = true;
                item.color = presentUnHover;
            }
            foreach (SpriteRenderer item in PresentTypesSelected)
            {
                item.enabled = false;
            }
            foreach (SpriteRenderer item in Presents)
            {
                item.color = presentUnHover;
            }
            PresentTypesUnSelected[_buttonItemSelection].enabled = false;
            PresentTypesSelected[_buttonItemSelection].enabled = true;
            Presents[_buttonItemSelection].color = presentHover;

            // A 2D raycast with a zero direction acts as a point test at the mouse's world
            // position.
            RaycastHit2D item2DHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (item2DHit)
            {
                // While the sell window is open, a release over any 2D collider closes it and
                // reloads the item's count, which a sale may have lowered.
                if (_sellItemRendererScriptReference.render)
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+ 4));
                        updateAlmanacTextAmount(_almanacItemSelected);
                        _sellItemRendererScriptReference.render = false;
                        _navigation = true;

                    }
                }
                else
                {
                    for (int i = 0; i < itemButtons.Length; i++)
                    {
                        if (item2DHit.transform.name.Equals(itemButtons[i].transform.name))
                        {
                            PresentTypesUnSelected[i].color = presentHover;
                            Presents[i].color = presentHover;
                            if (Input.GetMouseButtonUp(0) && _buttonItemSelection != i)
                            {
                                // Leaving a rarity group clears its new-items badge; the badge of
                                // the group being entered stays until that group is left in turn.
                                if (itemAmountBGs[_buttonItemSelection].enabled)
                                {
                                    itemAmountBGs[_buttonItemSelection].enabled = false;
                                    itemAmountTexts[_buttonItemSelection].text = string.Empty;
                                }
                                _buttonItemSelection = i;
                                updateAlmanacItems(i);
                                AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 4));
                            }
                        }
                    }
                    // i here is the item's position in the current group's list, which is what
                    // getNormalIndex and _almanacItemSelected expect.
                    for (int i = 0; i < _itemSprites.Count; i++)
                    {
                        if (item2DHit.transform.name.Equals(_itemSprites[i].transform.name))
                        {
                            if (Input.GetMouseButtonUp(0))
                            {
                                // Only items with a stored count above zero open the sell window.
                                if (Util.items_storage.Values.ElementAt(Item.getNormalIndex(Item.getRarityFromInt(_buttonItemSelection), i)) > 0)
                                {
                                    _almanacItemSelected = i;
                                    _sellItemRendererScriptReference.display(Item.getNormalIndex(_buttonItemSelection, i));
                                    _sellItemRendererScriptReference.render = true;
                                    _navigation = false;
                                    AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+ 4));
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                // A release over empty space also closes the window.
                if (Input.GetMouseButtonUp(0))
                {
                    if (_sellItemRendererScriptReference.render)
                    {
                        AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 4));
                        updateAlmanacTextAmount(_almanacItemSelected);
                        _sellItemRendererScriptReference.render = false;
                        _navigation = true;
                    }
                }
            }
        }
    }
}
