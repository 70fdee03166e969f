/// <summary>
/// Suit identifiers numbered from CLASSIC at zero; COUNT equals the 22 suits.
/// </summary>
public enum SuitId
{
	CLASSIC,
	BLACK_FACE,
	ZEBRA,
	NEMO,
	PAINT,
	BEE,
	COLOR_1,
	COLOR_2,
	COLOR_3,
	COLOR_4,
	COLOR_5,
	SKULL,
	GIRAFFE,
	ARMY,
	NINJA,
	POIS,
	BLACK,
	COW,
	LADYBUG,
	TIGER,
	ZOMBIE,
	PANDA,
	COUNT
}
