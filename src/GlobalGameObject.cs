/*
 * Keeps one copy of this object alive across scene loads. On a run with no marker key saved, it
 * writes default level values and saves them. A second copy destroys itself in Awake, and only the
 * copy that the static instance points to clears it.
 */
using UnityEngine;
public class GlobalGameObject : MonoBehaviour
{


    void Awake()
    {
        // A Unity object converts to false when it is null or destroyed.
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {


        if (PlayerPrefs.HasKey("settingsDone293728"))
        {

            
        }
        else
        {
        
            PlayerPrefs.SetInt("settingsDone293728", 24179);
            // LEVEL1 gets 0 and LEVEL2 to LEVEL10 get 1; 0 is also what MainGameMaganer writes for
            // the level after a completed one.
            PlayerPrefs.SetInt("LEVEL1", 0);
            PlayerPrefs.SetInt("LEVEL2", 1);
            PlayerPrefs.SetInt("LEVEL3", 1);
            PlayerPrefs.SetInt("LEVEL4", 1);
            PlayerPrefs.SetInt("LEVEL5", 1);
            PlayerPrefs.SetInt("LEVEL6", 1);
            PlayerPrefs.SetInt("LEVEL7", 1);
            PlayerPrefs.SetInt("LEVEL8", 1);
            PlayerPrefs.SetInt("LEVEL9", 1);
            PlayerPrefs.SetInt("LEVEL10", 1);
            PlayerPrefs.Save();

        }
        DontDestroyOnLoad(this.gameObject);
      
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    static GlobalGameObject instance = null;
}
