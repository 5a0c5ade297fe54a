// The engine's player: each scene built in code, as its scene file would hold it, with blank placeholder art
// (named materials, sprites and clips).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene in code; prefabs hang under an inactive "prefabs" root, so they stay hidden
/// and their scripts stay asleep until Instantiate copies them into the active scene.
/// </summary>
public static class scenes
{
	/// <summary>
	/// 1 &lt;&lt; 8 | 1 &lt;&lt; 9 = 768 is the mask both lamp scripts get below.
	/// </summary>
	const int lampLayer = 8, treeLayer = 9;

	/// <summary>
	/// Build indexes 2 and 3 share the level builder, and 3 adds the tutorial; home's play button
	/// loads 1 and its tutorial button loads 3.
	/// </summary>
	public static void register()
	{
		SceneManager.builders[0] = home;
		SceneManager.builders[1] = levelSelect;
		SceneManager.builders[2] = () => level(false);
		SceneManager.builders[3] = () => level(true);
		SceneManager.builders[4] = editor;
	}

	static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Material mat(string name) { return new Material { name = name }; }

	// One for each lamp colour: normal, red, yellow, green.
	static Material[] mats(string kind) { return new[] { "white", "red", "yellow", "green" }.Select(c => mat(kind + "-" + c)).ToArray(); }

	/// <summary>
	/// The label goes on a child named "Text", the name Program.label looks for when press matches
	/// a button by its label.
	/// </summary>
	static GameObject button(string name, Transform parent, Action click, string label = null)
	{
		GameObject b = make(name, parent);
		b.AddComponent<Button>().onClick.AddListener(click);
		if (label != null) make("Text", b.transform).AddComponent<Text>().text = label;
		return b;
	}

	// What the engine does for a private [SerializeField].
	static void set(object script, string field, object value)
	{
		// Only non-public instance fields are found: a public or misspelt name gives null from
		// GetField, and the call then throws.
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	static GameObject inactive(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The box is width across x and z and height along y, its centre raised by centre; a tile's
	/// 0.1 high box at -0.05 spans y -0.1 to 0.
	/// </summary>
	static GameObject solid(string name, Transform parent, float width, float height, float centre)
	{
		GameObject g = make(name, parent);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, width);
		box.center = new Vector3(0, centre, 0);
		return g;
	}

	static GameObject tile(Transform prefabs, Material material)
	{
		GameObject t = solid("box", prefabs, 1, 0.1f, -0.05f);
		t.AddComponent<Renderer>().material = material;
		return t;
	}

	// A lamp or a tree: the collider on the root, child 0 the body, then the beam and the glow under it.
	static GameObject piece(string name, Transform prefabs, int layer, Material body)
	{
		// 0.8 wide and 1 tall with its centre at 0.5, so the piece's box runs from y 0 to 1,
		// standing on top of the tiles.
		GameObject p = solid(name, prefabs, 0.8f, 1, 0.5f);
		p.layer = layer;
		// Children are made in a fixed order (body 0, beam 1, glow 2) because the prefab builders
		// fetch them by GetChild index.
		make(name == "tree" ? "body" : "bulb", p.transform, 0, 0.5f).AddComponent<Renderer>().material = body;
		inactive(make("beam", p.transform, 0, 0.5f)).AddComponent<LineRenderer>();
		inactive(make("glow", p.transform)).AddComponent<Renderer>();
		return p;
	}

	static GameObject treePrefab(Transform prefabs)
	{
		Material[] body = { mat("tree-off"), mat("tree-on") };
		GameObject t = piece("tree", prefabs, treeLayer, body[0]);
		lightTree l = t.AddComponent<lightTree>();
		l.lightOb = l.lightingBody = t.transform.GetChild(0).gameObject;
		l.lightLine = t.transform.GetChild(1).GetComponent<LineRenderer>();
		l.lightUnder = t.transform.GetChild(2).gameObject;
		l.lightObMat = body;
		l.lineLightingMatOn = mats("beam");
		l.lightUnderMat = mats("glow");
		// The map script shares the tree's body, beam and materials; the tutorial's tree copies
		// lose it.
		lightTreeMap m = t.AddComponent<lightTreeMap>();
		m.lightOb = l.lightOb;
		m.lightLine = l.lightLine;
		m.lightObMat = body;
		return t;
	}

	static GameObject lampPrefab(Transform prefabs)
	{
		Material[] on = mats("bulb-on"), off = mats("bulb-off");
		GameObject p = piece("lamp", prefabs, lampLayer, off[0]);
		p.tag = "lighter";
		GameObject holder = inactive(make("markHolder", p.transform, 0, 1.5f));
		holder.AddComponent<lookAtCame>();
		lighter l = p.AddComponent<lighter>();
		l.lightOb = p.transform.GetChild(0).gameObject;
		l.lightLine = p.transform.GetChild(1).GetComponent<LineRenderer>();
		l.lightUnder = p.transform.GetChild(2).gameObject;
		l.markThis = make("mark", holder.transform);
		l.markThis.AddComponent<Image>();
		l.lightMask = 1 << lampLayer | 1 << treeLayer;
		// Each array is in mats order, one material for each lamp colour, so lit and unlit bulbs
		// match index for index.
		l.lightObMatOn = on;
		l.lightObMatOff = off;
		l.lineLightingMatOn = mats("beam");
		l.lineLightingMatOff = mats("beam-off");
		l.lightUnderMat = mats("glow");
		lighterClickMap c = p.AddComponent<lighterClickMap>();
		c.lightOb = l.lightOb;
		c.lightLine = l.lightLine;
		c.lightMask = l.lightMask;
		c.lightObMat = on;
		return p;
	}

	static loadingScenes loading(Transform ui)
	{
		GameObject g = make("loading", ui);
		GameObject overlay = inactive(make("overlay", g.transform));
		loadingScenes l = g.AddComponent<loadingScenes>();
		l.loadingNum = make("percent", overlay.transform).AddComponent<Text>();
		return l;
	}

	static void home()
	{
		// All of this is made on every visit to home; on a return, SoundControll's Awake destroys
		// the new sound object because an instance was already kept.
		make("valueSave").AddComponent<valueSave>();
		GameObject sound = make("SoundControll");
		SoundControll s = sound.AddComponent<SoundControll>();
		s.musicSource = sound.AddComponent<AudioSource>();
		s.effectSource = sound.AddComponent<AudioSource>();
		// The clips are blank but named music0 to music8 and effect0 to effect3, so show can tell
		// which one plays.
		s.musicClips = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "music" + i }).ToArray();
		s.effectClips = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "effect" + i }).ToArray();
		make("ads").AddComponent<GoogleMobileAdsDemoScript>();
		Transform ui = make("canvas").transform;
		loadingScenes l = loading(ui);
		button("play", ui, () => l.loadingScene(1));
		button("tutorial", ui, () => l.loadingScene(3));
		// The sound buttons reach the SoundControll kept from the first load.
		button("music", ui, () => SoundControll.instance.musicClick());
		button("sound", ui, () => SoundControll.instance.soundClick());
	}

	static void levelSelect()
	{
		Transform prefabs = inactive(make("prefabs")).transform, ui = make("canvas").transform;
		Sprite[] sprites = new[] { "locked", "next", "passed" }.Select(n => new Sprite { name = n }).ToArray();
		GameObject pref = make("floorButton", prefabs);
		// The prefab's Image starts with sprite 0, locked; its Text child is the one floorButton
		// hides and shows by name.
		pref.AddComponent<Image>().sprite = sprites[0];
		pref.AddComponent<Button>();
		pref.AddComponent<floorButton>();
		make("Text", pref.transform).AddComponent<Text>();
		sellectFloor s = make("sellectFloor").AddComponent<sellectFloor>();
		s.btnFloorPref = pref;
		s.btnFloorPrefSp = sprites;
		s.listBtnGameOb = make("list", ui);
		s.top = make("top", ui, 0, 5);
		s.bot = make("bot", ui, 0, -5);
		loadingScenes l = loading(ui);
		button("back", ui, () => l.loadingScene(-2));
	}

	static void level(bool tutorial)
	{
		Transform prefabs = inactive(make("prefabs")).transform, ui = make("canvas").transform;
		GameObject tree = treePrefab(prefabs), lamp = lampPrefab(prefabs), box = tile(prefabs, mat("tile"));
		box.AddComponent<boxBgControll>();
		loadingScenes l = loading(ui);
		// The rig stands 18 up and 14 back, tipped 50 degrees about x to look down on the board;
		// the camera is its child 0, as controll_camera expects.
		GameObject rig = make("cameraRig", null, 0, 18, -14);
		rig.transform.rotation = Quaternion.Euler(50, 0, 0);
		GameObject cam = make("camera", rig.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// gameControll's prefab, ground and end-screen fields are private, so set fills them the
		// way the engine fills serialized fields.
		gameControll gc = make("gameControll").AddComponent<gameControll>();
		gc.cameraControll = rig.AddComponent<controll_camera>();
		set(gc, "boxBgPref", box);
		set(gc, "lightTreePref", tree);
		set(gc, "lighterPref", lamp);
		set(gc, "ground", make("ground").transform);
		GameObject btnEnd = inactive(button("btnEnd", ui, gc.btnEndClick, "next"));
		// Child 0 of btnEnd is its "next" label, which is hidden in the tutorial.
		btnEnd.transform.GetChild(0).gameObject.SetActive(!tutorial);
		set(gc, "btnEnd", btnEnd);
		GameObject squad = make("completeSquad", ui);
		squad.AddComponent<Animator>();
		set(gc, "completeSquad", squad);
		set(gc, "endAll", inactive(make("endAll", ui)));
		gc.listTraps = Enumerable.Range(0, 5).Select(i => inactive(make("trap" + i, null, 0, 0, 36))).ToArray();
		foreach (GameObject trap in gc.listTraps) trap.AddComponent<Animator>();
		// The remove button passes 0 and the rotate button 1 to buttonLighterClick.
		gc.buttonLighter = new[] { inactive(button("remove", ui, () => gc.buttonLighterClick(0))), inactive(button("rotate", ui, () => gc.buttonLighterClick(1))) };
		button("replay", ui, () => l.loadingScene(-1));
		button("back", ui, () => l.loadingScene(-2));
		make("explode").AddComponent<exploreScripts>().explosionPref = make("explosion", prefabs);
		// The rest is only for the tutorial, build index 3.
		if (!tutorial) return;

		tutoControll tc = make("tutoControll").AddComponent<tutoControll>();
		tc.textStep = Enumerable.Range(0, 9).Select(i => inactive(make("hint" + i, ui))).ToArray();
		tc.stepMap = new GameObject[3];
		// Each map: the start lamp, checkClick in its solved angle (normal to remove, red and yellow to turn), the tree.
		for (int i = 0; i < 3; i++)
		{
			// Each map starts hidden, and its lamps and tree are copies parented to it.
			Transform map = (tc.stepMap[i] = inactive(make("map" + i))).transform;
			place(lamp, map, -2, 4, 0).startOne = true;
			// The checked lamp stands 3 nearer in z than the start lamp, turned 90 degrees in maps
			// 0 and 1 and 0 degrees in map 2, with lamp type i.
			lighter check = place(lamp, map, -2, 1, i == 2 ? 0 : 90);
			check.name = "checkClick";
			check.this_type = (lighterType)i;
			// The tree copy goes to (-2, 0, -2) in maps 0 and 2 and to (-5, 0, 1) in map 1; its
			// lightTreeMap is destroyed at once.
			Object.Destroy(Object.Instantiate(tree, new Vector3(i == 1 ? -5 : -2, 0, i == 1 ? 1 : -2), Quaternion.identity, map).GetComponent<lightTreeMap>());
		}
		button("begin", ui, tc.beginClick);
	}

	/// <summary>
	/// Copies the lamp prefab to (x, 0, z), turned angle degrees about y, into map, drops its click
	/// script and returns its lighter.
	/// </summary>
	static lighter place(GameObject lamp, Transform map, float x, float z, float angle)
	{
		GameObject ob = Object.Instantiate(lamp, new Vector3(x, 0, z), Quaternion.Euler(0, angle, 0), map);
		Object.Destroy(ob.GetComponent<lighterClickMap>());
		return ob.GetComponent<lighter>();
	}

	static void editor()
	{
		Transform prefabs = inactive(make("prefabs")).transform, ui = make("canvas").transform;
		Material[] listMat = { mat("tile"), mat("tile-selected"), mat("tile-centre") };
		GameObject box = tile(prefabs, listMat[0]);
		box.AddComponent<boxBgMap>().listMat = listMat;
		GameObject cam = make("camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		mapControll mc = make("mapControll").AddComponent<mapControll>();
		set(mc, "boxBgPref", box);
		set(mc, "lightTreePref", treePrefab(prefabs));
		set(mc, "lighterPref", lampPrefab(prefabs));
		set(mc, "ground", make("ground").transform);
		string[] names = { "tree", "normal", "red", "yellow", "green", "save", "delete", "off", "on" };
		for (int i = 0; i < names.Length; i++)
		{
			// A fresh copy on each pass, because a lambda capturing i would share the single loop
			// variable and see 9 once the loop ends.
			int num = i;
			button(names[i], ui, () => mc.uiClick(num));
		}
	}
}
