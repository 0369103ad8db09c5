/*
 * Escape toggles a pause overlay that freezes time through Time.timeScale. GameIsPaused is static
 * and keeps its value across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Pause()
    {   
        Time.timeScale = 0f;
        pauseMenuUI.SetActive(true);
        // Each time the menu opens, the audio manager is given the overlay's first slider.
        AudioManager.instance.UpdateSliders(pauseMenuUI.GetComponentInChildren<Slider>());
        GameIsPaused = true;
    }

    public void LoadMenu()
    {
        // LoadScene takes effect on the next frame, so the Player found below is still the one
        // from the game scene. timeScale and the flag are reset so the menu does not start frozen.
        AudioManager.instance.Stop();
        AudioManager.instance.Play("Music1");
        SceneManager.LoadScene("Menu");
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Time.timeScale = 1f;
        GameIsPaused = false;
        Debug.Log("Loading menu...");
    }

    public void QuitGame()
    {
        Debug.Log("Quitting game...");
        Application.Quit();
    }
}
