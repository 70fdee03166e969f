// Stand-in for the Facebook plug-in's controller: only the member the game calls. No page is
// liked; the request is logged.
using UnityEngine;

public class FacebookController
{
	public static FacebookController Instance { get; } = new FacebookController();

	public void Like()
	{
		Debug.Log("Facebook: Like (the game's page)");
	}
}
