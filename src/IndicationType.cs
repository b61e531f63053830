/// <summary>
/// How a ControlIndicator shows its hint: Swipe moves it, Tap pulses its scale.
/// </summary>
public enum IndicationType {
	Swipe = 0,
	Tap
}
