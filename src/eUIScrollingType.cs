/// <summary>
/// Scrolling modes: NONE is -1, DEFAULT 0, USEROW 1 and AWAYFROMEDGE 2.
/// </summary>
public enum eUIScrollingType
{
	NONE = -1,
	DEFAULT = 0,
	USEROW,
	AWAYFROMEDGE
}
