// The host's part, which the Unity engine plays in the game: builds the scenes in code, art as
// blank placeholders, runs frames and presses each button once, as a player would.
using System;
using UnityEngine;
using UnityEngine.UI;

class Program {
	/// <summary>
	/// Set by chapter, which runs again on every load of 01Recibidor, so after reloadScene these
	/// point at the rebuilt objects; once another scene loads they point at destroyed ones.
	/// </summary>
	static actions2 controller;
	static clock timer;
	static jumpToBadAnswer jumper;
	static GameObject door, key, lamp, goal, loading, board;

	static void Main () {
		Engine.AddScene ("Loading", () => new GameObject ("loader").AddComponent<asyncLoaderInterscene> ().StereoMode = true);
		Engine.AddScene ("01Recibidor", chapter);
		Engine.AddScene ("BadAnswer", () => new GameObject ("loader").AddComponent<asyncLoader> ().isBadAnswerScene = true);
		// The later chapters are registered as empty scenes so that Engine.Exists accepts their
		// names, and a load of any of them builds a placeholder instead of logging an error.
		foreach (string name in new string[] { "02LlanurasDelTiempo", "03BosqueDeLaDuquesa", "04RosaledaDeMarzo", "05CiudadDeCorazones", "06Palacio" })
			Engine.AddScene (name, () => new GameObject ("placeholder"));

		// LoadLevel builds the scene at once, but Start and Update only run from the first
		// Engine.Frame, which is why run follows.
		Application.LoadLevel ("Loading");
		run (60, "start");
		// actionsTests expects numbers to count from 1 into controller.objects, with 0 meaning the
		// controller's own object, so 2 here is key.
		press ("activateObject(2)", () => controller.activateObject (2));
		press ("scenePhoto()", () => controller.scenePhoto ());
		press ("deactivateObject(1)", () => controller.deactivateObject (1));
		press ("toggleObject(3)", () => controller.toggleObject (3));
		press ("restoreScene()", () => controller.restoreScene ());
		press ("startAnimation(1.2.p)", () => controller.startAnimation ("1.2.p"));
		run (3, "0.3 s later");
		press ("stopAnimation(1)", () => controller.stopAnimation (1));
		press ("playSound(1), playSound(2)", () => { controller.playSound (1); controller.playSound (2); });
		press ("stopSound(1)", () => controller.stopSound (1));
		press ("stopAllSounds()", () => controller.stopAllSounds ());
		press ("openURL()", () => controller.openURL ());
		press ("playFullScreenVideo()", () => controller.playFullScreenVideo ());
		run (12, "1.2 s later");
		press ("logMessage(door)", () => controller.logMessage (door));
		// Prints the value written and then the value read back; actionsTests expects the getter
		// to give 45 after 3 is written.
		press ("Fuel = 3", () => Console.WriteLine ("Fuel " + (controller.Fuel = 3) + " reads " + controller.Fuel));
		// With initialValue 3, the clock runs 1 s, stands 1 s, then runs 2.5 s more once the
		// second PauseClock resumes it, as behaviourTests checks: 3.5 s of running time in all.
		press ("StartClock()", () => timer.StartClock ());
		run (10, "1 s later");
		press ("PauseClock()", () => timer.PauseClock ());
		run (10, "1 s later");
		press ("PauseClock()", () => timer.PauseClock ());
		run (25, "2.5 s later");
		press ("reloadScene()", () => controller.reloadScene ());
		press ("bad answer", () => jumper.jump ());
		run (60, "6 s later");
		press ("ActiveAll(), loadScene(Loading)", () => { controller.ActiveAll (); controller.loadScene ("Loading"); });
		run (70, "7 s later");
		// PlayerPrefs.GetInt gives 0 for an absent key, so a 0 here does not tell a cleared key
		// from one set to 0.
		controller.resetGame ();
		Console.WriteLine ("> resetGame(): 01Recibidor done = " + PlayerPrefs.GetInt ("01Recibidor"));
	}

	/// <summary>
	/// Runs inside Engine.Load with building set, so OnEnable of every component waits until the
	/// whole scene stands; fields set after AddComponent, such as opening.state, are therefore in
	/// place when OnEnable comes.
	/// </summary>
	static void chapter () {
		door = new GameObject ("door");
		door.AddComponent<Animator> ();
		key = new GameObject ("key");
		key.SetActive (false);
		lamp = new GameObject ("lamp");
		loading = new GameObject ("loading indicator");
		loading.SetActive (false);
		controller = new GameObject ("controller").AddComponent<actions2> ();
		controller.objects = new GameObject[] { door, key, lamp };
		controller.sounds = new AudioClip[] { new AudioClip { name = "bell" }, new AudioClip { name = "steps" } };
		controller.restoreSceneFunction = true;
		controller.loadingIndicator = loading;
		controller.UrlWebAddress = "https://books.example/";
		controller.MoviePath = "intro.mp4";

		timer = new GameObject ("clock").AddComponent<clock> ();
		timer.textObject = new GameObject ("clock text").AddComponent<Text> ();
		timer.initialValue = 3;
		timer.decimals = 1;
		timer.whileSound = new AudioClip { name = "tick" };
		timer.finalSound = new AudioClip { name = "ring" };
		timer.objectToActive = new GameObject ("time up");

		goal = new GameObject ("goal");
		goal.SetActive (false);
		conditionalAction watcher = new GameObject ("watcher").AddComponent<conditionalAction> ();
		watcher.conditionObjects = new GameObject[] { key };
		watcher.target = goal;

		new GameObject ("camera").AddComponent<Camera> ().transform.position = new Vector3 (0, 1, -10);
		board = new GameObject ("billboard");
		board.AddComponent<billboard> ();
		new GameObject ("analytics").AddComponent<analytics> ().eventName = "chapter opened";
		animate opening = new GameObject ("animate").AddComponent<animate> ();
		opening.TargetObject = door;
		opening.state = 1;
		jumper = new GameObject ("jumper").AddComponent<jumpToBadAnswer> ();
		jumper.badAnswerScene = "BadAnswer";
	}

	/// <summary>
	/// The action runs and the state is printed with no frame between, so effects that wait on a
	/// frame or a coroutine show only after the next run.
	/// </summary>
	static void press (string button, Action action) {
		action ();
		show (button);
	}

	/// <summary>
	/// Each frame lasts 0.1 s, so 10 frames are one second of game time, which the labels follow.
	/// </summary>
	static void run (int frames, string what) {
		for (int frame = 0; frame < frames; frame++)
			Engine.Frame (0.1f);
		show (what);
	}

	static void show (string what) {
		Console.WriteLine ("> " + what + ": scene " + Application.loadedLevelName + ", " + Screen.orientation);
		// Once 01Recibidor is left, the implicit bool of the destroyed controller is false and the
		// scene's objects are not printed.
		if (!controller)
			return;
		string playing = "";
		// FindObjectsOfType builds an array of the requested element type, so the cast holds;
		// sources on inactive objects are left out.
		foreach (AudioSource source in (AudioSource[])GameObject.FindObjectsOfType (typeof(AudioSource)))
			if (source.isPlaying)
				playing += " " + source.clip.name;
		Console.WriteLine ("  door " + door.activeSelf + " state " + door.GetComponent<Animator> ().GetInteger ("state")
			+ ", key " + key.activeSelf + ", lamp " + lamp.activeSelf + ", goal " + goal.activeSelf
			+ ", loading " + loading.activeSelf + ", clock '" + timer.textObject.text + "' time up " + timer.objectToActive.activeSelf
			+ ", playing" + playing + ", billboard faces " + board.transform.rotation * new Vector3 (0, 0, 1));
	}
}
