/*
 * Steps through sprites the same way as UISpriteAnimation, but the end behaviour is chosen by Yoyo
 * first and Loop second. Yoyo bounces and sets the direction explicitly, Loop wraps around, and
 * otherwise playback stops on the last sprite shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
	public List<Sprite> SpriteFrames;
	public float FPS = 5f;
    public bool Foward = true;
    private int innerSoundFrame = -1;
    private string innerSoundName = string.Empty;
    public void SetInnerSoundParam(int frame, string name)
    {
        innerSoundFrame = frame;
        innerSoundName = name;
    }
    public int Frames { get { return SpriteFrames.Count; } }

	public bool IsPlaying;
    public bool AutoPlay;
    public bool Loop;
    /// <summary>
    /// Takes precedence over Loop and keeps the animation bouncing even when Loop is false.
    /// </summary>
    public bool Yoyo;

	private bool mSetNativeSize = true;

	void Awake()
	{
        image = GetComponent<Image>();
	}

	public void Play()
	{
		IsPlaying = true;
		Foward = true;
	}

    public void PlayAutoOnce(bool isNativeSize = true)
    {
		mSetNativeSize = isNativeSize;
        CurFrame = 0;
		UISpriteFrames(CurFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

	public void Pause()
	{
		IsPlaying = false;
	}

	public void Stop()
	{
		CurFrame = 0;
		UISpriteFrames(CurFrame);
		IsPlaying = false;
	}

    public void PlayLastFrame()
    {
        CurFrame = SpriteFrames.Count - 1;
        UISpriteFrames(CurFrame);
        IsPlaying = false;
    }

    public void PlayFirstFrame()
    {
        CurFrame = 0;
        UISpriteFrames(CurFrame);
        Play();
    }

    /// <summary>
    /// Runs backward from the current frame. Without Yoyo or Loop, playback stops after frame 0 is
    /// shown.
    /// </summary>
    public void PlayToStartOnce()
    {
        IsPlaying = true;
        Foward = false;
    }

	// Use this for initialization
	void Start()
	{
		if(AutoPlay)
			Play();
		else
			IsPlaying = false;
	}

    public void RePlay()
    {
        if (!IsPlaying)
            IsPlaying = true;
    }

	// Update is called once per frame
	void Update()
	{
		if (!IsPlaying || Frames == 0)
			return;

		fDeltaTime += Time.deltaTime;
		// Same timing as UISpriteAnimation: the timer resets to zero and leftover time is dropped.
		if (fDeltaTime > 1 / FPS)
		{
			fDeltaTime = 0f;
            if (CurFrame == innerSoundFrame)
            {
                SoundManager.GetInstance().PlayAudioSource(innerSoundName);
            }

            if (Foward)
            CurFrame++;
            else
            CurFrame--;

			if (CurFrame >= Frames)
			{
				if (Yoyo)
				{
					CurFrame = Frames - 2;
					if (CurFrame < 0)
						CurFrame = 0;
					// The direction is set here, not toggled, so it cannot flip the wrong way.
					// With 5 frames, passing frame 4 gives 5, so CurFrame becomes 3 and moves
					// backward; at -1 it goes to 1 and moves forward.
					Foward = false;
				}
				else if (Loop)
				{
					CurFrame = 0;
				}
				else
				{
					IsPlaying = false;
					return;
				}
			}
			else if (CurFrame < 0)
			{
                if (Yoyo)
				{
					CurFrame = 1;
					if (CurFrame >= Frames)
						CurFrame = Frames - 1;
					Foward = true;
				}
				else if (Loop)
				{
					CurFrame = Frames - 1;
				}
				else
				{
					IsPlaying = false;
					return;
				}
			}

			UISpriteFrames(CurFrame);
		}
	}

	#region Mirror Dynamic Property
	Image image;
	int CurFrame = 0;
	float fDeltaTime;
	void UISpriteFrames(int index)
	{
		if(image == null)
		image = GetComponent<Image>();
		image.sprite = SpriteFrames[index];
		if(mSetNativeSize)
		image.SetNativeSize();
        // Receives every index shown, including those from Stop, PlayFirstFrame and PlayAutoOnce,
        // not only frames reached by Update.
        if (curDelegete != null)
            curDelegete(index);
    }

    public delegate void Delegate(int a);
    public Delegate curDelegete;

    public void SetSpriteColor(Color color)
    {
        if (image != null)
            image.color = color;
    }
    #endregion
}
