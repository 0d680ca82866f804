/*
 * Trigger zone for the player. While armed, entering hides the player's last child. Exits are
 * counted, and at 3 the zone disarms, deactivates itself, lets MainGameMaganer run its next step
 * and shows that child again.
 */
using UnityEngine;

public class FOOTBALL : MonoBehaviour
{
    int exits = 1;
    bool armed = true;
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player"&&armed)
        {
            col.transform.GetChild(col.transform.childCount - 1).gameObject.SetActive(false);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
            exits++;
        // exits starts at 1, so the player's second exit reaches 3. armed stops this from firing
        // again.
        if (exits>=3 && armed)
        {
            armed = false ;
          
            gameObject.SetActive(false);
            GameObject.Find("MainGameMaganer").GetComponent<MainGameMaganer>().RUN_THE_GAME = true;
            col.transform.GetChild(col.transform.childCount - 1).gameObject.SetActive(true);
        }
    }
}
