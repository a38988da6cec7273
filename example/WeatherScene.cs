using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The weather-bear scene as the scene file wires it, and the host's part that the engine plays
/// around it: the frame loop, the app's weather messages and the user's touches. Art is a blank
/// placeholder named after the field that holds it.
/// </summary>
public class WeatherScene
{
	public const float FrameTime = 1f / 30f;

	public readonly WeatherController weather;
	public readonly WeatherBearController weatherBear;
	public readonly FrostTextureBehaviour frost;
	public readonly Texture2D frostTexture = new Texture2D(160, 240);
	public readonly GameController game;
	public readonly SceneController sceneController;
	public readonly TouchBearController touch;
	public readonly TouchRingBehaviour ring;
	// The parts of the default bear that were touched, in order.
	public readonly List<string> touched = new List<string>();

	public WeatherScene()
	{
		EngineLoop.NewScene();
		Screen.width = 320;
		Screen.height = 480;
		Camera camera = Add<Camera>(Make("Main Camera", null, new Vector3(0, 0, -10)));
		camera.orthographicSize = 1;

		weatherBear = Add<WeatherBearController>(Make("WeatherBearController", null, Vector3.zero));
		weatherBear.WeatherBear = Bear("WeatherBear");
		Add<Animation>(weatherBear.WeatherBear);
		Wire(weatherBear, name => Make(name, name.StartsWith("WeatherBear_Option_") ? weatherBear.WeatherBear : null, Vector3.zero));
		Add<Animation>(weatherBear.Props_Windsock);
		// The props start hidden, as the controller's BearProps.None says.
		foreach (GameObject prop in new GameObject[] { weatherBear.Props_Slid, weatherBear.Props_Windsock, weatherBear.Props_Sunbed })
			prop.active = false;
		weatherBear.sneezeSound = Add<AudioSource>(weatherBear.WeatherBear);
		weatherBear.sneezeSound.clip = new AudioClip { name = "sneezeSound" };

		GameObject frostObject = Make("Frost", null, Vector3.zero);
		Color[] opaque = frostTexture.GetPixels();
		for (int i = 0; i < opaque.Length; i++)
			opaque[i] = Color.white;
		frostTexture.SetPixels(opaque);
		Add<GUITexture>(frostObject).texture = frostTexture;
		frost = Add<FrostTextureBehaviour>(frostObject);
		frost.scratch_Start_01 = Add<AudioSource>(frostObject);
		frost.scratch_Start_02 = Add<AudioSource>(frostObject);
		frost.scratch_Start_01.clip = new AudioClip { name = "scratch_Start_01" };
		frost.scratch_Start_02.clip = new AudioClip { name = "scratch_Start_02" };

		weather = Add<WeatherController>(Make("WeatherController", null, Vector3.zero));
		Wire(weather, Plane);
		weather.WeatherBear = weatherBear;
		weather._frostEffect = frost;

		game = Add<GameController>(Make("GameController", null, Vector3.zero));
		game.DefaultBear = Bear("DefaultBear");
		game.shadowMesh = Make("ShadowMesh", null, Vector3.zero);
		game.shadowMaterial = new Material { name = "shadowMaterial" };
		Add<Renderer>(game.shadowMesh).material = game.shadowMaterial;
		sceneController = Add<SceneController>(Make("SceneController", null, Vector3.zero));

		GameObject ringObject = Make("TouchRing", null, new Vector3(0, 0, -1));
		ringObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		Add<Renderer>(ringObject).material = new Material { name = "TouchRing" };
		ring = Add<TouchRingBehaviour>(ringObject);

		touch = Add<TouchBearController>(Make("TouchBearController", null, Vector3.zero));
		touch.bearObject = game.DefaultBear;
		touch.touchRing = ring;
		touch.sceneController = sceneController;
		touch.gameController = game;
		touch.actionOnTouchedNose = () => Touched("nose");
		touch.actionOnTouchedLeftEar = () => Touched("left ear");
		touch.actionOnTouchedRightEar = () => Touched("right ear");
		touch.actionOnTouchedLeftShoulder = () => Touched("left shoulder");
		touch.actionOnTouchedRightShoulder = () => Touched("right shoulder");
		touch.actionOnTouchedLeftToe = () => Touched("left foot");
		touch.actionOnTouchedRightToe = () => Touched("right foot");
		touch.actionOnTouchedStomach = () => Touched("stomach");

		BlobShadowAttacher attacher = Add<BlobShadowAttacher>(Make("BlobShadowAttacher", null, Vector3.zero));
		attacher.sceneController = game;
		attacher.weatherController = weather;

		Frames(1);
	}

	// The app's weather message, to the private SetWeatherState(string).
	public void Send(string message)
	{
		weather.gameObject.SendMessage("SetWeatherState", message);
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineLoop.Frame(FrameTime);
	}

	public void Wait(float seconds)
	{
		Frames((int)Math.Round(seconds / FrameTime));
	}

	// A finger down at a screen point for the given time, then lifted.
	public void Tap(float x, float y, float held)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Frames(Math.Max(1, (int)Math.Round(held / FrameTime)));
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	// A finger drawn from one screen point to another, 20 pixels a frame, then lifted.
	public void Drag(float x1, float y1, float x2, float y2)
	{
		Vector3 from = new Vector3(x1, y1, 0);
		Vector3 to = new Vector3(x2, y2, 0);
		int steps = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, to) / 20));
		Input.SetMouseButton(0, true);
		for (int step = 0; step <= steps; step++)
		{
			Input.mousePosition = Vector3.Lerp(from, to, (float)step / steps);
			Frames(1);
		}
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	void Touched(string part)
	{
		touched.Add(part);
		Console.WriteLine("touched: " + part);
	}

	static T Add<T>(GameObject obj) where T : Component
	{
		return (T)obj.AddComponent(typeof(T).Name);
	}

	static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.transform.position = position;
		return obj;
	}

	// A 10 by 10 plane facing the camera.
	static GameObject Plane(string name)
	{
		GameObject plane = Make(name, null, new Vector3(0, 0, 1));
		Add<Renderer>(plane);
		Add<BoxCollider>(plane).size = new Vector3(10, 10, 0);
		return plane;
	}

	// Each unset material, clip and object field gets a placeholder named after the field.
	static void Wire(MonoBehaviour script, Func<string, GameObject> makeObject)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(Material))
				field.SetValue(script, new Material { name = field.Name });
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(script, makeObject(field.Name));
		}
	}

	// A bear standing at the origin, with the Bip01 bones that the touch and shadow scripts find.
	static GameObject Bear(string name)
	{
		GameObject bear = Make(name, null, Vector3.zero);
		Bone(bear, TouchBearController.stomachName, 0, 0.05f, 0);
		Bone(bear, TouchBearController.noseBoneName, 0, 0.42f, -0.1f);
		Bone(bear, TouchBearController.leftEarBoneName, -0.2f, 0.6f, 0);
		Bone(bear, TouchBearController.rightEarBoneName, 0.2f, 0.6f, 0);
		Bone(bear, TouchBearController.leftShoulderName, -0.25f, 0.25f, 0);
		Bone(bear, TouchBearController.rightShoulderName, 0.25f, 0.25f, 0);
		Bone(bear, TouchBearController.leftToeName, -0.12f, -0.27f, 0);
		Bone(bear, TouchBearController.rightToeName, 0.12f, -0.27f, 0);
		Bone(bear, BlobShadowBehaviour.leftToeName, -0.12f, -0.3f, -0.05f);
		Bone(bear, BlobShadowBehaviour.rightToeName, 0.12f, -0.3f, -0.05f);
		return bear;
	}

	// Makes the bones along the path that are missing; the last one is placed at the given point.
	static void Bone(GameObject bear, string path, float x, float y, float z)
	{
		Transform parent = bear.transform;
		foreach (string boneName in path.Split('/'))
		{
			Transform bone = parent.Find(boneName);
			parent = bone != null ? bone : Make(boneName, parent.gameObject, parent.position).transform;
		}
		parent.position = new Vector3(x, y, z);
	}
}
