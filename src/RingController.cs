/*
 * Runs one ring-toss level. Start scatters spawnLimit rings on free random spots and then collects
 * every "Ring"-tagged object. FixedUpdate pushes all listed rings from touch input, and Update
 * counts and drops those whose RingTrigger has fired. When Timer seconds pass or InGameUI reports
 * every ring placed, SetScore turns the HUD slider percentage into 0 to 3 stars, sets State to
 * "Win" or "Loose" for InGameUI, and saves the best star count under the scene name. The scene
 * name must end in three digits so that the next level's key can be derived.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RingController : MonoBehaviour
{
    public string currentLevel;
    public string nextlevel;
    [Header("Other Parameters")]
    public int spawnLimit;
    public InGameUI UI;
    public GameObject SpawnPrefab;
    public GameObject starSprite;
    public Sprite[] StarSprites;

    int placedRings;
    int spawnCount;
    float GlobalTime;

    string State;
    [Header("Position")]
    public float Verticalthrust = 10f;
    public float Horizontalthrust = 50f;
    [Header("Rotation")]
    public float min = -360f;
    public float max = 360f;
    public int Timer = 30;

    Rigidbody rb;

    List<GameObject> RingList = new List<GameObject>();

    void Start()
    {
        currentLevel = SceneManager.GetActiveScene().name;
        nextlevel = GetNextLevel(currentLevel);
        State = "Playing";
        placedRings = 0;
        Spawn();
        
        RingList.AddRange(GameObject.FindGameObjectsWithTag("Ring"));
        
    }
    void Update()
    {
        GlobalTime += Time.deltaTime;
        // Loops over a copy because rings are removed from the list inside the loop.
        foreach (var ring in RingList.ToArray())
        {
            RingTrigger ringTrigger = ring.GetComponentInChildren<RingTrigger>();
            if (ringTrigger.ringInto)
            {
                // The ring is found by the name the trigger recorded, its own name such as "R3"
                // from Spawn.
                RingList.Remove(GameObject.Find(ringTrigger.thisRing));
                placedRings++;
                
            }
        }

        if (CheckTime())
        {
            // Clearing the list stops touch input from moving rings once time is up; GlobalTime
            // keeps growing, so this branch runs again every later frame.
            RingList.Clear();
            SetScore(UI.GetScoreSliderValue());
        }
        // When every ring is placed, the next level is unlocked with 0 stars, unless it is already
        // unlocked, so its saved stars stay.
        if (UI.GetNumerator() == UI.GetDenominator())
        {
            NextLevel();
            SetScore(UI.GetScoreSliderValue());
        }
    }

    public string GetState()
    {
        return State;
    }
    string GetNextLevel(string current)
    {
        // Reads the last three characters as a number: "Level009" gives 9, so the next key is
        // "Level010".
        int next = System.Convert.ToInt32(current.Substring(current.Length - 3)) + 1;
        
        return "Level" + next.ToString("000");
    }
    public void NextLevel()
    {
        if (!PlayerPrefs.HasKey(nextlevel))
        {
            PlayerPrefs.SetInt(nextlevel,0);
        }
    }
    bool CheckTime()
    {
        if (GlobalTime >= Timer)
        {
            return true;
        }
        return false;
    }
    void FixedUpdate()
    {
        foreach (var ring in RingList)
        {
            rb = ring.GetComponent<Rigidbody>();
            int direction = 0;
            // Every ring gets the same push. A touch left of centre pushes left, a touch to the
            // right pushes right, and a touch exactly at the centre gives direction=0: pure upward
            // thrust with no torque.
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                var screenHorizontalCenter = Screen.width / 2;

                if (touch.position.x < screenHorizontalCenter)
                {
                    direction = -1;
                }
                else if (touch.position.x > screenHorizontalCenter)
                {
                   direction = 1;
                }

                rb.velocity = new Vector3(direction * Horizontalthrust, Verticalthrust, 0);
                
                // One random amount scales the torque about both the ring's up and right axes,
                // signed by direction, so a centre touch adds none.
                float hitX = Random.Range(min, max);
                rb.AddTorque(ring.transform.up * hitX * direction, ForceMode.VelocityChange);
                rb.AddTorque(ring.transform.right* hitX * direction, ForceMode.VelocityChange);
            }
        }
    }
    public void SetScore(int points)
    {
        int stars;
        // Points are the slider percentage: below 50 loses, 50 to 75 earns 1 star, 76 to 99 earns
        // 2, and 100 or more earns 3; for example, 3 of 4 rings gives 75 and 1 star.
        if (points < 50)
        {
            stars = 0;
            State = "Loose";
        }
        else if (points >= 50 && points <= 75)
        {
            stars = 1;
            State = "Win";
        }
        else if (points > 75 && points <= 99)
        {
            stars = 2;
            State = "Win";
        }
        else {
            stars = 3;
            State = "Win";
        }

        // The sprite shows this attempt's stars, while the saved value keeps the higher of this
        // attempt and the previous best.
        int starSpriteID = stars;

        if (PlayerPrefs.HasKey(currentLevel))
        {
			if(stars < PlayerPrefs.GetInt (currentLevel)){
				stars = PlayerPrefs.GetInt (currentLevel);
			}
        }
        PlayerPrefs.SetInt(currentLevel, stars);
        starSprite.GetComponentInChildren<Image>().overrideSprite = StarSprites[starSpriteID];
    }

    void Spawn()
    {
        while (spawnCount < spawnLimit)
        {
            // The integer Random.Range overload is used, so positions are whole numbers from -80
            // to 79 and -42 to 41.
            float spawnX = Random.Range(-80, +80);
            float spawnY = Random.Range(-42, 42);
            int rotationX = Random.Range(0, 180);
            int rotationY = Random.Range(0, 180);
            int rotationZ = Random.Range(0, 180);
            Vector3 spawnSearch = new Vector3(spawnX, spawnY, 0);
            Vector3 size = new Vector3(5,5,5);
            // A spot is used only if a box with half-extents of 5 around it overlaps no collider;
            // otherwise the loop draws again until spawnLimit rings exist.
            if(!Physics.CheckBox(spawnSearch, size))
            {
                GameObject newSpawn = Instantiate(SpawnPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.Euler(rotationX, rotationY, rotationZ));

                newSpawn.name = "R" + (spawnCount + 1);
                // Needs a scene object named "Rings" to act as the parent.
                newSpawn.transform.parent = GameObject.Find("Rings").transform;

                MeshRenderer mesh = newSpawn.GetComponentInChildren<MeshRenderer>();
                ChangeMaterial(mesh);
                spawnCount++;
            }
        }
    }


    public int GetRings()
    {
        return placedRings;
    }
    void ChangeMaterial(MeshRenderer Mesh)
    {
        Color color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
        // Reading .material gives each ring its own material instance, so each ring gets its own
        // colour.
        Mesh.material.color = color;
    }
}
