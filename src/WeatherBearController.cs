/*
 * Dresses the weather bear and drives its animations. Outfit objects are toggled through
 * SetOption, which keeps each object's active state and its _currentOption flag in step. Configure
 * clears them all, enables a given list, then sets the animation state and the single visible
 * prop. Changing the animation state plays an umbrella transition when the umbrella is on, then
 * queues a looping stand clip. Update counts down a 15-second timer and, on expiry, plays the next
 * clip of a small idle cycle whose clip names carry the current state's prefix.
 */
using UnityEngine;

public class WeatherBearController : MonoBehaviour
{
	/// <summary>
	/// Steps of the idle cycle. The order is set in PlayIdleAnimation, not by the enum, and the two
	/// additional steps are reached only while additional idle animations are on.
	/// </summary>
	private enum IdleAnimations
	{
		Idle1,
		Idle2,
		
		AdditionalIdleNiesen,
		AdditionalIdleSchulterAntippen,
	};
	
    /// <summary>
    /// Its Animation component holds every clip played here, and Show and Hide switch its whole
    /// hierarchy.
    /// </summary>
    public GameObject WeatherBear;
	
    /// <summary>
    /// Each object is switched on or off by SetOption for the option of the same name; any of them
    /// may be left unassigned.
    /// </summary>
    public GameObject WeatherBear_Option_Augenlieder;
    public GameObject WeatherBear_Option_Badeschlappen;
    public GameObject WeatherBear_Option_Gummistiefel;
    public GameObject WeatherBear_Option_Halsband;
    public GameObject WeatherBear_Option_Handschuhe;
	public GameObject WeatherBear_Option_Handtuch;
    public GameObject WeatherBear_Option_Regenschirm;
    public GameObject WeatherBear_Option_Schal;
    public GameObject WeatherBear_Option_Schleife;
    public GameObject WeatherBear_Option_Sonnenbrille;
    public GameObject WeatherBear_Option_SonnenbrilleAufNase;
    public GameObject WeatherBear_Option_Winterstiefel;
    public GameObject WeatherBear_Option_NormalFuesse;
    public GameObject WeatherBear_Option_NormalHaende;

    /// <summary>
    /// Only one prop is active at a time, chosen by UpdateProps.
    /// </summary>
    public GameObject Props_Slid;
    public GameObject Props_Windsock;
    public GameObject Props_Sunbed;
    
    #region Fields (13) 

	private BearAnimationState _currentAnimateState;
    /// <summary>
    /// The flags start true, but Start calls HideAllOptions, which clears them and deactivates the
    /// objects.
    /// </summary>
    private bool _currentOption_Augenlieder = true;
    private bool _currentOption_Badeschlappen = true;
    private bool _currentOption_Gummistiefel = true;
    private bool _currentOption_Halsband = true;
    private bool _currentOption_Handschuhe = true;
    private bool _currentOption_Handtuch = true;
    private bool _currentOption_Regenschirm = true;
    private bool _currentOption_Schal = true;
    private bool _currentOption_Schleife = true;
    private bool _currentOption_Sonnenbrille = true;
    private bool _currentOption_SonnenbrilleAufNase = true;
    private bool _currentOption_Winterstiefel = true;
    private bool _currentOption_NormalFuesse = true;
    private bool _currentOption_NormalHaende = true;

    /// <summary>
    /// Starts as BearProps' default value, so a first request for that value returns early without
    /// touching the props.
    /// </summary>
    private BearProps _currentProps;

    /// <summary>
    /// When set, the sneeze step plays the niest clip and the sneeze sound instead of idle1.
    /// </summary>
    private bool _playNiesenAnimation;

    public AudioSource sneezeSound;

    /// <summary>
    /// Set by Hide and cleared by Show; CheckArmsAndLegs does nothing while it is set.
    /// </summary>
    private bool _isHidden;
    
    /// <summary>
    /// Starts at Idle1, the enum's first member.
    /// </summary>
    private IdleAnimations _nextIdleAnimation;
    private bool _currentOption_AdditionalIdleAnimations = true;
	
    /// <summary>
    /// Seconds between idle clips. The countdown is reset both when an idle plays and when the
    /// animation state changes.
    /// </summary>
    private float _timeBetweenIdleAnimations = 15f;
    private float _timeTillNextIdleAnimation = 15f;
    #endregion Fields 

    #region Properties (19) 

    /// <summary>
    /// Setting always replays the state's transition, even when the new state equals the current
    /// one.
    /// </summary>
    public BearAnimationState CurrentAnimateState
    {
        get { return _currentAnimateState; }
        set { UpdateAnimateState(value); }
    }

    public BearProps CurrentProps
    {
        get { return _currentProps; }
        set { UpdateProps(value); }
    }

    /// <summary>
    /// Option setters go through SetOption so the object and the flag change together; getters
    /// return only the flag.
    /// </summary>
    public bool CurrentOption_Augenlieder
    {
        get { return _currentOption_Augenlieder; }
        set { SetOption(BearOptions.Augenlieder, value); }
    }
    public bool CurrentOption_Badeschlappen
    {
        get { return _currentOption_Badeschlappen; } 
        set { SetOption(BearOptions.Badeschlappen, value); }
    }
    public bool CurrentOption_Gummistiefel
    {
        get { return _currentOption_Gummistiefel; }
        set { SetOption(BearOptions.Gummistiefel, value); }
    }
    public bool CurrentOption_Halsband
    {
	    get { return _currentOption_Halsband; }
        set { SetOption(BearOptions.Halsband, value); }
    }
    public bool CurrentOption_Handschuhe
    {
        get { return _currentOption_Handschuhe; }
        set { SetOption(BearOptions.Handschuhe, value); }
    }
    public bool CurrentOption_Handtuch
    {
        get { return _currentOption_Handtuch; }
        set { SetOption(BearOptions.Handtuch, value); }
    }
    public bool CurrentOption_Regenschirm
    {
        get { return _currentOption_Regenschirm; }
        set { SetOption(BearOptions.Regenschirm, value); }
    }
    public bool CurrentOption_Schal
    {
        get { return _currentOption_Schal; }
        set { SetOption(BearOptions.Schal, value); }
    }
    public bool CurrentOption_Schleife
    {
        get { return _currentOption_Schleife; }
        set { SetOption(BearOptions.Schleife, value); }
    }
    public bool CurrentOption_Sonnenbrille
    {
        get { return _currentOption_Sonnenbrille; }
        set { SetOption(BearOptions.Sonnenbrille, value); }
    }
    public bool CurrentOption_SonnenbrilleAufNase
    {
        get { return _currentOption_SonnenbrilleAufNase; }
        set { SetOption(BearOptions.SonnenbrilleAufNase, value); }
    }
    public bool CurrentOption_Winterstiefel
    {
        get { return _currentOption_Winterstiefel; }
        set { SetOption(BearOptions.Winterstiefel, value); }
    }
    public bool CurrentOption_NormalFuesse
    {
        get { return _currentOption_NormalFuesse; }
        set { SetOption(BearOptions.NormalFuesse, value); }
    }
    public bool CurrentOption_NormalHaende
    {
        get { return _currentOption_NormalHaende; }
        set { SetOption(BearOptions.NormalHaende, value); }
    }
    public bool CurrentOption_AdditionalIdleAnimations
	{
        get { return _currentOption_AdditionalIdleAnimations; }
        set { SetOption(BearOptions.AdditionalIdleAnimations, value); }
    }

    /// <summary>
    /// A plain flag; unlike the options, it drives no object directly.
    /// </summary>
    public bool PlayNiesenAnimation
	{
		get { return _playNiesenAnimation; }
		set { _playNiesenAnimation = value; }
	}

    #endregion Properties 

	#region Methods (14) 

    #region PublicAPI (6) 

	/// <summary>
	/// Clears all fourteen outfit options but leaves the additional idle animations flag as it was.
	/// </summary>
	void HideAllOptions()
	{
		CurrentOption_Augenlieder = false;
		CurrentOption_Badeschlappen = false;
		CurrentOption_Gummistiefel = false;
		CurrentOption_Halsband = false;
		CurrentOption_Handschuhe = false;
		CurrentOption_Regenschirm = false;
		CurrentOption_Schal = false;
		CurrentOption_Schleife = false;
		CurrentOption_Sonnenbrille = false;
		CurrentOption_SonnenbrilleAufNase = false;
		CurrentOption_Winterstiefel = false;
		CurrentOption_NormalFuesse = false;
		CurrentOption_NormalHaende = false;
		CurrentOption_Handtuch = false;
	}
	
	/// <summary>
	/// Order matters here. Options are set before the animation state, so UpdateAnimateState sees
	/// the new Regenschirm flag and plays the umbrella transition only when Regenschirm is in
	/// options. A duplicate in options just sets true again, and an empty array leaves everything
	/// off.
	/// </summary>
	public void Configure (BearOptions[] options, BearAnimationState animationState, BearProps props)
	{
		// turn off options
		HideAllOptions();
		
		// turn on stuff for the current prop
		foreach (BearOptions option in options)
		{
			SetOption(option, true);
		}

		CurrentAnimateState = animationState;
		CurrentProps = props;
	}
	
	/// <summary>
	/// Fills in defaults after configuration: NormalFuesse when none of the four foot options is
	/// on, NormalHaende when neither hand option is on, Halsband when Schal is off, and Schleife in
	/// every case. It only switches things on, never off.
	/// </summary>
	public void CheckArmsAndLegs ()
	{		
		// A hidden bear is left untouched so these calls do not reactivate its parts.
		if (_isHidden == true)
		{
			return;
		}
		
        if (CurrentOption_Badeschlappen == false && CurrentOption_Gummistiefel == false && CurrentOption_Winterstiefel == false && CurrentOption_NormalFuesse == false)
        {
            CurrentOption_NormalFuesse = true;
        }
		
        if (CurrentOption_Handschuhe == false && CurrentOption_NormalHaende == false)
        {
            CurrentOption_NormalHaende = true;
        }
		
        if (CurrentOption_Schal == false)
        {
            CurrentOption_Halsband = true;
        }
		
		CurrentOption_Schleife = true;
	}

    public void Show ()
    {
        if (WeatherBear != null)
        {
            // SetActiveRecursively changes the root and all its children.
            WeatherBear.SetActiveRecursively(true);
        }
		
		_isHidden = false;
    }

    public void Hide ()
    {
        if (WeatherBear != null)
        {
            WeatherBear.SetActiveRecursively(false);
        }
		
		_isHidden = true;
    }

    #endregion PublicAPI 

    #region Private (8) 

    /// <summary>
    /// The windsock animation is set to loop so it keeps playing for as long as that prop is shown.
    /// </summary>
    void Start ()
    {
        HideAllOptions();
        if (Props_Windsock != null)
        {
            Props_Windsock.animation.wrapMode = WrapMode.Loop;
        }
    }

	void Update ()
	{
		// idle animation
		_timeTillNextIdleAnimation -= Time.deltaTime;
		
		// Example: with 15 s between idles, one fires after about 15 s of frames. The timer then
		// restarts at 15 even if the state is Storm and nothing played.
		if (_timeTillNextIdleAnimation < 0f)
		{
			PlayIdleAnimation ();
			_timeTillNextIdleAnimation = _timeBetweenIdleAnimations;
		}
	}
	
	void PlayIdleAnimation ()
	{
		// Storm keeps its own looping clip, so no idle is queued, and the cycle position does not
		// advance either.
		if (_currentAnimateState == BearAnimationState.Storm)
		{
			return;
		}
		
		string idlePrefix = string.Empty;
		string idlePostfix = string.Empty;
		
		// States without a case, apart from Storm handled above, keep the empty prefix.
		switch (_currentAnimateState)
		{
		case BearAnimationState.Normal:
			idlePrefix = string.Empty;
			break;
		case BearAnimationState.UmbrellaClosed:
			idlePrefix = "regen_schirm_zu_";
			break;
		case BearAnimationState.UmbrellaOpened:
			idlePrefix = "regen_schirm_offen_";
			break;
		};
		
		// With additional idles on, the cycle is Idle1, AdditionalIdleNiesen, Idle2,
		// AdditionalIdleSchulterAntippen, then back to Idle1; with them off, it alternates Idle1
		// and Idle2. Both Idle1 and Idle2 play the idle1 clip.
		switch (_nextIdleAnimation)
		{
		case IdleAnimations.Idle1:
			idlePostfix = "idle1";
			
			if (CurrentOption_AdditionalIdleAnimations == true)
			{
				_nextIdleAnimation = IdleAnimations.AdditionalIdleNiesen;
			}
			else
			{
				_nextIdleAnimation = IdleAnimations.Idle2;
			}
			break;
		case IdleAnimations.AdditionalIdleNiesen:
			_nextIdleAnimation = IdleAnimations.Idle2;
			idlePostfix = "idle1";
			// Without the sneeze flag, this step plays idle1, so the cycle still advances through
			// its slot.
			if (_playNiesenAnimation == true)
			{
				idlePostfix = "niest";
				sneezeSound.PlayOneShot(sneezeSound.clip);
			}
			break;
		case IdleAnimations.Idle2:
			idlePostfix = "idle1";
			
			if (CurrentOption_AdditionalIdleAnimations == true)
			{
				_nextIdleAnimation = IdleAnimations.AdditionalIdleSchulterAntippen;
			}
			else
			{
				_nextIdleAnimation = IdleAnimations.Idle1;
			}
			break;
		case IdleAnimations.AdditionalIdleSchulterAntippen:
			idlePostfix = "schulter_antippen";
			_nextIdleAnimation = IdleAnimations.Idle1;
			break;
		}
		
		// Example: UmbrellaClosed at Idle1 queues regen_schirm_zu_idle1 after the current clips
		// finish, then the state's stand clip.
		WeatherBear.animation.PlayQueued (idlePrefix + idlePostfix, QueueMode.CompleteOthers);
		WeatherBear.animation["stand"].wrapMode = WrapMode.Loop;
		WeatherBear.animation.PlayQueued (idlePrefix + "stand");
	}
	
	void OnGUI ()
	{
	}

	void UpdateProps(BearProps newProps)
    {
        if (_currentProps == newProps)
        {
            return;
        }

        // Each prop is active only when it matches newProps, so switching deactivates the old one;
        // an unassigned prop is skipped.
        if (Props_Slid != null)
        {
            Props_Slid.SetActiveRecursively(newProps == BearProps.Slid);
        }
        if (Props_Windsock != null)
        {
            Props_Windsock.SetActiveRecursively(newProps == BearProps.Windsock);
        }
        if (Props_Sunbed != null)
        {
            Props_Sunbed.SetActiveRecursively(newProps == BearProps.Sunbed);
        }
		
		_currentProps = newProps;
    }

    void UpdateAnimateState(BearAnimationState newAnimationState)
    {
		// Pushes the next idle a full interval away from the state change.
		_timeTillNextIdleAnimation = _timeBetweenIdleAnimations;
		
        switch (newAnimationState)
        {
            // In each state with the umbrella on, the transition clip plays first and the state's
            // idle is queued behind it. Play stops clips on the same layer, so the old loop ends
            // here, and the final clip is set to loop and queued to hold the pose.
            case BearAnimationState.Normal:
                if (_currentOption_Regenschirm == true)
                {
					WeatherBear.animation.Play ("regen_schirm_schliessen");
					WeatherBear.animation.PlayQueued ("idle1");
                }
                else
                {
					WeatherBear.animation.Play ("idle1");
                }
            
				WeatherBear.animation["stand"].wrapMode = WrapMode.Loop;
				WeatherBear.animation.PlayQueued ("stand");
            break;
			
            case BearAnimationState.UmbrellaClosed:
                if (_currentOption_Regenschirm == true)
                {
                    WeatherBear.animation.Play("regen_schirm_schliessen");
                    WeatherBear.animation.PlayQueued("regen_schirm_zu_idle");
                }
                else
                {
                    WeatherBear.animation.Play("regen_schirm_zu_idle");
                }

				WeatherBear.animation["regen_schirm_zu_stand"].wrapMode = WrapMode.Loop;
				WeatherBear.animation.PlayQueued("regen_schirm_zu_stand");
                break;
				
            case BearAnimationState.UmbrellaOpened:
                if (_currentOption_Regenschirm == true)
                {
                    WeatherBear.animation.Play("regen_schirm_aufmachen");
                    WeatherBear.animation.PlayQueued("regen_schirm_offen_idle");
                }
                else
                {
                    WeatherBear.animation.Play("regen_schirm_offen_idle");
                }

				WeatherBear.animation["regen_schirm_offen_stand"].wrapMode = WrapMode.Loop;
                WeatherBear.animation.PlayQueued("regen_schirm_offen_stand");
                break;
				
			// Storm closes the umbrella first when it is on, then plays anpusten_in and loops
			// anpusten_loop.
			case BearAnimationState.Storm:
				if (_currentOption_Regenschirm == true)
            	{
					WeatherBear.animation.Play ("regen_schirm_schliessen");
					WeatherBear.animation.PlayQueued ("anpusten_in");
            	}
            	else
            	{
					WeatherBear.animation.Play("anpusten_in");
            	}
				
				WeatherBear.animation["anpusten_loop"].wrapMode = WrapMode.Loop;
                WeatherBear.animation.PlayQueued("anpusten_loop");
				break;
				
            // Other states play nothing but are still recorded below.
            default:
                break;
        }

		_currentAnimateState = newAnimationState;
		
    }

    #endregion Private 

    /// <summary>
    /// The flag is stored even when the object is unassigned, so the getters and CheckArmsAndLegs
    /// follow the request, not the scene. Values without a case change nothing.
    /// </summary>
    void SetOption(BearOptions option, bool optionState)
    {
        switch (option)
        {
            case BearOptions.Augenlieder:
            {
                if (WeatherBear_Option_Augenlieder != null)
                {
                    WeatherBear_Option_Augenlieder.SetActiveRecursively(optionState);
                }
                _currentOption_Augenlieder = optionState;
            }
            break;
            case BearOptions.Badeschlappen:
            {
                if (WeatherBear_Option_Badeschlappen != null)
                {
                    WeatherBear_Option_Badeschlappen.SetActiveRecursively(optionState);
                }
                _currentOption_Badeschlappen = optionState;
            }
            break;
            case BearOptions.Gummistiefel:
            {
                if (WeatherBear_Option_Gummistiefel != null)
                {
                    WeatherBear_Option_Gummistiefel.SetActiveRecursively(optionState);
                }
                _currentOption_Gummistiefel = optionState;
            }
            break;
            case BearOptions.Halsband:
            {
                if (WeatherBear_Option_Halsband != null)
                {
                    WeatherBear_Option_Halsband.SetActiveRecursively(optionState);
                }
                _currentOption_Halsband = optionState;
            }
            break;
            case BearOptions.Handschuhe:
            {
                if (WeatherBear_Option_Handschuhe != null)
                {
                    WeatherBear_Option_Handschuhe.SetActiveRecursively(optionState);
                }
                _currentOption_Handschuhe = optionState;
            }
            break;
			case BearOptions.Handtuch:
            {
                if (WeatherBear_Option_Handtuch != null)
                {
                    WeatherBear_Option_Handtuch.SetActiveRecursively(optionState);
                }
                _currentOption_Handtuch = optionState;
            }
            break;
            case BearOptions.Regenschirm:
            {
                if (WeatherBear_Option_Regenschirm != null)
                {
                    WeatherBear_Option_Regenschirm.SetActiveRecursively(optionState);
                }
                _currentOption_Regenschirm = optionState;
            }
            break;
            case BearOptions.Schal:
            {
                if (WeatherBear_Option_Schal != null)
                {
                    WeatherBear_Option_Schal.SetActiveRecursively(optionState);
                }
                _currentOption_Schal = optionState;
            }
            break;
            case BearOptions.Schleife:
            {
                if (WeatherBear_Option_Schleife != null)
                {
                    WeatherBear_Option_Schleife.SetActiveRecursively(optionState);
                }
                _currentOption_Schleife = optionState;
            }
            break;
            case BearOptions.Sonnenbrille:
            {
                if (WeatherBear_Option_Sonnenbrille != null)
                {
                    WeatherBear_Option_Sonnenbrille.SetActiveRecursively(optionState);
                }
                _currentOption_Sonnenbrille = optionState;
            }
            break;
            case BearOptions.SonnenbrilleAufNase:
            {
                if (WeatherBear_Option_SonnenbrilleAufNase != null)
                {
                    WeatherBear_Option_SonnenbrilleAufNase.SetActiveRecursively(optionState);
                }
                _currentOption_SonnenbrilleAufNase = optionState;
            }
            break;
            case BearOptions.Winterstiefel:
            {
                if (WeatherBear_Option_Winterstiefel != null)
                {
                    WeatherBear_Option_Winterstiefel.SetActiveRecursively(optionState);
                }
                _currentOption_Winterstiefel = optionState;
            }
            break;
            case BearOptions.NormalFuesse:
            {
                if (WeatherBear_Option_NormalFuesse != null)
                {
                    WeatherBear_Option_NormalFuesse.SetActiveRecursively(optionState);
                }
                _currentOption_NormalFuesse = optionState;
            }
            break;
            case BearOptions.NormalHaende:
            {
                if (WeatherBear_Option_NormalHaende != null)
                {
                    WeatherBear_Option_NormalHaende.SetActiveRecursively(optionState);
                }
                _currentOption_NormalHaende = optionState;
            }
            break;
			// This option has no object; PlayIdleAnimation reads the flag when choosing the next
			// idle.
			case BearOptions.AdditionalIdleAnimations:
            {
				_currentOption_AdditionalIdleAnimations = optionState;
			}
            break;
        }
    }

	#endregion Methods 
}
