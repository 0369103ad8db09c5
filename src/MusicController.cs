using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource AudioSource;
    private float musicVolume = 1f;
    // Start is called before the first frame update
    void Start()
    {
        AudioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so direct changes to AudioSource.volume are overwritten.
        // updateVolume takes effect on the next frame.
        AudioSource.volume = musicVolume;
    }

    public void updateVolume(float volume)
    {
        musicVolume = volume;
    }
}
