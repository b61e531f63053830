/// <summary>
/// Four scroll options numbered zero to three; ScorllNone is zero and the default.
/// </summary>
public enum eScrollType
{
	ScorllNone = 0,
	ScorllVertical,
	ScorllHorizontal,
	ScorllAll,
}
