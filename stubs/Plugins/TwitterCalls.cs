// Stand-in for the Twitter plug-in: only the member the game calls. Nothing is tweeted; the
// request is logged with the values the game passed.
using UnityEngine;

public static class TwitterCalls
{
	public static void TweetLevelComplete(int iWorld, int iLevel, int iPoints)
	{
		Debug.Log("Twitter: TweetLevelComplete world " + iWorld + ", level " + iLevel + ", points " + iPoints);
	}

	public static void TweetSuit(int iSuitId)
	{
		Debug.Log("Twitter: TweetSuit suit " + iSuitId);
	}
}
