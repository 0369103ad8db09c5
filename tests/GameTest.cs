/*
 * Base for all the game tests, run one at a time because they share static game state. It gives
 * each test helpers to load a scene, find, count and move objects, click buttons, press keys and
 * run frames of 0.02 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game at a build scene, laid out as the example lays it out, and drives it by frames and keys.
public abstract class GameTest
{
    protected GameTest()
    {
        // Static flags outlive a test, so they are reset before each one.
        HelpMenu.GameInHelp = true;
        PauseMenu.GameIsPaused = false;
    }

    protected static PlayerStats Stats => PlayerStats.instance;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static int Count(string name) => Host.World().Count(go => go.name == name);
    protected static void Click(string name) => Get<Button>(name).onClick.Invoke();
    protected static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);
    protected static bool Playing(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source.isPlaying;

    protected static void Load(int scene, float seconds = 0.02f)
    {
        // Seeding by scene number makes a scene's random choices repeat from run to run.
        Random.InitState(scene);
        Game.Start(scene);
        Host.Run(seconds);
    }

    protected static void RunUntil(System.Func<bool> done, float seconds)
    {
        // A frame is 0.02 s, so 5 s allows 250 frames; the condition is checked before each frame
        // and asserted once more at the end.
        for (int frames = (int)(seconds / 0.02f); frames > 0 && !done(); frames--) Host.Frame();
        Assert.True(done());
    }

    protected static void Press(KeyCode key)
    {
        // The key is seen in the frame that follows.
        Host.Press(key);
        Host.Frame();
    }
}
