/*
 * Tracks gameplay counts in static fields, persists lifetime totals in PlayerPrefs and unlocks
 * achievements once totals reach fixed thresholds. During a level, calls such as LifeLost,
 * UsedPowerUp, BreakPlatformInLevel and RightPortalInLevel grow per-level counters, which the
 * reset methods clear at the start of a level, a restart or a floor. UpdateAtFinishedLevel first
 * folds the level counters into the stored totals and then checks every threshold against those
 * updated totals. SendEndLevelData reports the level's counters to Flurry as one event. Each
 * lifetime total is read from PlayerPrefs only while its static field is still zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class Statistics : MonoBehaviour 
{
	#region Constants

	/// <summary>
	/// PlayerPrefs keys for the lifetime totals.
	/// </summary>
	private const string mc_sTotalJumps						= "TotalJumps";
	private const string mc_sTotalBreakingPlatforms 		= "TotalBreakingPlatforms";
	private const string mc_sTotalTrapDoorsOpened 			= "TotalTrapDoorsOpened";
	private const string mc_sRightPortalsAtFirstTime 		= "RightPortalAtFirstTime";
	private const string mc_sRightMSequencesAtFirstTime 	= "RightMSequenceAtFirstTime";
	/// <summary>
	/// Prefixes completed with world and level numbers, for example "LevelImmortality_2_7" for
	/// world 2, level 7; a stored 1 marks a run with no life lost.
	/// </summary>
	private const string mc_sWorldImmortality				= "WorldImmortality_";
	private const string mc_sLevelImmortality				= "LevelImmortality_";

	private const string mc_sLifesLost						= "LifesLost";
	private const string mc_sSuitsBought					= "SuitsBought";

	/// <summary>
	/// Thresholds passed to CheckTimesAchievement, which unlocks once a total is at least the
	/// threshold.
	/// </summary>
	private const int mc_iRightPortalsAch					= 15;
	private const int mc_iTrapDoorsAch						= 50;
	private const int mc_iIceBreakAch						= 100;
	private const int mc_iSuperJumpAch						= 1000;
	private const int mc_iMegaJumpAch						= 10000;
	private const int mc_iMSequencesAch						= 20;
	/// <summary>
	/// Divisor turning LevelTime into whole minutes for the SleepMode check.
	/// </summary>
	private const int mc_iSecondsPerMinute					= 60;
	private const int mc_iMinutesAch						= 15;
	private const int mc_iLoseLifeLevel						= 1;
	private const int mc_iLoseLifeWorld						= 1;
	private const int mc_iLoseLifeInLevelAndWorldAch		= 1;
	private const int mc_iStarAch							= 30;
	private const int mc_iShiningStarAch					= 60;
	private const int mc_iSuperStarAch						= 90;
	/// <summary>
	/// Bounds of the immortality loops: worlds 1 to 3 and levels 1 to 10.
	/// </summary>
	private const int mc_iWorlds							= 3;
	private const int mc_iLevels							= 10;
	/// <summary>
	/// Compared with Timer's selected trophy index.
	/// </summary>
	private const int mc_iDiamondTrophy						= 2;
	private const int mc_iLifesLostAch						= 100;
	private const int mc_iFashionAch						= 20;
	private const int mc_iRadicalAch						= 10;
	private const int mc_iFreezeOneAch						= 20;
	private const int mc_iFreezeTwoAch						= 50;
	private const int mc_iCandyOneAch						= 30;
	private const int mc_iCandyTwoAch						= 60;
	private const int mc_iUmbrellaOneAch					= 20;
	private const int mc_iUmbrellaTwoAch					= 40;
	private const int mc_iPencilOneAch						= 30;
	private const int mc_iPencilTwoAch						= 60;
	private const int mc_iCapOneAch							= 20;
	private const int mc_iCapTwoAch							= 50;
	private const int mc_iKeyAch							= 20;
	private const int mc_iDogAch							= 10;

	#endregion


	#region Variables

	/// <summary>
	/// One slot per PowerUpType value, indexed by the enum's integer; seven slots are created on
	/// the first UsedPowerUp.
	/// </summary>
	private static List<int> mas_iPowerUpUsedInLevel = new List<int>();
	/// <summary>
	/// Five slots, created by the first ResetStatisticForNewLevel.
	/// </summary>
	private static List<int> mas_iLifeLostInFloors = new List<int>();

	private static int ms_iLifeLostInLevel = 0;
	private static int ms_iNumOfEnemyKilledInLevel = 0;
	private static int ms_iRightPortalsAtFirstTimeInLevel = 0;
	/// <summary>
	/// Lifetime totals; zero means not yet read from PlayerPrefs, so a stored zero is simply
	/// reread.
	/// </summary>
	private static int ms_iRightPortalsAtFirstTime = 0;
	/// <summary>
	/// Set by the Wrong methods and cleared by ResetStatisticForNewFloor; while set, the matching
	/// Right method counts nothing.
	/// </summary>
	private static bool ms_bWrongPortalInFloor = false;
	private static int ms_iTotalJump = 0;
	private static int ms_iBreakingPlatformsInLevel = 0;
	private static int ms_iTotalBreakingPlatforms = 0;
	private static int ms_iLifesLost = 0;
	private static int ms_iTotalTrapDoorsOpened = 0;
	private static int ms_iRightMSequencesAtFirstTimeInLevel = 0;
	private static int ms_iRightMSequencesAtFirstTime = 0;
	private static bool ms_bWrongMSequenceInFloor = false;
	private static int ms_iSheepSuitsBought = 0;
	private static int ms_iSaveMeUsed = 0;

	#endregion

	#region Reset and get values

	/// <summary>
	/// If no power-up was used yet the list is empty and ResetPowerUpUsage changes nothing.
	/// </summary>
	public static void ResetStatisticForNewLevel()
	{
		ResetPowerUpUsage();
		// Slots are added only on the first call; later calls just zero them.
		if( mas_iLifeLostInFloors.Count == 0)
			for( int i = 0; i < 5; i++)
				mas_iLifeLostInFloors.Add(0);
		for( int i = 0; i < mas_iLifeLostInFloors.Count; i++)
			mas_iLifeLostInFloors[i] = 0;
		ms_iLifeLostInLevel = 0;
		ms_iNumOfEnemyKilledInLevel = 0;
		ms_iRightPortalsAtFirstTimeInLevel = 0;
		ms_iRightMSequencesAtFirstTimeInLevel = 0;
		ms_iBreakingPlatformsInLevel = 0;
		ms_iSaveMeUsed = 0;
	}
	
	/// <summary>
	/// Unlike a new level, lives lost, floor slots, power-up use and SaveMe count are kept.
	/// </summary>
	public static void ResetStatisticForRestartFromBegin()
	{
		ms_iNumOfEnemyKilledInLevel = 0;
		ms_iRightPortalsAtFirstTimeInLevel = 0;
		ms_iRightMSequencesAtFirstTimeInLevel = 0;
		ms_iBreakingPlatformsInLevel = 0;
	}

	public static void ResetStatisticForNewFloor()
	{
		ms_bWrongPortalInFloor = false;
		ms_bWrongMSequenceInFloor = false;
	}

	/// <summary>
	/// Example: a stored 12 plus 3 in this level stores 15, which meets the BasketShooter threshold
	/// checked afterwards.
	/// </summary>
	private static void AddRightPortalsAtFirstTime()
	{
		if (ms_iRightPortalsAtFirstTime == 0)
		{
			ms_iRightPortalsAtFirstTime = PlayerPrefs.GetInt(mc_sRightPortalsAtFirstTime, 0);
		}

		ms_iRightPortalsAtFirstTime += ms_iRightPortalsAtFirstTimeInLevel;

		StoreCurrentValues(ms_iRightPortalsAtFirstTime, mc_sRightPortalsAtFirstTime);
	}

	private static void AddRightMSequencesAtFirstTime()
	{
		if (ms_iRightMSequencesAtFirstTime == 0)
		{
			ms_iRightMSequencesAtFirstTime = PlayerPrefs.GetInt(mc_sRightMSequencesAtFirstTime, 0);
		}

		ms_iRightMSequencesAtFirstTime += ms_iRightMSequencesAtFirstTimeInLevel;

		StoreCurrentValues(ms_iRightMSequencesAtFirstTime, mc_sRightMSequencesAtFirstTime);
	}
	

	/// <summary>
	/// Adds the level's losses to the lifetime total and to one floor slot. iFloor must be 0–4
	/// and the slots must exist.
	/// </summary>
	private static void AddLifesLost(int iFloor)
	{
		if (ms_iLifesLost == 0)
		{
			ms_iLifesLost = PlayerPrefs.GetInt(mc_sLifesLost, 0);
		}
		
		ms_iLifesLost += ms_iLifeLostInLevel;
		// The floor slot only feeds SendEndLevelData.
		mas_iLifeLostInFloors[iFloor] += ms_iLifeLostInLevel;
		
		StoreCurrentValues(ms_iLifesLost, mc_sLifesLost);
	}

	/// <summary>
	/// Unlike the level-end totals, suit purchases are stored and checked against both thresholds
	/// immediately.
	/// </summary>
	public static void AddSheepSuit()
	{
		if (ms_iSheepSuitsBought == 0)
		{
			ms_iSheepSuitsBought = PlayerPrefs.GetInt(mc_sSuitsBought, 0);
		}
		
		ms_iSheepSuitsBought++;
		
		StoreCurrentValues(ms_iSheepSuitsBought, mc_sSuitsBought);

		CheckTimesAchievement(ms_iSheepSuitsBought, mc_iFashionAch, AchievementType.FashionStylesheep);
		CheckTimesAchievement(ms_iSheepSuitsBought, mc_iRadicalAch, AchievementType.RadicalSheep);
	}

	private static void AddTrapDoorsOpened()
	{
		if (ms_iTotalTrapDoorsOpened == 0)
		{
			ms_iTotalTrapDoorsOpened = PlayerPrefs.GetInt(mc_sTotalTrapDoorsOpened, 0);
		}
		
		// Needs GameControl.Instance to exist when the level ends.
		ms_iTotalTrapDoorsOpened += GameControl.Instance.GetTrapDoorOpened();
		
		StoreCurrentValues(ms_iTotalTrapDoorsOpened, mc_sTotalTrapDoorsOpened);
	}

	public static void AddJump()
	{
		if (ms_iTotalJump == 0)
		{
			ms_iTotalJump = PlayerPrefs.GetInt(mc_sTotalJumps, 0);
		}
		
		ms_iTotalJump++;
		
		// Stores and checks only on every tenth jump: after 1003 jumps PlayerPrefs holds 1000.
		// Both thresholds are multiples of ten, so they are still hit exactly.
		if ( (ms_iTotalJump % 10) == 0)
		{
			StoreCurrentValues(ms_iTotalJump, mc_sTotalJumps);

			CheckTimesAchievement(ms_iTotalJump, mc_iSuperJumpAch, AchievementType.SuperJump);
			CheckTimesAchievement(ms_iTotalJump, mc_iMegaJumpAch, AchievementType.MegaJump);
		}
	}

	private static void AddBreakingPlatform()
	{
		if (ms_iTotalBreakingPlatforms == 0)
		{
			ms_iTotalBreakingPlatforms = PlayerPrefs.GetInt(mc_sTotalBreakingPlatforms, 0);
		}
		
		ms_iTotalBreakingPlatforms += ms_iBreakingPlatformsInLevel;
		
		StoreCurrentValues(ms_iTotalBreakingPlatforms, mc_sTotalBreakingPlatforms);
	}

	private static void AddLevelImmortal()
	{
		// CurrentWorld is taken as zero-based here, so world numbers in keys start at 1; the level
		// number is used as is.
		int iWorld = OptionController.CurrentWorld + 1;
		int iLevel = OptionController.CurrentLevel;

		// Writes the flag only once, and only for a level finished without losing a life.
		if (IsLevelImmortal(iWorld, iLevel) == false && ms_iLifeLostInLevel == 0)
		{
			StoreCurrentValues(1, mc_sLevelImmortality + iWorld + "_" + iLevel);
		}
	}

	private static void AddWorldImmortal()
	{
		int iWorld = OptionController.CurrentWorld + 1;
		
		// The world flag is written only when all ten level flags are set; AddLevelImmortal runs
		// first so the level just finished counts.
		if (IsWorldImmortal(iWorld) == false)
		{
			int iLevelsPerfect = 0;
			for (int iLevel = 1; iLevel <= mc_iLevels; iLevel++)
			{
				if (IsLevelImmortal(iWorld, iLevel) == true)
				{
					iLevelsPerfect++;
				}
			}

			if (iLevelsPerfect == mc_iLevels)
			{
				StoreCurrentValues(1, mc_sWorldImmortality + iWorld);
			}
		}
	}

	/// <summary>
	/// Add how many times we used the power ups till now
	/// </summary>
	private static void AddPowerUps()
	{
		for( int i = 0; i < mas_iPowerUpUsedInLevel.Count; i++)
		{
			if( mas_iPowerUpUsedInLevel[i] != 0)
			{
				int iPowerUpPref = 0;
				PowerUpType ePowerUp = (PowerUpType)i;
				// The key is the enum value's name plus "_ACH", for example "GOLDEN_KEY_ACH".
				iPowerUpPref = PlayerPrefs.GetInt( ePowerUp + "_ACH", 0 );
				iPowerUpPref += mas_iPowerUpUsedInLevel[i];
				StoreCurrentValues( iPowerUpPref, ePowerUp + "_ACH");
			}
		}
	}

	private static void StoreCurrentValues(int iValue, string iString)
	{
		// Every stored value also triggers OptionController.SaveSettings.
		PlayerPrefs.SetInt(iString, iValue);

		OptionController.SaveSettings();
	}

	#endregion

	#region Update all informations at end of level successfull
	
	public static void UpdateAtFinishedLevel()
	{
		// Totals must be added before checking so the thresholds see this level's counts.
		AddAtFinishedLevel();
		Debug.Log("Updated");
		CheckFinishedLevelAchievement();

	}

	private static void AddAtFinishedLevel()
	{
		AddRightPortalsAtFirstTime();
		AddRightMSequencesAtFirstTime();
		AddLevelImmortal();
		AddWorldImmortal();
		// Always floor slot 0.
		AddLifesLost( 0 );
		AddTrapDoorsOpened();
		AddBreakingPlatform();
		AddPowerUps();
	}

	#endregion

	#region Check If Achievements are done after success


	private static void CheckFinishedLevelAchievement()
	{
		CheckTimesAchievement(ms_iRightPortalsAtFirstTime, mc_iRightPortalsAch, AchievementType.BasketShooter);
		CheckTimesAchievement(ms_iRightMSequencesAtFirstTime, mc_iMSequencesAch, AchievementType.AbsolutePitch);
		CheckTimesAchievement(ms_iTotalTrapDoorsOpened, mc_iTrapDoorsAch, AchievementType.TrapMaster);
		CheckTimesAchievement(ms_iTotalBreakingPlatforms, mc_iIceBreakAch, AchievementType.IceBreaker);
		// Example: a LevelTime of 930 gives 15 minutes, meeting the SleepMode threshold.
		CheckTimesAchievement(GameControl.Instance.LevelTime() / mc_iSecondsPerMinute, mc_iMinutesAch, AchievementType.SleepMode);

		CheckPowerUpsAchievement();
		CheckLifeAchievement();
		CheckDiamondTrophy();
		CheckImmortalityAchievement();
	}

	private static void CheckPowerUpsAchievement()
	{
		// Reads stored totals for enum values 0 to 6, matching the seven slots made by
		// CreatePowerUpStats.
		for( int i = 0; i < 7; i++)
		{
			PowerUpType ePowerUp = (PowerUpType)i;
			int iPowerUpPref = PlayerPrefs.GetInt( ePowerUp + "_ACH", 0);
			switch( ePowerUp )
			{
				case PowerUpType.COLOR_MEMORY:
					CheckTimesAchievement(iPowerUpPref, mc_iPencilOneAch, AchievementType.TheLeonardoOne );
					CheckTimesAchievement(iPowerUpPref, mc_iPencilTwoAch, AchievementType.TheLeonardoTwo );
					break;
				case PowerUpType.FREEZING_TIMER:
					CheckTimesAchievement(iPowerUpPref, mc_iFreezeOneAch, AchievementType.TimeMachineOne );
					CheckTimesAchievement(iPowerUpPref, mc_iFreezeTwoAch, AchievementType.TimeMachineTwo );
					break;
				case PowerUpType.NO_MORE_FALL:
					CheckTimesAchievement(iPowerUpPref, mc_iUmbrellaOneAch, AchievementType.AGoldenParachuteOne );
					CheckTimesAchievement(iPowerUpPref, mc_iUmbrellaTwoAch, AchievementType.AGoldenParachuteTwo );
					break;
				case PowerUpType.TAP_PORTALS:
					CheckTimesAchievement(iPowerUpPref, mc_iCapOneAch, AchievementType.TheCollectorOfCapsOne );
					CheckTimesAchievement(iPowerUpPref, mc_iCapTwoAch, AchievementType.TheCollectorOfCapsTwo );
					break;
				case PowerUpType.UNBEATABLE:
					CheckTimesAchievement(iPowerUpPref, mc_iCandyOneAch, AchievementType.ThePowerOfSweetnessOne );
					CheckTimesAchievement(iPowerUpPref, mc_iCandyTwoAch, AchievementType.ThePowerOfSweetnessTwo );
					break;
				case PowerUpType.GOLDEN_KEY:
					CheckTimesAchievement(iPowerUpPref, mc_iKeyAch, AchievementType.TheKeyOfFreedom );
					break;
				case PowerUpType.DOG_BELL:
					CheckTimesAchievement(iPowerUpPref, mc_iDogAch, AchievementType.TheDogWhisperer );
					break;
				default:
					Debug.Log("Error, power up achievement unknow! Did you miss to add new power up achievement?");
					break;
			}
		}
	}

	private static void CheckImmortalityAchievement()
	{
		int iWorldPerfect = 0;
		// iWorld equals iWorldPerfect only while worlds 1 to iWorld are all immortal: with worlds
		// 1 and 2 immortal and 3 not, the first two achievements unlock; with only world 2
		// immortal, none do.
		for (int iWorld = 1; iWorld <= mc_iWorlds; iWorld++)
		{
			if (IsWorldImmortal(iWorld))
			{
				iWorldPerfect++;
			}

			if (iWorld == iWorldPerfect)
			{
				switch (iWorldPerfect)
				{
				case 1:
					AchievementManager.SetAchievementDone(AchievementType.TheWayToImmortality);
					break;
				case 2:
					AchievementManager.SetAchievementDone(AchievementType.HalfImmortal);
					break;
				case 3:
					AchievementManager.SetAchievementDone(AchievementType.AlmostImmortal);
					break;
				default:
					Debug.Log("Error immortal achievement unknown! Check the number of worlds constant!");
					break;
				}
			}
		}
	}

	private static bool IsWorldImmortal(int iWorld)
	{
		return (PlayerPrefs.GetInt(mc_sWorldImmortality + iWorld, 0) == 1);
	}

	private static bool IsLevelImmortal(int iWorld, int iLevel)
	{
		return (PlayerPrefs.GetInt(mc_sLevelImmortality + iWorld + "_" + iLevel, 0) == 1);
	}

	private static void CheckDiamondTrophy()
	{
		if( Timer.Instance.GetSelectedTrophy() == mc_iDiamondTrophy )
			AchievementManager.SetAchievementDone( AchievementType.FirstDiamond );
	}

	public static void CheckStarsAchievement(int iTotStars)
	{
		CheckTimesAchievement(iTotStars, mc_iStarAch, AchievementType.Star);
		CheckTimesAchievement(iTotStars, mc_iShiningStarAch, AchievementType.ShiningStar);
		CheckTimesAchievement(iTotStars, mc_iSuperStarAch, AchievementType.SuperStar);
	}

	/// <summary>
	/// Checks if lifes lost equal 1  in level 1 world 1
	/// </summary>
	private static void CheckLifeAchievement()
	{
		// Level 1 of the first world (CurrentWorld 0); a threshold of 1 means any life lost there
		// unlocks it.
		if( OptionController.CurrentLevel == mc_iLoseLifeLevel && OptionController.CurrentWorld + 1 == mc_iLoseLifeWorld)
			CheckTimesAchievement(ms_iLifeLostInLevel, mc_iLoseLifeInLevelAndWorldAch, AchievementType.OffToABadStart );

		CheckTimesAchievement(ms_iLifesLost, mc_iLifesLostAch, AchievementType.XXX);
	}

	/// <summary>
	/// Unlocks whenever the value is at or above the threshold, on every check, not only when first
	/// crossing it.
	/// </summary>
	private static void CheckTimesAchievement(int fValue, int iTimes, AchievementType eType)
	{
		if (fValue >= iTimes)
			AchievementManager.SetAchievementDone(eType);
	}

	#endregion

	#region Update Statistics During Play

	/// <summary>
	/// Used when player use one power up.
	/// </summary>
	/// <param name="ePowerUp"> Which power up is uses. </param>
	public static void UsedPowerUp( PowerUpType ePowerUp )
	{
		Flurry.Instance.LogEvent("Used power up type " + ePowerUp);
		// Lazily creates the slots; an enum value past the slots is ignored.
		if( mas_iPowerUpUsedInLevel.Count == 0)
			CreatePowerUpStats();
		
		if( (int)ePowerUp < mas_iPowerUpUsedInLevel.Count)
			mas_iPowerUpUsedInLevel[(int)ePowerUp]++;
		
	}

	/// <summary>
	/// Check how many times we used the power up till now in current level.
	/// </summary>
	public static int NumOfPowerUpUsed( PowerUpType ePowerUp)
	{
		// Returns 0 before any power-up use has created the slots.
		int iPowerUp = (int) ePowerUp;
		if(  iPowerUp < mas_iPowerUpUsedInLevel.Count )
			return mas_iPowerUpUsedInLevel[iPowerUp];
		return 0;
	}
	/// <summary>
	/// Update the bar of tentative on each life lost.
	/// </summary>
	public static void LifeLost()
	{
		ms_iLifeLostInLevel++;
	}

	/// <summary>
	/// Retrieve the lif lost ever done in this level 
	/// </summary>
	public static int GetLifeLost()
	{
		return ms_iLifeLostInLevel;
	}

	/// <summary>
	/// When player kills one of enemies.
	/// </summary>
	public static void EnemyKilled()
	{
		ms_iNumOfEnemyKilledInLevel++;
	}

	/// <summary>
	/// If player has killed at leas one enemy in this level.
	/// </summary>
	/// <returns>
	/// True if player has killed at least one enemy in this level.
	/// </returns>
	public static bool HaveKilledEnemyInLevel()
	{
		return (ms_iNumOfEnemyKilledInLevel != 0);
	}

	/// <summary>
	/// Right portal call when player enter a right portal.
	/// </summary>
	public static void RightPortalInLevel()
	{
		// Counts only if no wrong portal was taken since the last floor reset.
		if (ms_bWrongPortalInFloor == false)
		{
			ms_iRightPortalsAtFirstTimeInLevel++;
		}
	}

	/// <summary>
	/// Right m sequence call when a user does right m sequence.
	/// </summary>
	public static void RightMSequenceInLevel()
	{
		if (ms_bWrongMSequenceInFloor == false)
		{
			ms_iRightMSequencesAtFirstTimeInLevel++;
		}
	}

	/// <summary>
	/// Calls when a breaking platforms break.
	/// </summary>
	public static void BreakPlatformInLevel()
	{
		ms_iBreakingPlatformsInLevel++;
	}

	/// <summary>
	/// Retrieve the right porttal done at current level.
	/// </summary>
	public static int GetRightPortalInLevel()
	{
		return ms_iRightPortalsAtFirstTimeInLevel;
	}
	
	/// <summary>
	/// Wrongs the portal in floor.
	/// </summary>
	public static void WrongPortalInLevel()
	{
		ms_bWrongPortalInFloor = true;
	}
	

	/// <summary>
	/// Wrongs the m sequence in floor.
	/// </summary>
	public static void WrongMSequenceInLevel()
	{
		ms_bWrongMSequenceInFloor = true;
	}

	#endregion

	#region Log at end of level

	/// <summary>
	/// Sends the end level data.
	/// </summary>
	/// <param name="sTime">String Time.</param>
	/// <param name="iNumOfStars">Int stars.</param>
	/// <param name="iCoinsEarned">Int Coins Earned.</param>
	public static void SendEndLevelData( string sTime, int iNumOfStars, int iCoinsEarned)
	{
		Dictionary<string, string> dictEndLevelParams	= new Dictionary<string, string>();

		dictEndLevelParams.Add("Time", sTime );
		dictEndLevelParams.Add("Stars", "" + iNumOfStars );
		dictEndLevelParams.Add("CoinsEarned", "" + iCoinsEarned );
		dictEndLevelParams.Add("SaveMeUsed", "" + ms_iSaveMeUsed );
		dictEndLevelParams.Add("TotLifeLost", "" + ms_iLifeLostInLevel );
		for( int i = 0; i < mas_iLifeLostInFloors.Count; i++)
		{
			// Only floors with losses are sent, while every power-up slot is sent, zeros included.
			if( mas_iLifeLostInFloors[i] != 0)
				dictEndLevelParams.Add("LifeLostOnFloor_" + i, "" + mas_iLifeLostInFloors[i] );
		}
		for( int i = 0; i < mas_iPowerUpUsedInLevel.Count; i++)
		{
			dictEndLevelParams.Add("PU_" + i + "_USED", "" + mas_iPowerUpUsedInLevel[i] );
		}

		// Sends data with map, where:
		// keys   = "Time", "Stars", "CoinsEarned", "SaveMeUsed", "TotLifeLost", "LifeLostOnFloor_0 - 4", "PU_n_USED"
		Flurry.Instance.LogEvent("Finished_World_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel, dictEndLevelParams);
	}

	#endregion

	#region Temporary Utilities

	private static void CreatePowerUpStats()
	{
		for( int i = 0; i < 7; i++)
			mas_iPowerUpUsedInLevel.Add(0);
	}

	private static void ResetPowerUpUsage()
	{
		// Zeroes the slots but keeps their count.
		for( int i = 0; i < mas_iPowerUpUsedInLevel.Count; i++)
			mas_iPowerUpUsedInLevel[i] = 0;
	}

	#endregion
}
