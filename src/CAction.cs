using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the timed actions (CDelayTime, CCallFunc, CSequence, CRepeat). An action is a
/// component; runAction starts it as a coroutine on its own GameObject, so it stops when that
/// GameObject is destroyed. Actions put inside a CSequence or CRepeat are run by it, not started
/// on their own.
/// </summary>
public class CAction : MonoBehaviour
{
	protected ActionState meActionState;

	public void runAction()
	{
		StartCoroutine(Run());
	}

	/// <summary>
	/// A paused action stands still until resumeAction; pausing a CSequence or CRepeat pauses the
	/// action it is running.
	/// </summary>
	public virtual void pauseAction()
	{
		if(meActionState == ActionState.ActionRun)
		{
			meActionState = ActionState.ActionPause;
		}
	}

	public virtual void resumeAction()
	{
		if(meActionState == ActionState.ActionPause)
		{
			meActionState = ActionState.ActionRun;
		}
	}

	/// <summary>
	/// Runs the action once to its end, then marks it ActionComplete.
	/// </summary>
	public IEnumerator Run()
	{
		meActionState = ActionState.ActionRun;
		IEnumerator action = Perform();
		while(action.MoveNext())
		{
			yield return action.Current;
		}
	}

	/// <summary>
	/// The action's own work; a frame passes at each yield.
	/// </summary>
	protected virtual IEnumerator Perform()
	{
		yield break;
	}

	/// <summary>
	/// Holds a running coroutine while the action is paused.
	/// </summary>
	protected IEnumerator WhilePaused()
	{
		while(meActionState == ActionState.ActionPause)
		{
			yield return null;
		}
	}
}
