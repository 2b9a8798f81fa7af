/*
 * Exposes the click AudioSource through a static instance that Awake sets.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private static SoundManager Instance;
	public AudioSource ButtonAudioSource;

	void Awake()
	{
		Instance = this;
	}

	public static SoundManager instance
	{
		get
		{
			return Instance;
		}
	}
}
