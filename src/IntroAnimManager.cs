/*
 * Plays a timed intro sequence. Awake hides the music ad object, and Start hides every other
 * referenced object before starting a coroutine. The coroutine reveals the objects one step at a
 * time, then writes two PlayerPrefs flags and loads build scene 0 asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class IntroAnimManager : MonoBehaviour {
	public GameObject image1, image2, message, reply, phone, phoneRing, text1, text2,musicAd;

	void Awake()
	{
		musicAd.SetActive (false);

	}


	// Use this for initialization
	void Start () {
	
 		image1.SetActive (false);
		image2.SetActive (false);
		message.SetActive (false);
		reply.SetActive (false);
		phone.SetActive (false);
		phoneRing.SetActive (false);
		text1.SetActive (false);
		text2.SetActive (false);

		StartCoroutine ("PlayIntroAnimation");
											
	}

	IEnumerator PlayIntroAnimation()
	{
		// The steps add up over time: image1 and phone appear at 2 s, the ring at 5 s, image2
		// replaces the phone at 10 s, message at 12 s, text1 at 13 s, text2 at 14 s, reply at 18
		// s, and the flags and scene load come at 19.5 s.
		yield return new WaitForSeconds (2);
		image1.SetActive (true);
		phone.SetActive (true);
		yield return new WaitForSeconds (3);
		phoneRing.SetActive (true);
		yield return new WaitForSeconds (5);
		image2.SetActive (true);
		phoneRing.SetActive (false);
		phone.SetActive (false);
		yield return new WaitForSeconds (2);
		message.SetActive (true);
		yield return new WaitForSeconds (1);
		text1.SetActive (true);
		yield return new WaitForSeconds(1f);
		text2.SetActive (true);
		yield return new WaitForSeconds (4);
		reply.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		PlayerPrefs.SetInt ("fisrtplay", 1);
		PlayerPrefs.SetInt ("gamestart",0);
		SceneManager.LoadSceneAsync(0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
