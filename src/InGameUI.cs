/*
 * Drives the level HUD from RingController. Each frame it copies the placed-ring count into the
 * "n/d" label and the slider, counts the displayed timer down, and shows the win or lose panel
 * once the controller's state says so. Pause, Play, ToMenu and Replay are button handlers that
 * change Time.timeScale or load a scene. RingController reads the slider value and both counts
 * back through the getters to score the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class InGameUI : MonoBehaviour
{
    public RingController rc;
    public Text count;
    public Slider SL;
    public GameObject WinPanel;
    public GameObject LoosePanel;
    public GameObject PausePanel;
    public Text Timer;
    float time;

    int n;
    int d;


    string UserState;

    void Awake(){
        // Time.timeScale survives scene loads, so this undoes a Pause that came before a Replay or
        // ToMenu.
        Time.timeScale = 1;
        PausePanel.SetActive(false);
       
    }

    void Start()
    {
        
        time = rc.Timer;
        WinPanel.SetActive(false);
        LoosePanel.SetActive(false);
        PausePanel.SetActive(false);

        // n starts at 0, so no level counts as complete before the first ring is placed.
        d = rc.spawnLimit;

        count.text= n.ToString() + '/' + d.ToString();

    }

    void Update()
    {
        TextCount();
        UpdateTimer();
        ShowPanels();
        
    }
    void UpdateTimer()
    {
        time -= Time.deltaTime;
        
        Timer.text =((int) time).ToString();
        
        // The label is written before the clamp, so it shows 0 instead of going negative.
        if ((int)time <= 0)
        {
            time = 0;
        }
    }
    
    void SLProgress()
    {
        float total = (float) n / d * 100f;
        // This leaves the slider at n/d as a percentage; for example, 3 of 4 rings gives 75.
        SL.value += total - SL.value;
        
    }

   void TextCount()
    {
        // The label and slider are rebuilt only when the count has changed.
        if (n != rc.GetRings()) { 
	        n= rc.GetRings();
            count.text = n.ToString()+'/'+d.ToString();
            SLProgress();
        }
    }
    public int GetScoreSliderValue()
    {
        return (int)SL.value;
    }
    public int GetNumerator()
    {
        return n;
    }
    public int GetDenominator()
    {
        return d;
    }
    void ShowPanels()
    {
        UserState = rc.GetState();

        switch (UserState)
        {
            case "Win":
                WinPanel.SetActive(true);
                break;
            case "Loose":
                LoosePanel.SetActive(true);
                break;
        }
       

    }

    public void Pause()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
    }
    public void Play()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);

    }

    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void Replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
