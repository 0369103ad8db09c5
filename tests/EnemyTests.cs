/*
 * Checks the first floor's ordinary enemies by placing them near the player at the origin and
 * running frames: Gunther's contact hits, the security guard's delayed taser and movement lock,
 * Carl's and Susanne's shots and Carl's backing off, and David's wandering with its trail of water
 * colliders.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void GuntherHitsOnContactAndSecurityTasesLater()
    {
        // Loading with 0 s runs no frame, so enemies are placed before any of them acts.
        Load(1, 0);
        Put("Gunther", 0, -6);
        Host.Run(1);
        Assert.True(Stats.health < 100);
        Assert.True(Get<Gunther>("Gunther").animator.GetBool("Melee_Attack"));

        // Gunther is moved far off so only the security guard can hurt the player now.
        Put("Gunther", -40, 40);
        Stats.health = 100;
        Put("Security", 0, 0.6f);
        // No damage by 0.2 s, 20 by 0.4 s, and the lock is gone 0.5 s after that.
        Host.Run(0.2f);
        Assert.Equal(100, Stats.health);
        Host.Run(0.2f);
        Assert.Equal(80, Stats.health);
        Assert.True(Get<Player>("Player").movementIsLocked);
        Host.Run(0.5f);
        Assert.False(Get<Player>("Player").movementIsLocked);
    }

    [Fact]
    public void CarlAndSusanneShootInTheirBandAndTheirShotsHurtThenVanish()
    {
        Load(1, 0);
        Put("Carl", 0, -6);
        Host.Frame();
        GameObject missed = Find("Pencil(Clone)");
        Assert.NotNull(missed);
        // The player steps off the first pencil's line; the pencil must still exist 0.9 s later
        // and be gone 0.2 s after that.
        Put("Player", 3, 0);
        Host.Run(0.9f);
        Assert.NotNull(missed);
        Assert.Equal(80, Stats.health);
        Host.Run(0.2f);
        Assert.True(missed == null);
        // Carl backs off to the end of his path and waits there for the next one.
        Put("Carl", 3, -3);
        Host.Run(3);
        Assert.True(Find("Carl").transform.position.y < -5);
        // No ArgumentOutOfRangeException may be logged while Carl waits past his path's last
        // point.
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith(nameof(System.ArgumentOutOfRangeException)));

        Put("Carl", -40, -40);
        Host.Run(1);
        Stats.health = 100;
        Put("Susanne", 9, 0);
        // Up to 50 frames are allowed for Susanne's first hit, which must take 25.
        for (int i = 0; i < 50 && Stats.health == 100; i++) Host.Frame();
        Assert.Equal(75, Stats.health);
    }

    [Fact]
    public void DavidWandersTrailingWaterAndHurtsOnContact()
    {
        Load(1);
        David david = Get<David>("David");
        Host.Run(0.3f);
        Assert.NotEqual(new Vector2(0, 24), (Vector2)david.transform.position);
        // The third water collider trails 2.5 units behind David and the first 0.5; the loop waits
        // up to 250 frames for the third to return to zero, after which David must stand within
        // 0.1 of a move spot.
        Assert.Equal(2.5f, david.waterColliders[2].offset.magnitude, 3);
        Assert.Equal(0.5f, david.waterColliders[0].offset.magnitude, 3);
        for (int i = 0; i < 250 && david.waterColliders[2].offset != Vector2.zero; i++) Host.Frame();
        Assert.Contains(david.moveSpots, s => Vector2.Distance(s.position, david.transform.position) <= 0.1f);

        Put("Player", david.transform.position.x, david.transform.position.y);
        Host.Frame();
        Assert.Equal(80, Stats.health);
    }
}
