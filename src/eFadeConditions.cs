/// <summary>
/// Four fade options numbered implicitly, from NoFade at zero to FadeInAndOut at three.
/// </summary>
public enum eFadeConditions
{
	NoFade = 0,
	FadeInOnly,
	FadeOutOnly,
	FadeInAndOut
}
