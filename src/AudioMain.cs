/*
 * Keeps this object's AudioSource muted or unmuted to match the saved "Audio" preference, writing
 * 1 to that preference when the key is missing.
 */
using UnityEngine;

public class AudioMain: MonoBehaviour
{
    bool firstRun;
    void Awake(){
        if (PlayerPrefs.HasKey("Audio"))
        {
            firstRun = false;
        }
        else
        {
            PlayerPrefs.SetInt("Audio", 1);
            firstRun = true;
        }
    }
	void Update(){
        // After seeding the key, the source is left untouched for the rest of that run; on later
        // runs, every frame re-reads the preference.
        if (!firstRun){
            if (PlayerPrefs.GetInt("Audio") == 1)
            {
                transform.GetComponent<AudioSource>().mute = false;
            }
            else {
                transform.GetComponent<AudioSource>().mute = true;
            }
        }
        
	}
}
