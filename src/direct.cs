/// <summary>
/// The step of the Handrotation swing: back to 50, comeback to 0, fro to -50, comedown to 0.
/// </summary>
public enum direct {
	back = 0,
	comeback,
	fro,
	comedown
}
