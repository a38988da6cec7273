/// <summary>
/// Four prop values; None, being zero, is the default value.
/// </summary>
public enum BearProps
{
	None,
	Slid,
	Windsock,
	Sunbed
}
