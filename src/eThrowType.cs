/// <summary>
/// The last strike or spare that asks for a replay and its popup; None once the popup is shown.
/// </summary>
public enum eThrowType {
	None = 0,
	Strike,
	Spare
}
