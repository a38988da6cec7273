/// <summary>
/// Clothing and accessory options; existing comments translate the German names. Members have
/// implicit values from zero, so reordering changes stored numbers.
/// </summary>
public enum BearOptions
{
	Augenlieder,		// eyelids
	Badeschlappen,		// bath slippers
	Gummistiefel,		// rubber boots
	Halsband,			// collar
	Handschuhe,			// gloves
	Handtuch,			// towel
	Regenschirm,		// umbrella
	Schal,				// scarf
	Schleife,			// ribbon
	Sonnenbrille,		// sunglasses
	SonnenbrilleAufNase,// sunglasses on nose
	Winterstiefel,		// winter boots
	NormalFuesse,		// bare feet
	NormalHaende,		// bare hands
	AdditionalIdleAnimations
}
