using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FrameManager
{
	/// <summary>
	/// Shot scores
	/// </summary>
	public List<int> shotScore = new List<int> ();

	/// <summary>
	/// Formatted shot scores to be used for display purposes
	/// </summary>
	public List<string> shotScoreToDisplay = new List<string> ();
	/// <summary>
	/// Empty until a frame total has been worked out.
	/// </summary>
	public string frameScore = string.Empty;

	/// <summary>
	/// Frame state specifies if any special result has been produced
	/// </summary>
	/// <value>The state.</value>
	public FrameState state = FrameState.Normal;

	/// <summary>
	/// Sum this instance.
	/// </summary>
	public int sum()
	{
		int s = 0;
		// An empty frame sums to 0. For shots 7 and 2 the sum is 9, and bonus points are not
		// included.
		for (int i = 0; i < shotScore.Count; i++) {
			s += shotScore [i];			
		}
		
		return s;
	}
}
