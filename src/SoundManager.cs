using UnityEngine;

/// <summary>
/// Plays the client's sounds through one AudioSource; clips are under Resources/Sound.
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    private AudioSource _audio;

    public void Init()
    {
        if (_audio == null)
        {
            _audio = gameObject.AddComponent<AudioSource>();
        }
    }
}
