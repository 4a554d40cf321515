/*
 * Draws an IMGUI sell window whenever render is true. The index set by display picks the icon and
 * a price by rarity, and the button adds that price to the coins and calls
 * AlmanacManager.itemRemoved. ResourcesScript sets the index and toggles render; a sale does not
 * close the window.
 */
using UnityEngine;
using System.Linq;

public class SellItemRenderer : MonoBehaviour {
    public Texture background;
    public GUIStyle buttonGUIStyle;
    public GUIStyle backgroundGUIStyle;
    public GUIStyle iconGUIStyle;
    public GUIStyle textGuiStyle;
    public BillScript billScriptReference;
    public bool render { get; set; }
    public AudioSource sellItemSound;

    /// <summary>
    /// The window rect is in fixed screen pixels and is not scaled with resolution.
    /// </summary>
    private Rect _sellWindow = new Rect(215, 148, 371, 204);
    private int _sellItemIndex;
    private int _itemSellAmount;
    private int _currentObjectiveItemIndex;

    // Use this for initialization
	void Start () {
        
	}

    void OnGUI()
    {
        if (render)
        {
            GUI.Window(0, _sellWindow, renderSellItemWindow, "Sell Item" ,backgroundGUIStyle);
        }
    }
    void renderSellItemWindow(int windowID)
    {
        GUI.DrawTexture(new Rect(0,0,371,204), background);
        Texture2D icon = Util.texture_discovered_assets[_sellItemIndex];
        GUI.Box(new Rect(148.49f, 25.49f, 75f, 75.00f), icon, iconGUIStyle);
        string rarity = Item.getRarity(_sellItemIndex);
        // Brown and grey both pay 20; a null or unrecognised rarity keeps the previous amount.
        switch (rarity)
        {
            case "brown":
                _itemSellAmount = 20;
                break;
            case "grey":
                _itemSellAmount = 20;
                break;
            case "silver":
                _itemSellAmount = 100;
                break;
            case "gold":
                _itemSellAmount = 200;
                break;
        }
        // The TextField's return value is discarded, so it only displays the price.
        GUI.TextField(new Rect(135, 109, 100, 30), _itemSellAmount.ToString(), textGuiStyle);
        if (GUI.Button(new Rect(109, 145, 153, 41), string.Empty, buttonGUIStyle))
        {
            // Each click sells only while the stored count is above zero, so repeated clicks keep
            // selling until none remain.
            if (Util.items_storage.Values.ElementAt(_sellItemIndex) > 0)
            {
                CoinManager.addCoins(_itemSellAmount);
                billScriptReference.updateCashAmount();
                AlmanacManager.itemRemoved(_sellItemIndex);
                AudioSource.PlayClipAtPoint(sellItemSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z +3));
            }
        }
    }

    public void display(int index)
    {
        _sellItemIndex = index;
    }
}
