/// <summary>
/// Power-up kinds numbered from zero; INVALID is -1 and COUNT is 7.
/// </summary>
public enum PowerUpType
{
	INVALID = -1,
	UNBEATABLE,
	NO_MORE_FALL,
	COLOR_MEMORY,
	FREEZING_TIMER,
	TAP_PORTALS,
	GOLDEN_KEY,
	DOG_BELL,
	COUNT
}
