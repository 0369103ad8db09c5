/*
 * Drives each boss scene through its fight and checks what the boss shows at each stage:
 * MrsMcBuff's opening tackle, energy drops, second phase and ring of eight paper planes, and
 * Ceovanni's shouted letters, chase and call for security. Both fights end through
 * DiesLeavingTheKeycard, so death is checked the same way for both. The boss health slider and the
 * boss icon are read as health falls. Player health is set to 1e6 in the long fights so the boss's
 * hits never bring it to zero mid-fight.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    // At no health the boss's pre-death state turns its collider off, drops the keycard and removes it 4 s later.
    static void DiesLeavingTheKeycard(Enemy boss)
    {
        // Damage equal to the health left brings it to exactly zero whatever earlier hits took, so
        // the helper works after either fight.
        boss.TakeDamage(boss.health);
        // One frame lets the animator reach PreDeath before the collider and the drop are checked.
        Host.Frame();
        Assert.Equal("PreDeath", boss.animator.State);
        Assert.False(boss.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(1, Count("KeyCard(Clone)"));
        // Four seconds of frames reach the removal; the check uses == because a destroyed Unity
        // object compares equal to null through that operator.
        Host.Run(4);
        Assert.True(boss.gameObject == null);
    }

    [Fact]
    public void MrsMcBuffChargesTacklesDropsEnergyShootsRingsAndLeavesTheKeycard()
    {
        Load(4, 0);
        Stats.health = 1e6f;
        MrsMcBuff boss = Get<MrsMcBuff>("MrsMcBuff");
        // By 0.1 s the fight has begun: the slider's maximum is 700 and the boss is tackling.
        Host.Run(0.1f);
        Assert.Equal(700, Get<Slider>("BossHealthbar").maxValue);
        Assert.Equal("Tackle", boss.animator.State);
        Host.Run(0.6f);
        Assert.Equal(2, Count("EnergyLoot(Clone)"));
        Assert.True(boss.transform.position.y < 10);

        // 700 - 360 leaves 340, which the slider shows at once without a frame; within five
        // seconds the boss must then reach Shoot with Phase2Enter set.
        boss.TakeDamage(360);
        Assert.Equal(340, Get<Slider>("BossHealthbar").value);
        RunUntil(() => boss.animator.State == "Shoot", 5);
        Assert.True(boss.animator.GetBool("Phase2Enter"));
        Assert.Equal(8, Count("PaperPlane(Clone)"));

        DiesLeavingTheKeycard(boss);
    }

    [Fact]
    public void CeovanniChasesShoutsCallsSecurityAndLeavesTheKeycard()
    {
        Load(8, 0);
        Stats.health = 1e6f;
        Ceovanni boss = Get<Ceovanni>("Ceovanni");
        Host.Run(0.1f);
        // Here the slider's value, not its maximum, shows the full 900.
        Assert.Equal(900, Get<Slider>("BossHealthbar").value);
        Assert.Equal("Shout", boss.animator.State);
        // The spawned letter's text must be one of the boss's letterCollection entries.
        Assert.Contains(Get<TMPro.TextMeshPro>("Letter(Clone)").text, boss.letterCollection);
        RunUntil(() => boss.animator.State == "Chase", 1);
        Host.Run(1);
        Assert.True(boss.transform.position.y < 9);
        // Past the end of the path to the player the chase still counts down to the next shout.
        RunUntil(() => boss.animator.State == "Shout", 4);
        RunUntil(() => boss.animator.State == "Chase", 1);

        // 900 - 300 leaves 600; one frame later the boss is in its RNG state, and within 60 s a
        // Security clone must stand on one of the entries.
        boss.TakeDamage(300);
        Host.Frame();
        Assert.Equal("RNG", boss.animator.State);
        RunUntil(() => Find("Security(Clone)") != null, 60);
        // Both positions are cast to Vector2, so only x and y must match.
        Assert.Contains(boss.entries, e => (Vector2)e.transform.position == (Vector2)Find("Security(Clone)").transform.position);

        DiesLeavingTheKeycard(boss);
    }

    // A scene that gives a boss only its maximum leaves health at the inspector's default.
    [Fact]
    public void BossesStartAtTheirMaximumHealth()
    {
        // Each case pairs a build scene with its boss's name and expected maximum.
        foreach ((int scene, string name, float maxHealth) in new[] { (4, "MrsMcBuff", 700f), (8, "Ceovanni", 900f) })
        {
            Load(scene, 0);
            Enemy boss = Get<Enemy>(name);
            // Load with 0 s runs no frame, so health is zeroed before the boss's start, and the
            // match afterwards can only come from that start filling it.
            boss.health = 0;
            Host.Frame();
            Assert.Equal(maxHealth, boss.health);
        }
    }

    [Fact]
    public void BossIconChangesAsTheSliderFalls()
    {
        Load(4);
        MrsMcBuff boss = Get<MrsMcBuff>("MrsMcBuff");
        // 50 of 700 already gives the second icon; a further 650 brings health to 0 and the third.
        boss.TakeDamage(50);
        Host.Frame();
        Assert.Equal("BossIcon2", Get<SpriteRenderer>("BossIcon").sprite.name);
        boss.TakeDamage(650);
        Host.Frame();
        Assert.Equal("BossIcon3", Get<SpriteRenderer>("BossIcon").sprite.name);
    }
}
