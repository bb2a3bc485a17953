using UnityEngine;

/// <summary>
/// Plays the music and the game's sounds, kept across scenes; one button turns both off and on.
/// </summary>
public class MusicBackGround : MonoBehaviour
{
	public static MusicBackGround instance;
	public AudioSource MusicBg;
	public AudioClip _alert, _buyBottle, _fail, _win;
	bool isSoundOn = true;

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		MusicBg.Play();
	}

	public void PlaySound(AudioClip clip)
	{
		if (isSoundOn)
		{
			MusicBg.PlayOneShot(clip);
		}
	}

	public void _TurnSoundMusic()
	{
		isSoundOn = !isSoundOn;
		if (isSoundOn)
		{
			MusicBg.Play();
		}
		else
		{
			MusicBg.Stop();
		}
	}
}
