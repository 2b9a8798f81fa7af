/*
 * xUnit tests that drive scenes through the stub engine: each opens a scene with Program.Open,
 * moves time on with Engine.Run and checks PlayerPrefs, the active scene and object state. Console
 * output goes to a StringWriter, so messages logged through Debug.Log can be asserted. PlayerPrefs
 * and Time.time are static, so values one test sets stay visible to later tests in the same
 * process.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests {
	StringWriter log = new ();
	static LevelManager level => LevelManager.instance;
	static string scene => SceneManager.GetActiveScene ().name;

	/// <summary>
	/// xUnit builds a new instance for each test, so each test's log starts empty.
	/// </summary>
	public GameTests () => Console.SetOut (log);

	static IEnumerable<bool> Shown (IEnumerable<GameObject> objects) => objects.Select (o => o.activeSelf);

	[Fact]
	public void IntroShowsPicturesOnTimeThenOpensMenu ()
	{
		PlayerPrefs.SetInt ("gamestart", 1);
		Program.Open ("Intro");
		var intro = GameObject.Find ("Intro").GetComponent<IntroAnimManager> ();
		// 5.5 s is 55 frames of 0.1 s.
		Engine.Run (5.5f);
		Assert.True (intro.image1.activeSelf && intro.phoneRing.activeSelf && !intro.image2.activeSelf);
		Engine.Run (15);
		Assert.Equal ((1, 0, "Menu"), (PlayerPrefs.GetInt ("fisrtplay"), PlayerPrefs.GetInt ("gamestart"), scene));
	}

	[Fact]
	public void MenuLocksButtonsPastTheUnlockedLevel ()
	{
		PlayerPrefs.SetInt ("unlockedlevel", 1);
		PlayerPrefs.SetInt ("unlockedlevel2", 0);
		Program.Open ("Menu");
		// With unlockedlevel 1, buttons 0 and 1 of the first list stay interactable, and with
		// unlockedlevel2 0 only button 0 of the second does; each lock is shown exactly where its
		// button is not, and the loading image is hidden.
		Assert.Equal (new[] { true, true, false, true, false }, level.levelButtons.Concat (level.levelButtons2).Select (b => b.interactable));
		Assert.Equal (new[] { false, false, true, false, true, false }, Shown (level.locks.Concat (level.locks2).Append (level.loadingImge)));
	}

	[Fact]
	public void LoadLevelFillsTheBarThenPlaysTheLevel ()
	{
		Program.Open ("Menu");
		level.LoadLevel (3);
		Assert.True (SoundManager.instance.ButtonAudioSource.isPlaying);
		Assert.Contains ("Interstitial requested", log.ToString ());
		Engine.Run (1);
		Assert.InRange (level.loadingImge.transform.GetChild (0).GetComponent<Image> ().fillAmount, 0.5f, 0.99f);
		Engine.Run (1.2f);
		// Level 3 is expected to open "GamePlay 1" with kill target 15, the third entry of
		// levelKills set in Program.Load.
		Assert.Equal (("GamePlay 1", "15"), (scene, level.toalnum.text));
	}

	[Fact]
	public void MissionLevelLoadsTheSelectedMission ()
	{
		Program.Open ("Menu");
		level.MissionLevel (2);
		Engine.Run (2.2f);
		Assert.Equal ((2, "MissionMode"), (PlayerPrefs.GetInt ("SelectedMission"), scene));
	}

	[Fact]
	public void StoreLevelFollowsTheChosenButton ()
	{
		Program.Open ("Menu");
		level.levelsMenu ();
		level.storeLevel ();
		// Choosing the first levels menu leads to panel 1, and the second leads to panel 3.
		Assert.Equal (new[] { false, true, false, false }, Shown (GuiManager.instance.uiPanels));
		level.levelsMenu2 ();
		level.storeLevel ();
		Assert.Equal (new[] { false, false, false, true }, Shown (GuiManager.instance.uiPanels));
		level.StartLevel ();
		level.storeLevel ();
		Engine.Run (2.2f);
		Assert.Equal ("GamePlay", scene);
	}

	[Fact]
	public void LaserEndsBeforeTheWallAndStaysWhenNoneIsInRange ()
	{
		Program.Open ("GamePlay");
		var gun = GameObject.Find ("Gun");
		gun.transform.position = new Vector3 (1, 2, 3);
		Engine.Run (Time.deltaTime);
		// The wall is at z 20, and the expected end lies at z 19, one unit in front of it.
		var line = new[] { gun.transform.position, new Vector3 (5, 10, 19) };
		Assert.Equal (line, gun.GetComponent<LineRenderer> ().positions);
		// Puts the wall out of the raycast's reach, so the line is expected to keep its last
		// positions.
		GameObject.Find ("Wall").transform.position = new Vector3 (0, 0, 1991);
		Engine.Run (Time.deltaTime);
		Assert.Equal (line, gun.GetComponent<LineRenderer> ().positions);
	}

	[Fact]
	public void OnlyASpineCollisionFailsTheMission ()
	{
		Program.Open ("MissionMode");
		var player = GameObject.Find ("Player");
		player.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Rock") });
		Assert.DoesNotContain ("MissionFailed\n", log.ToString ());
		player.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Spikes") { tag = "spine" } });
		Assert.Contains ("MissionFailed\n", log.ToString ());
	}

	[Fact]
	public void FinishingALevelUnlocksTheNextOnly ()
	{
		PlayerPrefs.SetInt ("unlockedlevel", 0);
		Program.Open ("Menu");
		// Starting from 0, finishing level 2 sets unlockedlevel to 2, and finishing level 1
		// afterwards must leave it at 2.
		foreach (int levelNo in new[] { 2, 1 }) {
			level.LoadLevel (levelNo);
			Engine.Run (2.2f);
			level.currentLevelKills = 0;
			Engine.Run (Time.deltaTime);
			Assert.True (GuiManager.instance.levelCompletePanel.activeSelf);
			Assert.Equal (2, PlayerPrefs.GetInt ("unlockedlevel"));
		}
	}
}
