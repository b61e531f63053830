using UnityEngine;
using System.Collections;

/// <summary>
/// Calls a method once, at once.
/// </summary>
public class CCallFunc : CAction
{
	public delegate void CallBack();
	private CallBack mCallBack;

	public void actionWithCallBack(CallBack pCallBack)
	{
		mCallBack = pCallBack;
	}

	protected override IEnumerator Perform()
	{
		mCallBack();
		yield break;
	}
}
