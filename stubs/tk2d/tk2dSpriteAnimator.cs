// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips of a tk2dSpriteAnimation library,
// advancing frames each Update at the clip's fps and showing them on the tk2dSprite of the same
// object; raises AnimationCompleted when a play-once clip has shown its last frame.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>
    /// Raised when a play-once clip ends (after its last frame's time has passed).
    /// </summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private tk2dSpriteAnimation mLibrary;
    private tk2dSpriteAnimationClip mClip;
    private bool mPlaying;
    private double mClipTime;

    public tk2dSpriteAnimation Library
    {
        get { return mLibrary; }
        set { mLibrary = value; }
    }

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return mClip; }
    }

    public bool Playing
    {
        get { return mPlaying; }
    }

    /// <summary>
    /// Plays the library's clip of that name from its first frame, unless that clip is already
    /// playing.
    /// </summary>
    public void Play(string clipName)
    {
        tk2dSpriteAnimationClip clip = (mLibrary != null) ? mLibrary.GetClipByName(clipName) : null;
        if (clip == null)
        {
            Debug.LogWarning("tk2dSpriteAnimator: no clip named " + clipName);
            return;
        }
        if (mPlaying && clip == mClip)
        {
            return;
        }
        mClip = clip;
        mPlaying = true;
        mClipTime = 0.0;
        ShowFrame(0);
    }

    private void Update()
    {
        if (!mPlaying || mClip == null || mClip.frames == null || mClip.frames.Length == 0 || mClip.fps <= 0f)
        {
            return;
        }

        mClipTime += Time.deltaTime;
        // The small epsilon keeps float steps such as 2 x 1/60 s at 30 fps on the right frame.
        int frame = (int)Math.Floor(mClipTime * mClip.fps + 1e-6);
        int count = mClip.frames.Length;

        if (mClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= count)
        {
            tk2dSpriteAnimationClip done = mClip;
            ShowFrame(count - 1);
            mPlaying = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, done);
            }
            return;
        }
        ShowFrame(frame % count);
    }

    private void ShowFrame(int frame)
    {
        if (mClip.frames == null || frame < 0 || frame >= mClip.frames.Length)
        {
            return;
        }
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        if (sprite != null)
        {
            sprite.SetSprite(mClip.frames[frame]);
        }
    }
}
