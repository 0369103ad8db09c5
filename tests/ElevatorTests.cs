/*
 * Checks the elevator's keycard gate: without the key it shows the keycard message; with it, the
 * collider turns on, fade and sound start, and 1.1 s later Level_1b loads with Music1 and the key
 * spent.
 */
using UnityEngine;
using Xunit;

public class ElevatorTests : GameTest
{
    [Fact]
    public void ElevatorWantsTheKeyThenRidesToTheNextFloor()
    {
        Load(1, 1.1f);
        Assert.StartsWith("You need a keycard", Get<TMPro.TextMeshProUGUI>("InfoText").text);
        Stats.hasKey = true;
        // Stepping out and back in triggers the elevator again now that the key is held.
        Put("Player", 5, 5);
        Host.Frame();
        Put("Player", 0, 0);
        Host.Frame();
        Assert.True(Get<EdgeCollider2D>("Elevator").enabled);
        Assert.Equal("FadeIn", Get<Animator>("ElevatorFade").State);
        Assert.True(Playing("Elevator") && !Playing("Music1"));
        Host.Run(1.1f);
        Assert.Equal("Level_1b", Host.SceneName);
        Assert.True(Playing("Music1"));
        Assert.False(Stats.hasKey);
    }
}
