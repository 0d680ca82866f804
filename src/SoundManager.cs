/*
 * Plays UI and game sounds through one AudioSource on an object that persists across scene loads.
 * Awake keeps the first instance and destroys later copies. Each method swaps the source's clip
 * before playing it, so a new call cuts off any sound still playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private static SoundManager instance  = null;

	public AudioClip buttonplay;
	public AudioClip smallBTNS;
	public AudioClip[] winningSOUND;
	public AudioClip SOUND;
	public AudioClip Freez;
	public AudioClip incorrect;

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate (gameObject);
		} else
		{
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
	}

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void buttonplay_fun()
	{
		GetComponent<AudioSource> ().clip = buttonplay;
		GetComponent<AudioSource> ().Play ();
	}
	public void smallBTNS_fun()
	{
		GetComponent<AudioSource> ().clip = smallBTNS;
		GetComponent<AudioSource> ().Play ();
	}
	public void SOUND_fun()
	{
		GetComponent<AudioSource> ().clip = SOUND;
		GetComponent<AudioSource> ().Play ();
	}
	public void winningSOUND_fun()
	{
		// The int overload of Random.Range excludes its upper bound, so any clip in winningSOUND
		// can be picked; an empty array throws here.
		GetComponent<AudioSource> ().clip = winningSOUND[Random.Range(0 ,winningSOUND.Length)];
		GetComponent<AudioSource> ().Play ();
	}
	public void Freez_fun()
	{
		GetComponent<AudioSource> ().clip = Freez;
		GetComponent<AudioSource> ().Play ();
	}
	public void incorrect_fun()
	{
		GetComponent<AudioSource> ().clip = incorrect;
		GetComponent<AudioSource> ().Play ();
	}


}
