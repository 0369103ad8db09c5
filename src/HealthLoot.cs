/*
 * Pickup that restores its value of health, 10 by default, through PlayerStats.
 */
using UnityEngine;

public class HealthLoot : Loot
{
    public HealthLoot()
    {
        value = 10f;
    }
    public override void Collect()
    {
        PlayerStats.instance.RefillHealth(value);
    }
}
