/*
 * Names each achievement as an enum value, numbered from zero in declaration order, so reordering
 * members changes their stored numbers.
 */
using UnityEngine;

public enum AchievementType
{
	TheWayToImmortality,
	HalfImmortal,
	AlmostImmortal,
	FirstDiamond,
	Star,
	ShiningStar,
	SuperStar,
	AbsolutePitch,
	OffToABadStart,
	SleepMode,
	BasketShooter,
	OneShot,
	TrapMaster,
	RedCarpet,
	Like,
	SuperJump,
	MegaJump,
	IceBreaker,
	XXX,
	FashionStylesheep,
	RadicalSheep,
	TimeMachineOne,
	TimeMachineTwo,
	ThePowerOfSweetnessOne,
	ThePowerOfSweetnessTwo,
	AGoldenParachuteOne,
	AGoldenParachuteTwo,
	TheLeonardoOne,
	TheLeonardoTwo,
	TheCollectorOfCapsOne,
	TheCollectorOfCapsTwo,
	TheKeyOfFreedom,
	TheDogWhisperer,
	/// <summary>
	/// Count is not an achievement: as the last member, its value of 33 equals the number of
	/// achievements above it.
	/// </summary>
	Count
}
