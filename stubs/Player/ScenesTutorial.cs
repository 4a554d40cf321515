// Stand-in for the engine's scene files (not the scenes themselves): scene 3, the tutorial level.
using UnityEngine;

public static partial class Scenes {

	/// <summary>The present and the item popup with their animations and the scripts their events call.</summary>
	static void PresentParts<TPresentDone, TPopupDone>(GameObject parent)
		where TPresentDone : Component where TPopupDone : Component {
		GameObject present = Obj("PresentAnimation", Obj("Present", parent, 0, 1.5f, -0.5f));
		SpriteOn(present, false);
		Anim(present, Clip("PresentClickAnim", 1f, "1", "onPresentAnimationComplete"));
		present.AddComponent<TPresentDone>();
		GameObject popup = Obj("PopupItemAnimation", Obj("PopupItem", parent, 0, 2.5f, -0.5f));
		SpriteOn(popup, false);
		Anim(popup, Clip("RevealItemAnim", 2f, "2", "popupAnimComplete"));
		popup.AddComponent<TPopupDone>();
	}

	static GameObject TutorialChimneyPrefab() {
		GameObject chimney = new GameObject("TutorialChimney");
		ChimneyBoxes(chimney);
		TutorialChimneyHandler handler = chimney.AddComponent<TutorialChimneyHandler>();
		handler.chimneyHoverTextObject = TextObj("ChimneyHoverText", chimney, string.Empty, 0, -1.5f, -0.5f, false).gameObject;
		handler.presentSprites = Blanks("present", 4);
		handler.rope = SpriteObj("Rope", chimney, false, 0.8f, -1);
		handler.normalChimneys = SpriteRow("ChimneyTop", chimney, 10, false);
		foreach (SpriteRenderer top in handler.normalChimneys) top.transform.localPosition = new Vector3(0, -0.5f, 0);
		TextObj("CollectChimney_text", Obj("CollectChimney", chimney), "Collect", 0, 2.5f, -0.5f, false);
		PresentParts<TutorialPresentAnimationComplete, TutorialPopupAnimComplete>(chimney);
		foreach (string name in new[] { "Item_HighLightForeground", "Item_HighLightBackground", "Present_HighLightForeground", "Present_HighLightBackground" })
			SpriteObj(name, chimney, false, 0, 1.5f, -0.6f);

		GameObject hover = Obj("ChimneyHover", chimney);
		Box(hover, 2, 2, 0.1f, 0, -1, -1, true);
		TutorialChimneyHover chimneyHover = hover.AddComponent<TutorialChimneyHover>();
		chimneyHover.chimney = chimney;
		chimneyHover.normalChimneyHighlights = SpriteRow("ChimneyHighlight", hover, 10, false);
		foreach (SpriteRenderer h in chimneyHover.normalChimneyHighlights) h.transform.localPosition = new Vector3(0, -0.5f, -0.1f);

		GameObject presentHover = Obj("PresentHover", chimney);
		Box(presentHover, 1, 1, 0.1f, 0, 1.5f, -1, true);
		presentHover.AddComponent<TutorialPresentHover>().chimney = chimney;
		Engine.MakePrefab(chimney);
		return chimney;
	}

	static void Tutorial() {
		LevelParts parts = LevelCommon();
		TutorialScene_Main main = Obj("_GM").AddComponent<TutorialScene_Main>();
		main.chimney = TutorialChimneyPrefab();
		main.player = PlayerPrefab();
		GameObject note = new GameObject("Note");
		Note(note);
		// The note is built while the scene loads and marked as a prefab in code, whereas in Unity
		// it would be an editor asset.
		Engine.MakePrefab(note);
		main.note = note;
		main.windyChimney = WindyChimneyPrefab();
		main.cameraContainer = parts.container;
		main.backgroundReference = parts.background;
		main.coinsTextReference = parts.coins;
		main.coinParticlesReference = parts.coinParticles;
		main.chimneySearchSound = Sound("ChimneySearchSound", main.gameObject);
		main.openPresentSound = Sound("OpenPresentSound", main.gameObject);
	}
}
