/*
 * Plays a frame animation on a UISprite by stepping through mSpriteNames whenever more than 1/mFPS
 * seconds of RealTime have built up, optionally snapping to pixel-perfect size. play resets to the
 * first name with a loop count, stop freezes the current frame, and Start sets the playing state
 * from autoStart.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UISpriteAnim_custom : MonoBehaviour
{
	/// <summary>
	/// Sprite to be animated
	/// </summary>
	
	public UISprite mSprite;
	public bool autoStart = false;
	
	protected float mDelta = 0f;
	public int mFPS = 30;
	
	public bool mSnap = true;
	protected int mIndex = 0;
	public int loopCount = -1;
	
	protected bool mActive = true;
	
	public List<string> mSpriteNames = new List<string>();
	
	// Use this for initialization
	void Start () {
		if(mSprite == null)
		{
			mSprite = GetComponent<UISprite>();
		}
		mActive = autoStart;
	}
	
	public bool isPlaying{
		get{
			return mActive;
		}
	}
	
	public void play(){
		play(0);
	}
	
	public void stop(){
		mActive = false;
	}
	
	public void setSprite(string sprName){
		mSprite.spriteName = sprName;
	}
	
	public void play(int n){
		loopCount = n;
		mDelta = 0f;
		mIndex = 0;
		mActive = true;
	}
	
	void Update(){
		if(mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
		{
			mDelta += RealTime.deltaTime;
			float rate = 1f/mFPS;
			
			if(rate < mDelta)
			{
				mDelta = 0f;
				if(++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					
					// Negative counts loop forever; otherwise each wrap spends one, so play(2)
					// stops at its second wrap and play(0) or play(1) stops at the first.
					if(loopCount <0)
					{
						mActive = true;
					}
					else
					{
						loopCount--;
						mActive = loopCount > 0;
					}
				}
				
				if(mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					if(mSnap) mSprite.MakePixelPerfect();
				}
			}
		}
	}
}
