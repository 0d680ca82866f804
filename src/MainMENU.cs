using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the menu scene: a first-run loading bar, the main menu, the level picker and the load of
/// scene index 1.
/// </summary>
public class MainMENU : MonoBehaviour {                                                     // Start of MainMenu

	public GameObject BGMENU;													// background main screen
	public GameObject Select_level;											// background select level screen
	public GameObject ScrollbarSelect_level;									// ScorllbarLevel holder
	public GameObject ScrollbarSelect_level_arrow;								// arrow in level selection
	public GameObject loading;													// loading bar

	public GameObject lock_button_into;											// lock image game object
	public GameObject PLAYBTN;													// play button
	public Image LOginbAR;														// loding slider
	public Sprite lock_button;													// lock level sprite
	private bool loadingBarFilling;												// booleen for loading
	private int counter;

    //start of the mainbenu start function
    private void Start()
	{
		// These objects must exist in the scene, because GameObject.Find returns null and the
		// GetComponent call would then throw.
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().volume = 1;	// make MusicManager volume 1
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();	// hide ICon from CrossPromotion
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showBannerAd();		// show adds
	}															// end of the mainbenu start function


	//start of the mainbenu awake function
	void Awake ()
	{
		// The "start" key picks the entry path. 0 shows the loading bar, 1 shows the menu
		// directly, and 2 skips the menu and loads the level scene. Any other value shows neither
		// panel. SettingScript.Awake writes 0 to this key.
		int start = PlayerPrefs.GetInt("start");
		if(start == 0)
		{
			// Written before the bar runs, so the bar appears only while the key is still 0 on
			// entry.
			PlayerPrefs.SetInt ("start", 1);
			loading.SetActive (true);
			loadingBarFilling = true;
		}else if(start == 1)
		{
			GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
			BGMENU.SetActive (true);
		}else if(start == 2)
		{
			StartCoroutine (LoadingNextScene ());
		}

	}																		// end of the mainbenu awake function


	//start of the mainbenu update function
	void Update ()
	{
		if (loadingBarFilling == true)
		{
			if (LOginbAR.fillAmount < 1) 
			{
				// The step is per frame, not per second. It takes about 167 frames (1 / 0.006),
				// which is roughly 2.8 s at 60 fps and longer on slower devices.
				LOginbAR.fillAmount = LOginbAR.fillAmount + 0.006f;
			}else
			{
				loading.SetActive (false);
				GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
				BGMENU.SetActive (true);
				loadingBarFilling = false;
				// Reset so the bar starts empty if the loading panel is shown again.
				LOginbAR.fillAmount = 0;
			}
		}


		// back botton listner
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
			GameObject.Find ("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
			GameObject.FindObjectOfType<AdsInappManager> ().showInterstitialAd();
		}
	}																		// end of the mainbenu update function


	//start of the Select_levelSCROLL function
	public void Select_levelSCROLL ()
	{
		float scrollValue = ScrollbarSelect_level.GetComponent<Scrollbar>().value;
		// Below 0.1 only child 0 shows, and above 0.9 only child 1 shows. Between the two
		// thresholds both arrows keep their last state.
		if (scrollValue == 0 || scrollValue < 0.1f) 
		{
			ScrollbarSelect_level_arrow.transform.GetChild (1).gameObject.SetActive (false);
			ScrollbarSelect_level_arrow.transform.GetChild (0).gameObject.SetActive (true);
		}else if(scrollValue == 1 || scrollValue > 0.9f)
		{
			ScrollbarSelect_level_arrow.transform.GetChild (1).gameObject.SetActive (true);
			ScrollbarSelect_level_arrow.transform.GetChild (0).gameObject.SetActive (false);
		}
	}																		// end of the Select_levelSCROLL function


	//start of the Select_levelTOBACK function
	public void Select_levelTOBACK ()
	{
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		BGMENU.SetActive (true);
		Select_level.SetActive (false);
	}																		// end of the Select_levelTOBACK function


	//start of the LEVEL_SELECTion function
	public void LEVEL_SELECTion (int level)
	{
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().smallBTNS_fun ();
		// The level scene reads this key back through POS_collider.
		PlayerPrefs.SetInt ("selected_level", level);
		PlayerPrefs.Save ();
		StartCoroutine (LoadingNextScene ());
	}																		// end of the LEVEL_SELECTion function


	//start of the LoadingNextScene
	IEnumerator LoadingNextScene ()
	{
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().hideBannerAd();
		Select_level.SetActive (false);
		loading.SetActive (true);
		// The loading panel stays up for 2 s before the async load even starts.
		yield return new WaitForSeconds (2);
		AsyncOperation GoTonextScene = SceneManager.LoadSceneAsync (1);
		// While activation is held, Unity stops progress at 0.9 and isDone stays false, so the
		// loop keeps running.
		GoTonextScene.allowSceneActivation = false;

		while(!GoTonextScene.isDone)
		{
			LOginbAR.fillAmount = GoTonextScene.progress;
			Debug.Log (GoTonextScene.progress);

			//while loading is completed and the sprite is showing 100 % loading and after a delay the loading is completed
			if(GoTonextScene.progress == 0.9f)
			{
				yield return new WaitForSeconds (1);
				GoTonextScene.allowSceneActivation = true;
			}

			yield return null;
		}
	}																		// end of the LoadingNextScene




	//start of the PLAY function
	public void PLAY ()
	{
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
		PLAYBTN.GetComponent<Animation> ().Play ("PLAYgoneAnimation");
		// TOPLAY swaps the menu for the level picker after 1.2 s, while the button animation
		// plays.
		StartCoroutine (TOPLAY ());
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().buttonplay_fun ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}																		// end of the PLAY function


	//start of the TOPLAY
	IEnumerator TOPLAY ()
	{
		yield return new WaitForSeconds (1.2f);
		BGMENU.SetActive (false);
		Select_level.SetActive (true);
		// Music drops to 0.3 in the level picker, and Start restores it to 1.
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().volume = 0.3f;
		level_selction_BTNON ();
	}																		// end of the TOPLAY


	//start of the level_selction_BTNON
	void level_selction_BTNON ()
	{
		// Levels 1 to 10 map to children 0 to 9, so lock_button_into needs at least 10 children.
		// An unset "LEVEL" key reads as 0 and gets the lock sprite.
		for(int i = 1; i < 11 ; i++)
		{
			if (PlayerPrefs.GetInt ("LEVEL" + i) == 0) 
			{
				lock_button_into.transform.GetChild (i - 1).GetComponent<Image>().sprite = lock_button;
				lock_button_into.transform.GetChild (i - 1).GetComponent<Button> ().interactable = true;
			}
		}
	}																		// end of the level_selction_BTNON


	//start of the Rate_us function
	public void Rate_us ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		GameObject.FindObjectOfType<AdsInappManager> ().showRateUs ();
	}																		// end of the Rate_us function


	//start of the More function
	public void More ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		GameObject.FindObjectOfType<AdsInappManager> ().showMoreApps();
	}																		// end of the More function


	//start of the privacy_policy function
	public void privacy_policy ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		GameObject.FindObjectOfType<AdsInappManager> ().ShowPrivacyPolicy ();
	}																		// end of the privacy_policy function



	//start of the Setting function
	public void Setting ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().smallBTNS_fun ();
		GameObject.Find ("Setting__").transform.GetChild (0).gameObject.SetActive (true);
	}																		// end of the Setting function


}																		// end of MainMenu                                                                 
