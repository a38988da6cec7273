/*
 * Drives a WeatherScene from a text script. Main reads standard input line by line until it ends,
 * skips blank lines and lines starting with #, echoes each remaining line and hands it to Run. Run
 * maps the line to one scene action, such as a weather message, a tap, a drag, a wait or a
 * property change. It returns false for anything it cannot match, and Main then repeats the usage
 * text. The print event writes a report built by the Describe overloads, which use reflection to
 * list every Current property and every public GameObject field of the controllers.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads host events, one a line, from standard input, and prints what the scene shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed at startup and again after every line that Run rejects.
	/// </summary>
	const string Usage = "weather MESSAGE | off | on | mode GameInteraction|Weather | tap X Y [SECONDS] | drag X1 Y1 X2 Y2 | wait SECONDS | menu SECONDS | set PROPERTY VALUE | print";

	public static void Main()
	{
		WeatherScene scene = new WeatherScene();
		Console.WriteLine("scene started, screen " + Screen.width + "x" + Screen.height + "; events: " + Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (!Run(scene, line))
				Console.WriteLine("not understood: " + line + " (events: " + Usage + ")");
		}
	}

	/// <summary>
	/// Needs at least one word; Main never passes a blank line.
	/// </summary>
	public static bool Run(WeatherScene scene, string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
		{
			// Except for weather, mode and set, whose arguments are words, every argument must be
			// a float in invariant format (0.5, not 0,5), or the line is rejected before anything
			// runs. For those three commands the numbers stay 0 and only their count is used.
			if (words[0] != "weather" && words[0] != "mode" && words[0] != "set" && !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]))
				return false;
		}
		SceneMode mode;
		PropertyInfo property;
		// The key is the first word plus the argument count, so "tap 10 20" becomes "tap 2" and
		// "tap 10 20 0.5" becomes "tap 3". A known word with the wrong count matches no case and
		// returns false.
		switch (words[0] + " " + numbers.Length)
		{
		case "weather 1":
			scene.Send(words[1]);
			return true;
		case "off 0":
		case "on 0":
			scene.weather.SetActive(words[0] == "on");
			return true;
		case "mode 1":
			// TryParse is case-sensitive here and also accepts a number, so "mode 1" gives
			// Weather.
			if (!Enum.TryParse(words[1], out mode))
				return false;
			scene.sceneController.CurrentMode = mode;
			return true;
		case "tap 2":
		case "tap 3":
			// Without a third number, the finger is held for one frame.
			scene.Tap(numbers[0], numbers[1], numbers.Length == 3 ? numbers[2] : WeatherScene.FrameTime);
			return true;
		case "drag 4":
			scene.Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
			return true;
		case "wait 1":
			scene.Wait(numbers[0]);
			return true;
		case "menu 1":
			// The number is stored as given, so "menu -1" ends the menu animation under
			// GameController's rule for negative values.
			scene.game.animationTimeOut = numbers[0];
			return true;
		case "set 2":
			property = typeof(WeatherController).GetProperty(words[1]);
			// Only WeatherController properties whose names begin with Current can be set, which
			// are the same ones that print lists.
			if (property == null || !property.Name.StartsWith("Current"))
				return false;
			// A bool takes exactly "true" or "false" in lower case. An enum takes a defined member
			// name, matched case-sensitively. Any other type or value rejects the line.
			if (property.PropertyType == typeof(bool) && (words[2] == "true" || words[2] == "false"))
				property.SetValue(scene.weather, words[2] == "true");
			else if (property.PropertyType.IsEnum && Enum.IsDefined(property.PropertyType, words[2]))
				property.SetValue(scene.weather, Enum.Parse(property.PropertyType, words[2]));
			else
				return false;
			return true;
		case "print 0":
			Console.Write(Describe(scene));
			return true;
		}
		return false;
	}

	static string Describe(WeatherScene scene)
	{
		StringBuilder text = new StringBuilder();
		WeatherController weather = scene.weather;
		text.Append("weather:");
		foreach (PropertyInfo property in typeof(WeatherController).GetProperties())
		{
			// Strips the seven letters of "Current", so a property named CurrentX prints as
			// X=value.
			if (property.Name.StartsWith("Current"))
				text.Append(" " + property.Name.Substring(7) + "=" + property.GetValue(weather));
		}
		text.AppendLine();
		// Each public GameObject field of the controller gets one line through the GameObject
		// overload.
		foreach (FieldInfo field in typeof(WeatherController).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
				Describe(text, (GameObject)field.GetValue(weather));
		}
		text.AppendLine("bear materials: " + Describe(weather.WeatherBearMaterial1) + " " + Describe(weather.WeatherBearMaterial2) + " " + Describe(weather.WeatherBearMaterial3));

		WeatherBearController bear = scene.weatherBear;
		text.Append("weather bear: " + (bear.WeatherBear.active ? "shown" : "hidden") + ", showing:");
		foreach (FieldInfo field in typeof(WeatherBearController).GetFields())
		{
			GameObject option = field.GetValue(bear) as GameObject;
			// Lists each active GameObject field other than the bear itself, which shows the
			// options and props that are visible.
			if (option != null && option != bear.WeatherBear && option.active)
				text.Append(" " + option.name);
		}
		text.AppendLine();
		text.AppendLine("  state " + bear.CurrentAnimateState + ", props " + bear.CurrentProps + ", sneeze " + bear.PlayNiesenAnimation);
		Animation animation = bear.WeatherBear.animation;
		text.AppendLine("  animation playing " + animation.playing + ", queued [" + string.Join(", ", animation.queued) + "]");
		text.AppendLine("  windsock wrap " + bear.Props_Windsock.animation.wrapMode + "; loops: " + Loops(animation, "stand") + Loops(animation, "regen_schirm_zu_stand") + Loops(animation, "regen_schirm_offen_stand") + Loops(animation, "anpusten_loop"));

		text.AppendLine("sounds:");
		foreach (GameObject owner in new GameObject[] { weather.gameObject, scene.frost.gameObject, bear.WeatherBear })
		{
			// A source with no clip is labelled after its owner, for example "WeatherController
			// effects".
			foreach (AudioSource source in owner.GetComponents(typeof(AudioSource)))
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1} volume {2:0.###} pitch {3:0.###}, one-shots {4}", source.clip == null ? owner.name + " effects" : source.clip.name, source.isPlaying ? "playing" : "stopped", source.volume, source.pitch, source.oneShots.Count));
		}

		int wiped = 0;
		foreach (Color pixel in scene.frostTexture.GetPixels())
		{
			// Only fully transparent pixels count as wiped. With the scene's 160 by 240 texture,
			// the total is 38400.
			if (pixel.a == 0)
				wiped++;
		}
		text.AppendLine("frost: " + (scene.frost.guiTexture.enabled ? "shown" : "hidden") + ", " + wiped + " of " + scene.frostTexture.width * scene.frostTexture.height + " pixels wiped");
		text.AppendLine("scene mode " + scene.sceneController.CurrentMode + ", menu animation time " + scene.game.animationTimeOut + ", touched: " + string.Join(", ", scene.touched));
		Describe(text, scene.ring.gameObject);
		Describe(text, scene.game.shadowMesh);
		text.AppendLine("blob shadows on: " + Shadowed(scene.game.DefaultBear) + Shadowed(bear.WeatherBear));
		return text.ToString();
	}

	static void Describe(StringBuilder text, GameObject obj)
	{
		text.Append("  " + obj.name + ": " + (obj.active ? "on" : "off"));
		// An object without a renderer prints no material part.
		if (obj.renderer != null)
			text.Append(", " + Describe(obj.renderer.material));
		text.AppendLine(", position " + obj.transform.position + ", scale " + obj.transform.localScale);
	}

	static string Describe(Material material)
	{
		// A null material gives "no material". Colour channels print with up to two decimals in
		// invariant format.
		return material == null ? "no material" : string.Format(CultureInfo.InvariantCulture, "{0} rgba({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})", material.name, material.color.r, material.color.g, material.color.b, material.color.a);
	}

	static string Loops(Animation animation, string clip)
	{
		// Returns the clip name and a space only when its wrap mode is Loop, so the concatenated
		// result names just the looping clips.
		return animation[clip].wrapMode == WrapMode.Loop ? clip + " " : "";
	}

	static string Shadowed(GameObject bear)
	{
		// Only the first BlobShadowBehaviour is described. An object with none adds an empty
		// string.
		foreach (BlobShadowBehaviour shadow in bear.GetComponents(typeof(BlobShadowBehaviour)))
			return bear.name + " (" + shadow.shadowMesh.name + ", " + shadow.shadowMaterial.name + ") ";
		return "";
	}
}
