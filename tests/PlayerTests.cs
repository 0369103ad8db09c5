/*
 * Covers the player's side of the first floor: movement and its lock, firing and its energy cost,
 * loot pickups, the energy bar, beer throwing and Gunther drinking, the camera's follow and boss
 * modes, the merchant room flag and the energy stations' timed spawns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void ArrowsOrWasdMoveThePlayerButNotWhileLocked()
    {
        Load(1);
        // Holding D for 1 s must move the player about 5 units; the range 4.5 to 5.1 allows for
        // frame timing.
        Host.Hold(KeyCode.D);
        Host.Run(1);
        Assert.InRange(Find("Player").transform.position.x, 4.5f, 5.1f);
        Host.Release(KeyCode.D);
        // A 0.5 s lock keeps y at 0 through 0.4 s of held Up, and by 0.7 s the player must have
        // moved more than 0.5.
        Get<Player>("Player").LockMovement(0.5f);
        Host.Hold(KeyCode.UpArrow);
        Host.Run(0.4f);
        Assert.Equal(0, Find("Player").transform.position.y);
        Host.Run(0.3f);
        Assert.True(Find("Player").transform.position.y > 0.5f);
    }

    [Fact]
    public void SpaceFiresAtEnemiesWhichDropLootWhenKilled()
    {
        Load(1);
        // With luck at 1, the kill must add two to four drops, counted against those that already
        // existed.
        Stats.luck = 1;
        Gunther gunther = Get<Gunther>("Gunther");
        Put("Gunther", 0, -12);
        Press(KeyCode.Space);
        // One shot costs 5 energy, shown on the bar at once.
        Assert.Equal(95, Stats.energy);
        Assert.Equal(95, Get<Slider>("EnergyBar").value);
        Host.Run(0.7f);
        // One shot leaves Gunther at 50 and sets Hit; the second must remove him.
        Assert.Equal(50, gunther.health);
        Assert.True(gunther.animator.GetBool("Hit"));
        int loot = Count("HealthLoot(Clone)") + Count("EnergyLoot(Clone)");
        Press(KeyCode.Space);
        Host.Run(0.7f);
        Assert.Null(Find("Gunther"));
        Assert.InRange(Count("HealthLoot(Clone)") + Count("EnergyLoot(Clone)") - loot, 2, 4);
    }

    [Fact]
    public void LootIsAppliedOnceWithItsSoundAndRemoved()
    {
        Load(1);
        Stats.health = 50;
        Stats.energy = 50;
        // Each loot is moved onto the player in turn, with 0.1 s to be picked up.
        foreach (string loot in new[] { "HealthLoot(Clone)", "EnergyLoot(Clone)", "VacationDays(Clone)", "KeyCard(Clone)" })
        {
            Put(loot, 0, 0);
            Host.Run(0.1f);
        }
        // Health and energy rise from 50 to 60, so each refill must give 10.
        Assert.Equal(60, Stats.health);
        Assert.Equal(60, Stats.energy);
        Assert.Equal(60, Get<Slider>("EnergyBar").value);
        Assert.Equal(1, Stats.vacationDays);
        Assert.True(Stats.hasKey);
        Assert.True(Playing("Pickup"));
        Assert.Equal(0, Count("HealthLoot(Clone)") + Count("VacationDays(Clone)") + Count("KeyCard(Clone)"));
    }

    [Fact]
    public void EnergyBarIsAsWideAsTheMaximumAndShowsTheEnergy()
    {
        Load(1);
        // The bar's width follows its maximum: 100 at start, 150 after SetMaxEnergy(150).
        Assert.Equal(100, Get<RectTransform>("EnergyBar").sizeDelta.x);
        // A negative refill takes energy away: 100 - 40 leaves 60.
        Stats.RefillEnergy(-40);
        Assert.Equal(60, Get<Slider>("EnergyBar").value);
        Get<EnergyBar>("EnergyBar").SetMaxEnergy(150);
        Assert.Equal(150, Get<RectTransform>("EnergyBar").sizeDelta.x);
        Assert.Equal(150, Get<Slider>("EnergyBar").maxValue);
    }

    [Fact]
    public void BThrowsABeerThatGuntherDrinksThenHeTurnsBack()
    {
        Load(1);
        // After one throw the counter must read 5 and the bottle lie 1.5 below the player at the
        // origin.
        Press(KeyCode.B);
        Host.Frame();
        Assert.Equal(5, Stats.sixpack.counter);
        Assert.Equal("5", Get<TMPro.TextMeshProUGUI>("BeerCounter").text);
        GameObject bottle = Host.World().Last(go => go.name == "BeerBottle(Clone)");
        Assert.Equal(new Vector2(0, -1.5f), (Vector2)bottle.transform.position);

        Gunther gunther = Get<Gunther>("Gunther");
        // With Gunther near the bottle, his movement must lock and the bottle turn inactive; 3 s
        // later the bottle is destroyed, the lock is gone and he targets the player again.
        Put("Gunther", 4, -3);
        Host.Run(1.5f);
        Assert.True(gunther.movmentIsLocked);
        Assert.False(bottle.activeSelf);
        Host.Run(3);
        Assert.True(bottle == null);
        Assert.False(gunther.movmentIsLocked);
        Assert.Same(Find("Player").transform, gunther.targetPlayer);

        // With no beer left, B must throw nothing, and the counter and icon turn fully
        // transparent.
        Stats.sixpack.counter = 0;
        Press(KeyCode.B);
        Assert.Equal(0, Stats.sixpack.counter);
        Assert.Equal(0, Get<TMPro.TextMeshProUGUI>("BeerCounter").color.a);
        Assert.Equal(0, Get<Image>("BeerIcon").color.a);
    }

    [Fact]
    public void CameraFollowsThePlayerOrCentresOnTheArena()
    {
        Load(1);
        CameraMovement rig = Get<CameraMovement>("CameraRig");
        Put("Player", 3, 4);
        Host.Frame();
        // The rig follows the player in x and y but keeps z at -20.
        Assert.Equal(new Vector2(3, 4), (Vector2)rig.transform.position);
        Assert.Equal(-20, rig.transform.position.z);

        // Boss mode must centre on the given room, at (0, -14), at the given size 12; leaving it
        // returns to following at the camera's own size of 7.052197.
        rig.ActivateBossMode(Find("MerchantRoom").transform, 12);
        Host.Frame();
        Assert.Equal(new Vector2(0, -14), (Vector2)rig.transform.position);
        Assert.Equal(12, rig.myCamera.orthographicSize);
        rig.DeactivateBossMode();
        Host.Frame();
        Assert.Equal(new Vector2(3, 4), (Vector2)rig.transform.position);
        Assert.Equal(7.052197f, rig.myCamera.orthographicSize);
    }

    [Fact]
    public void MerchantRoomRecordsWhetherThePlayerIsInside()
    {
        Load(1);
        // (0, -14) is the merchant room's position; the origin lies outside it.
        Put("Player", 0, -14);
        Host.Frame();
        Assert.True(Stats.inMerchantRoom);
        Put("Player", 0, 0);
        Host.Frame();
        Assert.False(Stats.inMerchantRoom);
    }

    [Fact]
    public void EnergyStationSpawnsARefillAtOnceAndEveryTenSeconds()
    {
        Load(1);
        Vector2[] stations = { new Vector2(-10, -18), new Vector2(10, -18), new Vector2(-10, 18), new Vector2(10, 18) };
        // The newest EnergyLoot must sit on one of the four station points; 2 exist after loading,
        // and the next must appear between 9.9 and 10.1 s.
        Assert.Contains((Vector2)Host.World().Last(go => go.name == "EnergyLoot(Clone)").transform.position, stations);
        Assert.Equal(2, Count("EnergyLoot(Clone)"));
        Host.Run(9.9f);
        Assert.Equal(2, Count("EnergyLoot(Clone)"));
        Host.Run(0.2f);
        Assert.Equal(3, Count("EnergyLoot(Clone)"));
    }
}
