/*
 * Checks rules that hold across the game: each enemy's limit on how often it hits, Carl's and
 * Susanne's distance bands, Carl's activation range, the energy a shot needs, refill caps, the one
 * PlayerStats kept across floors, the elevator without a key, and the music it plays on leaving
 * each floor.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    static void HitsAtMostAtItsRate(IDealsDamage enemy, float attackRate)
    {
        Player player = Get<Player>("Player");
        Stats.health = 100;
        // Two hits in a row must deal 20 only once, since the second falls within the cooldown.
        enemy.DealDamage(player);
        enemy.DealDamage(player);
        Assert.Equal(80, Stats.health);
        // Just under the period 1 / attackRate, 0.293 s at rate 3 or 1.96 s at rate 0.5, a hit
        // must still be refused; 0.02 s past the period, the next lands for another 20.
        Host.Run(1 / attackRate - 0.04f);
        enemy.DealDamage(player);
        Assert.Equal(80, Stats.health);
        Host.Run(0.06f);
        enemy.DealDamage(player);
        Assert.Equal(60, Stats.health);
    }

    [Fact]
    public void EachEnemyHitsAtMostAtItsAttackRate()
    {
        Load(1);
        HitsAtMostAtItsRate(Get<Gunther>("Gunther"), 3);
        HitsAtMostAtItsRate(Get<David>("David"), 0.5f);
        Load(4);
        // The player is moved far from the boss so only the helper's direct calls do damage.
        Put("Player", 40, -40);
        HitsAtMostAtItsRate(Get<MrsMcBuff>("MrsMcBuff"), 3);
        Load(8);
        Put("Player", 40, -40);
        HitsAtMostAtItsRate(Get<Ceovanni>("Ceovanni"), 3);
    }

    [Fact]
    public void CarlAndSusanneRetreatUnderFiveAndApproachBeyondSeven()
    {
        foreach (string name in new[] { "Carl", "Susanne" })
            foreach ((float distance, float goal, float speed) in new[] { (4f, -9f, -1f), (10f, -7f, 1f) })
            {
                Load(1, 0);
                Put(name, 0, -distance);
                Host.Frame();
                ShootingEnemy enemy = Get<ShootingEnemy>(name);
                Assert.Equal(goal, enemy.path.vectorPath[1].y, 3);
                Assert.Equal(name == "Carl" ? 1 : speed, enemy.animator.GetFloat("Enemy_Speed"));
                Assert.Equal(0, Count("Pencil(Clone)") + Count("Scissors(Clone)"));
            }
    }

    [Fact]
    public void CarlStaysPutBeyondHisActivationDistance()
    {
        Load(1, 0);
        Put("Carl", 0, -20);
        Host.Run(1);
        // At 20 units Carl must not move at all; at 12 he must.
        Assert.Equal(-20, Find("Carl").transform.position.y);
        Put("Carl", 0, -12);
        Host.Run(0.6f);
        Assert.NotEqual(-12, Find("Carl").transform.position.y);
    }

    [Fact]
    public void NoShotWithoutEnoughEnergyAndRefillsStopAtTheMaximum()
    {
        Load(1);
        // With 4 energy, below the shot's cost of 5, Space must fire nothing and spend nothing.
        Stats.energy = 4;
        Press(KeyCode.Space);
        Assert.Equal(0, Count("Shot(Clone)"));
        Assert.Equal(4, Stats.energy);

        // From 95, the energy refill must stop at the maximum of 100, as health must stay at its
        // 100.
        Stats.energy = 95;
        Put("HealthLoot(Clone)", 0, 0);
        Put("EnergyLoot(Clone)", 0, 0);
        Host.Frame();
        Assert.Equal(100, Stats.health);
        Assert.Equal(100, Stats.energy);
        Assert.Equal(100, Get<UnityEngine.UI.Slider>("EnergyBar").value);
    }

    [Fact]
    public void ThePlayersStatsStayOneAcrossFloors()
    {
        Load(1);
        PlayerStats first = Stats;
        Stats.vacationDays = 3;
        // After the next floor loads, the stats object, the player, its Sixpack and the energy bar
        // must be the same instances.
        Get<Elevator>("Elevator").DecideNextScene();
        Host.Run(0.04f);
        Assert.Same(first, Stats);
        Assert.Equal(3, Stats.vacationDays);
        Assert.Single(Host.World(), go => go.name == "Player");
        Assert.Same(Stats.sixpack, Get<Sixpack>("Player"));
        Assert.Same(Stats.energyBar, Get<EnergyBar>("EnergyBar"));
    }

    [Fact]
    public void WithoutTheKeyTheElevatorOnlyTellsSoAgain()
    {
        // By 5.1 s the keycard message is gone; stepping out and back in must bring it again, with
        // no ride and no scene change.
        Load(1, 5.1f);
        Assert.Null(Find("InfoText"));
        Put("Player", 5, 5);
        Host.Frame();
        Put("Player", 0, 0);
        Host.Run(1.1f);
        Assert.NotNull(Find("InfoText"));
        Assert.False(Get<Elevator>("Elevator").elevatorRunning);
        Assert.Equal("Level_1a", Host.SceneName);
    }

    [Fact]
    public void TheElevatorPlaysTheMusicOfTheFloorItLeaves()
    {
        // Each floor's elevator must leave exactly one track playing: Music1 from floor 2, Music2
        // from floor 4, Bossfight from floor 7.
        foreach ((int floor, string music) in new[] { (2, "Music1"), (4, "Music2"), (7, "Bossfight") })
        {
            Load(floor);
            Get<Elevator>("Elevator").DecideNextScene();
            Host.Frame();
            Assert.Equal(floor + 1, Host.Scene);
            Assert.Equal(new[] { music }, System.Array.FindAll(new[] { "Music1", "Music2", "Bossfight" }, Playing));
        }
    }
}
