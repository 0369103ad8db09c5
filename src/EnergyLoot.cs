/*
 * Pickup that restores 10 energy through PlayerStats when collected.
 */
using UnityEngine;

public class EnergyLoot : Loot
{

    public EnergyLoot()
    {
        value = 10f;
    }

    public override void Collect()
    {
        PlayerStats.instance.RefillEnergy(value);
    }
}
