/*
 * Shows a randomly picked food sprite and drains its fill by 0.002 each frame. Once the fill is
 * nearly empty, it waits 2 s and tells MainGameMaganer to run its next step. It then hides
 * GameObject_2 with its first two children reset, refills the image and deactivates itself. From
 * full, the fill takes about (1 − 0.01) / 0.002 = 495 frames to drain, so the time depends on the
 * frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FEEDUP : MonoBehaviour
{
    public Image ProdImg;
    public Sprite[] ProdImgSprite;

    bool check = true;
    public GameObject   GameObject_2;
    GameObject GO;

    // Use this for initialization
    void Start()
    {
        // ProdImgSprite must hold at least one sprite; the int Range excludes its maximum, so any
        // index can come up.
        ProdImg.sprite = ProdImgSprite[Random.Range(0, ProdImgSprite.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        ProdImg.fillAmount -= 0.002f;

        if (ProdImg.fillAmount <= 0.01)
        {
            check = true;
          
            StartCoroutine(FinishMeal(0));
          
        }
    }

  
       
    IEnumerator FinishMeal(int a)
    {
        switch (a)
        {
            case 0:

                yield return new WaitForSeconds(2);

                GameObject.Find("MainGameMaganer").GetComponent<MainGameMaganer>().RUN_THE_GAME = true;
                GameObject_2.SetActive(false);
                GameObject_2.transform.GetChild(0).gameObject.SetActive(true);
                GameObject_2.transform.GetChild(1).gameObject.SetActive(false);
            
           
                ProdImg.fillAmount = 1;
                gameObject.SetActive(false);
                break;
        }


    }
}
