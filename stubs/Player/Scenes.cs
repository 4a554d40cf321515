// Stand-in for the engine's scene files (not the scenes themselves): builds each scene's objects,
// components and inspector values that the scripts look up or read, with blank placeholder sprites.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {
	public static void Build(int level) {
		switch (level) {
			case 0: Loading(); break;
			case 1: Map(); break;
			case 2: Level(); break;
			case 3: Tutorial(); break;
			case 4: DayScreen(); break;
			case 5: LoseScreen(); break;
			case 6: Spending(); break;
		}
	}

	// ---- building blocks ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A blank placeholder sprite, one unit square.</summary>
	static Sprite Blank(string name) {
		Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 4f);
		sprite.name = name;
		return sprite;
	}

	static List<Sprite> Blanks(string name, int count) {
		var list = new List<Sprite>();
		for (int i = 0; i < count; i++) list.Add(Blank(name + "_" + i));
		return list;
	}

	static SpriteRenderer SpriteOn(GameObject go, bool enabled = true) {
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Blank(go.name);
		r.enabled = enabled;
		return r;
	}

	static SpriteRenderer SpriteObj(string name, GameObject parent, bool enabled, float x = 0, float y = 0, float z = 0) {
		return SpriteOn(Obj(name, parent, x, y, z), enabled);
	}

	static SpriteRenderer[] SpriteRow(string name, GameObject parent, int count, bool enabled, float x = 0, float y = 0, float z = 0) {
		var row = new SpriteRenderer[count];
		for (int i = 0; i < count; i++) row[i] = SpriteObj(name + i, parent, enabled, x + i, y, z);
		return row;
	}

	static TextMesh TextObj(string name, GameObject parent, string text, float x = 0, float y = 0, float z = 0, bool enabled = true) {
		TextMesh mesh = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.GetComponent<MeshRenderer>().enabled = enabled;
		return mesh;
	}

	static BoxCollider Box(GameObject go, float w, float h, float d, float cx = 0, float cy = 0, float cz = 0, bool trigger = false) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		box.center = new Vector3(cx, cy, cz);
		box.isTrigger = trigger;
		return box;
	}

	static BoxCollider2D Box2D(GameObject go, float w, float h) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	static AudioSource Sound(string name, GameObject parent = null) {
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		// In Unity an AudioClip has no public constructor and comes from an imported asset or
		// AudioClip.Create, whereas this stub builds an empty clip that carries only a name.
		source.clip = new AudioClip { name = name };
		return source;
	}

	static Camera MainCamera(GameObject parent = null, float size = 5f) {
		Camera cam = Obj("Main Camera", parent, 0, 0, -10).AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	static void Fader(GameObject parent = null) {
		GameObject fader = Obj("ScreenFader", parent, 0, 0, -9);
		fader.transform.localScale = new Vector3(20, 20, 1);
		SpriteOn(fader);
		fader.AddComponent<FaderScript>();
	}

	static AnimationClip Clip(string name, float length, params string[] events) {
		var clip = new AnimationClip { name = name, length = length };
		// Events arrive as pairs of strings, a time in seconds and then a function name, and a
		// trailing odd string is dropped; Unity instead sets AnimationEvent objects through
		// AnimationClip.events or AddEvent.
		for (int i = 0; i + 1 < events.Length; i += 2) clip.events.Add(new KeyValuePair<float, string>(float.Parse(events[i], System.Globalization.CultureInfo.InvariantCulture), events[i + 1]));
		return clip;
	}

	static Animation Anim(GameObject go, params AnimationClip[] clips) {
		Animation animation = go.AddComponent<Animation>();
		// Unity's Animation component takes clips through AddClip and has no public clip list;
		// here the clips go into a list and the first one becomes the default clip.
		animation.clips.AddRange(clips);
		animation.clip = clips.Length > 0 ? clips[0] : null;
		return animation;
	}

	// ---- scene 0: loading ----

	static List<string> Descriptions(string rarity, int count) {
		var list = new List<string>();
		for (int i = 0; i < count; i++) list.Add("A " + rarity + " item (" + (i + 1) + ").");
		return list;
	}

	static void Loading() {
		LoadingMain main = Obj("LoadingMain").AddComponent<LoadingMain>();
		main.brown_itemDescriptions = Descriptions("brown", 20);
		main.grey_itemDescriptions = Descriptions("grey", 15);
		main.silver_itemDescriptions = Descriptions("silver", 10);
		main.gold_itemDescriptions = Descriptions("gold", 5);
		main.sprites_discoveredBrownItems = Blanks("di_brown", 20);
		main.sprites_discoveredGreyItems = Blanks("di_grey", 15);
		main.sprites_discoveredSilverItems = Blanks("di_silver", 10);
		main.sprites_discoveredGoldItems = Blanks("di_gold", 5);
		main.sprites_undiscoveredBrownItems = Blanks("un_brown", 20);
		main.sprites_undiscoveredGreyItems = Blanks("un_grey", 15);
		main.sprites_undiscoveredSilverItems = Blanks("un_silver", 10);
		main.sprites_undiscoveredGoldItems = Blanks("un_gold", 5);
		main.sprites_deliveredBrownItems = Blanks("de_brown", 20);
		main.sprites_deliveredGreyItems = Blanks("de_grey", 15);
		main.sprites_deliveredSilverItems = Blanks("de_silver", 10);
		main.sprites_deliveredGoldItems = Blanks("de_gold", 5);
		main.sprites_undiscoveredPresents = Blanks("un_present", 4);
		main.sprites_discoveredPresents = Blanks("di_present", 4);
		main.sprites_deliveredPresents = Blanks("de_present", 4);
	}

	// ---- scene 4: the day screen ----

	static void DayScreen() {
		MainCamera();
		Fader();
		GameObject root = Obj("RestMain");
		RestMainScript rest = root.AddComponent<RestMainScript>();
		string[] needs = { "rent", "food", "warmth" };
		rest.needsTexts = new string[9];
		for (int i = 0; i < 9; i++) rest.needsTexts[i] = "Need text: " + needs[i / 3] + " " + (3 - i % 3) + ".";
		rest.needsRenderers = new SpriteRenderer[3];
		rest.needsText = new TextMesh[3];
		for (int i = 0; i < 3; i++) {
			rest.needsRenderers[i] = SpriteObj(needs[i] + "Icon", root, true, -4 + 4 * i, 1);
			rest.needsText[i] = TextObj(needs[i] + "Text", root, needs[i], -4 + 4 * i, 2);
			GameObject area = Obj(needs[i] + "Area", root, -4 + 4 * i, 0);
			Box2D(area, 3, 3);
			needHoverScript hover = area.AddComponent<needHoverScript>();
			hover.type = i;
			hover.mainReference = root;
		}
		rest.hoverBox = SpriteObj("HoverBox", root, false, 0, -3);
		rest.hoverBoxText = TextObj("HoverText", root, string.Empty, 0, -3);
		rest.rentBar = SpriteRow("rentBar", root, 4, false, -5.5f, -1.5f);
		rest.foodBar = SpriteRow("foodBar", root, 4, false, -1.5f, -1.5f);
		rest.warmthBar = SpriteRow("warmthBar", root, 4, false, 2.5f, -1.5f);
		rest.currentDayText = TextObj("DayText", root, string.Empty, -3, 4);
		rest.survivalHighscoreText = TextObj("SurvivalHighscoreText", root, string.Empty, 3, 4);
	}

	// ---- scene 5: the lose screen ----

	static void LoseScreen() {
		MainCamera();
		GameObject restart = Obj("Restart", null, 0, -2);
		Box2D(restart, 4, 1.5f);
		LoseMainScript lose = restart.AddComponent<LoseMainScript>();
		lose.currentDayText = TextObj("DayText", null, string.Empty, 0, 2);
		lose.survivalHighscoreText = TextObj("SurvivalHighscoreText", null, string.Empty, 0, 1);
		lose.restartText = TextObj("RestartText", restart, "restart");
		lose.restartText.color = new Color(1, 1, 1, 0);
	}
}
