/*
 * A lazily created singleton wraps Everyplay video recording. Init must run first: it subscribes
 * to the readiness and face-camera permission callbacks and requests that permission. Both flags
 * start false, so every recording call does nothing until ReadyForRecording reports true. The face
 * camera session is used only when the caller asks for it and permission was granted.
 */
using UnityEngine;

public class EveryPlayHandler : MonoBehaviour
{	
	private static EveryPlayHandler instance = null;
	
	private bool mIsVideoRecordingSupport;
	private bool mIsFaceCamIsVideoRecordingSupported;
	
	public static EveryPlayHandler Instance
	{
		get
		{
			// The first access builds a GameObject that persists across scene loads and caches its
			// component.
			if(instance == null)
			{
				GameObject lContainer = new GameObject();
				lContainer.name = "EveryPlayHandler";
				DontDestroyOnLoad(lContainer);
				lContainer.AddComponent<EveryPlayHandler>();
				instance = lContainer.GetComponent<EveryPlayHandler>();
			}
			return instance;
		}
	}
	
	public bool IsVideoRecordingSupport
	{
		get
		{
			return mIsVideoRecordingSupport;
		}
	}
	
	public bool IsFaceCamIsVideoRecordingSupported
	{
		get
		{
			return mIsFaceCamIsVideoRecordingSupported;
		}
	}
	
	public void Init()
	{
		// Each call adds these handlers again, so calling Init twice makes each callback run
		// twice.
		Everyplay.ReadyForRecording += StatusReceiver;
		Everyplay.FaceCamRecordingPermission += CheckForRecordingPermission;
		
		Everyplay.FaceCamRequestRecordingPermission ();
	}
	
	private void StatusReceiver(bool status)
	{
		mIsVideoRecordingSupport = status;
		Debug.Log("Status recieved : "+ status);
	}
	
	private void CheckForRecordingPermission (bool granted)
	{
		Debug.Log("***********Face Cam Supported : "+ granted);
		
		// The face camera is used only when the permission is granted.
		if(granted)
		{
			mIsFaceCamIsVideoRecordingSupported = true;
		}
		else
		{
			mIsFaceCamIsVideoRecordingSupported = false;
		}
	}
	
	public void StartRecording(bool isFaceCamRequired = false)
	{
		if(mIsVideoRecordingSupport)
		{
			// The face camera session is started before recording begins, and it is stopped in the
			// same order in StopRecording.
			if(isFaceCamRequired && mIsFaceCamIsVideoRecordingSupported)
			{
				Everyplay.FaceCamStartSession();
				Everyplay.StartRecording();
			}
			else
			{
				Everyplay.StartRecording();
			}
		}
	}
	
	public void StopRecording(bool isFaceCamRequired = false)
	{
		if(mIsVideoRecordingSupport)
		{
			if(isFaceCamRequired && mIsFaceCamIsVideoRecordingSupported)
			{
				Everyplay.FaceCamStopSession();
				Everyplay.StopRecording();
			}
			else
			{
				Everyplay.StopRecording();
			}
		}
	}
	
	public void PlayLastRecording()
	{
		if(mIsVideoRecordingSupport)
		{
			// Any recording in progress is stopped before playback, so the last clip is complete.
			Everyplay.StopRecording ();
			Everyplay.PlayLastRecording();
		}
	}
	
	public void PauseRecording()
	{
		if(mIsVideoRecordingSupport)
		{
			Everyplay.PauseRecording();
		}
	}
	
	public void ResumeRecording()
	{
		if(mIsVideoRecordingSupport)
		{
			Everyplay.ResumeRecording ();
		}
	}
}
