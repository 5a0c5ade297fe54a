using UnityEngine;

/// <summary>
/// Singleton that survives scene loads. It plays the music and the effects unless they are switched off.
/// </summary>
public class SoundControll : MonoBehaviour {

	public static SoundControll instance;
	public bool musicOff;
	public bool effectOff;
	public AudioSource musicSource;
	public AudioSource effectSource;
	// 0 = level select, 1 to 8 = levels
	public AudioClip[] musicClips;
	// 1 = click, 2 = tree lit, 3 = lamp on
	public AudioClip[] effectClips;

	void Awake () {
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		// valueSave has read the stored choices in its Awake.
		if (valueSave.instance)
		{
			musicOff = valueSave.instance.musicOff;
			effectOff = valueSave.instance.effectOff;
		}
	}

	public static void PlayMusic(int num)
	{
		if (!instance) return;
		instance.musicSource.clip = instance.musicClips[num];
		if (!instance.musicOff) instance.musicSource.Play();
	}

	public static void playOneShotEffect(int num)
	{
		if (instance && !instance.effectOff) instance.effectSource.PlayOneShot(instance.effectClips[num]);
	}

	public void musicClick()
	{
		musicOff = !musicOff;
		if (musicOff) musicSource.Stop();
		else musicSource.Play();
		valueSave.instance.setPrefSound();
	}

	public void soundClick()
	{
		effectOff = !effectOff;
		valueSave.instance.setPrefSound();
	}
}
