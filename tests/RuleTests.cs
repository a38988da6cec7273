/*
 * Pins down the rules the jobs rest on: how the message fields are read, and the temperature and
 * rain-chance bands that dress the bear. It also covers the night table, thunder, background names
 * and scale, the sky and effect planes, how ambient sound passes between sources, idle cycling,
 * the frost edges, which taps count, and the height of the blob shadow. Each test sends messages
 * through the same scene as JobTests and checks the state left behind.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void TheMessagesFivePartsAreSeasonWeatherTemperatureRainChanceAndDaytime()
	{
		// Season 3 is Autumn, weather 6 is Cloudy and daytime 0 is Night. A 60 percent rain chance
		// at 15 degrees gives a closed umbrella and no sneeze.
		scene.Send("3;6;15;60;0");

		Assert.Equal(WeatherController.SeasonStates.Autumn, weather.CurrentSeason);
		Assert.Equal(WeatherController.WeatherStates.Cloudy, weather.CurrentWeatherState);
		Assert.Equal(WeatherController.DayTime.Night, weather.CurrentDayTime);
		Assert.Equal(BearAnimationState.UmbrellaClosed, scene.weatherBear.CurrentAnimateState);
		Assert.False(scene.weatherBear.PlayNiesenAnimation);
	}

	[Fact]
	public void WithoutAWeatherBearNothingIsRecorded()
	{
		// With the bear unset the snow message is dropped. After the bear is restored and the
		// controller switched on, the state is Cloudy rather than Snow, so nothing from that
		// message was kept for replay.
		weather.WeatherBear = null;
		scene.Send("2;2;-3;10;0");
		weather.WeatherBear = scene.weatherBear;
		weather.SetActive(true);

		Assert.Equal(WeatherController.WeatherStates.Cloudy, weather.CurrentWeatherState);
	}

	[Fact]
	public void SunnyDressesByTemperatureBand()
	{
		// The sunny bands, from the tested edges: 25 degrees and up brings the sunbed and the
		// sunglasses on the nose. 10 to 24 gives plain sunglasses and no sneeze. 9 and below gives
		// a scarf, winter boots and a sneeze.
		scene.Send("0;5;25;10;1");
		Assert.Equal("Augenlieder Badeschlappen Halsband NormalHaende Props_Sunbed Schleife SonnenbrilleAufNase", Showing());
		scene.Send("0;5;24;10;1");
		Assert.Equal("Augenlieder Halsband NormalFuesse NormalHaende Schleife Sonnenbrille", Showing());
		scene.Send("0;5;10;10;1");
		Assert.False(scene.weatherBear.PlayNiesenAnimation);
		scene.Send("0;5;9;10;1");
		Assert.Equal("Augenlieder NormalHaende Schal Schleife Sonnenbrille Winterstiefel", Showing());
		Assert.True(scene.weatherBear.PlayNiesenAnimation);
	}

	[Fact]
	public void CloudyChecksColdBeforeTheRainChance()
	{
		// Cloudy at 9 degrees dresses for cold despite an 80 percent rain chance. At 10 degrees,
		// 51 percent brings a closed umbrella and 50 percent does not, so the umbrella needs a
		// chance above 50.
		scene.Send("0;6;9;80;1");
		Assert.Equal("Augenlieder NormalHaende Schal Schleife Winterstiefel", Showing());
		scene.Send("0;6;10;51;1");
		Assert.Equal("Augenlieder Halsband NormalFuesse NormalHaende Regenschirm Schleife", Showing());
		Assert.Equal(BearAnimationState.UmbrellaClosed, scene.weatherBear.CurrentAnimateState);
		scene.Send("0;6;10;50;1");
		Assert.Equal("Augenlieder Halsband NormalFuesse NormalHaende Schleife", Showing());
	}

	[Fact]
	public void TheNightTableDropsSunglassesAndProps()
	{
		// At night, 26 degrees and sunny shows neither the sunbed nor sunglasses. Snow at -3 shows
		// gloves, scarf and winter boots, and weather 10 keeps the windsock with the storm
		// animation.
		scene.Send("0;5;26;10;0");
		Assert.Equal("Augenlieder Badeschlappen Halsband NormalHaende Schleife", Showing());
		scene.Send("2;2;-3;10;0");
		Assert.Equal("Augenlieder Handschuhe Schal Schleife Winterstiefel", Showing());
		scene.Send("0;10;20;10;0");
		Assert.Equal("Augenlieder Halsband NormalFuesse NormalHaende Props_Windsock Schleife", Showing());
		Assert.Equal(BearAnimationState.Storm, scene.weatherBear.CurrentAnimateState);
	}

	[Fact]
	public void ThunderHidesTheBearAndItsShadowAndSkipsTheFallbacks()
	{
		// Weather 3 is thunder: the bear and its drop shadow are hidden and no option is on, not
		// even NormalFuesse. A sunny message brings both back.
		scene.Send("0;3;20;80;1");

		Assert.False(scene.weatherBear.WeatherBear.active);
		Assert.False(weather.DropShadowPlane.active);
		Assert.Equal("", Showing());
		Assert.False(scene.weatherBear.CurrentOption_NormalFuesse);
		Assert.True(weather.ThunderPlane.active);

		scene.Send("0;5;20;10;1");
		Assert.True(scene.weatherBear.WeatherBear.active && weather.DropShadowPlane.active);
	}

	[Fact]
	public void TheBackgroundFollowsSeasonEffectAndDaytimeAndKeepsItsScreenSize()
	{
		// Weather codes 5, 6 and 4 pick the Normal, Cloudy and Thunder background names, and each
		// is sent by day, then by night. For example, season 1, weather 6 and daytime 0 give
		// MaterialBackground_WinterWithoutSnowCloudy_Night.
		string[] seasons = { "Summer", "WinterWithoutSnow", "WinterWithSnow", "Autumn" };
		string[] effects = { "5:Normal", "6:Cloudy", "4:Thunder" };
		for (int season = 0; season < 4; season++)
		{
			foreach (string effect in effects)
			{
				string[] weatherAndName = effect.Split(':');
				for (int day = 1; day >= 0; day--)
				{
					scene.Send(season + ";" + weatherAndName[0] + ";20;10;" + day);
					Assert.Equal("MaterialBackground_" + seasons[season] + weatherAndName[1] + (day == 1 ? "" : "_Night"), weather.BackgroundPlane.renderer.material.name);
					// The view is 4/3 by 2 world units, the planes 10 by 10.
					Assert.Equal(new Vector3(0.13333f, 0.2f, 1), weather.BackgroundPlane.transform.localScale);
					// Worked: 4/3 ÷ 10 = 0.13333 across and 2 ÷ 10 = 0.2 high, and the thunder
					// plane is scaled the same way.
					Assert.Equal(new Vector3(0.13333f, 0.2f, 1), weather.ThunderPlane.transform.localScale);
				}
			}
		}
	}

	[Fact]
	public void TheSkyShowsSunByDayAndCloudsWithTheDaytimesMaterial()
	{
		// Weather 7 shows the sun and its overlay by day and hides both at night. The clouds stay
		// and switch to the night material.
		scene.Send("0;7;20;10;1");
		Assert.True(weather.EffectPlane_Sun.active && weather.EffectPlane_SunOverlay.active);
		Assert.Equal("EffectPlane_Clouds_Day", weather.EffectPlane_Clouds.renderer.material.name);

		scene.Send("0;7;20;10;0");
		Assert.False(weather.EffectPlane_Sun.active || weather.EffectPlane_SunOverlay.active);
		Assert.False(weather.CurrentEffectSunVisible);
		Assert.True(weather.EffectPlane_Clouds.active);
		Assert.Equal("EffectPlane_Clouds_Night", weather.EffectPlane_Clouds.renderer.material.name);
	}

	[Fact]
	public void TheEffectPlaneShowsFogOrDarkenAndWaitsForAllItsFields()
	{
		// Weather 8 shows fog and weather 9 shows darken on the one effect plane. With the fog
		// material unset, the next message leaves the plane on and still set to Darken, so the
		// plane does not switch while a material field is missing.
		scene.Send("0;8;20;10;1");
		Assert.True(weather.EffectPlane.active);
		Assert.Equal("MaterialEffectPlane_Fog", weather.EffectPlane.renderer.material.name);
		scene.Send("0;9;20;10;1");
		Assert.Equal("MaterialEffectPlane_Darken", weather.EffectPlane.renderer.material.name);

		weather.MaterialEffectPlane_Fog = null;
		scene.Send("0;5;20;10;1");
		Assert.True(weather.EffectPlane.active);
		Assert.Equal(WeatherController.EffectPlanes.Darken, weather.CurrentEffectPlane);
	}

	[Fact]
	public void RainAndWindAndRainShareTheRainSourceWithoutADip()
	{
		// Going from rain to weather 1, the rain source holds 0.3 on every one of the 35 frames,
		// so it is never faded out and back in. The wind source rises to 0.3, and going back to
		// rain fades only the wind to 0.
		scene.Send("0;0;15;90;1");
		scene.Wait(1.1f);
		scene.Send("0;1;15;90;1");
		for (int frame = 0; frame < 35; frame++)
		{
			scene.Frames(1);
			Near(0.3f, Sound("Audio_AmbientRain").volume);
		}
		Near(0.3f, Sound("Audio_AmbientWind").volume);

		scene.Send("0;0;15;90;1");
		scene.Wait(1.1f);
		Near(0.3f, Sound("Audio_AmbientRain").volume);
		Assert.Equal(0f, Sound("Audio_AmbientWind").volume);
	}

	[Fact]
	public void IdlesCycleWithoutTheAdditionalOnesAndNotInStorm()
	{
		// With the additional idles off, two 15-second cycles give only idle1 and no sneeze. With
		// them on again at 20 degrees, the next two cycles are idle1 as well. Storm, weather 11,
		// adds nothing to the queue over 31 seconds.
		scene.Send("0;5;20;10;1");
		scene.weatherBear.CurrentOption_AdditionalIdleAnimations = false;
		scene.Wait(30.1f);
		Assert.Equal("idle1, stand, idle1, stand", Queued(4));
		Assert.Empty(scene.weatherBear.sneezeSound.oneShots);

		scene.weatherBear.CurrentOption_AdditionalIdleAnimations = true;
		scene.Wait(30);
		Assert.Equal("idle1, stand, idle1, stand", Queued(4));
		Assert.Empty(scene.weatherBear.sneezeSound.oneShots);

		scene.Send("0;11;20;10;1");
		int queued = bearAnimation.queued.Count;
		scene.Wait(31);
		Assert.Equal(queued, bearAnimation.queued.Count);
	}

	[Fact]
	public void UmbrellaStatesPrefixTheirIdles()
	{
		// Under the open umbrella, the idle and stand names take the regen_schirm_offen_ prefix.
		scene.Send("0;0;15;90;1");
		scene.Wait(15.1f);
		Assert.Equal("regen_schirm_offen_idle1, regen_schirm_offen_stand", Queued(2));
	}

	[Fact]
	public void AStrokeAtTheEdgeWipesOnlyWhatIsOnTheTexture()
	{
		// A drag from screen (0, 0) to (0, 100) runs down texture column 0 from row 0 to 50. The
		// part of the wipe left of column 0 falls off the texture and is dropped without an
		// exception. Column 12 is wiped and column 14 is kept.
		scene.Send("2;12;-5;0;1");
		string log = Logged(() => scene.Drag(0, 0, 0, 100));

		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0f, Alpha(0, 0));
		Assert.Equal(0f, Alpha(12, 25));
		Assert.Equal(1f, Alpha(14, 25));
	}

	[Fact]
	public void OnlyAShortTapOnAPartInGameInteractionFires()
	{
		// None of these fire: a 0.3-second hold on the nose, a one-frame tap at (20, 20) that hits
		// no part, and a nose tap in Weather mode.
		scene.Tap(160, 340.8f, 0.3f);
		scene.Tap(20, 20, WeatherScene.FrameTime);
		scene.sceneController.CurrentMode = SceneMode.Weather;
		scene.Tap(160, 340.8f, WeatherScene.FrameTime);
		Assert.Empty(scene.touched);

		scene.sceneController.CurrentMode = SceneMode.GameInteraction;
		// Back in GameInteraction with animationTimeOut at 1, a tap at (220, 300) fires the right
		// shoulder, and the ring then stands at (0, 0, -1).
		scene.game.animationTimeOut = 1;
		scene.Tap(220, 300, WeatherScene.FrameTime);
		scene.Wait(0.1f);
		Assert.Equal(new[] { "right shoulder" }, scene.touched);
		Assert.Equal(new Vector3(0, 0, -1), scene.ring.transform.position);

		string[] parts = { "left ear", "right ear", "left shoulder", "left foot", "right foot", "stomach" };
		// Screen x, y pairs, one for each part in the list above, in the same order. Each tap must
		// add that part last.
		float[] points = { 112, 384, 208, 384, 100, 300, 131.2f, 175.2f, 188.8f, 175.2f, 160, 252 };
		for (int part = 0; part < parts.Length; part++)
		{
			scene.Tap(points[2 * part], points[2 * part + 1], WeatherScene.FrameTime);
			Assert.Equal(parts[part], scene.touched[scene.touched.Count - 1]);
		}
	}

	[Fact]
	public void TheShadowSitsOnTheFloorForItsDepthButNeverAboveTheLowerToe()
	{
		// With the bear at z -5.95, the shadow lands at z -6, where the floor is -0.32 + 0.43 × 6
		// / 6 = 0.11, well below the bear at y 1.
		foreach (GameObject bear in new[] { scene.game.DefaultBear, scene.weatherBear.WeatherBear })
			bear.transform.position = new Vector3(0, 1, -5.95f);
		scene.Frames(1);
		Assert.Equal(new Vector3(0, 0.11f, -6), scene.game.shadowMesh.transform.position);

		// Both bears move the one shadow mesh; the default bear's script runs last.
		Transform toe = scene.game.DefaultBear.transform.Find(BlobShadowBehaviour.rightToeName);
		// Moving the default bear's right toe to y -0.5, below the 0.11 floor, pulls the shadow
		// down to -0.5. Its x stays 0 even though the toe is at 0.12.
		toe.position = new Vector3(0.12f, -0.5f, -6);
		scene.Frames(1);
		Assert.Equal(new Vector3(0, -0.5f, -6), scene.game.shadowMesh.transform.position);
	}
}
