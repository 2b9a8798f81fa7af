/*
 * Handles level selection and loading. Start locks or unlocks two button sets from saved progress
 * counters and, in build scene 2, sets the kill target for the chosen level. Each load path shows
 * a loading image with a filling bar and switches scenes after a two-second Invoke delay; two of
 * the three paths request an interstitial ad first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	private static LevelManager Instance;
	public GameObject loadingImge;
	public int currentlevelNo, currentlevelIndex;
	public int[] levelKills;
	public int currentLevelKills;
	public Button[] levelButtons;
	public Button[] levelButtons2;
	public GameObject[] locks;
	public GameObject[] locks2;
	public bool onceFlag=false;
	/// <summary>
	/// This is static, so the chosen level survives scene loads. LoadLevel sets it, and Start in
	/// scene 2 reads it.
	/// </summary>
	public static int levelnum;
	public Text toalnum;
	bool fill=false;
	GameObject loadingBar;
	int menuChoice;

	void Awake()
	{
		// The static accessor returns whichever instance awoke last.
		Instance = this;
	}

	public static LevelManager instance
	{
		get
		{ 
			return Instance;
		}
	}

	
	// Use this for initialization
	void Start () {

		onceFlag = true;

		currentlevelIndex = SceneManager.GetActiveScene ().buildIndex;
if (currentlevelIndex == 0)
		{ 
			loadingImge.SetActive (false);
		}

		if(currentlevelIndex == 2)
		{
			// levelnum is 1-based here, so level 3 reads levelKills[2].
			currentLevelKills 	= levelKills [levelnum - 1];
			toalnum.text = currentLevelKills.ToString();
		}

		ResetLevelButtons ();
		ResetLevelButtons2 ();


	}
	
	// Update is called once per frame
	void Update () 
	{

		// This check runs every frame while the condition holds, so OnLevelCompleteDM is called on
		// every frame after kills reach zero.
		if (SceneManager.GetActiveScene ().buildIndex == 2 && currentLevelKills <= 0 && currentlevelIndex != 0) {
			print ("complete");
			Debug.Log("OnLevelCompleteDM");
			GuiManager.instance.OnLevelCompleteDM();
		}

		if (fill) {
			// At 0.9 per second the bar goes from 0 to full in about 1.1 s, well before the 2 s
			// Invoke loads the scene.
			loadingBar.GetComponent<Image> ().fillAmount += 0.9f * (Time.deltaTime);
		}
	}
	public void storeLevel()
	{
		// menuChoice is set beforehand by StartLevel, levelsMenu or levelsMenu2; any other value does
		// nothing.
		if (menuChoice == 1) {
			loadingImge.SetActive (true);
			fill = true;
			// The bar is the loading image's first child and needs an Image component.
			loadingBar = loadingImge.transform.GetChild (0).gameObject;
			AdsManager.instance.RequestInterstitial ();
			Invoke ("loadleveldelay", 2f);
		}
		else if (menuChoice == 2) {
			GuiManager.instance.SetUiPanels (1);
		}
		else if (menuChoice == 3) {
			GuiManager.instance.SetUiPanels(3);		
		}
	}
		
	public void LoadLevel(int levelNo){
		AdsManager.instance.RequestInterstitial ();
		SoundManager.instance.ButtonAudioSource.Play();
		currentlevelNo = levelNo;
		levelnum = currentlevelNo;
		loadingImge.SetActive (true);
		fill = true;
		loadingBar = loadingImge.transform.GetChild (0).gameObject;
		Invoke ("loadleveldelay1", 2f);
		print (currentlevelNo);
	}

	public void MissionLevel(int levelNo){
		AdsManager.instance.RequestInterstitial ();
		SoundManager.instance.ButtonAudioSource.Play();
		// Mission mode passes its choice through PlayerPrefs, not through levelnum.
		PlayerPrefs.SetInt ("SelectedMission",levelNo);
		loadingImge.SetActive (true);
		fill = true;
		loadingBar = loadingImge.transform.GetChild (0).gameObject;
		Invoke ("loadleveldelay2", 2f);
	}
	public void levelsMenu(){
		menuChoice = 2;
	}
	public void levelsMenu2(){
		menuChoice = 3;
	}
	public void StartLevel(){
		menuChoice = 1;
	}

	public void LevelUnlocking(){
		
		// Start sets onceFlag to true, which allows at most one save per scene load. The stored
		// value only ever rises.
		if ((levelnum > (PlayerPrefs.GetInt ("unlockedlevel"))) && onceFlag) {
			PlayerPrefs.SetInt ("unlockedlevel", levelnum);
			onceFlag = false;
		}
	}



	public void ResetLevelButtons(){
		
			// An empty first slot stops the method before any button or lock is touched.
			if (levelButtons [0] == null) {
				return;
			}
		for (int i = 0; i < levelButtons.Length; i++) {

			// Button i opens when i <= unlockedlevel, so a saved value of 2 opens buttons 0 to 2.
			// An unset key reads 0 and opens only button 0. The locks array must be at least as
			// long as levelButtons.
			if (i <= (PlayerPrefs.GetInt ("unlockedlevel"))) {
				levelButtons [i].interactable = true; 
				locks [i].SetActive (false);

			} else {
				levelButtons [i].interactable = false;
				locks [i].SetActive (true);
			}

		}
	}


	public void ResetLevelButtons2(){

		// This follows the same rules as ResetLevelButtons but uses the separate unlockedlevel2
		// counter.
		if (levelButtons2 [0] == null) {
			return;
		}
		for (int i = 0; i < levelButtons2.Length; i++) {

			if (i <= (PlayerPrefs.GetInt ("unlockedlevel2"))) {
				levelButtons2 [i].interactable = true; 
				locks2 [i].SetActive (false);

			} else {
				levelButtons2 [i].interactable = false;
				locks2 [i].SetActive (true);
			}

		}
	}

	public void loadleveldelay()
	{
		SceneManager.LoadScene ("GamePlay");
	}
	public void loadleveldelay1()
	{
		SceneManager.LoadScene ("GamePlay 1");
	}
	public void loadleveldelay2()
	{
		SceneManager.LoadScene ("MissionMode");

	}
}
