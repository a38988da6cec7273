// A stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// `if (obj)` is true for any object that exists.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null);
		}
	}

	public class GameObject : Object
	{
		// Every object of the running scene, in the order it was made.
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;

		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			scene.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return Get<Renderer>(); } }
		public Animation animation { get { return Get<Animation>(); } }
		public Collider collider { get { return Get<Collider>(); } }
		public GUITexture guiTexture { get { return Get<GUITexture>(); } }

		T Get<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
					return (T)component;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(type.IsInstanceOfType).ToArray();
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		// Finds the component type by its class name, among the engine's types and the scripts';
		// an unknown name gives null.
		public Component AddComponent(string className)
		{
			Type type = typeof(GameObject).Assembly.GetType("UnityEngine." + className);
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (type == null && !assembly.IsDynamic)
					type = assembly.GetType(className);
			}
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
				return null;

			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && EngineLoop.running)
				behaviour.Wake();
			return component;
		}

		// Calls the named method, private ones included, on every script of this object that has it,
		// as a message from outside the engine does.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null)
					continue;
				MethodInfo method = behaviour.GetType().GetMethod(methodName, MonoBehaviour.anyInstance, null, new Type[] { value.GetType() }, null);
				if (method != null)
				{
					received = true;
					behaviour.Invoke(method, value);
				}
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// The engine calls Awake, Start and Update by name; see EngineLoop.
	public class MonoBehaviour : Behaviour
	{
		internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool awoken;
		internal bool started;

		internal void Wake()
		{
			awoken = true;
			Call("Awake");
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, anyInstance, null, Type.EmptyTypes, null);
			if (method != null)
				Invoke(method);
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		internal void Invoke(MethodInfo method, params object[] arguments)
		{
			try
			{
				method.Invoke(this, arguments);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
			}
		}
	}

	// No rotation: a world position is the parents' positions plus the local offsets scaled by the
	// parents' scales.
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// The local position is kept, so a child's world position follows its new parent.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value - _parent.position;
				Vector3 scale = _parent.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		// Follows a path of child names such as "a/b/c"; null when a name is missing.
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string childName in path.Split('/'))
			{
				current = current.children.Find(child => child.gameObject.name == childName);
				if (current == null)
					return null;
			}
			return current;
		}
	}
}
