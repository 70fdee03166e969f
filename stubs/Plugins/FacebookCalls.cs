// Stand-in for the Facebook plug-in's story posts: only the members the game calls. Nothing is
// posted; each request is logged with the values the game passed.
using UnityEngine;

public static class FacebookCalls
{
	public static void PostLevel(FacebookAction eAction, int iWorld, int iLevel, int iStars)
	{
		Debug.Log("Facebook: PostLevel action " + eAction + ", world " + iWorld + ", level " + iLevel + ", stars " + iStars);
	}

	public static void PublishWorld(FacebookAction eAction, int iWorld)
	{
		Debug.Log("Facebook: PublishWorld action " + eAction + ", world " + iWorld);
	}

	public static void PostSuit(int iSuitId)
	{
		Debug.Log("Facebook: PostSuit suit " + iSuitId);
	}
}
