using UnityEngine;

/// <summary>
/// Moves its item's transform.position in a straight line to _EndPos over
/// GUIItemsManager.ANIMATION_TIME, when its manager starts it, then tells the manager. Base of
/// MenuItemEntryAnim and MenuItemExitAnim, which differ only in when their manager starts them.
/// </summary>
public class MenuItemAnim : MonoBehaviour
{
	public Vector3 _EndPos;

	private Vector3 mStartPos;
	private float mTime;
	private bool mbAnimating = false;
	private GUIItemsManager mManager;

	/// <summary>
	/// Starts from where the item is now, so an item already at _EndPos stays put.
	/// </summary>
	public void StartAnimation(GUIItemsManager pManager)
	{
		mManager = pManager;
		mStartPos = transform.position;
		mTime = 0f;
		mbAnimating = true;
	}

	public void StopAnimation()
	{
		mbAnimating = false;
	}

	void Update()
	{
		if(!mbAnimating)
		{
			return;
		}
		mTime += Time.deltaTime;
		if(mTime >= GUIItemsManager.ANIMATION_TIME)
		{
			transform.position = _EndPos;
			mbAnimating = false;
			mManager.OnItemAnimationCompleted(this);
		}
		else
		{
			transform.position = mStartPos + (_EndPos - mStartPos) * (mTime / GUIItemsManager.ANIMATION_TIME);
		}
	}
}
