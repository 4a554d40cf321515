// Stand-in for the engine's scene files (not the scenes themselves): scene 2, the level, with its
// chimney and elf prefabs.
using UnityEngine;

public static partial class Scenes {

	static GameObject ChimneyPrefab() {
		GameObject chimney = new GameObject("Chimney");
		ChimneyBoxes(chimney);
		ChimneyHandler handler = chimney.AddComponent<ChimneyHandler>();
		handler.ItemDescriptionTextObject = TextObj("ItemDescriptionText", chimney, string.Empty, 0, 4, -0.5f).gameObject;
		handler.totalItemAmountTextObject = TextObj("TotalItemAmountText", chimney, string.Empty, 0, 3.5f, -0.5f).gameObject;
		handler.chimneyHoverTextObject = TextObj("ChimneyHoverText", chimney, string.Empty, 0, -1.5f, -0.5f, false).gameObject;
		handler.presentSprites = Blanks("present", 4);
		handler.rope = SpriteObj("Rope", chimney, false, 0.8f, -1);
		handler.houseTypes = SpriteRow("House", chimney, 2, false, 0, -4);
		handler.normalChimneys = SpriteRow("ChimneyTop", chimney, 10, false);
		handler.normalChimneyHighlights = SpriteRow("ChimneyTopHighlight", chimney, 10, false);
		handler.coldChimneys = SpriteRow("ColdChimneyTop", chimney, 10, false);
		handler.coldChimneyHighlights = SpriteRow("ColdChimneyTopHighlight", chimney, 10, false);
		foreach (SpriteRenderer[] row in new[] { handler.normalChimneys, handler.normalChimneyHighlights, handler.coldChimneys, handler.coldChimneyHighlights })
			foreach (SpriteRenderer top in row) top.transform.localPosition = new Vector3(0, -0.5f, 0);
		handler.checkPointObject = TextObj("CheckPointText", chimney, string.Empty, 0, 2.5f, -0.5f).gameObject;
		Anim(handler.checkPointObject, Clip("CheckPointAnim", 1f));
		handler.checkPointSound = Sound("CheckPointSound", chimney);

		GameObject container = Obj("PresentContainer", chimney);
		foreach (string kind in new[] { "DeliverPresent", "CollectPresent" }) {
			GameObject part = Obj(kind, container);
			SpriteObj(kind + "_sprite", part, false, 0, 1.5f, -0.5f);
			TextObj(kind + "_text", part, kind == "DeliverPresent" ? "Deliver" : "Collect", 0, 2.2f, -0.5f, false);
		}
		PresentParts<presentAnimationComplete, PopupAnimCompleteScript>(container);
		Obj("MoneyLocation", chimney, 0, 1);

		GameObject hover = Obj("ChimneyHover", chimney);
		Box(hover, 2, 2, 0.1f, 0, -1, -1, true);
		ChimneyHover chimneyHover = hover.AddComponent<ChimneyHover>();
		chimneyHover.chimney = chimney;
		chimneyHover.normalChimneyHighlights = handler.normalChimneyHighlights;
		chimneyHover.coldChimneyHighlights = handler.coldChimneyHighlights;

		GameObject presentHover = Obj("PresentHover", chimney);
		Box(presentHover, 1, 1, 0.1f, 0, 1.5f, -1, true);
		PresentHover presentHoverScript = presentHover.AddComponent<PresentHover>();
		presentHoverScript.chimney = chimney;
		presentHoverScript.presentHoverRenderers = SpriteRow("PresentHighlight", presentHover, 2, false, 0, 1.5f, -0.6f);
		// Prefabs here are built in code while the scene loads and marked by Engine.MakePrefab,
		// whereas in Unity a prefab is an asset saved in the editor.
		Engine.MakePrefab(chimney);
		return chimney;
	}

	static GameObject ElfPrefab() {
		GameObject elf = new GameObject("Elf");
		Box(elf, 1, 1.5f, 0.1f, 0, 0.75f, -1.5f, true);
		ElfHandler handler = elf.AddComponent<ElfHandler>();
		handler.itemSprites = new System.Collections.Generic.List<SpriteRenderer>();
		handler.itemAnimations = new System.Collections.Generic.List<Animation>();
		for (int i = 0; i < 3; i++) {
			SpriteRenderer item = SpriteObj("ElfItem" + i, elf, false, i - 1, 2, -1.5f);
			handler.itemSprites.Add(item);
			handler.itemAnimations.Add(Anim(item.gameObject, Clip("ElfItemAnim", 1f)));
		}
		handler.clickToCatchTextRef = TextObj("ClickToCatchText", elf, string.Empty, 0, 2.6f, -1.5f);
		GameObject animatorObject = Obj("ElfAnimator", elf, 0, 0.75f);
		SpriteOn(animatorObject);
		Animator animator = animatorObject.AddComponent<Animator>();
		// Unity's Animator has no list like this, because its callbacks come from events on the
		// clips of its controller; in this stub each entry names a parameter and value, a delay
		// and the function to call.
		animator.events.Add(new AnimatorEvent { parameter = "Jump", value = true, delay = 0.2f, function = "onReadyToJump" });
		animator.events.Add(new AnimatorEvent { parameter = "Fade", value = true, delay = 0.5f, function = "onElfAnimationCompelte" });
		animatorObject.AddComponent<ElfAnimationHandler>();
		animatorObject.AddComponent<ElfJumpScript>();
		animatorObject.AddComponent<RemoveElfScript>();
		Engine.MakePrefab(elf);
		return elf;
	}

	static void Level() {
		LevelParts parts = LevelCommon();
		GameMain main = Obj("_GM").AddComponent<GameMain>();
		main.chimney = ChimneyPrefab();
		main.elf = ElfPrefab();
		main.player = PlayerPrefab();
		main.windyChimney = WindyChimneyPrefab();
		main.cameraContainer = parts.container;
		main.backgroundReference = parts.background;
		main.coinsTextReference = parts.coins;
		main.coinParticlesReference = parts.coinParticles;
		main.numberOfJumpsTextReference = TextObj("JumpsText", parts.view, string.Empty, 3.3f, -2.2f, -2);
		main.highScoreTextReference = TextObj("HighscoreText", parts.view, string.Empty, 3.3f, -2.6f, -2);
		main.chimneySearchSound = Sound("ChimneySearchSound", main.gameObject);
		main.openPresentSound = Sound("OpenPresentSound", main.gameObject);
		main.livesText = TextObj("LivesText", parts.view, "x3", 3.3f, 1.8f, -2);
		main.livesRemainingIcon = new[] { SpriteObj("LivesIcon", parts.view, true, 2.8f, 1.8f, -2), SpriteObj("DeathModeIcon", parts.view, false, 2.8f, 1.8f, -2) };
		GameObject popup = Obj("MoneyPopup", Obj("CoinsContainer", parts.view, -3.3f, -2.6f, -2), 0.8f, 0);
		popup.AddComponent<TextMesh>().color = new Color(1, 1, 1, 0);
		Anim(popup, Clip("MoneyPopup", 1f, "0", "popupAnimBegin", "1", "popupAnimComplete"));
		popup.AddComponent<beginMoneyPopupAnimation>();
		popup.AddComponent<endPopupMoneyAnimation>();
	}
}
