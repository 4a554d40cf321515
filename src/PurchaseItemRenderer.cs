/*
 * Draws an IMGUI purchase window for an item on sale while render is true. display maps a sale
 * slot to an item index through Util.onSaleItemNumbers, and the window shows that item's icon and
 * a cost chosen by its rarity.
 */
using UnityEngine;

public class PurchaseItemRenderer : MonoBehaviour {
    public Texture background;
    public GUIStyle buttonGUIStyle;
    public GUIStyle backgroundGUIStyle;
    public GUIStyle iconGUIStyle;
    public GUIStyle textGuiStyle;

    private int _purchaseItemIndex;
    private int _purchaseItemCost;
    private Rect _purchaseWindow = new Rect(215, 148, 371, 204);

    public bool render
    {
        get;
        set;
    }

    void Start()
    {
    }

    void OnGUI()
    {
        if (render)
        {
            // Window id 0 uses a fixed rectangle, and renderPurchaseItemWindow draws its contents
            // on each GUI pass.
            GUI.Window(0, _purchaseWindow, renderPurchaseItemWindow, "Purchase Item", backgroundGUIStyle);
        }
    }

    void renderPurchaseItemWindow(int windowID)
    {
        GUI.DrawTexture(new Rect(0, 0, 371, 204), background);
        Texture2D icon = Util.texture_discovered_assets[_purchaseItemIndex];
        GUI.Box(new Rect(148.49f, 25.49f, 75f, 75f), icon, iconGUIStyle);
        
        // The cost is set on every draw: 100 for brown and grey, 500 for silver and 1000 for gold,
        // while any other rarity keeps the previous cost. The cost field's edits are discarded,
        // and the buy button removes that many coins only when the player has enough.
        switch (Item.getRarity(_purchaseItemIndex))
        {
            case "brown":
                _purchaseItemCost = 100;
                break;
            case "grey":
                _purchaseItemCost = 100;
                break;
            case "silver":
                _purchaseItemCost = 500;
                break;
            case "gold":
                _purchaseItemCost = 1000;
                break;
        }

        //cost field
        GUI.TextField(new Rect(135, 109, 100, 30), _purchaseItemCost.ToString(), textGuiStyle);

        //buy button
        if (GUI.Button(new Rect(109f, 145f, 153f, 41f), string.Empty, buttonGUIStyle))
        {
            //can play afford this?
            if (Util.coins >= _purchaseItemCost)
            {
                //remove coins
                CoinManager.removeCoins(_purchaseItemCost);
            }
        }
    }

    /// <summary>
    /// Takes a position among the sale slots, not an item index.
    /// </summary>
    public void display(int index)
    {
        _purchaseItemIndex = Util.onSaleItemNumbers[index];
    }
}
