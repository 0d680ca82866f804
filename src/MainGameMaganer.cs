/*
 * Runs one level as a queue of stops. Awake starts the opening cutscene and, from the saved
 * selected_level, fills myQueue with stop indexes and class_lesson with lesson indexes. Whenever
 * RUN_THE_GAME is set, here or by other scripts when a part ends, Update takes the next stop and
 * shows its hint, marker and arrow target. Once the stops run out, Update unlocks the next level
 * and shows Level_Complete instead. CLs_1st moves a stop into a 2D camera view, after which
 * ShowMiniGame takes the next lesson and places its prefab under POSPANEL. The remaining public
 * methods serve buttons for freezing, pausing, settings and scene changes.
 */
using Invector.CharacterController;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class MainGameMaganer : MonoBehaviour
{
    public GameObject Arrow_my , Player ,PanelPause ,_MainCanves ,Level_Complete,AAA,food,CUTSCENE_OBJ, POSPANEL ,pauseBTN;
    public GameObject[] POS_towdMove, _CAMERA,Object_3dOFF;
    

    GameObject miniGame;
    /// <summary>
    /// Works as a one-shot request: Update handles it in the next frame and clears it, so setting
    /// it twice before then moves on by only one stop.
    /// </summary>
    public bool RUN_THE_GAME;


    /// <summary>
    /// Each press stops AAA by disabling its runningCHAR and NavMeshAgent and stopping its
    /// Animation. Presses after the third push freezes past 4, so EndFreezeGame starts just once.
    /// </summary>
    public void FREZZBTN()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().Freez_fun();
        // freezes starts at 1, so the third press reaches 4 and ends this part after 2 s.
        freezes++;
        AAA.GetComponent<runningCHAR>().enabled = false;
        AAA.GetComponent<NavMeshAgent>().enabled = false;
        AAA.GetComponent<Animation>().Stop();
        if (freezes == 4)
        {
            StartCoroutine(EndFreezeGame(0));
        }
    }

  
   /// <summary>
   /// Plays the 2D cutscene camera animation and starts the cutscene audio after 3 s. After a
   /// further 9.3 s (12.3 s in all), it returns to the 3D camera, shows the pause button and sets
   /// RUN_THE_GAME so Update moves to the first stop.
   /// </summary>
   IEnumerator CUTSCENE_FUN()
    {
        _CAMERA[1].GetComponent<Animation>().Play("2dCamraCutSceneAnimation");
        yield return new WaitForSeconds(3);
        CUTSCENE_OBJ.GetComponent<AudioSource>().enabled = true;
        CUTSCENE_OBJ.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(9.3f);

        BACK_to_3D();
        pauseBTN.SetActive(true);
        RUN_THE_GAME = true;
        // Reactivates every object in Object_3dOFF, which TO_2D and CLs_1st switch off.
        foreach (GameObject GO in Object_3dOFF) {

            GO.SetActive(true);
        }
    }


   
        /// <summary>
        /// Prefabs indexed by lesson number. Lesson 9 uses index 4, so the lessons queued in Awake
        /// need entries 0 to 7.
        /// </summary>
        [Header("MINI GAMES")]
        public GameObject[] class_lesson_MINIgames;
        /// <summary>
        /// Read from selected_level in Awake; it decides both queues and which level Update
        /// unlocks.
        /// </summary>
        int selectedLevel;
        /// <summary>
        /// Index of the current stop, taken from myQueue; it indexes POS_towdMove and picks the
        /// stop hint in TEXTBAR.
        /// </summary>
        int stop;

        /// <summary>
        /// Stop order for the level. Stops 0 and 1, whose hints name the classroom, lead to a mini
        /// game through ShowStopIn2D.
        /// </summary>
        Queue<int> myQueue = new Queue<int>();
        /// <summary>
        /// Lesson order. ShowMiniGame takes one lesson per stop 0 or 1, so each level queues as
        /// many lessons as it has 0s and 1s in myQueue. For example, level 6 has stops 1, 2, 0, 8,
        /// 1 and three lessons.
        /// </summary>
        Queue<int> class_lesson = new Queue<int>();
        int freezes=1;
    /// <summary>
    /// Once set, levelComplete stays true, so later RUN_THE_GAME passes skip the stop setup.
    /// </summary>
    bool levelComplete;
    /// <summary>
    /// Only case 0 does anything. After 2 s it hides canvas child 2 and the current stop's marker,
    /// shows the player's last child again and sets RUN_THE_GAME for the next stop.
    /// </summary>
    IEnumerator EndFreezeGame(int a)
    {

        switch (a)
        {
            case 0:

                yield return new WaitForSeconds(2);

                _MainCanves.transform.GetChild(2).gameObject.SetActive(false);
                POS_towdMove[stop].SetActive(false);
                Player.transform.GetChild(Player.transform.childCount - 1).gameObject.SetActive(true);
                RUN_THE_GAME = true;

                break;
        }


    }

    private void Awake()
    {
     
        // The queues fill below in this same call, before any Update runs, while the coroutine
        // sits at its first 3 s wait.
        StartCoroutine(CUTSCENE_FUN());


        // GetInt gives 0 when the key is missing. A value with no case, such as 0 or 11, leaves
        // both queues empty, so the first RUN_THE_GAME pass completes the level at once.
        selectedLevel = PlayerPrefs.GetInt("selected_level");
       
        switch (selectedLevel)
        {

            // Level 1 has a single classroom stop and one lesson.
            case 1:


                myQueue.Enqueue(0);
                class_lesson.Enqueue(0);
              
                break;
            case 2:

               myQueue.Enqueue(0);
                myQueue.Enqueue(7);
                myQueue.Enqueue(1);
  

               class_lesson.Enqueue(1);
               class_lesson.Enqueue(4);
               
                break;
            case 3:

                myQueue.Enqueue(0);
                myQueue.Enqueue(2);
                myQueue.Enqueue(1);


               class_lesson.Enqueue(2);
               class_lesson.Enqueue(5);
                break;
            case 4:

                myQueue.Enqueue(1);
                myQueue.Enqueue(8);
                myQueue.Enqueue(0);


                class_lesson.Enqueue(7);
                class_lesson.Enqueue(9);
                break;
            case 5:

                myQueue.Enqueue(0);
                myQueue.Enqueue(3);
                myQueue.Enqueue(1);


         
                class_lesson.Enqueue(3);
                class_lesson.Enqueue(6);
                break;
            case 6:

                myQueue.Enqueue(1);
                myQueue.Enqueue(2);
                myQueue.Enqueue(0);
                myQueue.Enqueue(8);
                myQueue.Enqueue(1);


              class_lesson.Enqueue(1);
              class_lesson.Enqueue(9);
              class_lesson.Enqueue(5);
                break;

            case 7:

                myQueue.Enqueue(0);
                myQueue.Enqueue(7);
                myQueue.Enqueue(1);
                myQueue.Enqueue(6);
                myQueue.Enqueue(0);
                myQueue.Enqueue(3);
                myQueue.Enqueue(1);
       
     
            

              class_lesson.Enqueue(0);
              class_lesson.Enqueue(7);
              class_lesson.Enqueue(4);
              class_lesson.Enqueue(2);
                break;
            case 8:

                myQueue.Enqueue(1);
                myQueue.Enqueue(5);
                myQueue.Enqueue(0);
                myQueue.Enqueue(7);
                myQueue.Enqueue(1);
                myQueue.Enqueue(8);
                myQueue.Enqueue(0);
               
                    

              class_lesson.Enqueue(3);
              class_lesson.Enqueue(6);
              class_lesson.Enqueue(9);
              class_lesson.Enqueue(4);
                break;
            case 9:

                myQueue.Enqueue(0);
                myQueue.Enqueue(7);
                myQueue.Enqueue(1);
                myQueue.Enqueue(2);
                myQueue.Enqueue(0);
                myQueue.Enqueue(8);
                myQueue.Enqueue(1);
                myQueue.Enqueue(6);
                myQueue.Enqueue(0);
                myQueue.Enqueue(3);
                myQueue.Enqueue(1);

           
        

               class_lesson.Enqueue(9);
               class_lesson.Enqueue(3);
               class_lesson.Enqueue(1);
               class_lesson.Enqueue(4);
               class_lesson.Enqueue(0);
               class_lesson.Enqueue(7);
                break;
            // Level 10 has 15 stops, eight of them 0 or 1, matching its eight lessons.
            case 10:


                myQueue.Enqueue(1);
                myQueue.Enqueue(6);
                myQueue.Enqueue(0);
                myQueue.Enqueue(2);
                myQueue.Enqueue(1);
                myQueue.Enqueue(5);
                myQueue.Enqueue(0);
                myQueue.Enqueue(7);
                myQueue.Enqueue(1);
                myQueue.Enqueue(8);
                myQueue.Enqueue(0);
                myQueue.Enqueue(2);
                myQueue.Enqueue(1);
                myQueue.Enqueue(3);
                myQueue.Enqueue(0);

               class_lesson.Enqueue(1);
               class_lesson.Enqueue(3);
               class_lesson.Enqueue(9);
               class_lesson.Enqueue(6);
               class_lesson.Enqueue(7);
               class_lesson.Enqueue(2);
               class_lesson.Enqueue(5);
               class_lesson.Enqueue(0);
                break;
        }

    }
    void Update ()
    {
        if (RUN_THE_GAME)
        {
            // Cleared first, so the block runs once per request.
            RUN_THE_GAME = false;
            try
            {
                // Queue.Dequeue throws InvalidOperationException on an empty queue; the catch
                // treats that as the end of the level.
                stop = myQueue.Dequeue();
            }
            catch (Exception)
            {
                levelComplete = true;
                Object_3dOFF[0].SetActive(false);

                // Example: finishing level 3 writes LEVEL4 = 0, while finishing level 10 gives 11,
                // for which no key is written.
                int nextLevel = selectedLevel + 1;
                if (nextLevel != 11)
                    PlayerPrefs.SetInt("LEVEL" + nextLevel, 0);
                PlayerPrefs.Save();
                Level_Complete.SetActive(true);
                FindObjectOfType<AdsInappManager>().showInterstitialAd();
            }
            if (!levelComplete) {
                StartCoroutine(TEXTBAR(stop, 0));
                POS_towdMove[stop].SetActive(true);
                // Stop 8 also shows POS_towdMove[4] and leaves its own BoxCollider as it is; every
                // other stop gets its collider turned on.
                if (stop == 8)
                    POS_towdMove[4].SetActive(true);
                if (stop != 8)
                    POS_towdMove[stop].GetComponent<BoxCollider>().enabled = true;
                // Points the guide arrow at the new stop.
                Arrow_my.GetComponent<LookAtTargetController>().Target = POS_towdMove[stop].transform;
                for (int b = 0; b < Object_3dOFF.Length; b++)
                    Object_3dOFF[b].SetActive(true);
            }
            // Runs on level completion too, so the 3D camera and player come back either way.
            BACK_to_3D();
        }

	



	}
    // Counts the hints shown, so only the newest one hides the box when its time is up.
    int hints;
    /// <summary>
    /// kind = 0 shows a stop hint for 20 s. kind = 1 shows a lesson hint for 7 s. A value with no
    /// case keeps the previous string. index is the stop or the lesson whose hint is shown.
    /// </summary>
    IEnumerator TEXTBAR(int index,int kind)
    {
        // Example: hint 1 starts, and hint 2 starts 5 s later. When hint 1's wait ends, hints is
        // 2, so hint 1 leaves the box showing hint 2.
        int hint = ++hints;
        switch (kind)
        {
            case 0:
                // Object_3dOFF[0] is the hint box; its TypewriterText gets the string before
                // NextTextButtonPressed is called.
                Object_3dOFF[0].SetActive(true);
                // Stop 4 has no case here, and stops 0 and 1 share one text.
                switch (index)
                {
                    case 0:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The Classroom And Take Kindergarten Class";
                        break;
                    case 1:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The Classroom And Take Kindergarten Class";
                        break;

                    case 2:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The School Canteen And Eat Some Food";
                        break;
                    case 3:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The Green Area And Play With Your Friends";
                        break;
                    case 8:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The School Stadium And Play With The Ball";
                        break;
                    case 5:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The School Stadium And Participate In The Race";
                        break;
                    case 6:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Goto The School Auditorium And Give Some Time";
                        break;
                    case 7:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Go Out Side Spend Some Time";
                        break;
                }
                Object_3dOFF[0].GetComponent<TypewriterText>().NextTextButtonPressed();
                yield return new WaitForSeconds(20);
                if (hint == hints)
                    Object_3dOFF[0].SetActive(false);
                break;


            case 1:

                Object_3dOFF[0].SetActive(true);
                // These cases match the lessons ShowMiniGame passes in, so lessons 0, 1, 2 and 8
                // get no hint.
                switch (index)
                {
                    case 3:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Arranged The Words";
                        break;
                    case 4:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Drag the Similar Characters";
                        break;

                    case 5:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Drag the Similar Numbers";
                        break;
                    case 6:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Drag the Similar Tools By Profession";
                        break;
                    case 7:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Drag the Similar Shapes By Color";
                        break;
                    case 9:
                        Object_3dOFF[0].GetComponent<TypewriterText>().TutorialString = "Match The Animal With The First Letter Of Their Name";
                        break;
                }
                Object_3dOFF[0].GetComponent<TypewriterText>().NextTextButtonPressed();
                yield return new WaitForSeconds(7);
                if (hint == hints)
                    Object_3dOFF[0].SetActive(false);

                break;

        }

    }

    /// <summary>
    /// Switches from the 2D camera to the 3D one and shows the player; it runs after the cutscene
    /// and on every stop change.
    /// </summary>
    void BACK_to_3D()
    {
        
        _CAMERA[1].SetActive(false); _CAMERA[0].SetActive(true);
        Player.SetActive(true);
    }
    /// <summary>
    /// Clears the player's sprint input, sets X and Y to 0 and calls MYJOY_FUN on the joystick in
    /// Object_3dOFF[4]. It then hides every Object_3dOFF entry and plays the auditorium animation
    /// on the 2D camera. Object_3dOFF needs at least five entries.
    /// </summary>
    public void TO_2D()
    {
        Player.GetComponent<vThirdPersonInput>().SprintInputup();
        Player.GetComponent<vThirdPersonInput>().X = Player.GetComponent<vThirdPersonInput>().Y = 0;
        Object_3dOFF[4].GetComponent<ETCJoystick>().MYJOY_FUN();
        foreach (GameObject OBJ in Object_3dOFF) {
            OBJ.SetActive(false);
           }
       
        _CAMERA[0].SetActive(false); _CAMERA[1].SetActive(true); _CAMERA[1].GetComponent<Animation>().Play("2dCamraADITORIUMAnimation");
    }
    /// <summary>
    /// Moves selected_level on by one, wrapping 10 back to 1, then sets start to 2 and loads scene
    /// 0.
    /// </summary>
    public void NXT()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        if (selectedLevel != 10)
        {

            PlayerPrefs.SetInt("selected_level", selectedLevel + 1);
        }
        else
        {
            PlayerPrefs.SetInt("selected_level", 1);
        }

        PlayerPrefs.SetInt("start", 2);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
    //ALL BTNS .....
    public void Setting()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        GameObject.Find("Setting__").transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// A timeScale of 0 also holds the WaitForSeconds waits in this class's coroutines until a
    /// button sets it back to 1.
    /// </summary>
    public void PanelPause_FUN()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        Time.timeScale = 0;
        PanelPause.SetActive(true);
        FindObjectOfType<AdsInappManager>().showInterstitialAd();
    }
    public void Resume_FUN()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        Time.timeScale = 1;
        PanelPause.SetActive(false);
    }

    public void MENU_FUN()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        // timeScale carries over across scene loads, so it is reset to 1 before leaving a paused
        // game. start is set to 1 here and to 2 by NXT and Replay_FUN, which also load scene 0.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("start", 1);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
    public void Replay_FUN()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().smallBTNS_fun();
        Time.timeScale = 1;
        PlayerPrefs.SetInt("start", 2);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);

        // LoadScene takes effect in a later frame, so this call still runs.
        FindObjectOfType<AdsInappManager>().showInterstitialAd();
    }
    /// <summary>
    /// a is a stop index. Clears input and hides the 3D objects as TO_2D does, swaps the stop's
    /// children and hides the player. After 2.15 s, ShowStopIn2D moves to the 2D camera, and for
    /// stops 0 and 1 ShowMiniGame follows 3.2 s later, 5.35 s in all.
    /// </summary>
    public void CLs_1st(int a)
    {
        Player.GetComponent<vThirdPersonInput>().SprintInputup();
        Player.GetComponent<vThirdPersonInput>().X = Player.GetComponent<vThirdPersonInput>().Y =  0;
        Object_3dOFF[4].GetComponent<ETCJoystick>().MYJOY_FUN();
        foreach (GameObject OBJ2 in Object_3dOFF)
        {
            OBJ2.SetActive(false);
        }
        Player.GetComponent<vThirdPersonInput>().SprintInputup();
        Player.GetComponent<vThirdPersonInput>().X = Player.GetComponent<vThirdPersonInput>().Y = 0;
        // Child 0 off and child 1 on. ShowMiniGame swaps them back.
        POS_towdMove[a].transform.GetChild(0).gameObject.SetActive(false);
        POS_towdMove[a].transform.GetChild(1).gameObject.SetActive(true);
        
        // Stop 2 also shows its third child.
        if (a == 2)
        {
            POS_towdMove[a].transform.GetChild(2).gameObject.SetActive(true);
        }
        Player.SetActive(false);
        StartCoroutine(ShowStopIn2D(a));
       

    }
    /// <summary>
    /// Any a other than 0, 1 or 2 only switches cameras.
    /// </summary>
    IEnumerator ShowStopIn2D(int a)
    {
        yield return new WaitForSeconds(2.15f);


        _CAMERA[0].SetActive(false); _CAMERA[1].SetActive(true);

        if (a == 0 || a == 1)
        {
                    // The int Range excludes its maximum, so it gives 0 or 1 and each camera
                    // animation has an even chance.
                    bool firstAnimation = UnityEngine.Random.Range(0, 2) == 0;
        if (a == 0)
            {

            if (firstAnimation)
            {
                _CAMERA[1].GetComponent<Animation>().Play("2dCamra1Animation");
            }
            else
            {
                _CAMERA[1].GetComponent<Animation>().Play("2dCamra1.2Animation");
            }
        }
        else
            {
                if (firstAnimation)
                {
                    _CAMERA[1].GetComponent<Animation>().Play("2dCamra2Animation");
                }
                else
                {
                    _CAMERA[1].GetComponent<Animation>().Play("2dCamra2.2Animation");
                }
            }
            yield return new WaitForSeconds(3.2f);
            ShowMiniGame();
        }
        else if (a == 2)
        {
            // Stop 2 gets the food animation and, after 3.2 s, the food object instead of a mini
            // game.
            _CAMERA[1].GetComponent<Animation>().Play("2dCamra3foodAnimation");
            yield return new WaitForSeconds(3.2f);
            food.SetActive(true);
        }
    }
    /// <summary>
    /// Lessons 4 and 9 both use prefab 4 and differ only by the saved ABCD flag, 1 for lesson 4 and
    /// 0 for lesson 9.
    /// </summary>
    void ShowMiniGame()
    {
        bool miniGameShown = false;

        // Uses the field stop, which for a classroom equals the a passed to CLs_1st.
        POS_towdMove[stop].SetActive(false);
        POS_towdMove[stop].transform.GetChild(0).gameObject.SetActive(true);
        POS_towdMove[stop].transform.GetChild(1).gameObject.SetActive(false);

        // Dequeue throws on an empty queue, so a lesson must be left for each classroom visit.
        int lesson = class_lesson.Dequeue();

      

        if (lesson == 4 || lesson == 5 || lesson == 6 || lesson == 7 || lesson == 9||lesson==3)
            {
            StartCoroutine(TEXTBAR(lesson,1));
        }
        
        if (lesson == 4)
            {
                PlayerPrefs.SetInt("ABCD", 1);
                PlayerPrefs.Save(); 
        }
            else if (lesson == 9)
            {
                PlayerPrefs.SetInt("ABCD", 0);
                PlayerPrefs.Save();
                miniGame = Instantiate(class_lesson_MINIgames[4], POSPANEL.transform.position, Quaternion.identity);
                // With false, SetParent keeps the copy's local values instead of its world
                // position.
                miniGame.transform.SetParent(POSPANEL.transform, false);
                miniGameShown = true;
            }
        // Lesson 4 falls through to here and uses index 4, the same prefab as lesson 9.
        if (!miniGameShown)
        {
            miniGame = Instantiate(class_lesson_MINIgames[lesson], POSPANEL.transform.position, Quaternion.identity);
            miniGame.transform.SetParent(POSPANEL.transform, false);
        }
        }
}
