using UnityEngine;

public class FOOTBALL : MonoBehaviour
{
    int a = 1;
    bool AA = true;
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player"&&AA)
        {
            // The player's last child stays hidden while inside the ball trigger.
            col.transform.GetChild(col.transform.childCount - 1).gameObject.SetActive(false);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
            a++;
        // a starts at 1, so the player's second exit reaches 3. AA stops this from firing again.
        if (a>=3 && AA)
        {
            AA = false ;
          
            gameObject.SetActive(false);
            GameObject.Find("MainGameMaganer").GetComponent<MainGameMaganer>().RUN_THE_GAME = true;
            col.transform.GetChild(col.transform.childCount - 1).gameObject.SetActive(true);
        }
    }
}
