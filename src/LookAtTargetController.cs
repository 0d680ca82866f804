using UnityEngine;
using UnityEngine.AI;

public class LookAtTargetController : MonoBehaviour {

	public Transform Target;
	public Transform targetnav;
	NavMeshAgent agent;
	public bool smooth = true;

	public float damping = 6.0f;



	void Start () 
	{
		agent = GetComponent<NavMeshAgent> ();
	}

	void Update () {
		if (Target != null)
		{
			if (smooth) 
			{
				// Looks from this object toward the Target. At 60 fps with damping 6, each frame
				// closes about 0.1 of the remaining turn.
				Quaternion lookRotation = Quaternion.LookRotation(Target.position-transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * damping);
			}
			else {
				transform.LookAt(Target);
			}
		}
	}
}
