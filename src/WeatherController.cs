/*
 * Drives a layered 2D weather scene: a background plane, overlay planes for sun, moon, clouds, fog
 * and lightning, particle emitters, a frost overlay, looping ambient audio and a configurable bear
 * character. A weather update arrives either as five values or as a semicolon-separated string of
 * integers, is cached so it can be replayed after reactivation, and then flows through the public
 * properties, whose setters route to Update methods that change the scene objects and record the
 * backing field the getter returns. Several of those methods read each other's stored state, so
 * season, day time and weather are applied in that order. Ambient audio does not switch at once: a
 * fade position advanced in Update crossfades the looping sources over about one second.
 */
using System;
using UnityEngine;

/// <summary>
/// Lives on a GameObject that also receives the four AudioSources added in Awake; Update only
/// records the mouse position and drives the ambient crossfade.
/// </summary>
public class WeatherController : MonoBehaviour
{
	/// <summary>
	/// Every value has a full scene preset in UpdateWeatherState and a bear configuration in both
	/// branches of SetWeatherState. The declaration order fixes each value's integer (Rain 0
	/// through Frost 12), which the string overload of SetWeatherState relies on when it casts the
	/// second field, so reordering changes what incoming messages mean.
	/// </summary>
	public enum WeatherStates
	{
		Rain,
		HeavyRain,
		Snow,
		Thunder,
		ThunderWithoutRain,
		Sunny,
		Cloudy,
		Bright,
		Fog,
		StormWithRain,
		StormWithSun,
		StormWithClouds,
		Frost
	}
	
	/// <summary>
	/// The ordinals (Summer 0, WinterWithoutSnow 1, WinterWithSnow 2, Autumn 3) are what the first
	/// field of a string message is cast to. Each season has a normal, clouded and thunder
	/// background material for day and another set for night.
	/// </summary>
	public enum SeasonStates
	{
		Summer,
		WinterWithoutSnow,
		WinterWithSnow,
		Autumn
	}
	
	/// <summary>
	/// Night is 0 and Day is 1, so a fifth message field of 1 selects Day; other integers are cast
	/// without a check.
	/// </summary>
	public enum DayTime
	{
		Night,
		Day
	}
	
	/// <summary>
	/// Results of getCurrentMoonPhase; None hides the moon plane, and every other value picks one
	/// of the moon materials in UpdateEffectMoon.
	/// </summary>
	public enum MoonPhases
	{
		None,
		Increasing,
		HalfIncreasing,
		ThreeQuarters,
		Full,
		ThreeQuartersDecreasing,
		HalfDecreasing,
		Decreasing
	}
	
	/// <summary>
	/// Only stored: UpdateAudioAmbient records it and nothing in this class plays audio from it.
	/// </summary>
	public enum AudioAmbients
	{
		None,
		Birds,
		Rain,
		HeavyRain,
		Thunder
	}
	
	/// <summary>
	/// Chooses which single particle emitter UpdateParticles enables; None disables all three.
	/// </summary>
	public enum Particles
	{
		None,
		Rain,
		HeavyRain,
		Snow
	}
	
	public enum LightEffects
	{
		None,
		Thunder
	}
	
	public enum BackgroundEffects
	{
		None,
		Clouded,
		Thunder
	}
	
	/// <summary>
	/// None deactivates the shared effect plane; Fog and Darken activate it with different
	/// materials.
	/// </summary>
	public enum EffectPlanes
	{
		None,
		Fog,
		Darken
	}

	/// <summary>
	/// Selects which looping sources the crossfade brings up: Birds uses the default clip source,
	/// Rain and Wind their own sources, and WindAndRain both of the latter two.
	/// </summary>
	public enum AmbientSounds
	{
		None,
		Birds,
		Wind,
		Rain,
		WindAndRain
	}

	/// <summary>
	/// Thunder plays a one-shot clip on each assignment; None plays nothing and does not stop a
	/// clip already playing.
	/// </summary>
	public enum SoundEffects
	{
		None,
		Thunder
	}
	
	/// <summary>
	/// Assigning runs UpdateDayTimeState, which reapplies the background and tints the bear; sun,
	/// moon, clouds and birds only pick up the new value the next time they are set, which is why
	/// SetWeatherState assigns day time before the weather state.
	/// </summary>
	public DayTime CurrentDayTime {
		get {
			return _currentDayTime;
		}
		set {
			UpdateDayTimeState(value);
		}
	}
	
	/// <summary>
	/// Assigning swaps the background material for the stored day time and background effect; no
	/// overlays, particles or sounds change.
	/// </summary>
	public SeasonStates CurrentSeason {
		get {
			return _currentSeason;
		}
		set {
			UpdateSeasonState(value);
		}
	}
	
	public AudioAmbients CurrentAudioAmbient {
		get {
			return _currentAudioAmbient;
		}
		set {
			UpdateAudioAmbient(value);
		}
	}
	
	public Particles CurrentParticles {
		get {
			return _currentParticles;
		}
		set {
			UpdateParticles(value);
		}
	}
	
	public LightEffects CurrentLightEffect {
		get {
			return _currentLightEffect;
		}
		set {
			UpdateLightEffect(value);
		}
	}
	
	public BackgroundEffects CurrentBackgroundEffect {
		get {
			return _currentBackgroundEffect;
		}
		set {
			UpdateBackgroundEffect(value);
		}
	}
	
	public EffectPlanes CurrentEffectPlane {
		get {
			return _currentEffectPlane;
		}
		set {
			UpdateEffectPlane(value);
		}
	}
	
	/// <summary>
	/// Assigning starts a crossfade from the previously stored sound; the audible change completes
	/// about one second later through Update.
	/// </summary>
	public AmbientSounds CurrentAmbientSound {
		get {
			return _currentAmbientSound;
		}
		set {
			UpdateAmbientSound(value);
		}
	}
	
	public SoundEffects CurrentSoundEffect {
		get {
			return _currentSoundEffect;
		}
		set {
			UpdateSoundEffect(value);
		}
	}
	
	/// <summary>
	/// Assigning also reapplies the day or night cloud material and refits the cloud plane to the
	/// view.
	/// </summary>
	public bool CurrentEffectCloudsVisible {
		get {
			return _currentEffectCloudsVisible;
		}
		set {
			UpdateEffectClouds(value);
		}
	}
	
	/// <summary>
	/// The getter returns the value after masking, so it reads false at night even when true was
	/// assigned.
	/// </summary>
	public bool CurrentEffectSunVisible {
		get {
			return _currentEffectSunVisible;
		}
		set {
			UpdateEffectSun(value);
		}
	}
	
	/// <summary>
	/// Likewise masked: false by day, and false whenever the computed moon phase is None while
	/// EffectPlane_Moon is assigned.
	/// </summary>
	public bool CurrentEffectMoonVisible {
		get {
			return _currentEffectMoonVisible;
		}
		set {
			UpdateEffectMoon(value);
		}
	}
	
	public bool CurrentThunderSignVisible {
		get {
			return _currentThunderSignVisible;
		}
		set {
			UpdateThunderSign(value);
		}
	}
	
	/// <summary>
	/// Assigning expands the weather into the eleven presentation properties at once; it does not
	/// touch the bear, which only SetWeatherState configures.
	/// </summary>
	public WeatherStates CurrentWeatherState {
		get {
			return _currentWeatherState;
		}
		set {
			UpdateWeatherState( value );
		}
	}
	
	
	public bool CurrentIcePlaneVisible {
		get {
			return _currentIcePlaneVisible;
		}
		set {
			UpdateIcePlaneVisibility(value);
		}
	}
	
	/// <summary>
	/// Shows or hides the frost overlay when one is assigned; without it the flag is still
	/// recorded, so the getter reports the requested value.
	/// </summary>
	public void UpdateIcePlaneVisibility(bool iceVisibility) {
			if (_frostEffect != null) {
				if (iceVisibility) {
					_frostEffect.Show();
				} else {
					_frostEffect.Hide();
				}
		}		
		_currentIcePlaneVisible = iceVisibility;
	}
	
	/// <summary>
	/// Starts as Day, so effects applied before any SetWeatherState call treat the scene as
	/// daytime.
	/// </summary>
	DayTime _currentDayTime = DayTime.Day;
	
	/// <summary>
	/// Backing fields for the properties above, written only by the matching Update methods; enum
	/// fields start at their zero value (Summer or None) and the flags at false.
	/// </summary>
	SeasonStates _currentSeason;
	AudioAmbients _currentAudioAmbient;
	Particles _currentParticles;
	LightEffects _currentLightEffect;
	BackgroundEffects _currentBackgroundEffect;
	EffectPlanes _currentEffectPlane;
	AmbientSounds _currentAmbientSound;
	SoundEffects _currentSoundEffect;
	bool _currentEffectCloudsVisible;
	bool _currentEffectSunVisible;
	bool _currentEffectMoonVisible;
	bool _currentThunderSignVisible;
	bool _currentIcePlaneVisible;
	
	
	//touchscreen stuff
	Vector3 previousMousePosition = Vector3.zero;
	
	/// <summary>
	/// Full-screen plane whose renderer receives the background material; UpdateSeasonState refits
	/// it to the camera view on each call.
	/// </summary>
	public GameObject		BackgroundPlane;
	/// <summary>
	/// Day backgrounds, one per season and background effect (Normal for None, Cloudy for Clouded,
	/// Thunder for Thunder). Any left unassigned is skipped, so the plane keeps whatever material
	/// it had.
	/// </summary>
	public Material			MaterialBackground_SummerNormal;
	public Material			MaterialBackground_SummerCloudy;
	public Material			MaterialBackground_SummerThunder;
	public Material			MaterialBackground_AutumnNormal;
	public Material			MaterialBackground_AutumnCloudy;
	public Material			MaterialBackground_AutumnThunder;
	public Material			MaterialBackground_WinterWithSnowNormal;
	public Material			MaterialBackground_WinterWithSnowCloudy;
	public Material			MaterialBackground_WinterWithSnowThunder;
	public Material			MaterialBackground_WinterWithoutSnowNormal;
	public Material			MaterialBackground_WinterWithoutSnowCloudy;
	public Material			MaterialBackground_WinterWithoutSnowThunder;
	
	/// <summary>
	/// Night counterparts, chosen whenever the stored day time is not Day.
	/// </summary>
	public Material			MaterialBackground_SummerNormal_Night;
	public Material			MaterialBackground_SummerCloudy_Night;
	public Material			MaterialBackground_SummerThunder_Night;
	public Material			MaterialBackground_AutumnNormal_Night;
	public Material			MaterialBackground_AutumnCloudy_Night;
	public Material			MaterialBackground_AutumnThunder_Night;
	public Material			MaterialBackground_WinterWithSnowNormal_Night;
	public Material			MaterialBackground_WinterWithSnowCloudy_Night;
	public Material			MaterialBackground_WinterWithSnowThunder_Night;
	public Material			MaterialBackground_WinterWithoutSnowNormal_Night;
	public Material			MaterialBackground_WinterWithoutSnowCloudy_Night;
	public Material			MaterialBackground_WinterWithoutSnowThunder_Night;
	
	/// <summary>
	/// Moon materials; UpdateEffectMoon maps Increase to Increasing, Half2 to HalfIncreasing,
	/// Three_Quarters to ThreeQuarters, Full to Full, Three_Quarters_Decrease to
	/// ThreeQuartersDecreasing, Half to HalfDecreasing and Decrease to Decreasing.
	/// </summary>
	public Material			MaterialBackground_Moon_Full;
	public Material			MaterialBackground_Moon_Increase;
	public Material			MaterialBackground_Moon_Half;
	public Material			MaterialBackground_Moon_Three_Quarters;
	public Material			MaterialBackground_Moon_Decrease;
	public Material 		MaterialBackground_Moon_Half2;
	public Material			MaterialBackground_Moon_Three_Quarters_Decrease;
	
	/// <summary>
	/// Bear materials whose _Color UpdateDayTimeState sets to white by day and to 60 percent grey
	/// at night.
	/// </summary>
	public Material			WeatherBearMaterial1;
	public Material			WeatherBearMaterial2;
	public Material			WeatherBearMaterial3;
	
	/// <summary>
	/// Emitter objects toggled by UpdateParticles; at most one is active after each call.
	/// </summary>
	public GameObject		ParticlesRain;
	public GameObject		ParticlesHeavyRain;
	public GameObject		ParticlesSnow;	
	
	public GameObject		EffectPlane_ThunderSign;
	public GameObject		EffectPlane_Clouds;
	public GameObject		EffectPlane_Sun;
	public GameObject		EffectPlane_SunOverlay;
	public GameObject		EffectPlane_Moon;
	/// <summary>
	/// Single plane reused for fog and darkening; UpdateEffectPlane swaps its material and does
	/// nothing unless the plane and both materials are assigned.
	/// </summary>
	public GameObject		EffectPlane;
	public Material			MaterialEffectPlane_Fog;
	public Material			MaterialEffectPlane_Darken;
	/// <summary>
	/// Lightning overlay enabled for LightEffects.Thunder and refitted to the view on every
	/// light-effect change.
	/// </summary>
	public GameObject  ThunderPlane;
	/// <summary>
	/// Shown together with the bear in SetWeatherState and hidden with it for the two thunder
	/// states.
	/// </summary>
	public GameObject DropShadowPlane;
	
	/// <summary>
	/// Cloud overlay materials, chosen by the day time stored at the moment cloud visibility is
	/// set.
	/// </summary>
	public Material      EffectPlane_Clouds_Day;
	public Material			EffectPlane_Clouds_Night;
	
	/// <summary>
	/// Required by SetWeatherState, which returns without caching anything while this is null.
	/// </summary>
	public WeatherBearController WeatherBear;
	
	public AudioClip		Audio_AmbientDefault;
	public AudioClip		Audio_AmbientRain;
	public AudioClip		Audio_AmbientWind;
	public AudioClip		Audio_EffectThunder;
	
	/// <summary>
	/// Created at runtime in Awake on this GameObject, one per ambient clip plus one for thunder
	/// one-shots.
	/// </summary>
	AudioSource				_audioSource_AmbientDefault;
	AudioSource				_audioSource_AmbientRain;
	AudioSource				_audioSource_AmbientWind;
	AudioSource				_audioSource_EffectThunder;
	
	/// <summary>
	/// Optional frost overlay; when null, ice-plane changes only update the stored flag.
	/// </summary>
	public FrostTextureBehaviour _frostEffect;
	
	/// <summary>
	/// Weather reported by the getter before any update arrives.
	/// </summary>
	WeatherStates _currentWeatherState = WeatherStates.Sunny;
	/// <summary>
	/// Last values passed to SetWeatherState, kept even while inactive so SetActive(true) can
	/// replay them; before the first call they replay as Summer, Cloudy, 0, 0 and Night, Night
	/// being the zero value of DayTime.
	/// </summary>
	WeatherStates _lastWeatherState = WeatherStates.Cloudy;
	SeasonStates _lastSeasonState;
	int _lastTemperature;
	int _lastRainpossibilty;
	DayTime _lastDayTime;
	/// <summary>
	/// While false, SetWeatherState only caches its arguments and applies nothing.
	/// </summary>
	bool _active = true;

	int moonPhase = -1;
	
	/// <summary>
	/// The audio sources must exist before the first Update, because the fade code reads and writes
	/// their volumes on the first frames.
	/// </summary>
	void Awake()
	{
		CreateAudioSources();
	}

	void Start()
	{

	}

	void Update()
	{
		previousMousePosition = Input.mousePosition;

		// Advances the ambient crossfade once per frame, so fades progress only while this
		// component updates.
		UpdateAmbientSoundFade();
	}
	
	/// <summary>
	/// Deactivation forces a neutral scene (day, sunny, summer, no sounds, no props) and hides the
	/// bear; activation shows the bear again and replays the cached weather through
	/// SetWeatherState, which now passes its active check.
	/// </summary>
	public void SetActive (bool active) {
		if (active) {
			_active = true;
			WeatherBear.WeatherBear.SetActiveRecursively(true);
			SetWeatherState(_lastSeasonState, _lastWeatherState, _lastTemperature, _lastRainpossibilty, _lastDayTime);
		} else {
			// Day time is set first so the following Sunny preset picks day materials; that preset
			// starts a bird fade, which the later CurrentAmbientSound = None replaces with a fade
			// to silence.
			CurrentDayTime = DayTime.Day;
			WeatherBear.PlayNiesenAnimation = false;
			_active = false;
			CurrentWeatherState = WeatherStates.Sunny;
			CurrentSeason = SeasonStates.Summer;
			WeatherBear.WeatherBear.SetActiveRecursively(false);
			CurrentSoundEffect = SoundEffects.None;
			CurrentAmbientSound = AmbientSounds.None;
			WeatherBear.CurrentProps = BearProps.None;
		}
	}
	
	/// <summary>
	/// Estimates the moon's age in whole days from the local system clock and buckets it into a
	/// phase. It is recomputed on every call, and since Jd depends only on the date, the result can
	/// change only when the date does.
	/// </summary>
	public MoonPhases getCurrentMoonPhase() {
		double k = 29.530588853; // lunar cycle
		MoonPhases phase = MoonPhases.Full;

		int hours = DateTime.Now.Hour;
		int days = DateTime.Now.Day;
		int months = DateTime.Now.Month;
		int years = DateTime.Now.Year;

		double Y, M, Jd1, Jd2, Jd3, Jd, IP;
		int age;
		
		// January and February are counted in the previous year: for months 1 and 2, (12 - months)
		// / 10 floors to 1, and for months 3 to 12 it floors to 0.
		Y = years - Math.Floor((12d - months) / 10d);
		// Shifts months so March becomes 0, December 9, and January and February 10 and 11 after
		// the wrap below.
		M = months + 9;
		if (M >= 12){
			M = M - 12;
		}
		
		Jd1 = Math.Floor(365.25 * (Y + 4712));
		Jd2 = Math.Floor(30.6 * M + 0.5);
		Jd3 = Math.Floor(Math.Floor(Y / 100 + 49) * 0.75) - 38;
		// (hours - 1) / 24 is integer division and gives 0 for every hour from 0 to 23, so Jd
		// depends only on the date.
		Jd = Jd1 + Jd2 + (days + (hours - 1) / 24) + 59;
		
		if (Jd > 2299160) Jd = Jd - Jd3;
		IP = (Jd - 2451550.1) / k;
		// Keeps only the fractional part of the cycle count, a value in the range 0 up to but not
		// including 1.
		IP = IP - Math.Floor(IP); if (IP < 0) IP = IP + 1;
		// IP * k stays below 29.53, so the cast gives 0 to 29. Example: IP 0.5 gives 14.765, age
		// 14, which buckets as ThreeQuarters.
		age = (int)(IP * k) % 30;
		
		// Buckets by age: 0 None, 1 to 6 Increasing, 7 HalfIncreasing, 8 to 14 ThreeQuarters, 15
		// and 16 Full, 17 ThreeQuartersDecreasing, 18 to 23 HalfDecreasing, 24 to 29 Decreasing.
		if (age == 0) {phase = MoonPhases.None;}
		else if (age < 7) {phase = MoonPhases.Increasing;}
		else if (age == 7) {phase = MoonPhases.HalfIncreasing;}
		else if (age <= 14) {phase = MoonPhases.ThreeQuarters;}
		else if (age <= 16) {phase = MoonPhases.Full;}
		else if (age < 18){phase = MoonPhases.ThreeQuartersDecreasing;}
		else if (age < 23){phase = MoonPhases.HalfDecreasing;}
		else if(age == 23){phase = MoonPhases.HalfDecreasing;}
		else{phase = MoonPhases.Decreasing;}

		return phase;
	}
	
	#region Updates for Weather State
	
	/// <summary>
	/// Stores the day time before reapplying the season, because UpdateSeasonState picks day or
	/// night materials from the stored field; passing the unchanged season only refreshes the
	/// background.
	/// </summary>
	void UpdateDayTimeState(DayTime daytime)
	{
		_currentDayTime = daytime;
		UpdateSeasonState(_currentSeason);
		
		// Tints all three bear materials: white by day, 0.6 grey with full alpha for any other
		// value.
		if (daytime == DayTime.Day) {
			WeatherBearMaterial1.SetColor("_Color", Color.white);
			WeatherBearMaterial2.SetColor("_Color", Color.white);
			WeatherBearMaterial3.SetColor("_Color", Color.white);
		}
		else {
			WeatherBearMaterial1.SetColor("_Color", new Color(0.6f,0.6f,0.6f,1));
			WeatherBearMaterial2.SetColor("_Color", new Color(0.6f,0.6f,0.6f,1));
			WeatherBearMaterial3.SetColor("_Color", new Color(0.6f,0.6f,0.6f,1));
		}
	}
	
	/// <summary>
	/// Selects the background material from the new season, the stored background effect and the
	/// stored day time, then refits the plane. Example: Autumn at night with
	/// BackgroundEffects.Clouded picks MaterialBackground_AutumnCloudy_Night. The season is stored
	/// last, also when no background plane is assigned.
	/// </summary>
	void UpdateSeasonState(SeasonStates newSeasonState)
	{
		if (BackgroundPlane != null)
		{
			if (_currentDayTime == DayTime.Day)
			{
				switch (newSeasonState)
				{
				case SeasonStates.Summer:
					// A null material for the combination leaves the previous material in place.
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_SummerNormal != null)		BackgroundPlane.renderer.material = MaterialBackground_SummerNormal;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_SummerCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerCloudy;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_SummerThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerThunder;
					break;
				case SeasonStates.Autumn:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_AutumnNormal != null)		BackgroundPlane.renderer.material = MaterialBackground_AutumnNormal;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_AutumnCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnCloudy;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_AutumnThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnThunder;
					break;
				case SeasonStates.WinterWithSnow:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_WinterWithSnowNormal != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowNormal;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_WinterWithSnowCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowCloudy;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_WinterWithSnowThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowThunder;
					break;
				case SeasonStates.WinterWithoutSnow:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_WinterWithoutSnowNormal != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowNormal;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_WinterWithoutSnowCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowCloudy;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_WinterWithoutSnowThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowThunder;
					break;
				}
			}
			else
			{
				switch (newSeasonState)
				{
				case SeasonStates.Summer:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_SummerNormal_Night != null)		BackgroundPlane.renderer.material = MaterialBackground_SummerNormal_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_SummerCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerCloudy_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_SummerThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerThunder_Night;
					break;
				case SeasonStates.Autumn:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_AutumnNormal_Night != null)		BackgroundPlane.renderer.material = MaterialBackground_AutumnNormal_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_AutumnCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnCloudy_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_AutumnThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnThunder_Night;
					break;
				case SeasonStates.WinterWithSnow:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_WinterWithSnowNormal_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowNormal_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_WinterWithSnowCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowCloudy_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_WinterWithSnowThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowThunder_Night;
					break;
				case SeasonStates.WinterWithoutSnow:
					if (CurrentBackgroundEffect == BackgroundEffects.None && MaterialBackground_WinterWithoutSnowNormal_Night != null)		BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowNormal_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Clouded && MaterialBackground_WinterWithoutSnowCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowCloudy_Night;
					if (CurrentBackgroundEffect == BackgroundEffects.Thunder && MaterialBackground_WinterWithoutSnowThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowThunder_Night;
					break;
				}
			}
			
			// Runs on every call even if no material changed; on a plane already fitted to the
			// view the computed factors are 1, so its size stays the same.
			ScaleToFitScreen(BackgroundPlane);
		}
		
		_currentSeason = newSeasonState;
	}
	
	/// <summary>
	/// Stretches an object in x and y so its collider bounds cover the camera view at the object's
	/// depth, multiplying the current local scale by the ratio of view size to bounds size; z scale
	/// is kept.
	/// </summary>
	void ScaleToFitScreen(GameObject obj) {
		
		// Unity's bool conversion treats a destroyed object as false as well as null.
		if (obj) {

			float objWidth = obj.collider.bounds.size.x;
			float objHeight = obj.collider.bounds.size.y;
			
			// Zero-sized bounds would make the ratios divide by zero, so such objects are left
			// unscaled.
			if (objWidth == 0 || objHeight == 0) {
				return;
			}
			
			Camera cam = Camera.mainCamera;
			
			// The viewport point (1, 1) at the object's depth gives the view's right and top edges in
			// world units. Doubling them assumes the camera is centred on x = 0 and y = 0.
			Vector3 rightEdge = cam.ViewportToWorldPoint(new Vector3(1f, 1f, obj.transform.position.z));
			
			// Example: a plane 5 units wide with the right edge at x = 10 gets its x scale
			// multiplied by 20 / 5 = 4.
			float scaleToFitScreenWidth = rightEdge.x * 2f / objWidth;
			float scaleToFitScreenHeight = rightEdge.y * 2f / objHeight;
			
			//set scale to match desired with and height
			obj.transform.localScale = new Vector3(obj.transform.localScale.x * scaleToFitScreenWidth, obj.transform.localScale.y * scaleToFitScreenHeight, obj.transform.localScale.z);
		}
	}
	
	/// <summary>
	/// Only records the value; unlike UpdateAmbientSound it starts no audio, and an unchanged value
	/// returns early.
	/// </summary>
	void UpdateAudioAmbient(AudioAmbients newAudioAmbient) {
		
		if (_currentAudioAmbient == newAudioAmbient) {
			return;
		}
		
		_currentAudioAmbient = newAudioAmbient;
		
	}
	
	/// <summary>
	/// Enables at most one emitter: the flag for the requested kind is set and all three emitters
	/// are then set to their flag, so switching from rain to snow turns rain off in the same call.
	/// </summary>
	void UpdateParticles(Particles newParticles)
	{
		bool activateRainEmitter = false;
		bool activateHeavyRainEmitter = false;
		bool activateSnowEmitter = false;
		
		switch (newParticles)
		{
		case Particles.None:
			break;
			
		case Particles.Rain:
			activateRainEmitter = true;
			break;
			
		case Particles.HeavyRain:
			activateHeavyRainEmitter = true;
			break;
			
		case Particles.Snow:
			activateSnowEmitter = true;
			break;
		}
		
		// Missing emitters are skipped; the stored value still changes.
		if (ParticlesRain != null) {
			ParticlesRain.SetActiveRecursively(activateRainEmitter);
		}
		
		if (ParticlesHeavyRain != null) {
			ParticlesHeavyRain.SetActiveRecursively(activateHeavyRainEmitter);
		}
		
		if (ParticlesSnow != null) {
			ParticlesSnow.SetActiveRecursively(activateSnowEmitter);
		}
		
		_currentParticles = newParticles;
	}
	
	
	/// <summary>
	/// Turns the lightning plane on only for LightEffects.Thunder, off for anything else, and
	/// refits it on every call.
	/// </summary>
	void UpdateLightEffect(LightEffects newLightEffect)
	{
		if (newLightEffect == LightEffects.Thunder) {
			ThunderPlane.SetActiveRecursively(true);
		}
		
		else {
			ThunderPlane.SetActiveRecursively(false);
		}
		
		ScaleToFitScreen(ThunderPlane);
		
		_currentLightEffect = newLightEffect;
	}
	
	/// <summary>
	/// Mirror of UpdateSeasonState with the roles swapped: the new effect is combined with the
	/// stored season and day time. It does not refit the background plane; UpdateSeasonState does
	/// that.
	/// </summary>
	void UpdateBackgroundEffect(BackgroundEffects newBackgroundEffect)
	{
		if (BackgroundPlane != null)
		{
			if (CurrentDayTime == DayTime.Day)
			{
				switch (newBackgroundEffect)
				{
				case BackgroundEffects.None:
					if (CurrentSeason == SeasonStates.Summer && MaterialBackground_SummerNormal != null)				BackgroundPlane.renderer.material = MaterialBackground_SummerNormal;
					if (CurrentSeason == SeasonStates.Autumn && MaterialBackground_AutumnNormal != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnNormal;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowNormal != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowNormal;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowNormal != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowNormal;
					break;
				case BackgroundEffects.Clouded:
					if (CurrentSeason == SeasonStates.Summer 		&& MaterialBackground_SummerCloudy != null)			BackgroundPlane.renderer.material = MaterialBackground_SummerCloudy;
					if (CurrentSeason == SeasonStates.Autumn 		&& MaterialBackground_AutumnCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnCloudy;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowCloudy;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowCloudy != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowCloudy;
					break;
				case BackgroundEffects.Thunder:
					if (CurrentSeason == SeasonStates.Summer 		&& MaterialBackground_SummerThunder != null)		BackgroundPlane.renderer.material = MaterialBackground_SummerThunder;
					if (CurrentSeason == SeasonStates.Autumn 		&& MaterialBackground_AutumnThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnThunder;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowThunder;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowThunder != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowThunder;
					break;
				}
			}
			else
			{
				switch (newBackgroundEffect)
				{
				case BackgroundEffects.None:
					if (CurrentSeason == SeasonStates.Summer && MaterialBackground_SummerNormal_Night != null)				BackgroundPlane.renderer.material = MaterialBackground_SummerNormal_Night;
					if (CurrentSeason == SeasonStates.Autumn && MaterialBackground_AutumnNormal_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_AutumnNormal_Night;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowNormal_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowNormal_Night;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowNormal_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowNormal_Night;
					break;
				case BackgroundEffects.Clouded:
					if (CurrentSeason == SeasonStates.Summer && MaterialBackground_SummerCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerCloudy_Night;
					if (CurrentSeason == SeasonStates.Autumn 	&& MaterialBackground_AutumnCloudy_Night != null)			BackgroundPlane.renderer.material = MaterialBackground_AutumnCloudy_Night;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowCloudy_Night;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowCloudy_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowCloudy_Night;
					break;
				case BackgroundEffects.Thunder:
					if (CurrentSeason == SeasonStates.Summer && MaterialBackground_SummerThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_SummerThunder_Night;
					if (CurrentSeason == SeasonStates.Autumn 		&& MaterialBackground_AutumnThunder_Night != null)			BackgroundPlane.renderer.material = MaterialBackground_AutumnThunder_Night;
					if (CurrentSeason == SeasonStates.WinterWithSnow && MaterialBackground_WinterWithSnowThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithSnowThunder_Night;
					if (CurrentSeason == SeasonStates.WinterWithoutSnow && MaterialBackground_WinterWithoutSnowThunder_Night != null)	BackgroundPlane.renderer.material = MaterialBackground_WinterWithoutSnowThunder_Night;
					break;
				}
			}
		}
		
		// Stored after the material change, so during the switch CurrentBackgroundEffect still
		// returns the old effect.
		_currentBackgroundEffect = newBackgroundEffect;
	}
	
	/// <summary>
	/// One plane serves fog and darkening by swapping its material; None deactivates it.
	/// </summary>
	void UpdateEffectPlane(EffectPlanes newEffectPlane)
	{
		// If the plane or either material is missing, nothing changes and the previously stored
		// effect is kept.
		if (EffectPlane == null || MaterialEffectPlane_Fog == null || MaterialEffectPlane_Darken == null ) {
			return;
		}
		
		switch (newEffectPlane)
		{
		case EffectPlanes.None:
			EffectPlane.SetActiveRecursively(false);
			break;
		case EffectPlanes.Darken:
			EffectPlane.SetActiveRecursively(true);
			EffectPlane.renderer.material = MaterialEffectPlane_Darken;
			break;
		case EffectPlanes.Fog:
			EffectPlane.SetActiveRecursively(true);
			EffectPlane.renderer.material = MaterialEffectPlane_Fog;
			break;
		}
		
		// Refits on every call, including None.
		ScaleToFitScreen(EffectPlane);
		
		_currentEffectPlane = newEffectPlane;
	}
	
	/// <summary>
	/// The day or night material is chosen from the stored day time at call time and assigned even
	/// when the plane is hidden, so clouds set before a day-time change keep the old material until
	/// set again.
	/// </summary>
	void UpdateEffectClouds(bool newVisibleState)
	{
		if (EffectPlane_Clouds != null)
		{
			EffectPlane_Clouds.SetActiveRecursively(newVisibleState);
			EffectPlane_Clouds.renderer.material = (_currentDayTime == DayTime.Day) ? EffectPlane_Clouds_Day : EffectPlane_Clouds_Night;
			ScaleToFitScreen(EffectPlane_Clouds);
		}
		
		_currentEffectCloudsVisible = newVisibleState;
	}
	

	
	/// <summary>
	/// The sun and its overlay show only by day: the requested flag is ANDed with a daytime test,
	/// so a preset can request sun and moon together and let the day time decide which one shows.
	/// </summary>
	void UpdateEffectSun(bool newVisibleState)
	{
		newVisibleState &= _currentDayTime == DayTime.Day;
		
		if (EffectPlane_Sun != null)
			EffectPlane_Sun.SetActiveRecursively(newVisibleState);
		
		if (EffectPlane_SunOverlay != null)
			EffectPlane_SunOverlay.SetActiveRecursively(newVisibleState);
		
		_currentEffectSunVisible = newVisibleState;
	}
	
	/// <summary>
	/// The moon shows only at night and only when the date's computed phase is not None; the phase
	/// also selects the moon material.
	/// </summary>
	void UpdateEffectMoon(bool newVisibleState)
	{		
		//disable when it´s the day
		newVisibleState &= _currentDayTime == DayTime.Night;
		
		if (EffectPlane_Moon != null) {
			
			// Computed from the system clock on each call rather than cached, so every weather
			// update reflects the current date.
			MoonPhases currentPhase = getCurrentMoonPhase();
			
			if(currentPhase == MoonPhases.None){
				newVisibleState = false;
			}

			EffectPlane_Moon.SetActiveRecursively(newVisibleState);
			// None has no case, so the plane keeps its previous material while hidden.
			switch (currentPhase) {
			case MoonPhases.Full:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Full;
				break;
			case MoonPhases.Increasing:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Increase;
				break;
			case MoonPhases.HalfIncreasing:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Half2;
				break;
			case MoonPhases.ThreeQuarters:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Three_Quarters;
				break;
			case MoonPhases.Decreasing:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Decrease;
				break;
			case MoonPhases.HalfDecreasing:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Half;
				break;
			case MoonPhases.ThreeQuartersDecreasing:
				EffectPlane_Moon.renderer.material = MaterialBackground_Moon_Three_Quarters_Decrease;
				break;
			}
		}

		_currentEffectMoonVisible = newVisibleState;
	}
	
	/// <summary>
	/// Toggles the thunder sign object when assigned; every preset in UpdateWeatherState sets it to
	/// false.
	/// </summary>
	void UpdateThunderSign(bool newVisibility)
	{
		if (EffectPlane_ThunderSign != null)
			EffectPlane_ThunderSign.SetActiveRecursively(newVisibility);
		
		_currentThunderSignVisible = newVisibility;
	}
	
	/// <summary>
	/// Expands a weather state into the eleven presentation properties through their setters, so
	/// each preset fully overrides the previous one's overlays, particles, background effect and
	/// ambient sound. Sound effects and the bear are not part of the preset.
	/// </summary>
	void UpdateWeatherState(WeatherStates newWeatherState)
	{
		Debug.LogError("UpdateWeatherState: " + newWeatherState);
		
		// A value outside the enum, such as one cast from an out-of-range message field, matches
		// no case and is only stored.
		switch (newWeatherState)
		{
		case WeatherStates.Rain:
			CurrentAudioAmbient 	= AudioAmbients.Rain;
			CurrentParticles 		= Particles.Rain;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.Rain;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.HeavyRain:
			CurrentAudioAmbient 	= AudioAmbients.Rain;
			CurrentParticles 		= Particles.HeavyRain;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.WindAndRain;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.Snow:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.Snow;
			CurrentBackgroundEffect	= BackgroundEffects.None;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = true;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.None;
			CurrentIcePlaneVisible	= true;
			break;
			
		case WeatherStates.Thunder:
			CurrentAudioAmbient 	= AudioAmbients.Thunder;
			CurrentParticles 		= Particles.Rain;
			CurrentBackgroundEffect	= BackgroundEffects.Thunder;
			CurrentLightEffect 		= LightEffects.Thunder;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible 	= false;
			CurrentEffectSunVisible 	= false;
			CurrentEffectMoonVisible 	= false;
			CurrentThunderSignVisible 	= false;
			CurrentAmbientSound		= AmbientSounds.WindAndRain;
			CurrentIcePlaneVisible	= false;
			break;

		case WeatherStates.ThunderWithoutRain:
			CurrentAudioAmbient 	= AudioAmbients.Thunder;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.Thunder;
			CurrentLightEffect 		= LightEffects.Thunder;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.Wind;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.Sunny:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.None;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			// Sunny, Bright, StormWithSun and Frost request both sun and moon; the day-time
			// masking in UpdateEffectSun and UpdateEffectMoon leaves only one of them visible.
			CurrentEffectSunVisible = true;
			CurrentEffectMoonVisible = true;
			CurrentThunderSignVisible = false;
			// Birds only by day, decided when this preset is applied, so the day time must already
			// be set.
			CurrentAmbientSound		= (CurrentDayTime == DayTime.Day) ? AmbientSounds.Birds : AmbientSounds.None;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.Cloudy:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.None;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.Bright:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.None;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = true;
			CurrentEffectSunVisible = true;
			CurrentEffectMoonVisible = true;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= (CurrentDayTime == DayTime.Day) ? AmbientSounds.Birds : AmbientSounds.None;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.Fog:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.Fog;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.None;
			CurrentIcePlaneVisible	= false;
			break;

		case WeatherStates.StormWithRain:
			CurrentAudioAmbient 	= AudioAmbients.HeavyRain;
			CurrentParticles 		= Particles.HeavyRain;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.Darken;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.WindAndRain;
			CurrentIcePlaneVisible	= false;
			break;
			
		case WeatherStates.StormWithSun:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.None;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = true;
			CurrentEffectMoonVisible = true;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.Wind;
			CurrentIcePlaneVisible	= false;
			break;
		case WeatherStates.StormWithClouds:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.Clouded;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = false;
			CurrentEffectMoonVisible = false;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.Wind;
			CurrentIcePlaneVisible	= false;
			break;
		case WeatherStates.Frost:
			CurrentAudioAmbient 	= AudioAmbients.None;
			CurrentParticles 		= Particles.None;
			CurrentBackgroundEffect	= BackgroundEffects.None;
			CurrentLightEffect 		= LightEffects.None;
			CurrentEffectPlane	 	= EffectPlanes.None;
			CurrentEffectCloudsVisible = false;
			CurrentEffectSunVisible = true;
			CurrentEffectMoonVisible = true;
			CurrentThunderSignVisible = false;
			CurrentAmbientSound		= AmbientSounds.None;
			CurrentIcePlaneVisible	= true;
			break;
		}
		
		// Stored after all setters ran, so during the expansion CurrentWeatherState still returns
		// the previous state.
		_currentWeatherState = newWeatherState;
	}
	
	/// <summary>
	/// Parses a message of exactly five semicolon-separated integers: season, weather, temperature,
	/// rain possibility and day time, in that order. Example: "0;5;26;10;1" becomes Summer, Sunny,
	/// 26, 10 and Day.
	/// </summary>
	void SetWeatherState (string message)
	{
		string[] weatherSettings = message.Split(new char[]{';'});
		int tempSeason = -1;
		int tempWeather = -1;
		int tempTemperature = -1;
		int tempRainPossibilty = -1;
		int tempIsDay = -1;
		
		// Any other field count, including a message without separators (one field), is only
		// logged.
		if (weatherSettings.Length == 5)
		{
			try
			{
				tempSeason = int.Parse(weatherSettings[0]);
				tempWeather = int.Parse(weatherSettings[1]);
				tempTemperature = int.Parse(weatherSettings[2]);
				tempRainPossibilty = int.Parse(weatherSettings[3]);
				tempIsDay = int.Parse(weatherSettings[4]);
				
				// The casts do not check ranges, so a season of 7 becomes an enum value that
				// matches no case in the switches.
				SetWeatherState((SeasonStates)tempSeason, (WeatherStates)tempWeather, tempTemperature, tempRainPossibilty, (DayTime)tempIsDay);
			}
			catch (Exception ex)
			{
				// Catches non-numeric fields, and also any exception thrown by the full
				// SetWeatherState call inside the try.
				Debug.LogError("Something went wrong during parsing of the weather parameter. Errormessage: " + ex.Message);
			}
		}
		
		else
		{
			Debug.LogError("The amount of arguments is wrong");
		}
	}
	
	/// <summary>
	/// Caches the request, then, when active, applies season, day time and weather and configures
	/// the bear from the weather, day time, temperature and rain possibility. Thresholds are
	/// integer comparisons, so "&gt; 9" means 10 or more.
	/// </summary>
	public void SetWeatherState (SeasonStates season, WeatherStates weatherState, int temperature, int rainPossibilty, DayTime daytime)
	{
		Debug.LogError("SetWeatherState: " + season + ", " + weatherState + ", " + temperature + ", " + rainPossibilty + ", " + daytime);
		// Without a bear nothing is cached or applied.
		if (WeatherBear == null) {
			return;
		}

		// Cached before the active check so a later SetActive(true) can replay the latest request.
		_lastSeasonState = season;
		_lastWeatherState = weatherState;
		_lastTemperature = temperature;
		_lastRainpossibilty= rainPossibilty;
		_lastDayTime = daytime;
		
		if(!_active)return;

		// The season may first be applied with the old day time, but the day-time setter reapplies
		// the season with the new value; the weather comes last because its effects read the day
		// time.
		CurrentSeason = season;
		CurrentDayTime = daytime;
		CurrentWeatherState = weatherState;
		
		// The bear and its shadow are shown for every state; only the two thunder states hide them
		// again below.
		WeatherBear.Show();
		DropShadowPlane.SetActiveRecursively(true);

		if (daytime == DayTime.Day) {
			switch(weatherState)
			{
			case WeatherStates.Sunny:
				// Day Sunny has three bands: above 24 (for example 30) uses SonnenbrilleAufNase,
				// Badeschlappen and the Sunbed prop; 10 to 24 uses Sonnenbrille; 9 and below adds
				// AdditionalIdleAnimations, Schal and Winterstiefel.
				if (temperature > 24) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.SonnenbrilleAufNase, BearOptions.Badeschlappen}, BearAnimationState.Normal, BearProps.Sunbed);
				} else if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Sonnenbrille}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Sonnenbrille, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.HeavyRain:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Regenschirm, BearOptions.Gummistiefel}, BearAnimationState.UmbrellaOpened, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Gummistiefel, BearOptions.Schal}, BearAnimationState.UmbrellaOpened, BearProps.None);
				}
				break;
			case WeatherStates.Rain:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Regenschirm, BearOptions.Gummistiefel}, BearAnimationState.UmbrellaOpened, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Gummistiefel, BearOptions.Schal}, BearAnimationState.UmbrellaOpened, BearProps.None);
				}
				break;
			case WeatherStates.Snow:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Schal, BearOptions.Handschuhe, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.Slid);
				break;
			case WeatherStates.Cloudy:
				// Temperature is checked before rain possibility, so below 10 the closed
				// Regenschirm is never chosen. Example: 15 with 60 gives UmbrellaClosed; 15 with
				// 50 gives Augenlieder alone.
				if (temperature < 10) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				} else if (rainPossibilty > 50) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm}, BearAnimationState.UmbrellaClosed, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.Frost:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Winterstiefel, BearOptions.Handschuhe, BearOptions.Schal}, BearAnimationState.Normal, BearProps.None);
				break;
			case WeatherStates.StormWithSun:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.SonnenbrilleAufNase}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.StormWithClouds:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Schal}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.StormWithRain:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Schal}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.Bright:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.AdditionalIdleAnimations ,BearOptions.Winterstiefel, BearOptions.Schal}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.Thunder:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				// The bear is configured, then hidden along with its drop shadow, so nothing of it
				// shows during thunder.
				WeatherBear.Hide();
				DropShadowPlane.SetActiveRecursively(false);
				break;
			case WeatherStates.ThunderWithoutRain:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				WeatherBear.Hide();
				DropShadowPlane.SetActiveRecursively(false);
				break;
			case WeatherStates.Fog:
				// Three bands: above 9, 4 to 9, and 3 or below, the last adding Handschuhe.
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				} else if (temperature > 3) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Handschuhe, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			}
		} else {
			// The night branch matches the day branch except that Sunny drops SonnenbrilleAufNase,
			// Sonnenbrille and the Sunbed prop, Snow uses no prop instead of Slid, and
			// StormWithSun drops SonnenbrilleAufNase.
			switch(weatherState)
			{
			case WeatherStates.Sunny:
				if (temperature > 24) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Badeschlappen}, BearAnimationState.Normal, BearProps.None);
				} else if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.HeavyRain:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Regenschirm, BearOptions.Gummistiefel}, BearAnimationState.UmbrellaOpened, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Gummistiefel, BearOptions.Schal}, BearAnimationState.UmbrellaOpened, BearProps.None);
				}
				break;
			case WeatherStates.Rain:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Regenschirm, BearOptions.Gummistiefel}, BearAnimationState.UmbrellaOpened, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Gummistiefel, BearOptions.Schal}, BearAnimationState.UmbrellaOpened, BearProps.None);
				}
				break;
			case WeatherStates.Snow:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Schal, BearOptions.Handschuhe, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				break;
			case WeatherStates.Cloudy:
				if (temperature < 10) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				} else if (rainPossibilty > 50) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm}, BearAnimationState.UmbrellaClosed, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.Frost:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Winterstiefel, BearOptions.Handschuhe, BearOptions.Schal}, BearAnimationState.Normal, BearProps.None);
				break;
			case WeatherStates.StormWithSun:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.StormWithClouds:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Schal}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.StormWithRain:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder, BearOptions.AdditionalIdleAnimations, BearOptions.Regenschirm, BearOptions.Schal}, BearAnimationState.Storm, BearProps.Windsock);
				break;
			case WeatherStates.Bright:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.AdditionalIdleAnimations ,BearOptions.Winterstiefel, BearOptions.Schal}, BearAnimationState.Normal, BearProps.None);
				}
				break;
			case WeatherStates.Thunder:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				WeatherBear.Hide();
				DropShadowPlane.SetActiveRecursively(false);
				break;
			case WeatherStates.ThunderWithoutRain:
				WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				WeatherBear.Hide();
				DropShadowPlane.SetActiveRecursively(false);
				break;
			case WeatherStates.Fog:
				if (temperature > 9) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder}, BearAnimationState.Normal, BearProps.None);
				} else if (temperature > 3) {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				} else {
					WeatherBear.Configure(new BearOptions[] {BearOptions.Augenlieder,BearOptions.AdditionalIdleAnimations, BearOptions.Handschuhe, BearOptions.Schal, BearOptions.Winterstiefel}, BearAnimationState.Normal, BearProps.None);
				}	
				break;
			}
		}
		
		// Set for every weather state independently of the branches above: true below 10, false at
		// 10 and over.
		if(temperature < 10) {
			
			WeatherBear.PlayNiesenAnimation = true;	
		} else {
			
			WeatherBear.PlayNiesenAnimation = false;
		}
		
		// Runs last, after Configure and the animation flag are set.
		WeatherBear.CheckArmsAndLegs();
	}
	
	#endregion


	/*################################ Sound #####################################*/


	void CreateAudioSources()
	{
		// Four sources are added to this GameObject; the three ambient ones loop and wait for the
		// fade code to call Play, since playOnAwake is off.
		_audioSource_AmbientDefault = gameObject.AddComponent("AudioSource") as AudioSource;
		_audioSource_AmbientDefault.clip = Audio_AmbientDefault;
		_audioSource_AmbientDefault.loop = true;
		_audioSource_AmbientDefault.playOnAwake = false;
		_audioSource_AmbientDefault.volume = 1;
		
		_audioSource_AmbientRain = gameObject.AddComponent("AudioSource") as AudioSource;
		_audioSource_AmbientRain.clip = Audio_AmbientRain;
		_audioSource_AmbientRain.loop = true;
		_audioSource_AmbientRain.playOnAwake = false;
		_audioSource_AmbientRain.volume = 0.3f;
		
		_audioSource_AmbientWind = gameObject.AddComponent("AudioSource") as AudioSource;
		_audioSource_AmbientWind.clip = Audio_AmbientWind;
		_audioSource_AmbientWind.loop = true;
		_audioSource_AmbientWind.playOnAwake = false;
		_audioSource_AmbientWind.volume = 0.3f;
		
		// No clip is assigned: PlayOneShot supplies the thunder clip each time.
		_audioSource_EffectThunder = gameObject.AddComponent("AudioSource") as AudioSource;
		_audioSource_EffectThunder.playOnAwake = false;
	}
	
	/// <summary>
	/// Crossfade state: the position runs from 0 to 1 over about one second, with 1 meaning
	/// finished; from and to record the transition, and the target is the volume the new sound
	/// ramps up to. At start the target type is None and the position 0, so the first second fades
	/// every source toward silence.
	/// </summary>
	float _ambientSoundFadePos = 0;
	float _firstAmbientSoundStartVolume;
	AmbientSounds _fromAmbientSoundFadeType;
	AmbientSounds _toAmbientSoundFadeType;
	float _secondAmbientSoundTargetVolume = 0.5f;
	
	/// <summary>
	/// While the fade position is below 1, each frame starts the target's sources on the first
	/// frame, advances the position by the frame time, scales down sources the target does not use
	/// and ramps up those it does. Sources are never stopped; faded ones keep playing at volume 0.
	/// </summary>
	void UpdateAmbientSoundFade()
	{
		//no need if complete
		if (_ambientSoundFadePos == 1) {
			return;
		}
		
		//start new audio
		if (_ambientSoundFadePos == 0 && _toAmbientSoundFadeType != AmbientSounds.None) {
			// Play is called only on the first frame of a fade, while the position is still
			// exactly 0, and skipped for sources already playing so a continuing loop is not
			// restarted.
			switch (_toAmbientSoundFadeType) {
				case AmbientSounds.Birds:
				if (!_audioSource_AmbientDefault.isPlaying) {
					_audioSource_AmbientDefault.Play();
				}
				break;
				case AmbientSounds.Rain:
				if (!_audioSource_AmbientRain.isPlaying) {
					_audioSource_AmbientRain.Play();
				}
				break;
				case AmbientSounds.Wind:
				if (!_audioSource_AmbientWind.isPlaying) {
					_audioSource_AmbientWind.Play();
				}
				break;
				case AmbientSounds.WindAndRain:
				if (!_audioSource_AmbientRain.isPlaying) {
					_audioSource_AmbientRain.Play();
				}
				if (!_audioSource_AmbientWind.isPlaying) {
					_audioSource_AmbientWind.Play();
				}
				break;
				default:
				break;
			}
		}
		
		//fade volume in section 0..1
		_ambientSoundFadePos += Time.deltaTime;
		// Clamping to exactly 1 makes the completion test at the top of the method match on the
		// next frame.
		if (_ambientSoundFadePos > 1f) {
			_ambientSoundFadePos = 1f;
		}
				
		//fade out old
		if (_toAmbientSoundFadeType != AmbientSounds.Birds) {
			// The reduction compounds because the current volume is multiplied again each frame.
			// Example starting at 0.3 with positions 0.5 then 0.75: 0.15, then 0.0375, and 0 once
			// the position reaches 1.
			_audioSource_AmbientDefault.volume = _audioSource_AmbientDefault.volume * (1-_ambientSoundFadePos);
		}
		
		if (_toAmbientSoundFadeType != AmbientSounds.WindAndRain && _toAmbientSoundFadeType != AmbientSounds.Rain) {
			_audioSource_AmbientRain.volume = _audioSource_AmbientRain.volume * (1-_ambientSoundFadePos);
		}
		
		if (_toAmbientSoundFadeType != AmbientSounds.WindAndRain && _toAmbientSoundFadeType != AmbientSounds.Wind) {
			_audioSource_AmbientWind.volume = _audioSource_AmbientWind.volume * (1-_ambientSoundFadePos);
		}
		
		//fade in new
		switch (_toAmbientSoundFadeType) {
			case AmbientSounds.Birds:
			_audioSource_AmbientDefault.volume = _secondAmbientSoundTargetVolume * _ambientSoundFadePos;
			break;
			case AmbientSounds.Rain:
			// Going from WindAndRain to Rain, rain keeps its current volume instead of ramping
			// from 0; the same holds for Wind below and for the shared source when changing from
			// Rain or Wind to WindAndRain.
			if (_fromAmbientSoundFadeType != AmbientSounds.WindAndRain) {
				_audioSource_AmbientRain.volume = _secondAmbientSoundTargetVolume * _ambientSoundFadePos;
			}
			break;
			case AmbientSounds.Wind:
			if (_fromAmbientSoundFadeType != AmbientSounds.WindAndRain) {
				_audioSource_AmbientWind.volume = _secondAmbientSoundTargetVolume * _ambientSoundFadePos;
			}
			break;
			case AmbientSounds.WindAndRain:
			if (_fromAmbientSoundFadeType != AmbientSounds.Rain) {
				_audioSource_AmbientRain.volume = _secondAmbientSoundTargetVolume * _ambientSoundFadePos;
			}
			if (_fromAmbientSoundFadeType != AmbientSounds.Wind) {
				_audioSource_AmbientWind.volume = _secondAmbientSoundTargetVolume * _ambientSoundFadePos;
			}
			break;
			default:
			break;
		}
	}
	
	/// <summary>
	/// Arms a new crossfade; an unchanged target returns early, so a fade already running
	/// continues. Otherwise the position resets to 0, which also interrupts a running fade and
	/// continues from whatever volumes the sources have.
	/// </summary>
	void StartAmbientSoundFade(AmbientSounds from, AmbientSounds to, float targetVolume)
	{
		Debug.LogError("StartAmbientSoundFade: from: " + from + " to: " + to + ", volume: " + targetVolume);
		
		if (from == to) {
			return;
		}
		
		_ambientSoundFadePos = 0;
		
		_fromAmbientSoundFadeType = from;
		_toAmbientSoundFadeType = to;
		_secondAmbientSoundTargetVolume = targetVolume;


	}
	
	void UpdateAmbientSound(AmbientSounds newAmbientSound)
	{
		// Passes the still-stored current sound as the fade source before overwriting it, so the
		// order of these two steps matters. Targets: Birds 1, Rain, Wind and WindAndRain 0.3.
		switch (newAmbientSound) {
			case AmbientSounds.None:
			// The 0 target for None has no fade-in case, so this fade only lowers the playing
			// sources.
			StartAmbientSoundFade(_currentAmbientSound, newAmbientSound, 0);
			break;
			
			case AmbientSounds.Birds:
			StartAmbientSoundFade(_currentAmbientSound, newAmbientSound, 1f);
			break;
			
			case AmbientSounds.Rain:
			StartAmbientSoundFade(_currentAmbientSound, newAmbientSound, 0.3f);
			break;
			
			case AmbientSounds.Wind:
			StartAmbientSoundFade(_currentAmbientSound, newAmbientSound, 0.3f);
			break;
			
			case AmbientSounds.WindAndRain:
			StartAmbientSoundFade(_currentAmbientSound, newAmbientSound, 0.3f);
			break;
		}
		
		//finally set it
		_currentAmbientSound = newAmbientSound;
	}
	
	/// <summary>
	/// Thunder triggers a one-shot on every assignment, even when the stored value is already
	/// Thunder, because there is no equality check.
	/// </summary>
	void UpdateSoundEffect(SoundEffects newSoundEffect)
	{
		//set the effect
		switch (newSoundEffect)
		{
		case SoundEffects.None:
			break;
		
		case SoundEffects.Thunder:
			_audioSource_EffectThunder.PlayOneShot(Audio_EffectThunder);
			break;
			
		}

		_currentSoundEffect = newSoundEffect;
	}
	
	void OnGUI()
	{
	}
	
}
