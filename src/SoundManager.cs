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
public enum mz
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

    public void Init()
    {
        if (_audio == null)
        {
            _audio = gameObject.AddComponent<AudioSource>();
        }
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

    public void cbo(mz id)
    {
        PlayAudioSource(id.ToString());
    }
}
