/*
 * Projectile that deals 25 damage to Player at range 1.
 */
using UnityEngine;

public class Scissors : Projectile
{
    public Scissors()
    {
        damage = 25f;
        target = "Player";
        range = 1f;
    }
}
