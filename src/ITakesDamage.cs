/// <summary>
/// Anything that loses health when hit: the player and the enemies.
/// </summary>
public interface ITakesDamage
{
    void TakeDamage(float damage);
}
