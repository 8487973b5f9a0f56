using UnityEngine;

/// <summary>
/// Sounds of the shared pages.
/// </summary>
public enum SoundId
{
    sound_profile_open,
}

/// <summary>
/// Sounds of the lobby pages.
/// </summary>
public enum LobbySoundKey
{
    xz,
    Btn_Common_Click,
    ClosePanel,
    yb,
}

/// <summary>
/// Plays the client's sounds through one AudioSource; a clip is Resources/Sound/ and its name.
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    private AudioSource _audio;

    private AudioSource _loop;

    public void Init()
    {
        if (_audio == null)
        {
            _audio = gameObject.AddComponent<AudioSource>();
            _loop = gameObject.AddComponent<AudioSource>();
            _loop.loop = true;
        }
    }

    /// <summary>True while the player has turned the sound off (setting "SoundOff").</summary>
    public bool IsSoundOff()
    {
        return PlayerPrefs.GetInt("SoundOff") == 1;
    }

    /// <summary>Plays a sound over and over until StopLoop.</summary>
    public void PlayLoop(string name)
    {
        Init();
        _loop.clip = Resources.Load<AudioClip>("Sound/" + name);
        _loop.Play();
    }

    public void StopLoop()
    {
        Init();
        _loop.Stop();
    }

    public void PlayAudioSource(string name)
    {
        Init();
        _audio.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }

    /// <summary>Cuts the sounds that are playing.</summary>
    public void StopSound(string name)
    {
        Init();
        _audio.Stop();
    }

    public void PlayAudioSource(SoundId id)
    {
        PlayAudioSource(id.ToString());
    }

    public void PlayAudioSource(LobbySoundKey id)
    {
        PlayAudioSource(id.ToString());
    }
}
