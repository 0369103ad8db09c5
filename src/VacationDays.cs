/*
 * Loot that adds its value, truncated to an int, to the player's vacation days.
 */
using UnityEngine;

public class VacationDays : Loot
{

    public override void Collect()
    {
        PlayerStats.instance.addVacationDays((int)value);
        Destroy(gameObject);
    }
}
