/*
 * Door and hurdle triggers for the race run by the hurdlesRUN two parents up. A door tagged
 * Cls_door_1 to 4 removes its BoxCollider when the player enters, so it counts once, and reports
 * through DONE(0). Cls_door_1 also starts the clock, hides its first child and the player's last
 * child, and starts the runners with DONE(1). Untagged hurdles play Jump when a W collider enters
 * and Running when it leaves.
 */
using UnityEngine;

public class footballPOS : MonoBehaviour
{
  
  
    // Use this for initialization
    void Start()
    {
        if (this.tag != "Cls_door_1")
        {
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (this.tag == "Cls_door_4"|| this.tag == "Cls_door_3"|| this.tag == "Cls_door_2" || this.tag == "Cls_door_1")
            {
                Destroy(GetComponent<BoxCollider>());
             
                // The coroutine runs on this object, so it stops if this object is deactivated
                // during DONE's 4 s wait.
                StartCoroutine(transform.parent.transform.parent.GetComponent<hurdlesRUN>().DONE(0));
   

            }
            if (this.tag == "Cls_door_1")
            {
                StartCoroutine(transform.parent.transform.parent.GetComponent<hurdlesRUN>().W8());
                transform.GetChild(0).gameObject.SetActive(false);
                col.transform.GetChild(col.transform.childCount - 1).gameObject.SetActive(false);
                StartCoroutine(transform.parent.transform.parent.GetComponent<hurdlesRUN>().DONE(1));

            }
        }
        if (this.tag == "Untagged" && col.tag == "W")
        {
            transform.GetChild(0).GetComponent<Animation>().Play("Jump");

        }


    }
    private void OnTriggerExit(Collider col)
    {
        if (this.tag == "Untagged" && col.tag == "W")
        {
            transform.GetChild(0).GetComponent<Animation>().Play("Running");

        }
    }
}
