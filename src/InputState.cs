/// <summary>
/// The steps of InputControl for one shot, from choosing a ball to the cleaner.
/// </summary>
public enum InputState {
	SelectBall = 0,
	SetRequiredPosition,
	Idle,
	Hold,
	CamFollow,
	Throw,
	AfterTHrowCamFollow,
	CleanerProcess,
	resetCameraForControl
}
