using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Flees to a run point while the player is within 10 units. Within 4 units it becomes
/// MainGameMaganer's target and enables the Canvas button.
/// </summary>
public class runningCHAR : MonoBehaviour {

	public Transform player;
	public Transform runningpos;
	[SerializeField]
	private float dist;
	private NavMeshAgent Agent;
	private bool hasRunPoint;
	private Transform runPoint;
	int counter;
	public GameObject ARROW;
	private GameObject target;


	void Start () 
	{
		Agent = GetComponent<NavMeshAgent> ();
	}

	private void NextRunPoint ()
	{
		// Runners share the parent POS_collider's counter, so successive picks cycle through 7
		// points. runningpos needs at least 7 children.
		runPoint = runningpos.GetChild(runningpos.parent.GetComponent<POS_collider>().ABCD());
		hasRunPoint = true;
	}

	void Update () 
	{
		ARROW.transform.Rotate (new Vector3(0,1,0));
		dist = Vector3.Distance (player.position, transform.position);
		if(dist < 10)
		{
			// One run point is held until the agent stops, and hasRunPoint is cleared below.
			if (!hasRunPoint) 
			{
				NextRunPoint ();
			}
			Agent.SetDestination (runPoint.position);
			GetComponent<Animation> ().Play ("Running");
		}
		// Between 4 and 10 units neither branch runs, so the button and target keep their last
		// state. Beyond 10 a runner clears them only while it is the target.
		if (dist >= 10 && GameObject.Find ("MainGameMaganer").GetComponent<MainGameMaganer> ().AAA == this.gameObject) 
		{
			GameObject.Find ("Canvas").transform.GetChild (2).GetComponent<Button> ().interactable = false;
			GameObject.Find ("MainGameMaganer").GetComponent<MainGameMaganer> ().AAA = null;
		}
		if (dist <= 4) 
		{
			GameObject.Find ("Canvas").transform.GetChild (2).GetComponent<Button> ().interactable = true;
			GameObject.Find ("MainGameMaganer").GetComponent<MainGameMaganer> ().AAA = this.gameObject;
			Debug.Log (name);
		}

		if (!Agent.pathPending) 
		{
			// Rounding counts small gaps as arrival. For example, 0.4 remaining against a stopping
			// distance of 0 rounds to 0 <= 0.
			if (Mathf.RoundToInt(Agent.remainingDistance) <= Mathf.RoundToInt(Agent.stoppingDistance)) 
			{
				if (!Agent.hasPath || Agent.velocity.sqrMagnitude == 0f) 
				{
					transform.LookAt (player.position);
					GetComponent<Animation> ().Play ("Idle");
					hasRunPoint = false;
				}
			}
		}
	}


	public void FREZZBTN ()
	{
		// Freezes the runner in reach, the one MainGameMaganer holds as its target.
		target = GameObject.Find ("MainGameMaganer").GetComponent<MainGameMaganer> ().AAA;
		target.GetComponent<runningCHAR> ().enabled = false;
		target.GetComponent<Animation> ().Stop ();
	}

	void OnTriggerEnter (Collider other)
	{
	}



}
