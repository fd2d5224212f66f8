/*
 * A mute toggle button: on Awake it mutes the referenced AudioSource from the saved "Audio"
 * preference and shows VolumeON or VolumeOFF on its own Image. ChangeVolume flips the preference,
 * the icon and the mute state together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAudioListner: MonoBehaviour
{
    public AudioSource audio;
    public Sprite VolumeON;
    public Sprite VolumeOFF;

    void Awake(){
        // A missing key reads as 1, as AudioMain seeds it, which starts the audio on.
        if(PlayerPrefs.GetInt("Audio", 1) == 1)
        {
            audio.mute = false;
        }else {
            audio.mute = true;
        }
        if (audio.mute)
        {
            transform.GetComponent<Image>().overrideSprite = VolumeOFF;
        }
        else
        {
            transform.GetComponent<Image>().overrideSprite = VolumeON;
        }
    }

    public void ChangeVolume()
    {
        // Here a missing key reads as 0, so the first press writes 1 and unmutes.
        if (PlayerPrefs.GetInt("Audio")  == 1){
            PlayerPrefs.SetInt("Audio",0);
            transform.GetComponent<Image>().overrideSprite = VolumeOFF;
            audio.mute = true;
        }else {
            PlayerPrefs.SetInt("Audio", 1);
            transform.GetComponent<Image>().overrideSprite = VolumeON;
            audio.mute = false;
        }
    }
}
