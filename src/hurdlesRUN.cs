/*
 * Stages the race. Start places each runner in CHAR_MY at the matching child of POSES[0], facing
 * the same child of POSES[1], with its collider and ColliderScript off and Idle playing. DONE(1)
 * starts the runners after 1.5 s. W8 shows the clock for 28 s, and DONE(0) counts doors and ends
 * the race after the fourth.
 */
using System.Collections;
using UnityEngine;

public class hurdlesRUN : MonoBehaviour
{
 
    

    public GameObject CLOCK;
    public GameObject[] CHAR_MY;
    public GameObject[] POSES;
    public GameObject player;

 
    int doors = 1;
    void Start()
    {
        // POSES[0] and POSES[1] each need at least as many children as CHAR_MY has runners.
        for(int a = 0; a < CHAR_MY.Length; a++)
        {
            CHAR_MY[a].GetComponent<ColliderScript>().enabled = false;
            CHAR_MY[a].GetComponent<CapsuleCollider>().enabled = false;
            CHAR_MY[a].transform.position = POSES[0].transform.GetChild(a).position;
            CHAR_MY[a].transform.LookAt(POSES[1].transform.GetChild(a).position);
            CHAR_MY[a].GetComponent<Animation>().Play("Idle");
        }
    }
    public IEnumerator W8()
    {
        CLOCK.SetActive(true);
        CLOCK.GetComponent<Animation>().Play("Clock_30Animation");
        yield return new WaitForSeconds(28);
       
        CLOCK.SetActive(false);
    }

    public IEnumerator DONE(int a)
    {
        switch (a)
        {
            case 0:

                // doors starts at 1 and each of the four doors adds 1, so 5 means all four are
                // passed. After 4 s the player returns and MainGameMaganer moves on.
                doors++;
                Debug.Log(a);
                if (doors == 5)
                {
                    // The clock is hidden here even if W8 is still waiting out its 28 s, and this
                    // race object is switched off last.
                    yield return new WaitForSeconds(4);
                    GameObject.Find("MainGameMaganer").GetComponent<MainGameMaganer>().RUN_THE_GAME = true;
                    player.SetActive(true);
                    CLOCK.SetActive(false);
                    gameObject.SetActive(false);
                }
                break;

            case 1:


                yield return new WaitForSeconds(1.5f);
                for (int b = 0; b < CHAR_MY.Length; b++)
                {
                    // Plays each start marker's default animation alongside its runner's Running
                    // clip.
                    POSES[0].transform.GetChild(b).GetComponent<Animation>().Play();
                    CHAR_MY[b].GetComponent<Animation>().Play("Running");
                }


                break;
        }
    }
}
