using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one action a number of times over, each run after the last ends; a count of -1 repeats
/// it for as long as the GameObject lives.
/// </summary>
public class CRepeat : CAction
{
	private CAction mAction;
	private int mCount;

	public void actionWithAction(CAction pAction, int pCount)
	{
		mAction = pAction;
		mCount = pCount;
	}

	protected override IEnumerator Perform()
	{
		for(int i = 0; mCount == -1 || i < mCount; i++)
		{
			IEnumerator paused = WhilePaused();
			while(paused.MoveNext())
			{
				yield return paused.Current;
			}
			IEnumerator action = mAction.Run();
			while(action.MoveNext())
			{
				yield return action.Current;
			}
		}
	}

	public override void pauseAction()
	{
		base.pauseAction();
		mAction.pauseAction();
	}

	public override void resumeAction()
	{
		base.resumeAction();
		mAction.resumeAction();
	}
}
