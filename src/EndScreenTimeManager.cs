using UnityEngine;
using TMPro;

/// <summary>
/// Script zu sehen des Timers am Ende des Spiels.
/// </summary>
public class EndScreenTimeManager : MonoBehaviour
{
    public TextMeshProUGUI timerText;

    /// <summary>
    /// Starten und Testen der da sein des Spielers um einen NullPointerException zu verhindern.
    /// Leärt den Spieler.
    /// </summary>
    void Start()
    {

        // With no PlayerStats instance a smaller fallback message is shown instead.
        if(PlayerStats.instance != null)
        {
            timerText.text = PlayerStats.instance.score;
            // The player object is destroyed once its score is read.
            Destroy(GameObject.FindGameObjectWithTag("Player"));

        }
        else
        {
            timerText.text = "There exists no player object.";
            timerText.fontSize = 30;
        }
    }



}
