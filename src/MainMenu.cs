/*
 * Main menu button handlers. PlayGame waits half a second in scaled time before loading the scene
 * at build index 1, so it needs a non-zero timeScale. QuitGame exits the application, and Show
 * re-enables this object's renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class MainMenu : MonoBehaviour
{

    public void PlayGame()
    {
        StartCoroutine(StartGame(0.5f));
    }

    IEnumerator StartGame(float duration)
    {
        yield return new WaitForSeconds(duration);
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    public void Show()
    {
        gameObject.GetComponent<Renderer>().enabled = true;
    }
}
