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
				// Looks from the Target toward this object, so it turns away from the target. At
				// 60 fps with damping 6, each frame closes about 0.1 of the remaining turn.
				Quaternion lookRotation = Quaternion.LookRotation(transform.position-Target.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * damping);
			}
			else {
				transform.LookAt(Target);
			}
		}
	}
}
