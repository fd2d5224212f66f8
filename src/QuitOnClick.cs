/*
 * Quits the application and deletes the saved "Audio" preference.
 */
using UnityEngine;

public class QuitOnClick : MonoBehaviour {

    public void Quit()
    {
        Application.Quit();
        PlayerPrefs.DeleteKey("Audio");
    }
}
