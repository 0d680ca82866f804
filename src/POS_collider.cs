using UnityEngine;
using System.Collections;

/// <summary>
/// The tag decides the role. GameObject_0, 1 and 2 report to MainGameMaganer. Door and GameObject_6
/// start the 20 s clock. GameObject_3 poses three characters and later releases them.
/// </summary>
public class POS_collider : MonoBehaviour {

	MainGameMaganer MAinScript;
	int selectedLevel;
	public Transform[] CHAR_POS;
	public Transform[] CHAR;


	Vector3[] CHAR_SPAWN = new Vector3[3];


	int[] runOrder = new int[7] {0,1,2,3,4,5,6};
	int index;
	public GameObject CLOCK;
	public GameObject[] ARROW;
		
	void Start ()
	{
		if (tag != "GameObject_3")
		{
			// Only triggers not tagged GameObject_3 look up MainGameMaganer and the selected
			// level.
			MAinScript = GameObject.Find ("MainGameMaganer").GetComponent<MainGameMaganer> ();
			selectedLevel = PlayerPrefs.GetInt ("selected_level");
		}else
		{
			GameObject.Find ("Canvas").transform.GetChild (2).gameObject.SetActive (true);
			CHAR [2].GetComponent<CapsuleCollider> ().enabled = false;
			CHAR [2].GetComponent<ColliderScript> ().enabled = false;
			// Each character's spawn point is saved in CHAR_SPAWN so OnDisable can restore it. CHAR
			// and CHAR_POS need at least 3 entries.
			for(int i = 0 ; i < 3 ; i ++)
			{
				CHAR_SPAWN[i] = CHAR[i].position;
				CHAR [i].transform.position = CHAR_POS [i].transform.position;
				CHAR [i].transform.LookAt (transform.position);
				CHAR [i].GetComponent<Animation> ().Play ("Idle");
			}
			CHAR [0].transform.localRotation = Quaternion.identity;
		}

	}

	// returns the next running position index in turn
	public int ABCD()
	{
		// index is bumped before it is read, so the first call returns 1, then 2 to 6, then 0.
		// Because runOrder holds 0 to 6 in order, the result equals index.
		index = index + 1;
		if (index == 7) 
		{
			index = 0;
		}
		return runOrder[index];
	}


	//START OF THE COLISSION ENTER
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player")
		{
			if(tag == "GameObject_0")
			{	
				MAinScript.CLs_1st (0);
			} 
			if (tag == "GameObject_1")
			{
				MAinScript.CLs_1st (1);
			} 
			if(tag == "Door")
			{
				StartCoroutine (RunClock (col.transform.GetChild (col.transform.childCount - 1).gameObject));
				// Disabled so entering again does not restart the clock.
				GetComponent<BoxCollider> ().enabled = false;
			}
			if(tag == "GameObject_2")
			{
				GetComponent<BoxCollider> ().enabled = false;
				MAinScript.CLs_1st (2);
			}
			if(tag == "GameObject_3")																			// START OF THE COL 3
			{
				col.transform.GetChild (col.transform.childCount-1).gameObject.SetActive (false);
				GetComponent<BoxCollider> ().enabled = false;
				transform.GetChild(0).gameObject.SetActive(false);
				// Releases all three runners at once, so ARROW also needs at least 3 entries.
				for (int i = 0 ; i < 3 ; i++)
				{
					CHAR [i].GetComponent<runningCHAR> ().enabled = true;
					ARROW [i].SetActive(true);
				}																									// END OF COL 3
			}
			if(tag == "GameObject_6")																				// START OF COL 6
			{
				GetComponent<BoxCollider> ().enabled = false;														// make box collider false
				transform.GetChild (0).gameObject.SetActive (false);												// make quetion mark false
				transform.GetChild (1).gameObject.SetActive (true);													// make tick mark true
				StartCoroutine (RunClock (col.gameObject, 1));															// to stop the char and off it and go to 2d screen
			}
		}
	}
	//END OF THE COLISSION ENTER



	IEnumerator RunClock (GameObject mygameobject = null, int mode = 0)
	{
		CLOCK.SetActive (true);
		CLOCK.GetComponent<Animation> ().Play("Clock_20Animation");
		switch(mode)
		{
		// Mode 0 hides the object for 20 s and then shows it again. Mode 1 hides it for good,
		// switches to 2D, and after 20 s deactivates this trigger, which runs OnDisable.
		case 0 :
			mygameobject.SetActive (false);
			yield return new WaitForSeconds (20);
			MAinScript.RUN_THE_GAME = true;
			mygameobject.SetActive (true);
			break;
		case 1 :
			mygameobject.SetActive (false);
			MAinScript.TO_2D ();
			yield return new WaitForSeconds (20);
			MAinScript.RUN_THE_GAME = true;
			this.gameObject.SetActive (false);
			break;
		}
		CLOCK.SetActive (false);
	}



	void OnDisable()																				// ON DISABLE FUNCTION
	{
		if(tag =="GameObject_3")
		{
			CHAR [2].GetComponent<ColliderScript> ().enabled = true;
			CHAR [2].GetComponent<CapsuleCollider> ().enabled = true;
			// Each character is turned off and back on before it returns to its saved position, so
			// its components go through OnDisable and OnEnable.
			for (int i = 0 ; i < 3 ; i ++)
			{
				CHAR [i].gameObject.SetActive (false);
			}
			for (int i = 0 ; i < 3 ; i ++)
			{
				CHAR [i].gameObject.SetActive (true);
				CHAR [i].position = CHAR_SPAWN[i];
				ARROW [i].SetActive (false);
			}
		}
	}																				// END ON DISABLE FUNCTION
}
