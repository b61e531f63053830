using UnityEngine;
using System.Collections;

/// <summary>
/// Waits a number of seconds of game time; paused time does not count. It always takes at least
/// one frame, so a CRepeat of it never spins within a frame.
/// </summary>
public class CDelayTime : CAction
{
	private float mDuration;

	public void actionWithDuration(float pDuration)
	{
		mDuration = pDuration;
	}

	protected override IEnumerator Perform()
	{
		float elapsed = 0f;
		do
		{
			yield return null;
			if(meActionState == ActionState.ActionRun)
			{
				elapsed += Time.deltaTime;
			}
		}
		while(elapsed < mDuration);
	}
}
