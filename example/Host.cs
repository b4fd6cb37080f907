// The host's part: builds the scene the scripts expect in code (blank placeholders for art),
// feeds it typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build fills the static fields that Command and Show read, so it has to run first; running it
/// again starts over, because it resets the engine loop before making anything.
/// </summary>
public static class Host {
	public static GameObject cube;
	public static GameObject canvas;
	/// <summary>
	/// Keyed by object name: the four shop buttons "Sphere", "Extractor", "Ship" and "H-Sphere",
	/// and the nine upgrade buttons "btn00" to "btn14". The press command accepts only these keys.
	/// </summary>
	public static Dictionary<string, Button> buttons;

	static readonly Color Flash = new Color (1, 0.9f, 0.2f);
	static readonly Color Grey = new Color (0.5f, 0.5f, 0.5f);

	/// <summary>
	/// Prints the screen once. Then, for each input line, it echoes the line after "&gt; ", runs it
	/// and prints the screen again. The loop ends when ReadLine returns null at the end of input.
	/// </summary>
	static void Main () {
		Build ();
		Console.Write (Show ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Command (line);
			Console.Write (Show ());
		}
	}

	public static void Build () {
		// With the invariant culture, float.TryParse in Command reads "0.5" the same way on every
		// machine, and turning numbers into text uses a dot.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineLoop.Reset ();
		// These sizes drive the camera maths and the bare click, which lands at (400, 300), the
		// centre of the screen.
		Screen.width = 800;
		Screen.height = 600;
		// Played as the editor's play mode does.
		Application.isEditor = true;

		GameObject camera = new GameObject ("Main Camera");
		// The camera keeps its identity rotation and looks along +z, so the centre ray runs
		// straight through the origin. With CUBE's 3-unit box there, the ray enters the near face
		// at z = -1.5, a distance of 8.5.
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ().fieldOfView = 30;
		ScreenSpace screenSpace = camera.AddComponent<ScreenSpace> ();

		canvas = new GameObject ("Canvas");
		canvas.AddComponent<RectTransform> ();

		// Prefabs live under an inactive holder, as assets do.
		Transform prefabs = new GameObject ("Prefabs").transform;
		// FindObjectsOfType skips objects under an inactive parent, so the prefabs get no Start or
		// Update and their colliders are never hit. A copy made by Instantiate stands at the root
		// and keeps the prefab's own active flag, which is true, so the copy does run.
		prefabs.gameObject.SetActive (false);

		GameObject popup = new GameObject ("Popup");
		popup.AddComponent<RectTransform> ();
		popup.transform.SetParent (prefabs);
		popup.AddComponent<Text> ();
		popup.AddComponent<GoldGetText> ();

		GameObject sphere = Make ("Sphere", prefabs);
		sphere.AddComponent<ActorGoblin> ().FlashColor = Flash;
		sphere.AddComponent<LineRenderer> ().enabled = false;

		GameObject extractor = Make ("Extractor", prefabs);
		ActorPolygon polygon = extractor.AddComponent<ActorPolygon> ();
		polygon.FlashColor = Flash;
		polygon.visual = Make ("Visual", extractor.transform).AddComponent<MeshRenderer> ();
		polygon.pS = Make ("Particles", extractor.transform).AddComponent<ParticleSystem> ();

		GameObject missile = Make ("Missile", prefabs);
		ActorMissile actorMissile = missile.AddComponent<ActorMissile> ();
		actorMissile.speed = 0.1f;
		// Each fixed step tests this box against CUBE's 3x3x3 box, so a missile copy that comes to
		// overlap the cube sends OnCollisionEnter to the scripts on both objects.
		missile.AddComponent<BoxCollider> ().size = new Vector3 (0.2f, 0.2f, 0.5f);
		actorMissile.pS = Make ("Particles", missile.transform).AddComponent<ParticleSystem> ();
		actorMissile.visual = Make ("Visual", missile.transform).transform;

		GameObject ship = Make ("Ship", prefabs);
		ActorShip actorShip = ship.AddComponent<ActorShip> ();
		actorShip.FlashColor = Flash;
		actorShip.Missile = missile;
		ship.AddComponent<MeshRenderer> ();

		GameObject hyper = Make ("H-Sphere", prefabs);
		ActorHyperCube actorHyper = hyper.AddComponent<ActorHyperCube> ();
		actorHyper.FlashColor = Flash;
		hyper.AddComponent<LineRenderer> ().enabled = false;
		actorHyper.cubes = new Transform[3];
		for (int i = 0; i < 3; i++) {
			actorHyper.cubes[i] = Make ("Cube", hyper.transform).AddComponent<MeshRenderer> ().transform;
		}

		cube = Make ("CUBE", null);
		cube.layer = 8;
		cube.AddComponent<BoxCollider> ().size = new Vector3 (3, 3, 3);
		Mine mine = cube.AddComponent<Mine> ();
		mine.ScreenScript = screenSpace;
		mine.ClickLight = Make ("ClickLight", cube.transform);
		mine.ClickLight.SetActive (false);
		mine.p = Make ("ClickParticles", cube.transform).AddComponent<ParticleSystem> ();
		mine.p2 = Make ("ActorParticles", cube.transform).AddComponent<ParticleSystem> ();
		mine.GetText = popup;
		mine.ParentToObj = canvas.transform;
		mine.LazerHitEffect = Make ("LazerHitEffect", prefabs);
		mine.LazerHitEffect.AddComponent<ParticleSystem> ();
		mine.LazerHitEffectHyper = Make ("LazerHitEffectHyper", prefabs);
		mine.LazerHitEffectHyper.AddComponent<ParticleSystem> ();
		mine.AvailableGoldTexts = new Text[0];

		GameObject gold = Make ("GoldHandler", null);
		GoldHandler goldHandler = gold.AddComponent<GoldHandler> ();
		goldHandler.tG = Label ("tG", canvas.transform);
		goldHandler.tGPM = Label ("tGPM", canvas.transform);
		gold.AddComponent<GUIStuff> ();

		buttons = new Dictionary<string, Button> ();
		Shop<GoblinHandler> ("Sphere", sphere);
		PolygonHandler polygonHandler = Shop<PolygonHandler> ("Extractor", extractor);
		polygonHandler.CUBE = cube.transform;
		// 1 << 8 = 256, the bit for CUBE's layer, so a raycast with this mask can hit only objects
		// on layer 8.
		polygonHandler.mask = new LayerMask { value = 1 << cube.layer };
		Shop<ShipHandler> ("Ship", ship);
		Shop<HyperCubeHandler> ("H-Sphere", hyper);

		GameObject upgradesObject = Make ("Upgrades", canvas.transform);
		Upgrades upgrades = upgradesObject.AddComponent<Upgrades> ();
		// The first digit picks the method family and the second digit its number: "03" binds
		// TryUpGather3 and "14" binds TryUpSpeed4. Each button also gets a child label, such as
		// P03.
		foreach (string n in new string[] { "00", "01", "02", "03", "04", "11", "12", "13", "14" }) {
			GameObject b = Make ("btn" + n, upgradesObject.transform);
			// The assignment stores the new button in the dictionary and passes that same button
			// to Set, which writes it into the Upgrades field of the same name.
			Set (upgrades, "btn" + n, buttons["btn" + n] = b.AddComponent<Button> ());
			Set (upgrades, "P" + n, Label ("P" + n, b.transform));
			// CreateDelegate throws unless Upgrades has a parameterless void instance method of
			// exactly this name.
			buttons["btn" + n].onClick = (Action) Delegate.CreateDelegate (typeof (Action), upgrades, (n[0] == '0' ? "TryUpGather" : "TryUpSpeed") + n[1]);
		}

		// One frame, so that every script has started.
		EngineLoop.Frame ();
	}

	// A shop button with its Title, Price and Info texts, its handler and what it buys.
	static T Shop<T> (string name, GameObject actor) where T : Component, new () {
		// The shop button and its handler share one object, with the three labels as its children.
		// Show prints those labels indented under the button's line.
		GameObject b = Make (name, canvas.transform);
		buttons[name] = b.AddComponent<Button> ();
		T handler = b.AddComponent<T> ();
		// The handler gets the prefab itself in its Actor field, not a copy.
		Set (handler, "Actor", actor);
		Set (handler, "BTNText_Title", Label ("Title", b.transform));
		Set (handler, "BTNText_Price", Label ("Price", b.transform));
		Set (handler, "BTNText_Info", Label ("Info", b.transform));
		Set (handler, "DisableColor", Grey);
		// TryHiring must be a parameterless void instance method on T, or CreateDelegate throws.
		buttons[name].onClick = (Action) Delegate.CreateDelegate (typeof (Action), handler, "TryHiring");
		return handler;
	}

	/// <summary>
	/// By default GetField finds only public fields. A missing name gives null, and the SetValue
	/// call then throws NullReferenceException; a value that does not fit the field's type makes
	/// SetValue throw ArgumentException.
	/// </summary>
	static void Set (object target, string field, object value) {
		target.GetType ().GetField (field).SetValue (target, value);
	}

	/// <summary>
	/// SetParent keeps the world pose, so the new object stays at the world origin whatever the
	/// parent's position. A null parent leaves it at the root.
	/// </summary>
	static GameObject Make (string name, Transform parent) {
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent);
		return g;
	}

	static Text Label (string name, Transform parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	public static void Command (string line) {
		// Splitting on spaces and dropping empty parts tolerates extra spaces: "  press  Ship "
		// gives ["press", "Ship"].
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (w.Length == 1 && w[0] == "click") {
			// Integer division: 800 / 2 and 600 / 2 give the centre, (400, 300).
			Click (Screen.width / 2, Screen.height / 2);
		} else if (w.Length == 3 && w[0] == "click" && float.TryParse (w[1], out x) && float.TryParse (w[2], out y)) {
			// Both coordinates have to parse as floats; "click 10 abc" falls through to the usage
			// line.
			Click (x, y);
		} else if (w.Length == 2 && w[0] == "press" && buttons.ContainsKey (w[1])) {
			// A button that is not interactable ignores the click, as in the engine.
			if (buttons[w[1]].interactable) {
				buttons[w[1]].onClick ();
			}
			// A frame passes whether or not the button took the press, so every press advances
			// time by 1/60 s.
			EngineLoop.Frame ();
		} else if (w.Length == 2 && w[0] == "key" && w[1] == "0") {
			// KeyDown runs one frame with the key in the key set; the next frame runs after that
			// set has been cleared, so GetKeyDown is true in only the first of the two.
			EngineLoop.KeyDown (KeyCode.Alpha0);
			EngineLoop.Frame ();
		} else if (w.Length == 2 && w[0] == "wait" && float.TryParse (w[1], out x)) {
			// Runs whole frames until the clock is within half a frame of the end. From time zero,
			// "wait 1" runs 60 frames; "wait 0" or a negative number runs none.
			EngineLoop.Wait (x);
		} else {
			Console.WriteLine ("commands: click | click X Y | press NAME | key 0 | wait S");
		}
	}

	// The cursor moves to the point, then presses and lets go.
	static void Click (float x, float y) {
		Vector3 point = new Vector3 (x, y, 0);
		Input.mousePosition = point;
		// One frame runs with the cursor on the point before the press, then MouseDown and MouseUp
		// each run another frame, so a click takes three frames, 0.05 s.
		EngineLoop.Frame ();
		EngineLoop.MouseDown (point);
		EngineLoop.MouseUp (point);
	}

	// The GUI labels of the last frame, then every active Text and button on the canvas.
	public static string Show () {
		StringBuilder s = new StringBuilder ();
		// GUI.labels holds only the last frame's labels, because each frame clears it before
		// calling OnGUI.
		foreach (string label in GUI.labels) {
			s.AppendLine (label);
		}
		Show (canvas.transform, "", s);
		return s.ToString ();
	}

	static void Show (Transform parent, string indent, StringBuilder s) {
		// Enumerating a Transform yields its direct children in the order they were attached.
		foreach (Transform t in parent) {
			if (!t.gameObject.activeSelf) {
				// Skipping here, before the recursion, hides an inactive object's whole subtree.
				continue;
			}
			Button b = t.GetComponent<Button> ();
			Text text = t.GetComponent<Text> ();
			// A button is printed by its name with [on] or [off], not by its text. Its child
			// labels follow through the recursion, indented two more spaces.
			if (b != null) {
				s.AppendLine (indent + t.gameObject.name + (b.interactable ? " [on]" : " [off]"));
			} else if (text != null && text.enabled) {
				// Line breaks become spaces, so each text stays on one output line.
				s.AppendLine (indent + t.gameObject.name + ": " + text.text.Replace ("\n", " "));
			}
			Show (t, indent + "  ", s);
		}
	}
}
