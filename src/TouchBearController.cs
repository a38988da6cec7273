/*
 * Turns taps on the bear's body parts into callbacks. Start finds each part by its bone path under
 * bearObject and gives it a sphere collider. In game-interaction mode, Update tests the parts in a
 * fixed order, all sharing the press state in _touchbegan and _touchTime. The first part the tap
 * ray hits runs its Action and may show the touch ring, and Update clears the press state only
 * after the whole chain has run.
 */
using System;
using UnityEngine;

public class TouchBearController : MonoBehaviour
{
	/// <summary>
	/// Paths are relative to bearObject's transform and resolved with Transform.Find, so every
	/// slash-separated segment must match a child name exactly.
	/// </summary>
	public const string leftEarBoneName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/Bip01 PonytailL";
	public const string rightEarBoneName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/Bip01 PonytailR";
	public const string noseBoneName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/Bip01 nose";
	public const string leftToeName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf/Bip01 L Foot";
	public const string rightToeName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf/Bip01 R Foot";
	public const string stomachName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1";
	public const string leftShoulderName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm";
	public const string rightShoulderName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm";
	
	public GameObject bearObject;
	public GameObject leftEar;
	public GameObject rightEar;
	public GameObject nose;
	public GameObject leftToe;
	public GameObject rightToe;
	public GameObject stomach;
	public GameObject leftShoulder;
	public GameObject rightShoulder;
	public GameObject sampleCollider;
	
	public TouchRingBehaviour touchRing;
	
	public Action actionOnTouchedLeftEar;
	public Action actionOnTouchedRightEar;
	public Action actionOnTouchedNose;
	public Action actionOnTouchedStomach;
	public Action actionOnTouchedLeftShoulder;
	public Action actionOnTouchedRightShoulder;
	public Action actionOnTouchedLeftToe;
	public Action actionOnTouchedRightToe;
	
	public SceneController sceneController;
	public GameController gameController;
	
	/// <summary>
	/// Shared by every part's check in one frame, so a press is recorded once and a single release
	/// is tested against all parts.
	/// </summary>
	private bool _touchbegan;
	private float _touchTime;
	
	// Use this for initialization
	void Start ()
	{
		// With no bearObject nothing is looked up, so the part fields keep whatever the Inspector
		// assigned and get no collider here.
		if (bearObject != null)
		{
			leftEar = FindGameObjectFromTransform (leftEarBoneName);
			rightEar = FindGameObjectFromTransform (rightEarBoneName);
			nose = FindGameObjectFromTransform (noseBoneName);
			leftToe = FindGameObjectFromTransform (leftToeName);
			rightToe = FindGameObjectFromTransform (rightToeName);
			stomach = FindGameObjectFromTransform (stomachName);
			leftShoulder = FindGameObjectFromTransform (leftShoulderName);
			rightShoulder = FindGameObjectFromTransform (rightShoulderName);
			
			// Radii are in each bone's local units. The stomach's 0.1 is twice the others', and
			// since it is tested last in Update, a smaller part overlapping its sphere takes the
			// tap.
			AttachSphereCollider (leftEar, 0.05f);
			AttachSphereCollider (rightEar, 0.05f);
			AttachSphereCollider (nose, 0.05f);
			AttachSphereCollider (leftToe, 0.05f);
			AttachSphereCollider (rightToe, 0.05f);
			AttachSphereCollider (stomach, 0.1f);
			AttachSphereCollider (leftShoulder, 0.05f);
			AttachSphereCollider (rightShoulder, 0.05f);
		}
	}

	public GameObject FindGameObjectFromTransform (string name)
	{
		Transform tmpTransform = bearObject.transform.Find (name);
		if (tmpTransform != null)
		{
			return tmpTransform.gameObject;
		}
		
		return null;
	}
	
	public void AttachSphereCollider (GameObject gameObj, float radius)
	{
		if (gameObj != null)
		{
			SphereCollider col = gameObj.AddComponent ("SphereCollider") as SphereCollider;
			col.radius = radius;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The else-if chain stops at the first part hit, so the order sets priority: nose, ears,
		// shoulders, toes, then stomach. The branches are empty because the call itself shows the
		// ring and runs the action.
		if (sceneController != null && sceneController.CurrentMode == SceneMode.GameInteraction)
		{
			// check collisions
			if (CheckRaycastCollision (this.nose, this.actionOnTouchedNose))
			{
			}
			else if (CheckRaycastCollision (this.leftEar, this.actionOnTouchedLeftEar))
			{
			}
			else if (CheckRaycastCollision (this.rightEar, this.actionOnTouchedRightEar))
			{
			}
			else if (CheckRaycastCollision (this.leftShoulder, this.actionOnTouchedLeftShoulder))
			{
			}
			else if (CheckRaycastCollision (this.rightShoulder, this.actionOnTouchedRightShoulder))
			{
			}
			else if (CheckRaycastCollision (this.leftToe, this.actionOnTouchedLeftToe))
			{
			}
			else if (CheckRaycastCollision (this.rightToe, this.actionOnTouchedRightToe))
			{
			}
			else if (CheckRaycastCollision (this.stomach, this.actionOnTouchedStomach))
			{
			}
			
			// Cleared after the chain rather than inside CheckRaycastCollision, so every part in
			// the chain sees the same release frame.
			if (_touchbegan && Input.GetMouseButton(0) == false)
			{
				_touchbegan = false;
			}
		}
	}

	bool CheckRaycastCollision(GameObject gameObject, Action actionOnSuccess)
	{
		// A mouse press is recorded once, when it starts; while any touch is present, the start is
		// recorded again on every call.
		if (Input.touchCount > 0 || (Input.GetMouseButton (0) && _touchbegan == false))
		{
			_touchbegan = true;
			_touchTime = Time.time;
		}
		
		if (_touchbegan && Input.GetMouseButton(0) == false)
		{
			// Example: pressed at 10.00 s and released at 10.15 s gives 0.15, a tap; released at
			// 10.30 s gives 0.30, and the release is ignored.
			if (Time.time - _touchTime < 0.2f)
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
				RaycastHit hit = new RaycastHit();
			
				// Raycasts against this part's collider only, up to 100 units; a part whose bone
				// was not found, or that has no collider, is passed over.
				if(gameObject != null && gameObject.collider != null && gameObject.collider.Raycast(ray, out hit, 100.0F))
				{
					Debug.DrawLine(ray.origin, hit.point);
					
					// When shown, the ring takes the hit point's x and y but keeps its own z
					// depth.
					if (gameController.animationTimeOut < 0f)
					{
						// touch ring only if no menu animation is playing
						touchRing.ShowRing (new Vector3(hit.point.x, hit.point.y, touchRing.gameObject.transform.position.z));
					}
					
					if (actionOnSuccess != null)
					{
						actionOnSuccess ();
					}
					
					// Returning true ends Update's chain for this frame.
					return true;
				}
			}
		}
					
		return false;
	}
}
