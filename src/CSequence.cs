/*
 * Steps through each action in order, passing on everything it yields, and runs WhilePaused before
 * each one starts; pause and resume reach both this action and the one now running.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Runs its actions one after the other, each to its end.
/// </summary>
public class CSequence : CAction
{
	/// <summary>
	/// Empty by default, so Perform ends at once if actionWithActions is never called.
	/// </summary>
	private CAction[] mActions = new CAction[0];
	private CAction mCurrentAction;

	public void actionWithActions(params CAction[] pActions)
	{
		mActions = pActions;
	}

	protected override IEnumerator Perform()
	{
		for(int i = 0; i < mActions.Length; i++)
		{
			IEnumerator paused = WhilePaused();
			while(paused.MoveNext())
			{
				yield return paused.Current;
			}
			mCurrentAction = mActions[i];
			IEnumerator action = mCurrentAction.Run();
			while(action.MoveNext())
			{
				yield return action.Current;
			}
		}
		// Cleared so a pause or resume after the end reaches no finished action.
		mCurrentAction = null;
	}

	public override void pauseAction()
	{
		base.pauseAction();
		if(mCurrentAction != null)
		{
			mCurrentAction.pauseAction();
		}
	}

	public override void resumeAction()
	{
		base.resumeAction();
		if(mCurrentAction != null)
		{
			mCurrentAction.resumeAction();
		}
	}
}
