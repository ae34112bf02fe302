/*
 * Flips a UISprite through frames named prefix plus suffix, advancing one frame each
 * timeBetweenFrame seconds of real time while the app plays. Each frame is made pixel-perfect,
 * then scaled back to the width read in Awake, so it keeps that width with its own aspect ratio.
 */
using UnityEngine;

public class BkUiSpriteAnimation : MonoBehaviour {
	[SerializeField]
	protected string[] mTextureSuffixes;
	[SerializeField]
	protected UISprite mSprite;
	[SerializeField]
	protected float timeBetweenFrame = 0.75f;
	[SerializeField]
	protected string mPrefix = string.Empty;

	protected float mDelta = 0f;
	protected int mCurrentIndex = 0;
	protected int _targetWidth = 100;
	
	
	public int frames {
		get {
			return mTextureSuffixes.Length;
		}
	}
	
	private void Awake() {
		_targetWidth = mSprite.width;
	}
	
	protected virtual void Update() {
		if (mTextureSuffixes.Length > 1 && Application.isPlaying) {
			mDelta += RealTime.deltaTime;
			if (mDelta >= timeBetweenFrame) {
				// Keeps the leftover time: 0.8 s gathered with a 0.75 s step leaves 0.05 s toward
				// the next frame.
				mDelta = mDelta % timeBetweenFrame;
				int index = (mCurrentIndex + 1) % mTextureSuffixes.Length;
				SetFrameIndex(index);
			}
			
		}
	}

	private void SetFrameIndex(int a_index) {
		mCurrentIndex = a_index;
		mSprite.spriteName = mPrefix + mTextureSuffixes[mCurrentIndex];
		mSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		mSprite.MakePixelPerfect();
		mSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		mSprite.width = _targetWidth;
	}
	
	public void ResetToBeginning(){
		SetFrameIndex(0);
		mDelta = 0;
	}
}
