// The start: does the engine's part for this game and no more. It builds the game's one scene in
// code, runs the frames through the engine stand-in at 30 a second, and passes the commands typed on
// standard input on as touches and button clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float frameTime = 1f / 30f;

	// The command that each UI button hands to ButtonManager.ButtonPushed.
	static readonly Dictionary<string, string> buttonCommands = new Dictionary<string, string> {
		{ "Play", "Play" }, { "Replay", "Play" }, { "Home", "Menu" }, { "Sound", "Sound" },
		{ "Arrow Left", "Left" }, { "Arrow Right", "Right" }, { "Leaderboard", "Leaderboard" },
		{ "Credits", "Credits" }, { "Credits Return", "Credits" }
	};

	static List<GameObject> ui;
	static ButtonManager buttons;
	static Image splash;

	public static void Main()
	{
		Build ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	/// <summary>
	/// Builds the scene (camera, UI, the object with the game's scripts, the splash, prefabs and art),
	/// then runs its first frame, which takes no game time: the scripts start and the menu opens.
	/// </summary>
	public static void Build()
	{
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);

		Engine.Register ("Graphics/Sound", Sprites ("Sound", 2));
		Engine.Register ("Graphics/newBlue", Sprites ("newBlue", 8));
		Engine.Register ("Graphics/newGreen", Sprites ("newGreen", 8));
		Engine.Register ("Graphics/newRed", Sprites ("newRed", 8));
		Engine.Register ("Audio/Ding Sound Effect", new AudioClip { name = "Ding Sound Effect" });
		GameObject popBlue = Effect ("Pop Blue");
		Effect ("Heart Pop");

		ui = new List<GameObject> ();
		foreach (string name in new[] { "Background", "Title", "Play", "Sound", "Leaderboard", "Credits", "Credits Return", "Arrow Left", "Arrow Right", "Replay", "Home" }) {
			UI (name);
			if (name != "Title") {
				ui.Last ().AddComponent<Image> ();
			}
		}
		ui.Find (o => o.name == "Sound").GetComponent<Image> ().sprite = Resources.LoadAll<Sprite> ("Graphics/Sound") [0];
		UI ("Score Text").AddComponent<Text> ().text = "0";
		ui.Last ().AddComponent<Animator> ();
		UI ("High").AddComponent<Text> ().text = "High score: 0";
		UI ("Lifetime").AddComponent<Text> ().text = "Lifetime pops: 0";
		GameObject marks = UI ("X Marks");
		marks.AddComponent<Animator> ();
		for (int i = 1; i <= 3; i++) {
			new GameObject ("Heart " + i).transform.SetParent (marks.transform);
		}
		UI ("Sliding").AddComponent<Animator> ();
		UI ("Credits Text");
		UI ("New High Score");

		GameObject manager = new GameObject ("Game Manager");
		BubbleSpawner spawner = manager.AddComponent<BubbleSpawner> ();
		manager.AddComponent<InputManager> ();
		buttons = manager.AddComponent<ButtonManager> ();
		manager.AddComponent<ShowAdOnStart> ();

		GameObject point = BubblePrefab ("Point Bubble");
		point.AddComponent<SingleBubble> ().particles = popBlue;
		GameObject x2 = BubblePrefab ("x2 Bubble");
		DoubleBubble doubleBubble = x2.AddComponent<DoubleBubble> ();
		doubleBubble.particles = popBlue;
		doubleBubble.tappedOnceSprite = new Sprite { name = "x2 Bubble Tapped" };
		GameObject x3 = BubblePrefab ("x3 Bubble");
		x3.AddComponent<GoldBubble> ().particles = popBlue;
		GameObject black = BubblePrefab ("Black Bubble");
		black.AddComponent<BlackBubble> ().particles = popBlue;
		spawner.bubbles = new[] { point.transform, x2.transform, x3.transform, black.transform };

		GameObject splashScreen = new GameObject ("Splash");
		splash = splashScreen.AddComponent<Image> ();
		splash.sprite = new Sprite { name = "Splash" };
		splashScreen.AddComponent<SplashScreen> ();
		Engine.Step (0);
	}

	/// <summary>
	/// wait SECONDS, tap X Y, press NAME or look; a line it can't read is said so and skipped.
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words [1].Trim () : "";
		float seconds;
		string[] pixel = rest.Split (' ');
		float x, y;
		if (words [0] == "wait" && float.TryParse (rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0) {
			for (int i = 0; i < Math.Round (seconds / frameTime); i++) {
				Engine.Step (frameTime);
			}
		}
		else if (words [0] == "tap" && pixel.Length == 2 && float.TryParse (pixel [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (pixel [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			// The touch lasts one frame, which takes no game time.
			Engine.Touch (new Vector2 (x, y));
			Engine.Step (0);
		}
		else if (words [0] == "press" && buttonCommands.ContainsKey (rest)) {
			if (GameObject.Find (rest) == null) {
				Console.WriteLine (rest + " is not shown.");
			}
			else {
				// The click, like a touch, comes in a frame that takes no game time.
				buttons.ButtonPushed (buttonCommands [rest]);
				Engine.Step (0);
			}
		}
		else if (line.Trim () == "look") {
			Look ();
		}
		else if (line.Trim () != "") {
			Console.WriteLine ("Can't read: " + line);
		}
	}

	static void Look()
	{
		Console.WriteLine ("Time " + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + " s; splash " + (splash.enabled ? "showing" : "hidden"));
		foreach (GameObject shown in ui.Where (o => o.activeInHierarchy)) {
			Text text = shown.GetComponent<Text> ();
			Image image = shown.GetComponent<Image> ();
			Console.WriteLine ("  " + shown.name + (text != null ? ": \"" + text.text + "\"" : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
		}
		Console.WriteLine ("  Animators: Sliding State " + Animator ("Sliding").GetInteger ("State") + ", X Marks Marks " + Animator ("X Marks").GetInteger ("Marks") + ", Score Text Gameover " + Animator ("Score Text").GetBool ("Gameover"));
		foreach (GameObject bubble in GameObject.FindGameObjectsWithTag ("Bubble")) {
			Vector3 screen = Camera.main.WorldToScreenPoint (bubble.transform.position);
			Console.WriteLine ("  " + bubble.GetComponent<Bubble> ().GetType ().Name + " [" + bubble.GetComponent<SpriteRenderer> ().sprite.name + "] at " + Math.Round (screen.x) + " " + Math.Round (screen.y));
		}
	}

	static Animator Animator(string name)
	{
		return ui.Find (o => o.name == name).GetComponent<Animator> ();
	}

	static GameObject UI(string name)
	{
		GameObject created = new GameObject (name);
		ui.Add (created);
		return created;
	}

	static Sprite[] Sprites(string sheet, int count)
	{
		return Enumerable.Range (0, count).Select (i => new Sprite { name = sheet + "_" + i }).ToArray ();
	}

	// A pop effect, registered with Resources under Prefabs/.
	static GameObject Effect(string name)
	{
		GameObject effect = Engine.Prefab (name);
		effect.AddComponent<DestroyParticles> ();
		Engine.Register ("Prefabs/" + name, effect);
		return effect;
	}

	static GameObject BubblePrefab(string name)
	{
		GameObject bubble = Engine.Prefab (name);
		bubble.tag = "Bubble";
		bubble.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		bubble.AddComponent<Rigidbody2D> ();
		bubble.AddComponent<CircleCollider2D> ();
		return bubble;
	}
}
