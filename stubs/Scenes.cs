// Stand-in for the game's scene files, which are not written: for each scene of the build it makes
// the objects that the scripts look up by name or take in public fields, with their components and
// the positions that the scripts measure. Art is a blank placeholder.
//
// The crossing: the road runs along z (about 250 to 327), down cars on x 247 towards -z, up cars on
// x 253 towards +z; tracks cross it along x near x 250. The menus and the result panel are seen by
// their own cameras, far from the road.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	const float DownLane = 247, UpLane = 253, CarHeight = 2.5f;
	static readonly float[] TrackZ = { 300, 294, 288, 282 };

	public static void Build (int index)
	{
		switch (Application.levels [index]) {
		case "MenuFinal":
			MenuFinal ();
			break;
		case "Main":
			LevelSelect ();
			break;
		case "MultiMenu":
			MultiMenuScene ();
			break;
		case "MultiScene":
			Level (2, true);
			break;
		default:
			Level (index - 2, false);
			break;
		}
	}

	/// <summary>The camera that shows an object: the nearest camera above it, else the main camera.</summary>
	public static Camera CameraOf (GameObject g)
	{
		// The camera is picked by hierarchy alone in this stub. Unity renders an object with every
		// camera whose culling mask includes its layer, whatever the parenting.
		for (Transform t = g.transform; t != null; t = t.parent)
			if (t.GetComponent<Camera> () != null)
				return t.GetComponent<Camera> ();
		return Camera.main;
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Box (string name, Transform parent, float x, float y, float z, float w, float h, float d)
	{
		GameObject g = Make (name, parent, x, y, z);
		g.AddComponent<BoxCollider> ().size = new Vector3 (w, h, d);
		return g;
	}

	static TextMesh Text (string name, Transform parent, float x, float y, string text)
	{
		TextMesh t = Make (name, parent, x, y, 10).AddComponent<TextMesh> ();
		t.text = text;
		return t;
	}

	static Camera CameraAt (string name, float x, float y, float z, float size)
	{
		Camera c = Make (name, null, x, y, z).AddComponent<Camera> ();
		c.orthographicSize = size;
		return c;
	}

	static AudioSource Sound (GameObject g, string clip)
	{
		AudioSource a = g.AddComponent<AudioSource> ();
		a.clip = new AudioClip (clip);
		return a;
	}

	static void Loading ()
	{
		Text ("Loading", CameraAt ("Loading Camera", 3000, 0, -10, 10).transform, 0, 0, "Loading...");
	}

	/// <summary>The result panel: Report Camera with HUDScript, its buttons and Text_Info.</summary>
	static void ReportPanel (bool leaderboard)
	{
		Camera cam = CameraAt ("Report Camera", 2000, 0, -10, 10);
		cam.gameObject.AddComponent<HUDScript> ();
		Transform t = cam.transform;
		Text ("Text_Info", t, 0, 5, "");
		Box ("NextButton", t, 8, -4, 10, 4, 2, 1);
		Box ("RestartButton", t, 0, -4, 10, 4, 2, 1);
		Box ("HomeButton", t, -8, -4, 10, 4, 2, 1);
		if (leaderboard) {
			Box ("play_bg", t, -12, 7, 10, 4, 2, 1);
			Box ("remove_ads", t, 12, 7, 10, 4, 2, 1);
		}
	}

	static Mesh BlankMesh (int submeshes)
	{
		Mesh m = new Mesh { name = "blank" };
		m.vertices = Enumerable.Range (0, 8).Select (i => new Vector3 ((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)).ToArray ();
		m.normals = m.vertices.Select (v => v.normalized).ToArray ();
		m.uv = m.vertices.Select (v => new Vector2 (v.x + 0.5f, v.y + 0.5f)).ToArray ();
		int[] sides = { 0, 1, 5, 0, 5, 4, 2, 6, 7, 2, 7, 3, 0, 4, 6, 0, 6, 2, 1, 3, 7, 1, 7, 5 };
		int[] ends = { 0, 2, 3, 0, 3, 1, 4, 5, 7, 4, 7, 6 };
		m.subMeshCount = submeshes;
		if (submeshes == 1)
			m.triangles = sides.Concat (ends).ToArray ();
		else {
			m.SetTriangles (sides, 0);
			m.SetTriangles (ends, 1);
		}
		return m;
	}

	static void Prop (string name, Transform parent, float x, float z, Mesh mesh, params Material[] materials)
	{
		GameObject g = Make (name, parent, x, 2, z);
		g.transform.localScale = new Vector3 (6, 4, 6);
		g.AddComponent<MeshFilter> ().mesh = mesh;
		g.AddComponent<MeshRenderer> ().sharedMaterials = materials;
	}

	/// <summary>Static scenery beside the road, each group merged by CombineChildren.</summary>
	static void Scenery ()
	{
		Material wall = new Material ("wall"), roof = new Material ("roof"), leaves = new Material ("leaves");
		Transform houses = Make ("Houses", null, 225, 0, 290).transform;
		houses.gameObject.AddComponent<CombineChildren> ();
		Prop ("House1", houses, 0, -20, BlankMesh (2), wall, roof);
		Prop ("House2", houses, 0, 20, BlankMesh (2), wall, roof);
		Prop ("Shed", houses, -10, 0, BlankMesh (1), wall, roof);
		Transform trees = Make ("Trees", null, 275, 0, 290).transform;
		trees.gameObject.AddComponent<CombineChildren> ();
		Prop ("Tree1", trees, 0, -15, BlankMesh (1), leaves);
		Prop ("Tree2", trees, 0, 15, BlankMesh (1), leaves);
	}

	static GameObject Wheel (string name, Transform parent, float x)
	{
		GameObject g = Make (name, parent, x, -0.5f, 0);
		g.AddComponent<MeshRenderer> ();
		return g;
	}

	/// <summary>
	/// The crossing of the menu and of the rounds, and its parked templates (the Cube car, Train 1-4,
	/// Soundbox, Alert) far from the road. Returns the spawn points, up first.
	/// </summary>
	static GameObject[] Crossing (int tracks)
	{
		Camera main = CameraAt ("Main Camera", 250, 60, 290, 45);
		main.transform.eulerAngles = new Vector3 (90, 0, 0);
		main.gameObject.tag = "MainCamera";
		GameObject gate = new GameObject ("Gate");
		gate.AddComponent<Gate> ();
		// Pivots turn about x: 178 lays the arm across its lane, 252 lifts it clear.
		string[] pivots = { "GateRightStartPivot", "GateRightEndPivot", "GateLeftStartPivot", "GateLeftEndPivot" };
		float[] pivotX = { 243, 243, 257, 257 }, pivotZ = { 310, 272, 272, 310 }, pivotY = { 270, 270, 90, 90 };
		for (int i = 0; i < 4; i++) {
			GameObject p = Make (pivots [i], gate.transform, pivotX [i], 3, pivotZ [i]);
			p.transform.eulerAngles = new Vector3 (178, pivotY [i], 0);
			p.layer = 13;
			BoxCollider arm = p.AddComponent<BoxCollider> ();
			arm.center = new Vector3 (0, 0, 3);
			arm.size = new Vector3 (0.4f, 0.4f, 6);
		}
		Make ("right_start", null, DownLane, CarHeight, 310);
		Make ("right_end", null, DownLane, CarHeight, 272);
		Make ("finish_up", null, DownLane, CarHeight, 262);
		Make ("left_start", null, UpLane, CarHeight, 272);
		Make ("left_end", null, UpLane, CarHeight, 310);
		Make ("finish_down", null, UpLane, CarHeight, 320);
		for (int i = 0; i < tracks; i++)
			Make ("track_" + (i + 1), null, 250, 2.3f, TrackZ [i]);

		GameObject car = Box ("Cube", null, 600, CarHeight, 600, 2, 1.5f, 4);
		car.AddComponent<Rigidbody> ();
		Make ("polySurface23", car.transform, 0, 0, 0).AddComponent<MeshRenderer> ().sharedMaterial = new Material ("car");
		Wheel ("wheel_front", car.transform, 0).transform.localPosition = new Vector3 (0, -0.5f, 1.4f);
		Wheel ("wheel_back", car.transform, 0).transform.localPosition = new Vector3 (0, -0.5f, -1.4f);
		foreach (Transform w in car.transform.children)
			if (w.name.StartsWith ("wheel"))
				w.gameObject.AddComponent<Rotate> ();
		for (int i = 1; i <= 4; i++) {
			GameObject train = Box ("Train " + i, null, 700, 2.3f, 500 + 10 * i, 20, 4, 3);
			Sound (train, "train engine");
			Sound (train, "horn");
			for (int w = 0; w < 4; w++)
				Wheel ("wheel" + w, train.transform, -7.5f + 5 * w).AddComponent<TrainWheelsRoatation> ();
		}
		Sound (Make ("Soundbox", null, 800, 0, 600), "train");
		Sound (Make ("Soundbox2", null, 800, 0, 610), "train");
		Make ("Alert", null, 238, 4, 305).AddComponent<MeshRenderer> ();
		return new[] { Make ("spawn_point_up", null, UpLane, CarHeight, 252), Make ("spawn_point_down", null, DownLane, CarHeight, 326) };
	}

	static void MenuFinal ()
	{
		Camera hud = CameraAt ("MenuHUD", 1000, 0, -10, 10);
		FirstMenu menu = new GameObject ("FirstMenu").AddComponent<FirstMenu> ();
		menu.MenuHUD = hud;
		menu.skin1 = new GUISkin ();
		menu.myskin = new GUISkin ();
		Transform first = Make ("MenuButtons1", hud.transform, 0, 0, 0).transform;
		GameObject start = Box ("StartButton", first, -10, 6, 10, 1, 1, 1);
		start.transform.localScale = new Vector3 (4, 2, 1);
		start.AddComponent<MeshRenderer> ();
		start.AddComponent<XScaleModifayer> ().XMaxSize = 20;
		Box ("StartButtonMulti", first, -10, 2, 10, 6, 3, 1);
		Box ("HowTOPlayButton", first, -10, -2, 10, 6, 3, 1);
		Box ("LikeButton", first, -10, -6, 10, 6, 3, 1);
		Box ("MoreAppButton", first, 10, 6, 10, 6, 3, 1);
		Box ("RateUSButton", first, 10, 2, 10, 6, 3, 1);
		Box ("HowBackButton", Make ("MenuButtons2", hud.transform, 0, 0, 0).transform, -10, -6, 10, 6, 3, 1);
		Loading ();

		GameObject music = new GameObject ("ThemeMusic");
		Sound (music, "theme");
		Sound (music, "lose");
		Sound (music, "win");
		music.AddComponent<AndroidGoogleAdsExample> ();

		GameObject[] spawn = Crossing (2);
		MenuMainScript crossing = new GameObject ("MenuMainScript").AddComponent<MenuMainScript> ();
		crossing.spawn_point_up = spawn [0];
		crossing.spawn_point_down = spawn [1];
		new GameObject ("MenuTrainManager").AddComponent<MenuTrainManager> ();
		GameObject scenery = Make ("SceneryTrain", null, 0, 2, 400);
		scenery.AddComponent<MeshRenderer> ();
		scenery.AddComponent<MoveTheTrain> ();
		ReportPanel (false);
	}

	static void LevelSelect ()
	{
		Camera cam = CameraAt ("Main Camera", -1000, 0, -10, 10);
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<LevelManager> ();
		for (int i = 0; i < 32; i++) {
			string name = i < 28 ? "Level" + (i + 1) : "Map" + (i - 27);
			GameObject button = Box (name, cam.transform, -12 + 4 * (i % 7), 7 - 3 * (i / 7), 10, 3, 2, 1);
			button.AddComponent<TextMesh> ().text = i < 28 ? "" : "Map " + (i - 27);
		}
		Loading ();
	}

	static void MultiMenuScene ()
	{
		Camera hud = CameraAt ("MenuHUD", 1000, 0, -10, 10);
		GameObject g = new GameObject ("MultiMenu");
		MultiMenu menu = g.AddComponent<MultiMenu> ();
		menu.MenuHUD = hud;
		menu.skin1 = new GUISkin ();
		menu.myskin = new GUISkin ();
		Transform first = Make ("MenuButtons1", hud.transform, 0, 0, 0).transform;
		Box ("StartButton", first, -10, 6, 10, 6, 3, 1);
		Box ("StartButtonMulti", first, -10, 2, 10, 6, 3, 1);
		Box ("HowTOPlayButton", first, -10, -2, 10, 6, 3, 1);
		Box ("LikeButton", first, -10, -6, 10, 6, 3, 1);
		Box ("MoreAppButton", first, 10, 6, 10, 6, 3, 1);
		Box ("RateUSButton", first, 10, 2, 10, 6, 3, 1);
		Box ("play_bg", first, 10, -2, 10, 6, 3, 1);
		Transform room = Make ("MenuButtons2", hud.transform, 0, 0, 0).transform;
		Box ("HowStartButton", room, -10, 2, 10, 6, 3, 1);
		Box ("HowBackButton", room, -10, -2, 10, 6, 3, 1);
		ModifyText text = g.AddComponent<ModifyText> ();
		text.tm1 = Text ("RoomState", room, 5, 4, "");
		text.tm2 = Text ("RoomStateShadow", room, 5.1f, 3.9f, "");
		text.tm_l1 = Text ("Wins", room, 5, -4, "");
		text.tm_l2 = Text ("WinsShadow", room, 5.1f, -4.1f, "");
		Box ("HowBackButton1", hud.transform, 12, -7, 10, 4, 2, 1);
		Loading ();
	}

	/// <summary>A round: campaign or endless on a crossing of 1 to 4 tracks, or the two-track match.</summary>
	static void Level (int tracks, bool multi)
	{
		GameObject[] spawn = Crossing (tracks);
		MainScript main = new GameObject ("MainScript").AddComponent<MainScript> ();
		main.spawn_point_up = spawn [0];
		main.spawn_point_down = spawn [1];
		Transform hud = Make ("HUD", null, 250, 50, 335).transform;
		string[] texts = { "label_level", "feed_level_current", "label_timeleft", "feed_timeleft", "label_cars_crossed", "feed_cars_crossed" };
		string[] shown = { "Level", "", "Time Left", "", "Cars Crossed", "" };
		for (int i = 0; i < texts.Length; i++)
			Text (texts [i], hud, -20 + 20 * (i / 2), -3 * (i % 2), shown [i]);
		new GameObject ("TrainManager").AddComponent<TrainManager> ();
		for (int i = 0; i < tracks; i++) {
			Make ("Train_Left_Alert" + i, null, 262, 4, TrackZ [i]);
			Make ("Train_Right_Alert" + i, null, 238, 4, TrackZ [i]);
		}
		if (multi) {
			GameObject steel = Make ("hudcamsteel", null, 250, 50, 250);
			GameObject plus = Make ("+1", steel.transform, 0, 10, 0);
			plus.AddComponent<MeshRenderer> ();
			plus.AddComponent<TextMesh> ().text = "+1";
			steel.AddComponent<ScoreIncrement> ().obj = plus;
		}
		Scenery ();
		ReportPanel (true);
		Loading ();
	}
}
