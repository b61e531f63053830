/// <summary>
/// Two camera movement modes; elliptical is zero, so it is the default value.
/// </summary>
public enum CameraMovementType {

	elliptical = 0,
	targetbased
}
