/// <summary>
/// Stored as its integer value (DailyBonusStatus key), so the order must stay.
/// </summary>
public enum DailyBonusStatus {
	Available = 0,
	Claimed,
	NextToUnlLock,
	Locked
}
