using UnityEngine;

/// <summary>
/// Class Camera Movement    
/// Update                  //Verfolgt den Spieler wenn nicht "gesperrt".
/// ActivateBossMode        //Vergrößert das Sichtfeld auf die gesamte Arena und Positioniert die Kamera zentral.
/// DeactivateBossMode      //Stellt die Kamera auf Standard Sichtfeld um und verfolgt den Spieler wieder.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    //Bezieht sich auf den Spieler
    public Transform player;
    
    //Bezieht sich auf die Hauptkamera
    public Camera myCamera;

    //Boolische Abfrage ob die Kamera im Bossmodus ist.
    private bool bossMode = false;

    //Boolische Abfrage ob die Kamera den Spieler verfolgt.
    private bool lockedOnPlayer = true;

    //Standardsichtfeld der Kamera.
    private float standardSize = 7.052197f;

    /// <summary>
    /// Methode welche die Abhängigkeit von Kamera Script und Hauptkamera benötigt
    /// Übergibt Spielerposition an Kameracomponente für die Verfolgung.
    /// </summary>
    void Start()

    {
        // The camera is a child; this object is what moves.
        myCamera = GetComponentInChildren<Camera>();
        PlayerMovement playerMovement = FindObjectOfType<PlayerMovement>();

        // PlayerStats.instance and a PlayerMovement must already exist when this runs.
        PlayerStats.instance.cam = myCamera;
        player = playerMovement.transform;

    }



    //Methode welche die Position der Kamera im Verlauf des Spiels updated
    void Update()
    {
        if (lockedOnPlayer && player != null)
        {
            // z stays at -20 so the camera sits in front of the 2D scene.
            transform.position = new Vector3(player.position.x, player.position.y, -20);
        }
    }

    /// <summary>
    /// Methode die den "Ganiert sie Alle" Modus aktiviert.
    /// Boolische Variablen werden entsprechend gesetzt.
    /// Kamera "verfolgt" den Spieler nicht mehr.
    /// Kamera setze ich über den Mittelpunkt der Arena.
    /// Kamera erhöht ihr Sichtfeld auf die ganze Arena.
    /// </summary>
    /// <param name="arenaCenter">Transform des Mittelpunkts der Arena</param>
    /// <param name="size">Größe des Sichtfelds der Kamera im Bossmodus</param>
    public void ActivateBossMode(Transform arenaCenter, float size)
    {
        bossMode = true;
        lockedOnPlayer = false;
        // Placed once; with lockedOnPlayer false, Update no longer moves it.
        transform.position = new Vector3(arenaCenter.position.x, arenaCenter.position.y, -20);
        myCamera.orthographic = true;
        myCamera.orthographicSize = size;
    }

    /// <summary>
    /// Methode die den "Ganiert sie Alle" Modus deaktiviert
    /// Boolische Variablen werden entsprechend gesetzt.
    /// Kamera Sichtfeld wird auf initial gesetzter Wert gesetzt.
    /// </summary>
    public void DeactivateBossMode()
    {
        bossMode = false;
        lockedOnPlayer = true;
        // Always returns to standardSize, not the previous size; position snaps back to the player
        // on the next Update.
        myCamera.orthographicSize = standardSize;
    }

 
}
