using UnityEngine.AI;
using UnityEngine;

public class FOOTTOFNISHED : MonoBehaviour
{
    NavMeshAgent AGENT;
    public GameObject[] poses; Vector3 A;
    int AA;
    // Use this for initialization
    bool check = true;
    void Start()
    {
        AGENT = GetComponent<NavMeshAgent>();
        // AA starts at 0, so the runner heads first for poses[0].
        A = poses[AA].transform.position;
        AGENT.SetDestination(A);
    }

    // Update is called once per frame
    void Update()
    {
        // The destination is reissued every frame, so a change to A takes effect at once.
        AGENT.SetDestination(A);
        // Running stops once the runner idles, so Idle is not restarted every frame.
        if (check)
            GetComponent<Animation>().Play("Running");
        if (!AGENT.pathPending)
        {
            // Both distances are rounded, e.g. 0.4 remaining with stopping distance 0 rounds to 0
            // and counts as arrived.
            if (Mathf.RoundToInt(AGENT.remainingDistance) <= Mathf.RoundToInt(AGENT.stoppingDistance))
            {
                if (!AGENT.hasPath || AGENT.velocity.sqrMagnitude == 0f)
                {
                    // poses needs at least three entries. The runner idles once it reaches
                    // poses[2].
                    if (AA != 2)
                    {
                        AA++;
                        A = poses[AA].transform.position;
                    }
                    else
                    {
                        GetComponent<Animation>().Play("Idle");
                        check = false;
                    }

                }

            }
        }
    }
}
