// A stand-in for the Unity engine: colliders, rays and an orthographic camera looking along +z.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = Vector3.Normalize(direction);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public abstract class Collider : Component
	{
		// In world units, the object's scale included.
		public abstract Bounds bounds { get; }

		// Axis-aligned box around the object's position.
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 half = bounds.size * 0.5f;
			Vector3 centre = transform.position;
			float near = 0, far = distance;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { centre.x - half.x, centre.y - half.y, centre.z - half.z };
			float[] high = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
			for (int axis = 0; axis < 3; axis++)
			{
				if (direction[axis] == 0)
				{
					if (origin[axis] < low[axis] || origin[axis] > high[axis])
						return false;
					continue;
				}
				float t1 = (low[axis] - origin[axis]) / direction[axis];
				float t2 = (high[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far)
				return false;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 scaled = Vector3.Scale(size, transform.lossyScale);
				return new Bounds { size = new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)) };
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float diameter = 2 * worldRadius;
				return new Bounds { size = new Vector3(diameter, diameter, diameter) };
			}
		}

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 toCentre = transform.position - ray.origin;
			float along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
			Vector3 closest = ray.origin + ray.direction * along;
			float r = worldRadius;
			float gap = Vector3.Distance(closest, transform.position);
			if (gap > r)
				return false;
			float t = along - Mathf.Sqrt(r * r - gap * gap);
			if (t < 0 || t > distance)
				return false;
			hitInfo.point = ray.origin + ray.direction * t;
			return true;
		}
	}

	// Orthographic: orthographicSize is half the view's height in world units, the width follows
	// the screen's aspect.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				// Returns the first Camera on an active object in order of making, with no check
				// of its tag or enabled flag. Unity returns the first enabled camera tagged
				// MainCamera.
				foreach (GameObject obj in GameObject.scene)
				{
					foreach (Component component in obj.components)
					{
						if (component is Camera && obj.active)
							return (Camera)component;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// Viewport (0,0) is the bottom left, (1,1) the top right; z is the distance in front.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			// Always orthographic with no rotation, unlike Unity, where a camera is perspective
			// unless it is set to orthographic.
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((position.x * 2 - 1) * halfWidth, (position.y * 2 - 1) * halfHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 viewport = new Vector3(position.x / Screen.width, position.y / Screen.height, 0);
			// The ray starts in the camera's own plane, while Unity starts it on the near clip
			// plane.
			return new Ray(ViewportToWorldPoint(viewport), new Vector3(0, 0, 1));
		}
	}
}
