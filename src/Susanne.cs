/*
 * Ranged enemy that keeps its distance within a band from the target. Closer than
 * retreatingDistance (5) it paths straight away; between 5 and stoppingDistance (7) it aims and
 * shoots; farther away it paths to a point 7 units from the target on its own side. UpdatePath
 * runs every quarter second and is the only place Shoot is called, so it fires at most four times
 * per second. OnPathComplete stores error-free paths. FixedUpdate pushes the body toward the
 * current waypoint with forces while the target is inside activationDistance.
 */
using UnityEngine;
using Pathfinding;
using System;

public class Susanne : ShootingEnemy
{

    private float stoppingDistance = 7f;
    private float retreatingDistance = 5f;

    public Susanne()
    {
        health = 100f;
        damage = 10;
        speed = 10;
        force = 20;
        attackRange = 3f;
        activationDistance = 15f;
    }

    void Start()
    {
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();
        InvokeRepeating("UpdatePath", 0f, .25f);
    }

    protected override void Update()
    {
        base.Update();

        if (targetPlayer != null)
        {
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
            if (Vector2.Distance(calcPoint.position, targetPlayer.position) < retreatingDistance)
            {
                // The retreat goal is 5 units straight away from the target. Starting from (0,0)
                // with the target at (3,0), the path ends at (-5,0).
                seeker.StartPath(calcPoint.position, (Vector2)calcPoint.position + ((Vector2)calcPoint.position - (Vector2)targetPlayer.position).normalized * retreatingDistance, OnPathComplete);
                // Enemy_Speed is -1 while retreating and 1 while approaching. The shooting branch
                // leaves it unchanged.
                animator.SetFloat("Enemy_Speed", -1f);
            }
            else if (retreatingDistance < Vector2.Distance(calcPoint.position, targetPlayer.position) && Vector2.Distance(calcPoint.position, targetPlayer.position) < stoppingDistance)
            {
                Aim();
                Shoot();
            }
            else
            {
                // The approach goal lies on the line from the target toward this enemy, at
                // stoppingDistance. With the target at (10,0) and this enemy at (0,0), the goal is
                // (3,0).
                seeker.StartPath(calcPoint.position, (Vector2)targetPlayer.transform.position + ((Vector2)calcPoint.position - (Vector2)targetPlayer.position).normalized * stoppingDistance, OnPathComplete);
                animator.SetFloat("Enemy_Speed", 1f);
            }
            
            
            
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
        // Past the last waypoint nothing is done until the next path resets the index.
        if (path != null && targetPlayer != null && currentWaypoint < path.vectorPath.Count)
        {
            try
            {
                // The direction is normalized and applied as a force, so the push does not depend
                // on distance. With speed 10 and a 0.02 step, it is 0.2 per physics step.
                Vector2 direction = ((Vector2)path.vectorPath[currentWaypoint] - rb.position).normalized * speed * Time.fixedDeltaTime;

                // The distance is computed fresh here rather than cached from Update.
                if (Vector2.Distance(targetPlayer.position, rb.position) <= activationDistance)
                {
                    rb.AddForce(direction);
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
}
