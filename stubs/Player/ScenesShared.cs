// Stand-in for the engine's scene files (not the scenes themselves): the parts that scenes 2 and 3
// share: the camera container with the side panel, the background, the coin particles and the
// Player and WindyChimney prefabs.
using UnityEngine;

public static partial class Scenes {

	static ParticleSystem Particles(GameObject go) {
		go.AddComponent<Renderer>();
		return go.AddComponent<ParticleSystem>();
	}

	class LevelParts {
		public GameObject container, view, background, coinParticles;
		public TextMesh coins;
	}

	/// <summary>The camera size that the side panel and the level's texts and background are laid out for.</summary>
	const float LayoutSize = 3f;

	static GameObject Scaled(GameObject go, float scale) {
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}

	/// <summary>The camera container (camera, side panel, texts, fader, background) and the coin
	/// particles. The container's scale is the zoom and starts at the camera's size; what it carries
	/// is laid out for that size on a child scaled back by it, so it is placed for a scale of 1.</summary>
	static LevelParts LevelCommon() {
		var parts = new LevelParts();
		parts.container = Scaled(Obj("CameraContainer"), LayoutSize);
		parts.view = Scaled(Obj("View", parts.container), 1 / LayoutSize);
		Camera cam = MainCamera(parts.view, LayoutSize);
		Fader(parts.view);
		EventTexts(parts.view);
		parts.coins = SidePanel(parts.view, cam);

		GameObject bg = Obj("Background", parts.view, 0, 0, 5);
		Background background = bg.AddComponent<Background>();
		background.background = SpriteRow("Sky", bg, 2, false);
		background.far_background_buildings = SpriteRow("FarBuildings", bg, 2, false);
		background.close_background_buildings = SpriteRow("CloseBuildings", bg, 2, false);
		background.back_fog = SpriteRow("BackFog", bg, 2, false);
		background.front_fog = SpriteRow("FrontFog", bg, 2, false);
		background.staticBackground = Obj("StaticBackground", bg);
		background.backgroundStart = Obj("BackgroundStart", bg, -12, 0);
		string[] layers = { "FarMidGround", "MidMidGround", "NearMidGround", "FarForeGround", "MidForeGround", "NearForeGround" };
		var elements = new GameObject[6][];
		for (int i = 0; i < 6; i++) {
			SpriteRenderer layer = SpriteObj(layers[i], bg, true, 0, -2, 0.1f * i);
			layer.transform.localScale = new Vector3(12, 4, 1);
			elements[i] = new[] { layer.gameObject };
		}
		background.farMidGroundElements = elements[0];
		background.midMidGroundElements = elements[1];
		background.nearMidGroundElements = elements[2];
		background.farForeGroundElements = elements[3];
		background.midForeGroundElements = elements[4];
		background.nearForeGroundElements = elements[5];
		bg.AddComponent<colliderScript>().backgroundReference = bg;
		GameObject snow = Obj("BackgroundParticles", null, 0, 4);
		Particles(snow);
		snow.AddComponent<BackgroundParticlesScript>().cameraContainer = parts.container;
		parts.background = bg;

		parts.coinParticles = Obj("CoinParticles");
		Particles(parts.coinParticles);
		CoinsParticleScript coinScript = parts.coinParticles.AddComponent<CoinsParticleScript>();
		coinScript.target = parts.coins.gameObject;
		coinScript.moneySound = Sound("MoneySound", parts.coinParticles);
		return parts;
	}

	/// <summary>The note: three sizes, its text and three click-to-continue texts, and a box for the pointer.</summary>
	static NoteScript Note(GameObject go) {
		NoteScript note = go.AddComponent<NoteScript>();
		note.smallNoteGameobject = SpriteObj("SmallNote", go, false, 0, 0, -2).gameObject;
		note.mediumNoteGameobject = SpriteObj("MediumNote", go, false, 0, 0, -2).gameObject;
		note.largeNoteGameobject = SpriteObj("LargeNote", go, false, 0, 0, -2).gameObject;
		note.textNoteGameobject = TextObj("NoteText", go, string.Empty, 0, 0, -2.1f, false).gameObject;
		string[] sizes = { "Small", "Medium", "Large" };
		var clicks = new TextMesh[3];
		for (int i = 0; i < 3; i++) {
			clicks[i] = TextObj(sizes[i] + "ClickToContinue", go, "Click to continue", 0, -1, -2.1f);
			clicks[i].color = new Color(1, 1, 1, 0);
		}
		note.smallClickToContinue = clicks[0];
		note.mediumClickToContinue = clicks[1];
		note.largeClickToContinue = clicks[2];
		Box(go, 3, 2, 0.1f, 0, 0, -2).enabled = false;
		return note;
	}

	/// <summary>The Player prefab: a 1 × 1 box on a body that a 45-degree jump carries about 5 units
	/// after some 34 frames of holding and about 13 at the longest hold.</summary>
	static GameObject PlayerPrefab() {
		GameObject player = new GameObject("Player");
		PlayerControls controls = player.AddComponent<PlayerControls>();
		player.AddComponent<Rigidbody>().mass = 0.027f;
		Box(player, 1, 1, 1);
		controls.arrowContainerReference = Obj("ArrowContainer", player);
		controls.arrowContainerReference.AddComponent<ArrowRotation>();
		controls.arrowPositionalReference = Obj("ArrowTrunk", controls.arrowContainerReference);
		controls.arrowReference = SpriteObj("Arrow", controls.arrowPositionalReference, true, 0, 1).gameObject;
		controls.arrowReference.AddComponent<arrowBehaviour>();
		controls.powerUpReference = SpriteObj("PowerUp", player, true, 0.8f, 0).gameObject;
		controls.powerUpReference.AddComponent<PowerUpScript>().powerUpSprites = Blanks("power_up", 5).ToArray();
		controls.note = Obj("PlayerNote", player, 0, 3);
		Note(controls.note);
		controls.jumpAudioSource = Sound("JumpSound", player);
		controls.landAudioSource = Sound("LandSound", player);
		controls.powerUpAudioSource = Sound("PowerUpSound", player);
		GameObject animatorObject = Obj("CharacterAnimator", player);
		SpriteOn(animatorObject);
		Animator animator = animatorObject.AddComponent<Animator>();
		animator.events.Add(new AnimatorEvent { parameter = "HitGround", value = true, delay = 0.3f, function = "characterLand" });
		animatorObject.AddComponent<CharacterAnimationHandler>();
		animatorObject.AddComponent<AnimationLandHandler>();
		Engine.MakePrefab(player);
		return player;
	}

	static GameObject WindyChimneyPrefab() {
		GameObject windy = new GameObject("WindyChimney");
		SpriteOn(windy);
		Box(windy, 1, 6, 1, 0, 0, 0, true);
		Engine.MakePrefab(windy);
		return windy;
	}

	/// <summary>A chimney's root: a solid box whose top is the root's y, and a trigger a little above it.</summary>
	static void ChimneyBoxes(GameObject root) {
		Box(root, 2, 20, 4, 0, -10, 1);
		Box(root, 2, 0.6f, 4, 0, 0, 1, true);
	}
}
