using UnityEngine;

/// <summary>
/// The player's achievements, kept in PlayerPrefs by name ("Achievement_" + name is 1 once done).
/// Each is reported to the achievements service once, when first done; the service shows them.
/// </summary>
public static class AchievementManager
{
	#region CONSTANTS
	const string mc_sAchievementDone = "Achievement_";
	#endregion

	#region METHODS
	public static void SetAchievementDone( AchievementType eType )
	{
		if( IsAchievementDone( eType ) )
			return;

		PlayerPrefs.SetInt( mc_sAchievementDone + eType, 1 );
		PlayerPrefs.Save();
		AchievementsService.ReportAchievement( eType.ToString() );
	}

	public static bool IsAchievementDone( AchievementType eType )
	{
		return PlayerPrefs.GetInt( mc_sAchievementDone + eType, 0 ) == 1;
	}

	/// <summary>Opens the service's achievements view: every achievement and whether it is done.</summary>
	public static void ShowAchievement()
	{
		int iCount = (int)AchievementType.Count;
		string[] asIds = new string[iCount];
		bool[] abDone = new bool[iCount];
		for( int i = 0; i < iCount; i++ )
		{
			asIds[i] = ( (AchievementType)i ).ToString();
			abDone[i] = IsAchievementDone( (AchievementType)i );
		}
		AchievementsService.ShowAchievementsView( asIds, abDone );
	}
	#endregion
}
