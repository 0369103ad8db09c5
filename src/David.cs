using UnityEngine;

/// <summary>
/// Class David : IDealsDamage
/// Zufallsbewegungen Aufbau
/// 
/// Punkte um den es sich "bewegt"
/// Arrays mit Positionsobjekten und Collidern die an Positionsko Richtung anpassen
/// 
/// Updates für Tag
/// 
/// 
/// Schadenszufügung falls der Spieler reinläuft
/// </summary>

public class David : Enemy, IDealsDamage
{



    // Die Punkte auf die geklickt wird (Vor- bzw. Endwasserposition)
    public Transform[] moveSpots;


    // Die 3 Collider
    public CircleCollider2D[] waterColliders;


    // Zur Berechnung welcher Punkt genommen wird
    int randomSpot;


    // Verbleibende Wartezeit an der aktuellen Position
    float waitTime;

    // Wartezeit pro neue Position 
    public float startWaitTime;

    // Für Tag
    Vector3 counterDirection;

    public David()
    {
        health = 100f;
        damage = 20;
        speed = 6f;
        attackRate = 0.5f;
        activationDistance = 30f;


    }

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so every index of moveSpots is possible.
        randomSpot = Random.Range(0, moveSpots.Length);


    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Arrival counts below 0.2, while FixedUpdate moves until 0.1; in between the wait already
        // runs during movement.
        if(Vector2.Distance(transform.position, moveSpots[randomSpot].position) < 0.2f)
        {
            animator.SetBool("Moving", false);

            if (waitTime <= 0)
            {

                // Zufällige Position und Wartezeitzurücksetzen
                randomSpot = Random.Range(0, moveSpots.Length);
                // The new spot may equal the current one, which only restarts the wait.
                waitTime = startWaitTime;
            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        
        }
        
    }


    //Code für Tag des Schadens 
    private void FixedUpdate()
    {

        if (Vector2.Distance(transform.position, moveSpots[randomSpot].position) > 0.1f)
        {
            animator.SetBool("Moving", true);
            // Inside FixedUpdate Time.deltaTime is the fixed step: 6 × 0.02 = 0.12 units per call
            // by default.
            transform.position = Vector2.MoveTowards(transform.position, moveSpots[randomSpot].position, speed * Time.deltaTime);

            counterDirection = (moveSpots[randomSpot].position - transform.position).normalized;

            // Three colliders trail at 0.5, 1.5 and 2.5 units opposite the travel direction; the
            // array needs three entries.
            waterColliders[0].offset = new Vector2((counterDirection * -0.5f).x, (counterDirection * -0.5f).y);
            waterColliders[1].offset = new Vector2((counterDirection * -1.5f).x, (counterDirection * -1.5f).y);
            waterColliders[2].offset = new Vector2((counterDirection * -2.5f).x, (counterDirection * -2.5f).y);
        }
        else
        {

            // At rest all three sit on the centre.
            waterColliders[0].offset = Vector2.zero;
            waterColliders[1].offset = Vector2.zero;
            waterColliders[2].offset = Vector2.zero;
        }

    }


    // Der Schaden mit Collider
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The Player-tagged collider must carry a Player component.
            DealDamage(collision.GetComponent<Player>());
        }
    }


    /// <summary>
    /// Funktion zur Handling von Schaden (kein repäsentabler Schaden hier)
    /// </summary>
    /// <param name="player">Falls mehrere Objekte verschiedenen Schaden verursachen, hier references um Schaden entsprechend anzupassen</param>
    public void DealDamage(ITakesDamage player)
    {

        if (Time.time >= nextAttackTime)
        {
            player.TakeDamage(damage);

            // attackRate 0.5 allows at most one hit every 2 seconds.
            nextAttackTime = Time.time + 1 / attackRate;
        }
    }
}
