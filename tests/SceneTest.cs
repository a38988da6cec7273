using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene anew and drives it as the host does.
/// </summary>
public abstract class SceneTest
{
	protected readonly WeatherScene scene = new WeatherScene();

	protected WeatherController weather { get { return scene.weather; } }

	protected Animation bearAnimation { get { return scene.weatherBear.WeatherBear.animation; } }

	// What the action wrote to the console.
	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	// The weather bear's options and props that are switched on, by name, sorted.
	protected string Showing()
	{
		List<string> names = new List<string>();
		foreach (FieldInfo field in typeof(WeatherBearController).GetFields())
		{
			GameObject obj = field.GetValue(scene.weatherBear) as GameObject;
			if (obj != null && obj != scene.weatherBear.WeatherBear && obj.active)
				names.Add(obj.name.Replace("WeatherBear_Option_", ""));
		}
		names.Sort(StringComparer.Ordinal);
		return string.Join(" ", names);
	}

	protected AudioSource Sound(string clipName)
	{
		foreach (AudioSource source in weather.gameObject.GetComponents(typeof(AudioSource)))
		{
			if (source.clip != null && source.clip.name == clipName)
				return source;
		}
		return null;
	}

	protected string Queued(int last)
	{
		List<string> queue = bearAnimation.queued;
		return string.Join(", ", queue.GetRange(queue.Count - last, last));
	}

	protected float Alpha(int x, int y)
	{
		return scene.frostTexture.GetPixels()[y * scene.frostTexture.width + x].a;
	}

	protected static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
	}
}
