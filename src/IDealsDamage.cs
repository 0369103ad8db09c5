/// <summary>
/// Anything that hurts what it touches, at its own attack rate.
/// </summary>
public interface IDealsDamage
{
    void DealDamage(ITakesDamage target);
}
