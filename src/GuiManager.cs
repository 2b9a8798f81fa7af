/*
 * Keeps the scene's UI panels behind a static instance set in Awake, shows one panel by index, and
 * on completion shows its panel and calls LevelManager's unlocking.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {

	private static GuiManager Instance;
	public GameObject[] uiPanels;
	public GameObject levelCompletePanel;

	void Awake()
	{
		Instance = this;
	}

	public static GuiManager instance
	{
		get
		{
			return Instance;
		}
	}

	public void SetUiPanels(int index)
	{
		for (int i = 0; i < uiPanels.Length; i++) {
			// An index outside the array hides every panel.
			uiPanels [i].SetActive (i == index);
		}
	}

	public void OnLevelCompleteDM()
	{
		levelCompletePanel.SetActive (true);
		LevelManager.instance.LevelUnlocking ();
	}
}
