using UnityEngine.AI;
using UnityEngine;

public class FOOTTOFNISHED : MonoBehaviour
{
    NavMeshAgent AGENT;
    public GameObject[] poses; Vector3 destination;
    int pose;
    // Use this for initialization
    bool running = true;
    void Start()
    {
        AGENT = GetComponent<NavMeshAgent>();
        // pose starts at 0, so the runner heads first for poses[0].
        destination = poses[pose].transform.position;
        AGENT.SetDestination(destination);
    }

    // Update is called once per frame
    void Update()
    {
        // The destination is reissued every frame, so a new one takes effect at once.
        AGENT.SetDestination(destination);
        // Running stops once the runner idles, so Idle is not restarted every frame.
        if (running)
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
                    if (pose != 2)
                    {
                        pose++;
                        destination = poses[pose].transform.position;
                    }
                    else
                    {
                        GetComponent<Animation>().Play("Idle");
                        running = false;
                    }

                }

            }
        }
    }
}
