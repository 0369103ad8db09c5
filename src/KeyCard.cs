/// <summary>
/// The keycard the bosses drop and that lies on the floors; the elevator runs only with it.
/// </summary>
public class KeyCard : Loot
{
    public override void Collect()
    {
        PlayerStats.instance.hasKey = true;
    }
}
