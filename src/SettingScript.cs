/*
 * Keeps one settings object alive across scene loads and drives the music and sound toggle
 * buttons. Awake keeps the first instance and destroys later copies. Start then caches the
 * SoundManager and MusicManager objects that the toggles switch, so the toggles need Start to have
 * run. Each button handler first plays the shared click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour {

	public Sprite[] soundSprite;
	public Sprite[] MUSicSPRITE;

	public GameObject soundBTN;
	public GameObject MUSicBTN;

	GameObject sound;
	GameObject MUsic;

	/// <summary>
	/// Static, so it spans scenes; OnDestroy clears it only when the kept object is destroyed, so
	/// destroying a duplicate leaves it set.
	/// </summary>
	private static SettingScript instance = null;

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
		// This runs for a duplicate too, so every Awake sets start back to 0, which MainMENU reads
		// to show its loading bar again.
		PlayerPrefs.SetInt ("start", 0);
		PlayerPrefs.Save ();
	}

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		sound = GameObject.Find ("SoundManager").gameObject;
		MUsic = GameObject.Find ("MusicManager").gameObject;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void music_on ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		// This music toggle updates MUSicBTN with MUSicSPRITE, and Sound_on updates soundBTN. In
		// both, index 1 is the off sprite and index 0 the on sprite.
		if (MUsic.GetComponent<AudioSource> ().enabled) 
		{
			MUsic.GetComponent<AudioSource> ().enabled = false;
			MUSicBTN.GetComponent<Image> ().sprite = MUSicSPRITE [1];
		}else
		{
			MUsic.GetComponent<AudioSource> ().enabled = true;
			MUSicBTN.GetComponent<Image> ().sprite = MUSicSPRITE [0];
		}
	}



	public void Sound_on ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		if (sound.GetComponent<AudioSource> ().enabled) 
		{
			sound.GetComponent<AudioSource> ().enabled = false;
			soundBTN.GetComponent<Image> ().sprite = soundSprite [1];
		}else
		{
			sound.GetComponent<AudioSource> ().enabled = true;
			soundBTN.GetComponent<Image> ().sprite = soundSprite [0];
		}
	}
	public void restore_purchase ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
	}

	public void privacy_policy ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
	}

	public void CUT ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		transform.GetChild (0).gameObject.SetActive (false);
	}
}
