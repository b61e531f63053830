/*
 * Four action states, with ActionNotRunning set to zero so any unassigned ActionState reads as not
 * running.
 */
using UnityEngine;

public enum ActionState
{
	ActionNotRunning = 0, 
	ActionRun,
	ActionPause,
	ActionComplete
}
