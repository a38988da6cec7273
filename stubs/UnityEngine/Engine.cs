// A stand-in for the Unity engine: the frame loop, time, input, screen and console. Whoever hosts
// the scene makes its objects, sets the input and screen, and calls EngineLoop.Frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static bool running;

		// Forgets every object and starts the clock and the input anew.
		public static void NewScene()
		{
			GameObject.scene.Clear();
			running = false;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.mousePosition = Vector3.zero;
			Input.SetMouseButton(0, false);
			Input.touchCount = 0;
		}

		// The first frame starts the scene: every script gets Awake. Then, on active objects, each
		// enabled script gets Start before its first Update, and Update.
		public static void Frame(float deltaTime)
		{
			if (!running)
			{
				running = true;
				foreach (MonoBehaviour behaviour in Behaviours())
				{
					if (!behaviour.awoken)
						behaviour.Wake();
				}
			}
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.enabled && behaviour.gameObject.active)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.active)
					behaviour.Call("Update");
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in GameObject.scene.ToArray())
			{
				foreach (Component component in obj.GetComponents(typeof(MonoBehaviour)))
					behaviours.Add((MonoBehaviour)component);
			}
			return behaviours.ToArray();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		static readonly bool[] _buttons = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }

		public static bool GetMouseButton(int button)
		{
			return _buttons[button];
		}

		public static void SetMouseButton(int button, bool down)
		{
			_buttons[button] = down;
		}
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}
}
