/*
 * Plays a looping frame animation on a GUITexture. Start marks the item as an animating image and
 * calls DoAnimation, which destroys any earlier helper object and then builds delay and callback
 * actions on a new GameObject named FrameAnimation. OnPause and OnResume pause or resume the
 * repeated action, and OnDestroy removes the helper.
 */
using UnityEngine;

public class GUIFrameAnimation : GUIItem {
	
	public Texture2D[] _AnimationTextures;
	public float _DelayBWFrames = 0.02f;
		
	private GameObject tAnimationObj;
	private CAction mAction;
	
	private GameObject mAnimationObject;
	private GUITexture mTexture;	
	private int mIndex = 0;

	private void Start() {
		meGUIItemType = eGUI_ITEM_TYPE.AnimatingImage;
		mTexture = GetComponent<GUITexture>();
		DoAnimation();		
	}
		
	private void DoAnimation() {
		// Clearing the old helper first keeps a repeated call from leaving two animations
		// advancing the same texture.
		StopAllActions();
		mAnimationObject = new GameObject();
		mAnimationObject.name = "FrameAnimation";
		
		CDelayTime _DelayTime = mAnimationObject.AddComponent<CDelayTime>();
		_DelayTime.actionWithDuration ( _DelayBWFrames );
		
		CCallFunc _CallFunc = mAnimationObject.AddComponent<CCallFunc>();
		_CallFunc.actionWithCallBack ( LoadNextFrame );
		
		CSequence _Sequence = mAnimationObject.AddComponent<CSequence>();
		_Sequence.actionWithActions ( _DelayTime, _CallFunc );
		
		CRepeat _Repeat = mAnimationObject.AddComponent<CRepeat>();
		_Repeat.actionWithAction ( _Sequence, -1 );
		
		_Repeat.runAction ();		

		mAction = _Repeat;
	}
	
	private void OnPause() {
		if ( mAction != null ) {
			mAction.pauseAction ();
		}
	}
	
	private void OnResume() {
		if ( mAction != null ) {
			mAction.resumeAction ();
		}
	}

	private void LoadNextFrame() {
		if ( _AnimationTextures.Length > 0 && mIndex < _AnimationTextures.Length ) {
			mTexture.texture = _AnimationTextures[mIndex];
					
			++mIndex;
			mIndex = mIndex % _AnimationTextures.Length;
		}
	}
	
	private void StopAllActions() {
		if ( mAnimationObject != null ) {
			// Destroying the helper removes every action component on it, which stops the frame
			// callbacks.
			Destroy ( mAnimationObject );
			mAnimationObject = null;
		}
	}

	private void OnDestroy() {
		StopAllActions ();			
	}	
}
