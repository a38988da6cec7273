/*
 * Plays a one-second ring that grows to twice its size while fading out, started by ShowRing at a
 * given point.
 */
using UnityEngine;


public class TouchRingBehaviour : MonoBehaviour
{
	private float lifeTime = 0.0f;
	private float initialLifeTime = 1.0f;
	private Vector3 initialScale = Vector3.zero;
	private Vector3 desiredScale = Vector3.zero;
	
	private Color materialColor = Color.white;
	
	// Use this for initialization
	void Start ()
	{
		initialScale = transform.localScale;
		desiredScale = initialScale * 2;
		
		materialColor = renderer.material.color;
		materialColor.a = 0f;
		renderer.material.color = materialColor;
	}
	
	public void ShowRing (Vector3 newPosition)
	{
		// Only a finished ring restarts; calls during a run are ignored.
		if (lifeTime < 0f)
		{
			lifeTime = initialLifeTime;
			transform.position = newPosition;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (lifeTime > 0f)
		{
			// Example: 0.25 s left gives ratio 0.25, scale 1.75 times the start, alpha 0.25.
			float timeRatio = lifeTime / initialLifeTime;
			
			transform.localScale = Vector3.Lerp (initialScale, desiredScale, 1-timeRatio);
			
			materialColor.a = timeRatio;
			renderer.material.color = materialColor;
		}
		
		lifeTime = lifeTime - Time.deltaTime;
	}
}
