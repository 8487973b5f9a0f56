/*
 * Plays a list of sprites on the attached Image, moving one frame each time the time accumulated
 * in Update exceeds 1/FPS. The public methods set the direction, the looping mode and the starting
 * frame. Update steps CurFrame forward or backward, then wraps, bounces or stops at either end.
 * UISpriteFrames applies the sprite, optionally resizes the Image to native size and passes the
 * index to curDelegete. A sound can play when a chosen frame is left.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimation : MonoBehaviour
{
	public List<Sprite> SpriteFrames;
	public float FPS = 5f;

	public int Frames { get { return SpriteFrames.Count; } }

	public bool IsPlaying;

    public bool Foward = true;
    /// <summary>
    /// Only matters when Loop is set: the animation then bounces between its ends instead of
    /// wrapping back to frame 0.
    /// </summary>
    public bool startToEndToStart;
    
	public bool AutoPlay;
	public bool Loop;

    /// <summary>
    /// -1 matches no frame, so no sound plays until SetInnerSoundParam is called.
    /// </summary>
    private int innerSoundFrame = -1;
    private string innerSoundName = string.Empty;

	private bool mSetNativeSize = true;


    public void SetInnerSoundParam(int frame, string name)
    {
        innerSoundFrame = frame;
        innerSoundName = name;
    }

	void Awake()
	{
        image = GetComponent<Image>();
	}

	public void Play()
	{

		IsPlaying = true;
        Foward = true;
        startToEndToStart = false;
	}

    public void PlayToStartOnce()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    /// <summary>
    /// Shows frame 0 at once. Whether playback stops after one pass still depends on Loop.
    /// </summary>
    public void PlayAutoOnce(bool isNativeSize = true)
    {
		mSetNativeSize = isNativeSize;
        CurFrame = 0;
		UISpriteFrames(CurFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void PlayAutoOnceStartToEndToStart(bool isNativeSize = true)
    {
        mSetNativeSize = isNativeSize;
        CurFrame = 0;
        UISpriteFrames(CurFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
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

    public void PlayEndFrame()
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

	// Use this for initialization
	void Start()
	{
		if (AutoPlay)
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
		// The timer resets to zero instead of subtracting the interval, so leftover time is
		// dropped. At FPS 5 the interval is 0.2 s, and an accumulated 0.25 s steps one frame and
		// loses 0.05 s. At FPS 0 the interval is infinity, so the animation never advances.
		if (fDeltaTime > 1 / FPS)
		{
			fDeltaTime = 0f;
            // The sound is tied to the frame being left, because the check runs before CurFrame
            // changes.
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
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // Bounce example: with 4 frames, stepping past frame 3 gives 4, so
                        // CurFrame becomes 2 and the direction flips; the end frame is not shown
                        // twice. With a single frame, the -1 is clamped to 0.
                        CurFrame = Frames - 2;
                        if (CurFrame < 0)
                            CurFrame = 0;
                        Foward = !Foward;
                    }
                    else
                    {
                        CurFrame = 0; 
                    }
                }
                else
                {
                    // Without Loop, playback stops on the last sprite already shown, and
                    // UISpriteFrames is not called for the out-of-range index.
                    IsPlaying = false;
                    return;
                }
            }
            else if (CurFrame < 0)
            {
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // Mirror of the upper end: after stepping below 0, playback resumes at
                        // frame 1, clamped to the last index when there is only one frame.
                        CurFrame = 1;
                        if (CurFrame >= Frames)
                            CurFrame = Frames - 1;
                        Foward = !Foward;
                    }
                    else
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

	#region Custom Mirror Dynamic Property
	Image image;
	int CurFrame = 0;
	float fDeltaTime;

	void UISpriteFrames(int index)
	{
        if (image == null)
        {
            image = GetComponent<Image> ();
        }
        image.sprite = SpriteFrames [index];
		if(mSetNativeSize)
			image.SetNativeSize ();
        if (curDelegete != null)
        {
            curDelegete(index);

        }
	}
    #endregion

    #region properties
    public delegate void Delegate(int a);
    public Delegate curDelegete;

    public void SetSpriteColor(Color color)
    {
        if (image != null)
            image.color = color;
    }

    #endregion
}
