/// <summary>
/// What CleanerController does after a shot.
/// </summary>
public enum eCleanerType {
	Replay = 0,
	CleanAndReset,
	PickAndClean,
	CleanOnly
}
