/*
 * Plays "MainComp.mp4" full screen with hidden controls through Handheld, then, after waiting for
 * the end of a frame, loads "MenuScene".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VideoPlayer : MonoBehaviour
{
    string movie = "MainComp.mp4";

    void Start()
    {
        StartCoroutine(streamVideo(movie));
    }

    IEnumerator streamVideo(string video)
    {
        Handheld.PlayFullScreenMovie(video, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
        yield return new WaitForEndOfFrame();
        SceneManager.LoadScene("MenuScene");
    }
}
