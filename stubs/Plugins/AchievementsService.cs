// Stand-in for the platform's achievements service. Nothing is sent: reports are logged, and the
// achievements view is printed as a list of each achievement and whether it is done.
using UnityEngine;

public static class AchievementsService
{
	public static void ReportAchievement(string sId)
	{
		Debug.Log("Achievements: ReportAchievement " + sId);
	}

	public static void ShowAchievementsView(string[] asIds, bool[] abDone)
	{
		Debug.Log("Achievements: view (" + asIds.Length + ")");
		for (int i = 0; i < asIds.Length; i++)
			Debug.Log("  " + asIds[i] + ": " + (abDone[i] ? "done" : "not done"));
	}
}
