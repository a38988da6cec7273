using UnityEngine;

/// <summary>
/// What the game scene shares with the scripts here: the default bear, the blob shadow's mesh and
/// material, and whether a menu animation is running.
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject DefaultBear;
	public Material shadowMaterial;
	public GameObject shadowMesh;
	
	// A negative value means no menu animation is running.
	public float animationTimeOut = -1f;
}
