// The engine's part: creates each scene's objects, runs the frames and plays a player's clicks.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	public static void Open (string scene)
	{
		// Array order sets the build indexes that LoadSceneAsync(int) and Scene.buildIndex use:
		// Menu 0, GamePlay 1, "GamePlay 1" 2, MissionMode 3, Intro 4.
		SceneManager.buildList = new[] { "Menu", "GamePlay", "GamePlay 1", "MissionMode", "Intro" };
		// LoadScene clears every object and then calls this loader, so each scene change,
		// including those the game code starts, rebuilds its objects through Load.
		SceneManager.loader = Load;
		SceneManager.LoadScene (scene);
		// Runs one frame, since deltaTime divided by deltaTime rounds to 1, so new behaviours get
		// Awake and Start before the caller uses them.
		Engine.Run (Time.deltaTime);
	}

	public static void Load (string scene)
	{
		if (scene == "Intro") {
			var intro = Add<IntroAnimManager> ("Intro");
			// Each public field of the intro manager gets a new GameObject named after that field.
			foreach (var field in typeof(IntroAnimManager).GetFields ())
				field.SetValue (intro, new GameObject (field.Name));
			return;
		}
		var manager = Add<LevelManager> ("LevelManager");
		manager.loadingImge = new GameObject ("Loading");
		Add<Image> ("Bar").transform.SetParent (manager.loadingImge.transform);
		manager.levelKills = new[] { 5, 10, 15 };
		manager.toalnum = Add<Text> ("Kills");
		// Outside Menu, both button lists refer to one shared single-slot array.
		manager.levelButtons = manager.levelButtons2 = new Button[1];
		if (scene == "Menu") {
			manager.levelButtons = Buttons (3, out manager.locks);
			manager.levelButtons2 = Buttons (2, out manager.locks2);
		}
		var gui = Add<GuiManager> ("GuiManager");
		gui.uiPanels = Objects ("Panel", 4);
		(gui.levelCompletePanel = new GameObject ("LevelComplete")).SetActive (false);
		Add<SoundManager> ("SoundManager").ButtonAudioSource = Add<AudioSource> ("Click");
		Add<AdsManager> ("AdsManager");
		var laser = Add<LaserBeam> ("Gun");
		laser.gameObject.AddComponent<LineRenderer> ();
		laser.endPoint = new GameObject ("EndPoint");
		laser.endPoint.transform.position = new Vector3 (5, 40, 100);
		Add<Camera> ("Camera").transform.position = new Vector3 (0, 0, -10);
		// The stub raycast measures z distance from the ray origin, so a ray starting at the
		// camera's z of -10 meets this wall 30 units ahead.
		Add<Collider> ("Wall").transform.position = new Vector3 (0, 0, 20);
		Add<MissionFailed> ("Player");
	}

	static T Add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();

	static GameObject[] Objects (string name, int count) => Enumerable.Range (0, count).Select (i => new GameObject (name)).ToArray ();

	static Button[] Buttons (int count, out GameObject[] locks)
	{
		locks = Objects ("Lock", count);
		return locks.Select (l => Add<Button> ("Button")).ToArray ();
	}

	/// <summary>
	/// Read on every use, so after a scene reload it gives whatever LevelManager.instance returns
	/// then.
	/// </summary>
	static LevelManager level => LevelManager.instance;

	static void Say (string text) => Console.WriteLine ("> " + SceneManager.GetActiveScene ().name + ": " + text);

	public static void Main ()
	{
		Open ("Intro");
		Engine.Run (20);
		level.levelsMenu ();
		level.storeLevel ();
		Say ("levels panel shown: " + GuiManager.instance.uiPanels [1].activeSelf);
		level.LoadLevel (2);
		Engine.Run (2.2f);
		Say ("kills " + level.toalnum.text + ", laser ends at " + GameObject.Find ("Gun").GetComponent<LineRenderer> ().positions [1]);
		// Zeroing the kill count and then running one frame is also how the unlock test finishes a
		// level.
		level.currentLevelKills = 0;
		Engine.Run (Time.deltaTime);
		Say ("unlocked level " + PlayerPrefs.GetInt ("unlockedlevel"));
		level.MissionLevel (1);
		Engine.Run (2.2f);
		Say ("mission " + PlayerPrefs.GetInt ("SelectedMission"));
		// SendMessage calls OnCollisionEnter by reflection on each behaviour of Player, and the
		// tests expect only the spine tag to fail the mission.
		GameObject.Find ("Player").SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Spikes") { tag = "spine" } });
	}
}
