/*
 * Melee enemy that chases its target along A* paths and hits or tases the player on contact. Start
 * schedules UpdatePath every half second. OnPathComplete stores each error-free path and resets
 * currentWaypoint, and FixedUpdate steers toward that waypoint while the target is within
 * activationDistance. The trigger callbacks let a beer bottle's radius pull the target away from
 * the player, make it drink a touched bottle through the base Drink, and hand the target back to
 * the player when it leaves the bottle zones. Every hit passes through DealDamage, which enforces
 * the attackRate cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using System;

public class Gunther : Enemy, IDealsDamage
{
    private float distanceToPlayer;
    public bool isSecurity;

    /// <summary>
    /// Serialized inspector values on the component replace these constructor defaults.
    /// </summary>
    public Gunther()
    {
        health = 100;
        damage = 20;
        speed = 4f;
        attackRate = 3f;
        activationDistance = 10f;
    }

    void Start()
    {
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();
        InvokeRepeating("UpdatePath", 0f, .5f);
    }

    protected override void Update()
    {
        // While it is drinking, skipping base.Update also skips the death check and the
        // player-alive check until the lock lifts.
        if (movmentIsLocked == true)
        {
            return;
        }
        
        base.Update();
        
        if (targetPlayer != null)
        {
            distanceToPlayer =
                Vector2.Distance(gameObject.transform.position, targetPlayer.position);

        
            // Yaw 180 faces left and yaw 0 faces right. An equal x keeps the current facing.
            if (targetPlayer.position.x < transform.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            if (targetPlayer.position.x > transform.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        
    }

    void UpdatePath()
    {
        if (seeker.IsDone() && targetPlayer != null)
        {
          seeker.StartPath(calcPoint.position, targetPlayer.position, OnPathComplete);  
        }
        
    }

    void OnPathComplete(Path p)
    {
        if (p.error == false)
        {
            path = p;
            currentWaypoint = 0;
        }
        
    }

    void FixedUpdate()
    {
        if (movmentIsLocked == true)
        {
            return;
        }
        
        // Past the last waypoint the velocity isn't updated until a new path resets the index to 0.
        if (path != null && targetPlayer != null && currentWaypoint < path.vectorPath.Count)
        {
            try
            {
                // The offset to the waypoint is not normalized, so the speed grows with distance.
                // For example, a waypoint 2 units away with speed 4 gives 8 units per second.
                Vector2 direction = ((Vector2)path.vectorPath[currentWaypoint] - rb.position) * speed;

                // Outside activationDistance the previous velocity is left as it is, but waypoints
                // still advance.
                if (distanceToPlayer <= activationDistance)
                {
                    rb.velocity = direction;
                    animator.SetFloat("Enemy_Speed", 1f);
                }

                float distance = Vector2.Distance(rb.position, path.vectorPath[currentWaypoint]);
                if (distance < nextWaypointDistance)
                {
                    currentWaypoint++;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Do nothing
            }
        }
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
       // While no bottle is held, this re-points the target at the bottle radius object on every
       // physics step the two overlap.
       if (collision.CompareTag("BeerBottleRadius") && hasBeerBottle == false)
        {
            targetPlayer = collision.transform;
        }
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Colliding with" + collision.tag);

        // hasBeerBottle is set before Drink so that a second bottle cannot start another drink.
        // DrinkBottle clears it.
        if (collision.CompareTag("BeerBottle") && hasBeerBottle == false)
        {
            hasBeerBottle = true;
            Drink(collision.GetComponent<BeerBottle>());
        }
        
        if (collision.CompareTag("Player"))
        {
            Debug.Log("Colliding with player of type"  + collision.GetType() + "health " + PlayerStats.instance.health);

            // Regular enemies hit at once. Security ones deal damage after a 0.3 second delay in
            // DamageTime and also lock the player's movement for 0.5 seconds.
            if (isSecurity == false)
            {
                animator.SetTrigger("Melee_Attack");
                DealDamage(collision.GetComponent<Player>());
            }
            else
            {
                animator.SetTrigger("Tase");
                StartCoroutine(DamageTime(collision));
            }
        }
        
    }

    IEnumerator DamageTime(Collider2D collision)
    {
        yield return new WaitForSeconds(0.3f);
        DealDamage(collision.GetComponent<Player>());
        collision.GetComponent<Player>().LockMovement(0.5f);
    }

    void OnTriggerExit2D(Collider2D collision)
    {   
        if (collision.CompareTag("Player"))
        {
            animator.ResetTrigger("Melee_Attack");
            animator.ResetTrigger("Tase");
        }

        // Leaving either bottle trigger hands the target back to the Player.
        if (collision.CompareTag("BeerBottle") || collision.CompareTag("BeerBottleRadius"))
        {
            SelectTarget();
        }
    }



    public void DealDamage(ITakesDamage player)
    {
        // With attackRate 3, the next hit is allowed 1/3 second later. Contact hits inside that
        // window deal nothing.
        if (Time.time >= nextAttackTime)
        {
            player.TakeDamage(damage);
            nextAttackTime = Time.time + 1f / attackRate;
        }
    }
        
}
