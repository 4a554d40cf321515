// Stand-in for the engine's scene files (not the scenes themselves): the side panel that scenes 1,
// 2 and 3 share, and scene 1, the map.
using UnityEngine;

public static partial class Scenes {

	/// <summary>The side panel, laid out for a camera of LayoutSize and placed on the camera's
	/// container so that it stays in view; the map scales its parent to its own camera's size.</summary>
	static TextMesh SidePanel(GameObject parent, Camera cam) {
		SideUIScript side = Obj("SideUI", parent, -3.3f, 0, -2).AddComponent<SideUIScript>();
		side.sideUIBackgrounds = SpriteRow("SideUIBackground", side.gameObject, 3, false);
		TextMesh coins = TextObj("CoinsText", parent, string.Empty, -3.3f, -2.6f, -2);

		GameObject shelfRoot = Obj("CurrentObjective", parent, 0, 0, -2);
		ObjectiveShelf shelf = shelfRoot.AddComponent<ObjectiveShelf>();
		GameObject panel = Obj("ObjectiveShelfPanel", shelfRoot, -3.3f, 1.6f);
		SpriteOn(panel);
		shelf.objectiveShelfReference = panel;
		shelf.objectiveTextMeshReference = TextObj("ObjectiveText", panel, string.Empty).gameObject;
		shelf.bonusObjectiveTextMeshReference = TextObj("BonusObjectiveText", panel, string.Empty, 0, -0.4f).gameObject;
		shelf.objectiveMarkerInReference = Obj("ObjectiveMarkerIn", shelfRoot, -3.3f, 1.6f);
		shelf.objectiveMarkerOutReference = Obj("ObjectiveMarkerOut", shelfRoot, -1.3f, 1.6f);
		shelf.mainCamera = cam;
		shelf.UIClickSound = Sound("UIClickSound", shelfRoot);

		GameObject button = Obj("ObjectiveShelfButton", shelfRoot, -3.3f, 2.5f);
		Box(button, 0.8f, 0.6f, 0.2f);
		shelf.objectiveShelfButtonReference = button;
		ObjectiveButton objectiveButton = button.AddComponent<ObjectiveButton>();
		objectiveButton.skin = new[] { SpriteObj("ObjectiveButtonSkin", button, true).gameObject, SpriteObj("ObjectiveButtonSkinHover", button, false).gameObject };
		objectiveButton.UIHoverSound = Sound("UIHoverSound", button);

		GameObject menu = Obj("MainMenuButton", parent, 3.3f, 2.5f, -2);
		Box(menu, 0.8f, 0.6f, 0.2f);
		MainMenuButtonScript menuScript = menu.AddComponent<MainMenuButtonScript>();
		menuScript.skin = new[] { SpriteObj("MainMenuSkin", menu, true).gameObject, SpriteObj("MainMenuSkinHover", menu, false).gameObject };
		menuScript.UIHoverSound = Sound("MainMenuHoverSound", menu);
		menuScript.UIClickSound = Sound("MainMenuClickSound", menu);
		return coins;
	}

	// ---- scene 1: the map ----

	static void Map() {
		Camera cam = MainCamera();
		Fader();
		MapScript map = Obj("Map").AddComponent<MapScript>();
		map.presents = Blanks("map_present", 4);
		map.elfHeadSprite = Blank("elf_head");
		map.mapHoverSound = Sound("MapHoverSound");
		map.mapAreas = new System.Collections.Generic.List<GameObject>();
		map.bonusObjectiveLocations = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 7; i++) {
			GameObject area = Obj("MapArea" + i, map.gameObject, -3f + 1.5f * i, 0);
			Box2D(area, 1.4f, 1.4f);
			SpriteObj("MapArea" + i + "Shown", area, false);
			SpriteObj("MapArea" + i + "Highlight", area, false);
			map.mapAreas.Add(area);
			map.bonusObjectiveLocations.Add(SpriteObj("BonusMarker" + i, map.gameObject, false, -3f + 1.5f * i, 1.2f).gameObject);
		}
		map.objectiveMedals = SpriteRow("Medal", map.gameObject, 3, false, -1, -3);
		map.medalsText = TextObj("MedalsText", map.gameObject, "0/3", 0, -3.8f);
		map.totalMedalsText = TextObj("TotalMedalsText", map.gameObject, string.Empty, 4, 4);
		AlmanacRenderer almanac = Obj("Almanac").AddComponent<AlmanacRenderer>();
		almanac.almanacButton = KeyCode.A;
		// A blank 4 × 4 texture takes the place of the almanac's background art.
		almanac.background = new Texture2D(4, 4);
		SidePanel(Scaled(Obj("SidePanel"), cam.orthographicSize / LayoutSize), cam);
	}
}
