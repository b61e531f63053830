using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Replay {
	/// <summary>
	/// Kept these GameObjects public so that their animations can be performed
	/// </summary>
	public GameObject _ReplayBall, _ReplayPin, _ReplayCamera;
	
	/// <summary>
	/// The _ replay count to restore game state
	/// </summary>
	public int _ReplayCount;
	/// <summary>
	/// Ball samples are read in pairs by index, so mvBallRotation must hold at least as many
	/// entries as mvBallPos.
	/// </summary>
	public List<Vector3> _ReplayCameraPosition,
							_ReplayCameraRotation,
							mvBallPos = new List<Vector3> (),
							mvBallRotation = new List<Vector3> ();

	/// <summary>
	/// The pin trans form.
	/// holds the transform of the pins
	/// </summary>
	public List<PinTransform> _Pin = new List<PinTransform> ();

	/// <summary>
	/// Assigns the ball position for replay.
	/// </summary>
	/// <param name="ptReplayBall">Pt replay ball.</param>
	public void AssignBallPosition (Transform ptReplayBall) {
		// Every sample is written to the same transform within one call, so only the last sample
		// stays visible.
		for (int mI = 0; mI < mvBallPos.Count; mI++) {
			ptReplayBall.position = mvBallPos [mI];
			// The samples are the ball's Euler angles, as InputControl records them.
			ptReplayBall.eulerAngles = mvBallRotation [mI];
		}
	}

	/// <summary>
	/// Clears the list.
	/// </summary>
	public void ClearList () {
		mvBallPos.Clear ();
		mvBallRotation.Clear ();
		// This assumes _Pin holds at least ten entries, one per pin; with fewer, indexing throws.
		for (int mI = 0; mI < 10; mI++) {
			_Pin [mI].pinPosition.Clear ();
			_Pin [mI].pinRotation.Clear ();
		}
	}
}
