/*
 * Projectile whose target is set to "Player", with damage 20 and range 1.
 */
using UnityEngine;

public class Pencil : Projectile
{
    public Pencil()
    {
        damage = 20f;
        target = "Player";
        range = 1f;
    }
}
