using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The pinsetter, on the sweep bar object. After each shot InputControl calls Init: a Replay
/// first plays the recorded shot from each replay camera, then the bar comes down, sweeps the
/// knocked pins off the deck and goes back up, and the pins are set: the standing ones are lifted
/// and put down again for PickAndClean, a full rack comes down for CleanAndReset and after a
/// Replay, none for CleanOnly. Then the callback gets isDirectReset: false when the work ran to
/// its end (the camera glides back), true when SkipCleanerProcess cut it short (no glide).
/// </summary>
public class CleanerController : MonoBehaviour {

	#region Public Variables
	public static CleanerController instance;

	// How far the bar comes down onto the deck, and how far it then sweeps towards the pit.
	public float _DropHeight = 0.5f;
	public float _SweepDistance = 1.5f;
	// How high the standing pins are lifted while the bar sweeps under them.
	public float _LiftHeight = 0.7f;
	#endregion

	#region Private Variables
	eCleanerType meCleanerType;
	Action<bool> mCallback;
	bool mbReplaying = false;
	bool mbCleaning = false;

	Vector3 mvBarDefaultPosition;
	GameObject mReplayBall;
	GameObject mPinReplay;
	List<Transform> mStandingPins = new List<Transform> ();
	List<Vector3> mvStandingPositions = new List<Vector3> ();
	#endregion

	#region Unity API
	void Awake () {
		instance = this;
		mvBarDefaultPosition = transform.position;
	}
	#endregion

	#region Public Methods
	public void Init (eCleanerType peType, Action<bool> pCallback) {
		meCleanerType = peType;
		mCallback = pCallback;
		// Ends the shot's recording and follow in InputControl until the callback.
		InputControl.GetInstance ().inputState = InputState.CleanerProcess;
		if (meCleanerType == eCleanerType.Replay) {
			mbReplaying = true;
			StartCoroutine (PlayReplay ());
		}
		else {
			StartCoroutine (Clean ());
		}
	}

	/// <summary>
	/// Ends what is running: a replay goes on to the cleaning, a cleaning sets the pins at once
	/// and calls back.
	/// </summary>
	public void SkipCleanerProcess () {
		if (mbReplaying) {
			StopAllCoroutines ();
			EndReplay ();
			StartCoroutine (Clean ());
		}
		else if (mbCleaning) {
			StopAllCoroutines ();
			Finish (true);
		}
	}
	#endregion

	#region Replay
	IEnumerator PlayReplay () {
		Replay mReplay = InputControl.GetInstance ()._Replay;
		// The replayed ball and pins stand in for the real ones while the replay plays.
		GameManager.instance.gamePlayBall.GetComponent<Renderer> ().enabled = false;
		foreach (PinManager pin in GameManager.instance.pinManager) {
			pin.pin.GetComponent<Renderer> ().enabled = false;
		}
		while (mbReplaying) {
			// InputControl.SelectReplayCameraTransform has placed the replay camera and made
			// the replay ball; PinReplay moves the replay pins through their samples.
			mReplayBall = GameObject.Find (mReplay._ReplayBall.name + "(Clone)");
			mPinReplay = Instantiate (mReplay._ReplayPin);
			int miCounter = 0;
			float mfSwitchTime = 0;
			// The ball steps through its samples at the rate PinReplay steps the pins.
			while (miCounter < mReplay.mvBallPos.Count) {
				if (mfSwitchTime >= 1) {
					mReplayBall.transform.position = mReplay.mvBallPos [miCounter];
					mReplayBall.transform.eulerAngles = mReplay.mvBallRotation [miCounter];
					miCounter++;
					mfSwitchTime = 0;
				}
				mfSwitchTime = mfSwitchTime + (Time.deltaTime * 30);
				yield return null;
			}
			Destroy (mReplayBall);
			// The next camera, or after the last one SkipCleanerProcess, which goes on to the
			// cleaning.
			InputControl.GetInstance ().SelectReplayCameraTransform ();
			yield return null;
		}
	}

	void EndReplay () {
		mbReplaying = false;
		if (mReplayBall != null) {
			Destroy (mReplayBall);
		}
		if (mPinReplay != null) {
			Destroy (mPinReplay);
		}
	}
	#endregion

	#region Cleaning
	IEnumerator Clean () {
		mbCleaning = true;
		SoundManager.instance.CleanerSound ();

		if (meCleanerType == eCleanerType.PickAndClean) {
			// The standing pins (from the shot's GetAvailablePins) are frozen upright and lifted.
			mStandingPins.Clear ();
			mvStandingPositions.Clear ();
			foreach (AvailablePins pin in GameManager.instance.AvailablePins) {
				if (pin.isActive) {
					mStandingPins.Add (pin.availPin);
				}
			}
			GameManager.instance.FreezeAvailablePins ();
			foreach (Transform pin in mStandingPins) {
				mvStandingPositions.Add (pin.position);
			}
			yield return StartCoroutine (MoveTo (mStandingPins, Offset (mvStandingPositions, Vector3.up * _LiftHeight), 0.4f));
		}

		// The bar comes down, sweeps the deck and goes back up.
		List<Transform> mBar = new List<Transform> ();
		mBar.Add (transform);
		List<Vector3> mvBarPosition = new List<Vector3> ();
		mvBarPosition.Add (mvBarDefaultPosition + Vector3.down * _DropHeight);
		yield return StartCoroutine (MoveTo (mBar, mvBarPosition, 0.3f));
		SoundManager.instance.PinCleanerCollisionSound ();
		yield return StartCoroutine (MoveTo (mBar, Offset (mvBarPosition, Vector3.forward * _SweepDistance), 0.6f));
		ClearPins ();
		mvBarPosition [0] = mvBarDefaultPosition;
		yield return StartCoroutine (MoveTo (mBar, mvBarPosition, 0.6f));

		switch (meCleanerType) {
			case eCleanerType.PickAndClean:
				yield return StartCoroutine (MoveTo (mStandingPins, mvStandingPositions, 0.4f));
				break;
			case eCleanerType.CleanAndReset:
			case eCleanerType.Replay:
				// A full rack is held above the deck and brought down onto the spots.
				GameManager.instance.DeactivatePinPhysic ();
				List<Transform> mPins = new List<Transform> ();
				List<Vector3> mvSpots = new List<Vector3> ();
				foreach (PinManager pin in GameManager.instance.pinManager) {
					mPins.Add (pin.pin.transform);
					mvSpots.Add (pin.defaultPostion);
				}
				yield return StartCoroutine (MoveTo (mPins, mvSpots, 0.5f));
				break;
		}
		Finish (false);
	}

	/// <summary>
	/// Takes the swept pins off the deck, into the pit under the lane: the knocked ones for
	/// PickAndClean, all of them otherwise. They stay out of play until the pins are reset.
	/// </summary>
	void ClearPins () {
		foreach (PinManager pin in GameManager.instance.pinManager) {
			if (meCleanerType == eCleanerType.PickAndClean && mStandingPins.Contains (pin.pin.transform)) {
				continue;
			}
			pin.pin.GetComponent<Rigidbody> ().isKinematic = true;
			pin.pin.GetComponent<Rigidbody> ().useGravity = false;
			pin.pin.GetComponent<Collider> ().enabled = false;
			pin.pin.GetComponent<Renderer> ().enabled = false;
			pin.pin.transform.position = pin.defaultPostion + Vector3.down;
		}
	}

	/// <summary>
	/// The end state of the cleaning, set at once, then the callback.
	/// </summary>
	void Finish (bool pbIsDirectReset) {
		transform.position = mvBarDefaultPosition;
		switch (meCleanerType) {
			case eCleanerType.PickAndClean:
				ClearPins ();
				for (int mI = 0; mI < mStandingPins.Count; mI++) {
					mStandingPins [mI].position = mvStandingPositions [mI];
				}
				break;
			case eCleanerType.CleanAndReset:
			case eCleanerType.Replay:
				GameManager.instance.ResetPins ();
				break;
			case eCleanerType.CleanOnly:
				ClearPins ();
				break;
		}
		mbCleaning = false;
		mCallback (pbIsDirectReset);
	}

	/// <summary>
	/// Moves each item in a straight line to its target, all arriving after pfDuration seconds.
	/// </summary>
	IEnumerator MoveTo (List<Transform> pItems, List<Vector3> pvTargets, float pfDuration) {
		List<float> mfSpeeds = new List<float> ();
		for (int mI = 0; mI < pItems.Count; mI++) {
			mfSpeeds.Add ((pvTargets [mI] - pItems [mI].position).magnitude / pfDuration);
		}
		float mfTime = 0;
		while (mfTime < pfDuration) {
			yield return null;
			mfTime += Time.deltaTime;
			for (int mI = 0; mI < pItems.Count; mI++) {
				pItems [mI].position = Vector3.MoveTowards (pItems [mI].position, pvTargets [mI], mfSpeeds [mI] * Time.deltaTime);
			}
		}
		for (int mI = 0; mI < pItems.Count; mI++) {
			pItems [mI].position = pvTargets [mI];
		}
	}

	List<Vector3> Offset (List<Vector3> pvPositions, Vector3 pvOffset) {
		List<Vector3> mvResult = new List<Vector3> ();
		foreach (Vector3 position in pvPositions) {
			mvResult.Add (position + pvOffset);
		}
		return mvResult;
	}
	#endregion
}
