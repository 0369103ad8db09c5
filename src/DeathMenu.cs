using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Klasse DeathMenu
/// PlayGame        // Neustart mit den Spielvariablen
/// GoToMenu        // Wechsel in das Startmenu
/// </summary>
public class DeathMenu : MonoBehaviour
{
    /// <summary>
    /// Neustart des Spiels.
    /// Stoppe Menumusik und Spiele Levelmusik.
    /// Lade die entsprechende Szene über den Szenennamen.
    /// </summary>
    public void PlayGame()
    {

            // Reset comes before the load so Level_1a starts from reset stats.
            PlayerStats.instance.Reset();

        // Stops every sound first so only Music1 plays afterwards.
        AudioManager.instance.Stop();
        AudioManager.instance.Play("Music1");
        SceneManager.LoadScene("Level_1a");

    }

    //Wechsel zurück in das Menü.
    public void GoToMenu()
    {
        PlayerStats.instance.Reset();
        SceneManager.LoadScene("Menu");

    }
}
