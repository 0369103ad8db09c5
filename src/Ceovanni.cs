using Pathfinding;
using UnityEngine;

/// <summary>
/// Class Ceovanni : IDealsDamage
/// 
/// Ceovannis (Boss_2) Grundgerüst zum Bewegen im GameObject, Attackieren. 
/// Schlüsselkarte referenz für Level_2c
/// 
/// Healthbar, damit er LP hat
/// MaxHealth für Setzen des Status
/// Geschwindigkeit vom geworfenen Objekt
/// 
/// Start
/// Update
/// UpdatePath
/// OnPathComplete
/// 
/// OnTriggerEnter2D    //Schädiung des Spielers
/// DealDamage          //Funktion für Schaden
/// TakeDamage          //Funktion wenn Ceovanni Schaden bekommt, Healthbar verschwindet leer. 
/// </summary>

public class Ceovanni : Enemy, IDealsDamage
{
    // Drop Item nachdem man ihn tötet.
    public GameObject keyCard;

    // Bezeiht sich auf das Healthbar Component
    BossHealthbar healthbar;

    // Struktur
    public float maxHealth;
    public float force;
    public GameObject firePoint, wordsPrefab, securityPrefab;

    public GameObject[] entries;

    // Zu schießende Objekte
    public string[] letterCollection = { "*", "#", "!", "?", "$", "%", "&", "@" };

    
    // Konstruktor
    public Ceovanni()
    {
        damage = 20;
        speed = 1.3f;
        attackRate = 3f;
        force = 10;

    }

    // Start is called before the first frame update
    void Start()
    {
        // Setzt zuerst die MaxHealth 
        health = maxHealth;
        healthbar = FindObjectOfType<BossHealthbar>();
        // Needs a BossHealthbar in the scene; also fills the slider to maxHealth.
        healthbar.SetMaxHealth(maxHealth);
       

        // Path Stuff
        seeker = GetComponent<Seeker>();

        rb = GetComponent<Rigidbody2D>();


        // Alle 0.5 wird der Pfad bestimmt.
        InvokeRepeating("UpdatePath", 0f, 0.5f);
    }


    // Die Update dürfen nur hier aus geführt werden
    // Part of the Enemy class
    protected override void Update()
    {
        animator.SetFloat("BossHealth", health);
        // Phase 2 starts at two thirds of maxHealth: 900 gives 600. The trigger is set again every
        // frame below that.
        if (health <= maxHealth/1.5f)
        {
            animator.SetTrigger("Phase2Enter");
        }
        // Rotated 180 degrees while the player is to the right; equal x keeps the current
        // rotation.
        if (rb.transform.position.x < targetPlayer.position.x)
        {            
            rb.transform.rotation = Quaternion.Euler(0f,180f,0f);
        }
      
        if (rb.transform.position.x > targetPlayer.position.x)
        {
            rb.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        
    }


    private void UpdatePath()
    {

        if (seeker.IsDone())
        {
            // Paths lead straight to the player, one request at a time.
            seeker.StartPath(calcPoint.position, targetPlayer.position, OnPathComplete);

        }
       
    }

     private void OnPathComplete(Path p)
     {
        // Lkann eine Liste zurück geben 
        // wenn sie kein Fehler ist.
        if(!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

     }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            // The Player-tagged collider must carry a Player component.
            DealDamage(collision.GetComponent<Player>());
        }

    }

    /// <summary>
    /// Handles damage delivery.
    /// </summary>
    /// <param name="player">interface given by the object that collides</param>
    public void DealDamage(ITakesDamage player)
    {
        // Checks the attackrate from the GameObjekt.
        if (Time.time >= nextAttackTime)
        {
            // Sets next attack according to attackrate.
            player.TakeDamage(damage);

            // attackRate 3 allows a hit at most every 0.33 seconds; contact only counts on
            // entering the trigger.
            nextAttackTime = Time.time + 1 / attackRate;
        }
    }

    /// <summary>
    /// Method to damage the boss.
    /// </summary>
    /// <param name="damage"></param>
    public override void TakeDamage(float damage)
    {
        // No lower bound here; the slider clamps what it shows to its minimum.
        health -= damage;

        healthbar.SetHealth(health);
    }

}
