using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Audio Manager
///     collection of all audio files and scripts how this will be implemented      
/// </summary>
public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// A Collection of all Sounds in the Form of a Class.    
    /// </summary>
    public Sound[] sounds;

    /// <summary>
    ///Testcase for Audio Manager that it is not doubled and is accessable everywhere.    
    /// </summary>
    public static AudioManager instance;

 
    /// <summary>
    /// Awake is called when the script instance is loaded.
    /// Create every soundfile with it respective source.
    /// </summary>
    private void Awake()
    {
        // Only the first instance is kept; any later copy destroys itself and returns before
        // adding sources.
        if (instance == null)
        {
            instance = this;
        }   else
        {
            Destroy(gameObject);
            return;
        }

        // Survives scene loads, so music continues and instance stays valid.
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            // One AudioSource per Sound on this object; Stop and updateVolume reach every sound
            // through these.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
  
    private void Start()
    {
        Play("Music1");
    }


    /// <summary>
    ///  Method: Play (string name)
    ///  
    ///  Prameters:
    ///     name is used to determinate soundfile. This String is present
    ///     beforehand
    ///     soundfile gets searched and if present and available start to play
    ///     else it gets returns as warning, ther is not soundfile for the name.
    ///   
    /// </summary>
    /// <param name="name">A String to determinate which sound should be played.</param>
    public void Play(string name)
    {
        // Exact, case-sensitive match; with duplicate names the first in the array wins.
        Sound s = Array.Find(sounds, sound => sound.name == name);
       
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name +  "not found.");
            return;
        }
    
        s.source.Play();
    }

    //Method to stop the Music. 
    public void Stop()
    {
        foreach(Sound s in sounds)
        {
            s.source.Stop();
        }
    }

    //Method to update volume
    public void updateVolume(float volume)
    {
        foreach (Sound s in sounds)
        {
            // Replaces each sound's configured volume with one shared value.
            s.source.volume = volume;
        }
    }

    //Method to initializes Slider value
    public void UpdateSliders(Slider slider)
    {
        // Mirrors the first sound only; sounds must be non-empty and Awake must have run.
        slider.value = sounds[0].source.volume;
    }


}
