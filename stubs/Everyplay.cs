// Stand-in for Everyplay, the video-recording service EveryPlayHandler uses. It reports recording
// as supported, keeps the recording state and logs what it does; playing back the last stopped
// recording is a log line.
using UnityEngine;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);
	public delegate void FaceCamRecordingPermissionDelegate(bool granted);

	static bool mIsRecording = false;
	static bool mIsPaused = false;
	static bool mIsFaceCamSession = false;
	// Recordings made so far; the last stopped one is the one played back.
	static int mRecordings = 0;
	static int mLastRecording = 0;

	/// <summary>The service as the app starts: no listeners, nothing recorded.</summary>
	public static void Reset()
	{
		FaceCamRecordingPermission = null;
		mIsRecording = false;
		mIsPaused = false;
		mIsFaceCamSession = false;
		mRecordings = 0;
		mLastRecording = 0;
	}

	/// <summary>The service tells each new listener that recording is supported.</summary>
	public static event ReadyForRecordingDelegate ReadyForRecording
	{
		add {
			value(true);
		}
		remove {
		}
	}

	public static event FaceCamRecordingPermissionDelegate FaceCamRecordingPermission;

	public static void FaceCamRequestRecordingPermission()
	{
		// The phone's user has not granted the face camera.
		Debug.Log("Everyplay: face camera permission asked");
		if (FaceCamRecordingPermission != null) {
			FaceCamRecordingPermission(false);
		}
	}

	public static void FaceCamStartSession()
	{
		mIsFaceCamSession = true;
		Debug.Log("Everyplay: face camera session started");
	}

	public static void FaceCamStopSession()
	{
		mIsFaceCamSession = false;
		Debug.Log("Everyplay: face camera session stopped");
	}

	public static void StartRecording()
	{
		if (mIsRecording) {
			return;
		}
		mIsRecording = true;
		mIsPaused = false;
		mRecordings++;
		Debug.Log("Everyplay: recording " + mRecordings + " started" + (mIsFaceCamSession ? " with face camera" : ""));
	}

	public static void StopRecording()
	{
		if (!mIsRecording) {
			return;
		}
		mIsRecording = false;
		mIsPaused = false;
		mLastRecording = mRecordings;
		Debug.Log("Everyplay: recording " + mRecordings + " stopped");
	}

	public static void PauseRecording()
	{
		if (mIsRecording && !mIsPaused) {
			mIsPaused = true;
			Debug.Log("Everyplay: recording " + mRecordings + " paused");
		}
	}

	public static void ResumeRecording()
	{
		if (mIsRecording && mIsPaused) {
			mIsPaused = false;
			Debug.Log("Everyplay: recording " + mRecordings + " resumed");
		}
	}

	public static void PlayLastRecording()
	{
		if (mLastRecording == 0) {
			Debug.Log("Everyplay: no recording to play back");
		}
		else {
			Debug.Log("Everyplay: playing back recording " + mLastRecording);
		}
	}
}
