/*
 * Ranged enemy that holds a band of distance from the player: every half second it flees when
 * nearer than 5, aims and shoots between 5 and 7, and approaches otherwise. OnPathComplete stores
 * each Seeker path and resets the waypoint index, FixedUpdate pushes the rigidbody along it, and
 * Update turns it to face the player.
 */
using Pathfinding;
using UnityEngine;


/**
 * public void OnPathComplete(Path p)       //erwartet eine Liste von gefundenen Wegpunkten zum Zielwaypoint
 * 
 * stoppingDistance und retreatingDistance  //Abstand zum Spieler >> private damit nicht im GameObject einsehbar
 * 
 */

public class Carl : ShootingEnemy
{
    private float stoppingDistance = 7f;
    private float retreatingDistance = 5f;

    public Carl()
    {
        health = 100;
        damage = 15;
        speed = 12f;
        force = 20f;
        attackRange = 2.5f;
        activationDistance = 15f;
    }

    private void Start()
    {
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();
        InvokeRepeating("UpdatePath", 0f, 0.5f);

    }

    protected override void Update()
    {
        base.Update();

        // Cached here because FixedUpdate only applies force within activation distance.
        distanceToPlayer = Vector2.Distance(transform.position, targetPlayer.position);

        // When both x values are equal, neither branch runs and the last facing stays.
        if (targetPlayer.position.x < transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }

        if (targetPlayer.position.x > transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }

    }

    private void UpdatePath()
    {

        if (seeker != null && seeker.IsDone())
        {
            // Flee target is calcPoint moved 5 units straight away from the player; calcPoint
            // (0,0) with the player at (3,0) gives (-5,0).
            if (Vector2.Distance(calcPoint.position, targetPlayer.position) < retreatingDistance)
            {
                // calcPoint = drehpunkt, target = aktuelle Position des Bot +Differenz               
                seeker.StartPath(calcPoint.position, (Vector2)calcPoint.position + ((Vector2)calcPoint.position - (Vector2)targetPlayer.position).normalized * retreatingDistance, OnPathComplete);
                animator.SetFloat("Enemy_Speed", 1);

            }
            else if (Vector2.Distance(calcPoint.position, targetPlayer.position) > retreatingDistance && Vector2.Distance(calcPoint.position, targetPlayer.position) < stoppingDistance)
            {
                Aim();
                Shoot();
                animator.SetTrigger("StayStill");

            }
            else
            {
                // Also reached at exactly 5 or 7; the target lies 7 units from the player on
                // calcPoint's side, so player (0,0) and calcPoint (10,0) give (7,0).
                seeker.StartPath(calcPoint.position, (Vector2)targetPlayer.transform.position + ((Vector2)calcPoint.position - (Vector2)targetPlayer.position).normalized * stoppingDistance, OnPathComplete);
                animator.SetFloat("Enemy_Speed", 1);

            }

        }

    }


    private void OnPathComplete(Path p)
    {

        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

    }

    private void FixedUpdate()
    {

        // Past the last waypoint nothing is done until the next path resets the index to 0.
        if (path != null && currentWaypoint < path.vectorPath.Count)
        {


            // The direction is normalised, so the push does not grow with the waypoint's distance.
            Vector2 force = ((Vector2)path.vectorPath[currentWaypoint] - rb.position).normalized * speed * Time.fixedDeltaTime;

            if (distanceToPlayer <= activationDistance)
            {
                // Bewegung des Waypoint
                rb.AddForce(force);
                animator.SetFloat("Enemy_Speed", 1);
            }

            if (Vector2.Distance(rb.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
            {
                currentWaypoint++;
            }

            // Kodiert die Rotation von FirePoint ein
            Vector2 direction = (Vector2)targetPlayer.position - rb.position;

            // Atan2 measures from the x axis; subtracting 90 turns the fire point's up axis toward
            // the player, so a player straight above gives 0.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;

            firePoint.transform.rotation = Quaternion.Euler(0f, 0f, angle);

        }
    }
}
