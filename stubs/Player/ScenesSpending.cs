// Stand-in for the engine's scene files (not the scenes themselves): scene 6, the spending screen,
// with the bills panel at x = 0 and the items panel at x = 18.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {

	/// <summary>EventText and eventTextBox, which every Event looks up by name.</summary>
	static void EventTexts(GameObject parent) {
		TextObj("EventText", parent, string.Empty, 0, 3.2f, -3, false);
		SpriteObj("eventTextBox", parent, false, 0, 3.2f, -2.9f);
	}

	static void Spending() {
		GameObject container = Obj("CameraContainer");
		MainCamera(container);
		Fader(container);
		EventTexts(container);

		GameObject root = Obj("Resources");
		ResourcesScript resources = root.AddComponent<ResourcesScript>();
		SellItemRenderer sell = root.AddComponent<SellItemRenderer>();
		resources.cameraContainer = container;
		resources.buttons = new List<GameObject>();
		foreach (string name in new[] { "ItemsButton", "BillsButton" }) {
			GameObject button = Obj(name, container, name == "ItemsButton" ? -2 : 2, -4, -2);
			SpriteOn(button);
			Box(button, 1.5f, 0.8f, 0.2f);
			resources.buttons.Add(button);
		}
		resources.backgroundSprites = new List<GameObject> { SpriteObj("ItemsPanel", null, true, 18, 0, 1).gameObject, SpriteObj("BillsPanel", null, true, 0, 0, 1).gameObject };
		resources._coinsTextReference = TextObj("CoinsText", container, string.Empty, 4, 4, -2);
		resources.mapHoverSound = Sound("MapHoverSound", root);
		resources.bottomUIHoverSound = Sound("BottomUIHoverSound", root);
		resources.AlmanacHighlight = SpriteObj("AlmanacHighlight", container, false, -2, -4, -2.5f);
		string[] tabs = { "Brown", "Grey", "Silver", "Gold" };
		resources.itemButtons = new GameObject[4];
		resources.PresentTypesSelected = new SpriteRenderer[4];
		resources.PresentTypesUnSelected = new SpriteRenderer[4];
		resources.Presents = new SpriteRenderer[4];
		resources.itemAmountBGs = new SpriteRenderer[4];
		resources.itemAmountTexts = new TextMesh[4];
		for (int i = 0; i < 4; i++) {
			GameObject tab = Obj(tabs[i] + "Tab", null, 15.5f + 1.5f * i, 3.5f);
			Box2D(tab, 1.2f, 1f);
			resources.itemButtons[i] = tab;
			resources.PresentTypesSelected[i] = SpriteObj(tabs[i] + "TabSelected", tab, false);
			resources.PresentTypesUnSelected[i] = SpriteObj(tabs[i] + "TabUnselected", tab, true);
			resources.Presents[i] = SpriteObj(tabs[i] + "TabPresent", tab, true);
			resources.itemAmountBGs[i] = SpriteObj(tabs[i] + "Badge", tab, false, 0.5f, 0.5f);
			resources.itemAmountTexts[i] = TextObj(tabs[i] + "BadgeText", tab, string.Empty, 0.5f, 0.5f);
		}

		GameObject billsRoot = Obj("Bills");
		BillScript bills = billsRoot.AddComponent<BillScript>();
		bills.mapHoverSound = Sound("TickSound", billsRoot);
		bills.restButtonSound = Sound("RestButtonSound", billsRoot);
		string[] needs = { "Rent", "Food", "Warmth" };
		bills.ticks = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++) {
			GameObject box = Obj(needs[i] + "Tick", billsRoot, -2, 2 - 1.5f * i);
			Box2D(box, 1, 1);
			ItemTickedScript ticked = box.AddComponent<ItemTickedScript>();
			ticked.billReference = billsRoot;
			ticked.item = i;
			bills.ticks[i] = SpriteObj(needs[i] + "TickMark", box, false);
		}
		bills.rentText = TextObj("RentCost", billsRoot, string.Empty, 0, 2);
		bills.foodText = TextObj("FoodCost", billsRoot, string.Empty, 0, 0.5f);
		bills.warmthText = TextObj("WarmthCost", billsRoot, string.Empty, 0, -1);
		bills.totalSpendingText = TextObj("TotalSpending", billsRoot, "0", 0, -2);
		bills.dayText = TextObj("BillDay", billsRoot, string.Empty, 0, 3.5f);
		bills.cashText = TextObj("Cash", billsRoot, string.Empty, 2, -2);

		GameObject rest = Obj("RestButton", billsRoot, 3, -3);
		SpriteOn(rest);
		Box2D(rest, 1.5f, 0.8f);
		RestButtonScript restScript = rest.AddComponent<RestButtonScript>();
		restScript.mainRef = resources;
		restScript.mapHoverSound = Sound("RestHoverSound", rest);
		restScript.billReference = billsRoot;
		restScript.restButtonDownRenderer = SpriteObj("RestButtonDown", rest, false);

		sell.background = new Texture2D(4, 4);
		// Each of these is an empty default GUIStyle, so it has none of the fonts or backgrounds
		// that styles set in the inspector would carry.
		sell.buttonGUIStyle = new GUIStyle();
		sell.backgroundGUIStyle = new GUIStyle();
		sell.iconGUIStyle = new GUIStyle();
		sell.textGuiStyle = new GUIStyle();
		sell.billScriptReference = bills;
		sell.sellItemSound = Sound("SellItemSound", root);
	}
}
