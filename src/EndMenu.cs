using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script for EndMenu
/// Return
/// Save
/// </summary>
public class EndMenu : MonoBehaviour
{

    /// <summary>
    /// Method to initializes return to game.
    /// </summary>
    public void ReturnToMenu()
    {
        StartCoroutine(Return(0.5f));
    }

    /// <summary>
    /// Method to return to game.
    /// </summary>
    /// <param name="duration">float given in order to set duration of coroutine</param>
    /// <returns> returns second frame</returns>
    IEnumerator Return(float duration)
    {
        yield return new WaitForSeconds(duration);

        // Index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }


    /// <summary>
    /// Method to initializes Screenshoot
    /// </summary>
    public void SaveScore()
    {
        StartCoroutine(Save());
    }

    //Method to take and save a screenshoot that is saved automatically to the PC
    IEnumerator Save()
    {
        yield return new WaitForSeconds(0.5f);

        // Tick count gives each capture a distinct, time-ordered file name.
        string fileName = string.Format("{0}.png", DateTime.Now.Ticks);
    
        // Path is relative to the working directory, inside a Scores folder made if missing.
        Directory.CreateDirectory(Directory.GetCurrentDirectory() + "/Scores");
        ScreenCapture.CaptureScreenshot(Directory.GetCurrentDirectory() + "/Scores/" + fileName);
    }
}
