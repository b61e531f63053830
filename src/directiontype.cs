/// <summary>
/// The way a Swipe ControlIndicator is moving now.
/// </summary>
public enum directiontype {
	right = 0,
	left
}
