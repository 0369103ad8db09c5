/*
 * Abstract base for enemies: it holds the shared stats, pathfinding state and loot logic, and the
 * concrete enemies drive it from their own Start, Update and FixedUpdate. Awake points
 * targetPlayer at the scene's Player. The base Update rolls loot and destroys the object once
 * health reaches zero, and clears the target once the player has died. Drink locks movement, and a
 * coroutine unlocks it after the bottle's duration and re-targets the player. TakeDamage and
 * DropLoot are virtual, and DropLoot has an overload that places a given prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public abstract class Enemy : MonoBehaviour, ITakesDamage
{
    public float health;
    public int damage;
    public float speed;
    public float attackRate;
    /// <summary>
    /// Time.time before which DealDamage in the subclasses refuses another hit.
    /// </summary>
    public float nextAttackTime;
    public float attackRange;
    public float activationDistance; 
    public Transform targetPlayer;
    public Path path;
    protected Seeker seeker;

    public int currentWaypoint;
    public bool reachedEndOfPath;
    /// <summary>
    /// Once the body is closer than this to the current waypoint, the followers advance
    /// currentWaypoint to the next path point.
    /// </summary>
    public float nextWaypointDistance = 3;

    public Animator animator;
    protected Rigidbody2D rb;
    public Transform calcPoint;
    public string trigger;
    public float dropRadius;

    public bool movmentIsLocked;
    protected bool hasBeerBottle = false;

    public void Awake()
    {
        SelectTarget();
    }

    protected virtual void Update()
    {
        if (health <= 0)
        {
            DropLoot();
            Destroy(gameObject);
        }

        // Zeroing Enemy_Speed stops the walk animation. A null target stops the subclasses from
        // requesting paths and from moving.
        if (!PlayerStats.instance.isAlive)
        {
            animator.SetFloat("Enemy_Speed", 0f);
            targetPlayer = null;
        }
        
    }

 
    public virtual void TakeDamage(float damage)
    {
        Debug.Log("Taking damage" + damage);
        health = health - damage;
        animator.SetTrigger("Hit");
    }

    /// <summary>
    /// Locking movement makes Gunther's Update and FixedUpdate return early. Zeroing the velocity
    /// stops the body from drifting while it drinks, and DrinkBottle releases the lock after
    /// beer.duration.
    /// </summary>
    public void Drink(BeerBottle beer)
    {
        beer.PickUp(this);
        movmentIsLocked = true;
        animator.SetFloat("Enemy_Speed", 0f);
        rb.velocity = Vector2.zero;
        StartCoroutine(DrinkBottle(beer));
    }

    IEnumerator DrinkBottle(BeerBottle beer)
    {
        yield return new WaitForSeconds(beer.duration);
        movmentIsLocked = false;
        beer.Empty();
        hasBeerBottle = false;
        SelectTarget();
    }

    public virtual void DropLoot()
    {
        // Example with luck 0.3: a 30% roll yields 1 to 3 items, because the integer Random.Range
        // excludes its upper bound, and a second 30% roll adds one more, for at most 4. Each item
        // uses the same random offset on x and y, so drops land on the diagonal within dropRadius.
        // Each picks lootList index 0 or 1.
        if (UnityEngine.Random.Range(0f,1f) <= PlayerStats.instance.luck)
        {
            float offset;
            int lootNumber = UnityEngine.Random.Range(1,4);
            if (UnityEngine.Random.Range(0f, 1f) <= PlayerStats.instance.luck)
            {
                lootNumber++;
            }
            for (int i = 0 ; i < lootNumber ; i++)
            {
                offset = UnityEngine.Random.Range(0f, dropRadius);
                
                Instantiate(SpawnManager.lootList[UnityEngine.Random.Range(0, 2)], transform.position + new Vector3(offset, offset, 0), transform.rotation);
            }
        }
        
    }

    public void DropLoot(GameObject prefab)
    {
        Instantiate(prefab, transform.position, transform.rotation);
    }

    public void SelectTarget()
    {
        // Takes the first Player found. If there is none, reading .transform on the null result
        // throws.
        targetPlayer = FindObjectOfType<Player>().transform;
    }

}
