/// <summary>
/// What the scene is showing; taps on the bear count only in GameInteraction.
/// </summary>
public enum SceneMode
{
	GameInteraction,
	Weather
}
