using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class Elevator
/// OnTriggerEnter2D        //Anpassung der Spielvariablen sobald der Spieler den Fahrstuhl betritt.
/// DecideNextScene         //Entscheidet wohin der Fahrstuhl und damit der Spieler fährt.
/// </summary>
public class Elevator : MonoBehaviour
{
    private string sceneName;

    private ElevatorSpriteFade fader;
    public EdgeCollider2D door;

    public bool elevatorRunning = false;

    //TEXT
    private string elevatorText = "You need a keycard to use the elevator.\n Press ESC for Help.";
    public int textDuration = 5;

    void Start()
    {
        InfoBox.instance.SetInfo(elevatorText);
        InfoBox.instance.ShowInfo(textDuration);
    }


    // Referenz auf Scene um Namen in der naschsten Methode bestimmen zu können
    // Referenz auf den Fader.
    // Referenz auf die tür.
    // Spiele Fade-Effekt.
    void Awake()
    {
        // Runs before Start and any trigger; the scene must contain an ElevatorSpriteFade.
        fader = FindObjectOfType<ElevatorSpriteFade>();
        door = GetComponent<EdgeCollider2D>();

        Scene scene = SceneManager.GetActiveScene();

        // Read once here; DecideNextScene chooses music by this name.
        sceneName = scene.name;

        fader.ShowFadeOut();
    }

    // Der Spieler darf keinen Schlüssel besitzen haben.
    // Spielt einen InfoText ab.
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Without a key only the hint is shown again, on every entry.
        if (collision.CompareTag("Player") && !PlayerStats.instance.hasKey)
        {
            InfoBox.instance.SetInfo(elevatorText);
            InfoBox.instance.ShowInfo(textDuration);
            return;
        }

        if (collision.CompareTag("Player") && (PlayerStats.instance.hasKey == true && elevatorRunning == false))
        {
            // Blocks a second start during the ride; nothing here clears it, the scene change ends
            // it.
            elevatorRunning = true;
            door.enabled = true;
            fader.ShowFadeIn();
            AudioManager.instance.Stop();
            AudioManager.instance.Play("Elevator");
        }
 
    }

    /// <summary>
    /// Methode um die wetiteren Elemente zu laden.
    /// Stops all sounds and prepares the next one.
    /// Deletes the players keycard.
    /// </summary>
    public void DecideNextScene()
    {
        // Music is picked by the floor being left. Unlisted scenes other than Boss_2 keep the
        // elevator sound playing.
        if (sceneName == "Level_1a" || sceneName == "Level_1b")
        {
            AudioManager.instance.Stop();
            AudioManager.instance.Play("Music1");
        }
        else if (sceneName == "Level_2a" || sceneName == "Level_2b" || sceneName == "Boss_1")
        {
            AudioManager.instance.Stop();
            AudioManager.instance.Play("Music2");
        }
        else if(sceneName == "Level_1c" || sceneName == "Level_2c")
        {
            AudioManager.instance.Stop();
            AudioManager.instance.Play("Bossfight");
        }

        else if (sceneName == "Boss_2")
        {
            // Win runs, then the next build index still loads below.
            PlayerStats.instance.Win();
        }

        // Consumed before loading so the next floor starts without a key.
        PlayerStats.instance.hasKey = false;



        loadNewScene();
    }

    /// <summary>
    /// Loads the next level.
    /// </summary>
    private void loadNewScene()
    {
        // Relies on build order: the next floor must follow directly in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
