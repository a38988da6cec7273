/*
 * Holds the scene mode, which starts as GameInteraction, the enum's first value.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
	public SceneMode CurrentMode;
}
