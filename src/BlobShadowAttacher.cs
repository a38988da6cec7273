/*
 * At start, adds a blob shadow component to the scene controller's default bear and to the weather
 * bear, handing each the scene controller's shadow material and mesh.
 */
using UnityEngine;

public class BlobShadowAttacher : MonoBehaviour 
{
    public GameController sceneController;
	public WeatherController weatherController;

	// Use this for initialization
	void Start () 
    {
	    if(sceneController!=null)
		{
			AttachBlobShadow(sceneController.DefaultBear);
			AttachBlobShadow(weatherController.WeatherBear.WeatherBear);
		}
	}
	
	void AttachBlobShadow (GameObject gameObj) 
	{
		if(gameObj!=null)
		{
			// Added by type name; the as-cast yields null unless a BlobShadowBehaviour came back,
			// and then the assignments are skipped.
			BlobShadowBehaviour behaviour = gameObj.AddComponent("BlobShadowBehaviour") as BlobShadowBehaviour;
			if(behaviour!=null)
			{
				behaviour.shadowMaterial = sceneController.shadowMaterial;
				behaviour.shadowMesh = sceneController.shadowMesh;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
