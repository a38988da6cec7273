/*
 * Drives the example's weather scene through one scenario per job. Each test sends messages of
 * five semicolon-separated fields, moves time on, or taps or drags. It then reads back the
 * controller's state, the weather bear's shown options and animation queue, the audio sources, the
 * frost texture or the touch ring. SceneTest supplies the scene and the helpers, and xUnit builds
 * a new test instance for each test, so only the order of steps within one test matters.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, each through the example's scene.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void AMessageSetsTheWeatherSceneAndABadOneChangesNothing()
	{
		// The message "0;5;26;10;1" is logged back as Summer, Sunny, 26, 10, Day, so the fields
		// read in order as season, weather, temperature, rain chance and daytime, with 1 meaning
		// day.
		string log = Logged(() => scene.Send("0;5;26;10;1"));

		Assert.Contains("SetWeatherState: Summer, Sunny, 26, 10, Day", log);
		Assert.Contains("UpdateWeatherState: Sunny", log);
		Assert.Equal("MaterialBackground_SummerNormal", weather.BackgroundPlane.renderer.material.name);
		// The view is 2 world units high and the plane 10, so the plane's height scale is 2 / 10 =
		// 0.2.
		Near(0.2f, weather.BackgroundPlane.transform.localScale.y);
		Assert.False(weather.ParticlesRain.active || weather.ParticlesHeavyRain.active || weather.ParticlesSnow.active);
		Assert.True(weather.EffectPlane_Sun.active);
		Assert.False(weather.EffectPlane_Moon.active || weather.ThunderPlane.active || weather.EffectPlane.active);
		Assert.Equal(1f, weather.WeatherBearMaterial1.color.r);

		// A message with four fields and one whose temperature is not a number are both rejected
		// with a log line. The checks after them show that the sunny summer state from the first
		// message survives both.
		Assert.Contains("The amount of arguments is wrong", Logged(() => scene.Send("2;2;-3;10")));
		Assert.Contains("Something went wrong during parsing", Logged(() => scene.Send("2;2;x;10;0")));
		Assert.Equal(WeatherController.WeatherStates.Sunny, weather.CurrentWeatherState);
		Assert.Equal("MaterialBackground_SummerNormal", weather.BackgroundPlane.renderer.material.name);
	}

	[Fact]
	public void TheBearIsDressedForTheWeather()
	{
		// Weather 0 at 15 degrees with a 90 percent rain chance gives boots and an umbrella. The
		// opening animation plays first, and the two open-umbrella loops are queued behind it.
		scene.Send("0;0;15;90;1");

		Assert.Equal("Augenlieder Gummistiefel Halsband NormalHaende Regenschirm Schleife", Showing());
		Assert.Equal("regen_schirm_aufmachen", bearAnimation.playing);
		Assert.Equal("regen_schirm_offen_idle, regen_schirm_offen_stand", Queued(2));
		Assert.Equal(WrapMode.Loop, bearAnimation["regen_schirm_offen_stand"].wrapMode);
		Assert.False(scene.weatherBear.PlayNiesenAnimation);
	}

	[Fact]
	public void OffShowsASilentSummerDayAndOnReplaysTheLastMessage()
	{
		// The first message is sent while the controller is on and the second while it is off. Off
		// shows a silent, sunny summer day with the bear hidden and no props, whatever was sent.
		scene.Send("2;0;5;90;0");
		weather.SetActive(false);
		scene.Send("3;2;-5;10;0");

		Assert.Equal(WeatherController.WeatherStates.Sunny, weather.CurrentWeatherState);
		Assert.Equal(WeatherController.SeasonStates.Summer, weather.CurrentSeason);
		Assert.Equal(WeatherController.DayTime.Day, weather.CurrentDayTime);
		Assert.Equal(WeatherController.AmbientSounds.None, weather.CurrentAmbientSound);
		Assert.False(scene.weatherBear.WeatherBear.active);
		Assert.Equal(BearProps.None, scene.weatherBear.CurrentProps);

		// Switching back on applies the last message sent while off, season 3 and weather 2, which
		// gives Autumn and Snow.
		weather.SetActive(true);

		Assert.Equal(WeatherController.WeatherStates.Snow, weather.CurrentWeatherState);
		Assert.Equal(WeatherController.SeasonStates.Autumn, weather.CurrentSeason);
		Assert.True(scene.weatherBear.WeatherBear.active);
	}

	[Fact]
	public void AmbientSoundFadesToTheWeathersSources()
	{
		scene.Send("0;5;26;10;1");
		// The wait of just over a second comes before the volumes are read. After it, sun has the
		// default source at full volume, and rain has the rain source at 0.3 with the others at 0.
		scene.Wait(1.1f);
		Assert.True(Sound("Audio_AmbientDefault").isPlaying);
		Assert.Equal(1f, Sound("Audio_AmbientDefault").volume);

		scene.Send("0;0;15;90;1");
		scene.Wait(1.1f);
		Assert.True(Sound("Audio_AmbientRain").isPlaying);
		Near(0.3f, Sound("Audio_AmbientRain").volume);
		Assert.Equal(0f, Sound("Audio_AmbientDefault").volume);
		Assert.Equal(0f, Sound("Audio_AmbientWind").volume);
	}

	[Fact]
	public void TheMoonShowsTodaysPhaseAtNightOnly()
	{
		// The phase is read before the night message so that the expected material name uses the
		// same phase. The names are indexed by the phase's numeric value.
		WeatherController.MoonPhases phase = weather.getCurrentMoonPhase();
		scene.Send("0;5;20;0;0");

		Assert.Equal(phase != WeatherController.MoonPhases.None, weather.EffectPlane_Moon.active);
		string[] materials = { null, "Increase", "Half2", "Three_Quarters", "Full", "Three_Quarters_Decrease", "Half", "Decrease" };
		if (phase != WeatherController.MoonPhases.None)
			Assert.Equal("MaterialBackground_Moon_" + materials[(int)phase], weather.EffectPlane_Moon.renderer.material.name);

		// The same message with daytime 1 hides the moon, whatever the phase.
		scene.Send("0;5;20;0;1");
		Assert.False(weather.EffectPlane_Moon.active);
	}

	[Fact]
	public void TheBearIdlesEveryFifteenSecondsAndSneezesWhenCold()
	{
		// Snow at -3 degrees counts as cold. The waits, each just past a 15-second cycle, find
		// idle1, then the sneeze niest with one sneeze sound, then idle1, then schulter_antippen,
		// each followed by stand.
		scene.Send("0;2;-3;10;1");

		scene.Wait(15.1f);
		Assert.Equal("idle1, stand", Queued(2));
		scene.Wait(15);
		Assert.Equal("niest, stand", Queued(2));
		Assert.Single(scene.weatherBear.sneezeSound.oneShots);
		scene.Wait(15);
		Assert.Equal("idle1, stand", Queued(2));
		scene.Wait(15);
		Assert.Equal("schulter_antippen, stand", Queued(2));
	}

	[Fact]
	public void ADragScratchesTheFrostWithSound()
	{
		// Weather 12 at -5 degrees shows the frost, and the drag comes after a half-second wait.
		scene.Send("2;12;-5;0;1");
		Assert.True(weather.CurrentIcePlaneVisible);
		scene.Wait(0.5f);
		scene.Drag(60, 240, 260, 240);

		// The stroke runs along texture row 120 from x 30 to 130, 13 pixels wide each side.
		Assert.Equal(0f, Alpha(80, 120));
		// The screen points (60, 240) and (260, 240) halve to texture points (30, 120) and (130,
		// 120). Row 108 is 12 below the stroke and wiped, while row 134 is 14 above and kept.
		// Column 18 is 12 left of the start and wiped, while column 16 is 14 left and kept.
		Assert.Equal(0f, Alpha(80, 108));
		Assert.Equal(1f, Alpha(80, 134));
		Assert.Equal(0f, Alpha(18, 120));
		Assert.Equal(1f, Alpha(16, 120));
		// The drag starts both scratch sources, with a volume from 0.5 to 1 and a pitch from 0.95
		// to 1.05. Another 0.15 seconds later the first source is silent.
		Assert.True(scene.frost.scratch_Start_01.isPlaying);
		Assert.True(scene.frost.scratch_Start_02.isPlaying);
		Assert.InRange(scene.frost.scratch_Start_01.volume, 0.5f, 1f);
		Assert.InRange(scene.frost.scratch_Start_01.pitch, 0.95f, 1.05f);

		scene.Wait(0.15f);
		Assert.Equal(0f, scene.frost.scratch_Start_01.volume);

		// Sending the frost message again restores a fully frosted texture, and a sunny message
		// then stops the scratch sound.
		scene.Send("2;12;-5;0;1");
		Assert.Equal(1f, Alpha(80, 120));
		scene.Send("0;5;26;10;1");
		Assert.False(scene.frost.scratch_Start_01.isPlaying);
	}

	[Fact]
	public void TappingTheNoseFiresItsActionAndMovesTheRing()
	{
		// A one-frame tap at (160, 340.8) hits the nose. The ring only reaches (0, 0.42, -1) after
		// one more frame.
		scene.Tap(160, 340.8f, WeatherScene.FrameTime);

		Assert.Equal(new[] { "nose" }, scene.touched);
		scene.Frames(1);
		Assert.Equal(new Vector3(0, 0.42f, -1), scene.ring.transform.position);

		// A part whose bone was not found is passed over, and the other parts still fire.
		scene.touch.nose = null;
		scene.Tap(112, 384, WeatherScene.FrameTime);
		Assert.Equal(new[] { "nose", "left ear" }, scene.touched);
	}

	[Fact]
	public void TheRingGrowsAndFadesOverOneSecond()
	{
		scene.Tap(160, 340.8f, WeatherScene.FrameTime);
		scene.Wait(0.5f);

		// Half a second in, less the frame that the ring lags behind the tap.
		Near(0.293f, scene.ring.transform.localScale.x);
		Near(0.533f, scene.ring.renderer.material.color.a);

		// At the ear tap the ring is still where the nose put it. Half a second later it is near
		// its full size of 0.4 and almost clear, as a full second after the first tap, so a tap
		// during its run does not restart it.
		scene.Tap(112, 384, WeatherScene.FrameTime);
		Assert.Equal(new Vector3(0, 0.42f, -1), scene.ring.transform.position);
		scene.Wait(0.5f);
		Assert.InRange(scene.ring.transform.localScale.x, 0.39f, 0.4f);
		Assert.InRange(scene.ring.renderer.material.color.a, 0f, 0.04f);
	}

	[Fact]
	public void EachBearCarriesABlobShadowUnderItsToes()
	{
		// The default bear and the weather bear each carry a BlobShadowBehaviour, and both share
		// the game's one shadow mesh and material.
		foreach (GameObject bear in new[] { scene.game.DefaultBear, scene.weatherBear.WeatherBear })
		{
			BlobShadowBehaviour shadow = (BlobShadowBehaviour)bear.GetComponents(typeof(BlobShadowBehaviour))[0];
			Assert.Same(scene.game.shadowMesh, shadow.shadowMesh);
			Assert.Same(scene.game.shadowMaterial, shadow.shadowMaterial);
		}
		// One frame lets the shadow scripts place the mesh. Worked: -0.32 + 0.43 × 0.05 / 6 =
		// -0.32 + 0.00358 = -0.31642.
		scene.Frames(1);

		// The toes stand at z -0.05, where the floor is at -0.32 + 0.43 * 0.05 / 6.
		Assert.Equal(new Vector3(0, -0.31642f, -0.05f), scene.game.shadowMesh.transform.position);
		Near(0.6f, scene.game.shadowMaterial.color.a);
	}

	[Fact]
	public void TheAppSetsTheThunderClapAndSignByHand()
	{
		// The fourth AudioSource on the weather object receives the effect one-shots, and setting
		// the same effect twice plays it twice.
		AudioSource effects = (AudioSource)weather.gameObject.GetComponents(typeof(AudioSource))[3];
		Assert.True(Program.Run(scene, "set CurrentSoundEffect Thunder"));
		Assert.True(Program.Run(scene, "set CurrentSoundEffect Thunder"));
		Assert.Equal(new[] { weather.Audio_EffectThunder, weather.Audio_EffectThunder }, effects.oneShots);

		// The thunder sign stays on until the next message clears it.
		Assert.True(Program.Run(scene, "set CurrentThunderSignVisible true"));
		Assert.True(weather.EffectPlane_ThunderSign.active);
		scene.Send("0;5;26;10;1");
		Assert.False(weather.EffectPlane_ThunderSign.active);

		// An unknown enum value and an unknown property both make Run return false, and nothing
		// more is played.
		Assert.False(Program.Run(scene, "set CurrentSoundEffect Loud"));
		Assert.False(Program.Run(scene, "set Volume 3"));
		Assert.Equal(2, effects.oneShots.Count);
	}
}
