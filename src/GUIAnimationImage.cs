/*
 * Cycles a GUITexture through a list of textures. Start caches the texture, marks the item as an
 * image and builds a repeating delay-then-LoadNextFrame action on this object. Update can pin the
 * first frame and pause that action, and a right click resumes it.
 */
using UnityEngine;

public class GUIAnimationImage : GUIItem {
	
	public Texture2D[] _AnimationTextures;
	public float _DelayBWFrames;
	public bool _isAnimationRequired = true;
	
	private GameObject tAnimationObj;
	public Texture2D _NormalTexture;
	
	private CAction _Action;
	private GUITexture mTexture;
	private int mIndex = 0;

	private void Start() {
		mTexture = GetComponent<GUITexture>();		
		meGUIItemType = eGUI_ITEM_TYPE.Image;
		DoAnimation();
	}

	private void DoAnimation() {
		// The actions are added as components of this same object, so they are destroyed along
		// with it.
		CDelayTime _DelayTime = gameObject.AddComponent<CDelayTime>();
		_DelayTime.actionWithDuration ( _DelayBWFrames );
		
		CCallFunc _CallFunc = gameObject.AddComponent<CCallFunc>();
		_CallFunc.actionWithCallBack ( LoadNextFrame );
		
		CSequence _Sequence = gameObject.AddComponent<CSequence>();
		_Sequence.actionWithActions ( _DelayTime, _CallFunc );
		
		CRepeat _Repeat = gameObject.AddComponent<CRepeat>();
		_Repeat.actionWithAction ( _Sequence, -1 );
		
		_Repeat.runAction ();
			
		_Action = _Repeat;
	}
	
	private void Update() {
		if ( !_isAnimationRequired ) {
			mTexture.texture = _AnimationTextures[0];
			_Action.pauseAction ();
		}
		
		if ( Input.GetMouseButtonDown ( 0 ) ) {
		}
		
		if ( Input.GetMouseButtonDown ( 1 ) ) {
			_Action.resumeAction ();
		}
	}
	
	private void LoadNextFrame() {
		// With three textures the index goes 0, 1, 2 and wraps back to 0. The modulo keeps it in
		// range, and an empty array leaves the texture unchanged.
		if ( _AnimationTextures.Length > 0 && mIndex < _AnimationTextures.Length ) {
			mTexture.texture = _AnimationTextures[mIndex];
					
			++mIndex;
			mIndex = mIndex % _AnimationTextures.Length;
		}
	}
}
