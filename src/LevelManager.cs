/*
 * Builds the level-select grid from saved progress. Awake collects every child except "BG" into
 * Levels. On the first run it then seeds the "FirstLoad" and "Level001" keys. On later runs it
 * walks the saved "LevelNNN" keys instead. For each key, the child with the matching name gets its
 * "Lock" hidden, its "stars" shown with StarSprites[saved stars], and its "btn" shown.
 * RingController writes these keys when it scores a level or unlocks the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject[] Levels;

    public Sprite[] StarSprites;
    string initial = "FirstLoad";
    string Level1 = "Level001";

    void Awake()
    {
        GetChildren();
        initialRun();
    }
    void GetChildren()
    {
        // Levels must already be sized in the inspector to hold every child except "BG"; it is
        // filled here, never resized.
        int i = 0;
        foreach (Transform child in transform) { 
            if(child.name != "BG")
            {
                Levels[i] = child.gameObject;
                i++;
            }
        }
    }
    void initialRun()
    {
        
        if (PlayerPrefs.HasKey(initial))
        {
            PlayedLevels();
        }
        else {
            PlayerPrefs.SetInt(initial, 1);
            PlayerPrefs.SetInt(Level1, 0);
            DisplayUnlocked(Levels[0], Level1,0);
        }
    }
    void PlayedLevels()
    {
        try
        {
            // Checks "Level001" to "Level" plus Levels.Length. Level001 is reached through its
            // saved key like any other level.
            for (int i = 1; i <= Levels.Length; i++)
            {
                // Pads to three digits, so i = 7 becomes "Level007", the same form used for child
                // and scene names.
                string level = "Level" + i.ToString("000");
                if (PlayerPrefs.HasKey(level))
                {
                    foreach (var child in Levels)
                    {
                        // Each saved key is offered to every child; DisplayUnlocked ignores the
                        // children whose name differs.
                        DisplayUnlocked(child, level, PlayerPrefs.GetInt(level));
                    }
                }
            }
        }
        catch
        {

        }
    }
    void DisplayUnlocked(GameObject child, string level, int stars)
    {
        if(child.name == level)
        {
            foreach (Transform reChild in child.transform)
            {
                if (reChild.name == "Lock")
                {
                    reChild.gameObject.SetActive(false);
                }
                if (reChild.name == "stars")
                {
                    reChild.gameObject.SetActive(true);
                    // A star count outside 0 to 3 leaves the stars image on its existing sprite.
                    if (stars == 0)
                    {
                        DisplayStarsSprite(reChild.gameObject, stars);
                    }
                    else if (stars == 1)
                    {
                        DisplayStarsSprite(reChild.gameObject, stars);
                    }
                    else if (stars== 2)
                    {
                        DisplayStarsSprite(reChild.gameObject, stars);
                    }
                    else if (stars == 3)
                    {
                        DisplayStarsSprite(reChild.gameObject, stars);
                    }
                }
                if (reChild.name == "btn")
                {
                    reChild.gameObject.SetActive(true);
                }
            }

        }
       
    }

    void DisplayStarsSprite(GameObject thisObject, int stars)
    {
        // StarSprites must hold at least four entries, indexed by star count.
        thisObject.GetComponentInChildren<Image>().overrideSprite = StarSprites[stars];
    }
}
