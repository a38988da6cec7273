/// <summary>
/// Four animation states; Normal, being zero, is the default value.
/// </summary>
public enum BearAnimationState
{
	Normal,
	UmbrellaOpened,
	UmbrellaClosed,
	Storm
}
