/*
 * The H key toggles a help overlay and freezes time while it is shown. GameInHelp starts true, so
 * the first H press calls Resume and hides the menu.
 */
using UnityEngine;

public class HelpMenu : MonoBehaviour
{
    public GameObject helpMenuUI;
    public static bool GameInHelp = true;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            if (GameInHelp)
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
        helpMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameInHelp = false;
    }

    void Pause()
    {
        Time.timeScale = 0f;
        helpMenuUI.SetActive(true);
        GameInHelp = true;
    }
}
