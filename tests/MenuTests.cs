/*
 * Drives the menus through their buttons and keys: the main menu's delayed Play and its Quit, the
 * pause menu's Esc toggle, volume slider, Resume, Menu and Quit, help on H, the death screen, the
 * end screen's time, saved image and delayed return, and the single AudioManager kept across
 * loads. Buttons are clicked by invoking their listeners directly, and pausing is read from
 * Time.timeScale.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuPlaysHalfASecondLaterQuitsAndShows()
    {
        Load(0);
        Click("Play");
        // Play waits half a second: at 0.4 s the menu is still loaded, by 0.6 s scene 1 is.
        Host.Run(0.4f);
        Assert.Equal("Menu", Host.SceneName);
        Host.Run(0.2f);
        Assert.Equal(1, Host.Scene);

        Load(0);
        Get<MainMenu>("MainMenu").Show();
        Assert.True(Get<SpriteRenderer>("MainMenu").enabled);
        Click("Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void MenuButtonsPlayTheMenuSound()
    {
        Load(1);
        Press(KeyCode.Escape);
        Click("Resume");
        Assert.True(Playing("MenuSound"));
    }

    [Fact]
    public void EscPausesShowsTheVolumeAndResumes()
    {
        Load(1);
        // The pause menu's slider must open at the volume last set, 0.4, and moving it to 0.7 must
        // reach the sounds, the fourth of which is checked.
        AudioManager.instance.updateVolume(0.4f);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0.4f, Get<Slider>("Volume").value);
        Get<Slider>("Volume").value = 0.7f;
        Assert.Equal(0.7f, AudioManager.instance.sounds[3].source.volume);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        // Resuming with Esc removes the pause menu object rather than hiding it.
        Assert.Null(Find("PauseMenuUI"));

        Press(KeyCode.Escape);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Press(KeyCode.Escape);
        Click("Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PauseMenuReturnsToTheMenuAndTheNextGamePausesAtOnce()
    {
        Load(1);
        Press(KeyCode.Escape);
        Click("Menu");
        Host.Frame();
        Assert.Equal("Menu", Host.SceneName);
        Assert.Null(Find("Player"));
        // Leaving for the menu must restore time to 1 and the menu music, and after the next Play,
        // Esc must pause at once, so no paused flag lingers.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("Music1"));

        Click("Play");
        Host.Run(0.6f);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HHidesTheHelpThenShowsItAndStopsTime()
    {
        Load(1);
        Assert.NotNull(Find("Help"));
        Press(KeyCode.H);
        Assert.Null(Find("Help"));
        Assert.Equal(1, Time.timeScale);
        Press(KeyCode.H);
        Assert.NotNull(Find("Help"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DeathStopsTheEnemiesAndItsMenuResetsTheRun()
    {
        Load(1, 1);
        Gunther gunther = Get<Gunther>("Gunther");
        Stats.hasKey = true;
        Get<Player>("Player").TakeDamage(100);
        Host.Frame();
        // Cast to object so the check needs a true null reference, not just a destroyed object.
        Assert.Null((object)gunther.targetPlayer);
        Assert.Equal("Death", Host.SceneName);

        // Bossfight is started so the death menu's Play can be seen to stop it and start Music1.
        AudioManager.instance.Play("Bossfight");
        Click("Play");
        Host.Frame();
        Assert.Equal("Level_1a", Host.SceneName);
        Assert.True(Stats.isAlive && !Stats.hasKey && Stats.health == 100);
        Assert.True(Playing("Music1") && !Playing("Bossfight"));

        // A second death, this time by 150 damage, leads through the death menu's Menu button to a
        // menu with the stats already reset.
        Get<Player>("Player").TakeDamage(150);
        Host.Frame();
        Click("Menu");
        Host.Frame();
        Assert.Equal("Menu", Host.SceneName);
        Assert.True(Stats.isAlive && Stats.health == 100);
    }

    [Fact]
    public void EndScreenShowsTheRunsTimeReturnsAndSaves()
    {
        Load(8);
        Stats.health = 1e6f;
        // 65 s of play must show as 01:05 on the end screen.
        Host.Run(65);
        Get<Elevator>("Elevator").DecideNextScene();
        Host.Run(0.04f);
        Assert.Equal("End", Host.SceneName);
        Assert.Equal("01:05", Get<TMPro.TextMeshProUGUI>("Time").text);
        Assert.Null(Find("Player"));

        // Any earlier Scores folder is removed so exactly one new file is counted.
        string scores = Path.Combine(Directory.GetCurrentDirectory(), "Scores");
        if (Directory.Exists(scores)) Directory.Delete(scores, true);
        Click("Save");
        Host.Run(0.6f);
        string png = Assert.Single(Directory.GetFiles(scores));
        // The saved file's first four bytes must match a fixed header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        File.Delete(png);

        // Return also waits half a second: the end screen stays at 0.4 s and the menu is loaded by
        // 0.6 s.
        Click("Return");
        Host.Run(0.4f);
        Assert.Equal("End", Host.SceneName);
        Host.Run(0.2f);
        Assert.Equal("Menu", Host.SceneName);
    }

    [Fact]
    public void EndScreenWithoutAPlayerSaysSo()
    {
        // Scene 9 is loaded without a player, so the time field holds the fallback message.
        Load(9);
        Assert.Equal("There exists no player object.", Get<TMPro.TextMeshProUGUI>("Time").text);
    }

    [Fact]
    public void OneAudioManagerPlaysStopsAndSetsTheVolume()
    {
        Load(0, 0.1f);
        AudioManager first = AudioManager.instance;
        Click("Play");
        Host.Run(0.6f);
        // The AudioManager from the menu must survive the load into scene 1, with no second copy
        // kept.
        Assert.Same(first, AudioManager.instance);
        Assert.Single(Host.World(), go => go.name == "AudioManager");
        Assert.True(Playing("Music1"));

        AudioManager.instance.Play("Nothing");
        // The warning runs the name and "not found" together with no space, and this exact text is
        // expected.
        Assert.Contains("Warning: Sound: Nothingnot found.", Host.Logs);
        AudioManager.instance.Stop();
        Assert.DoesNotContain(AudioManager.instance.sounds, s => s.source.isPlaying);
        AudioManager.instance.updateVolume(0.25f);
        Assert.All(AudioManager.instance.sounds, s => Assert.Equal(0.25f, s.source.volume));
    }

    [Fact]
    public void MusicControllerPlaysAtTheVolumeItIsGiven()
    {
        Load(0);
        MusicController music = Get<MusicController>("MusicController");
        music.updateVolume(0.3f);
        Host.Frame();
        Assert.True(music.AudioSource.isPlaying);
        Assert.Equal(0.3f, music.AudioSource.volume);
    }
}
