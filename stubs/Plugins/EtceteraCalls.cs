// Stand-in for the native utilities plug-in (web page view): only the member the game calls. No
// page is opened; the request is logged.
using UnityEngine;

public class EtceteraCalls
{
	public static EtceteraCalls Instance { get; } = new EtceteraCalls();

	public void ShowWebPage(string sUrl, bool bShowControls)
	{
		Debug.Log("Etcetera: ShowWebPage " + sUrl + ", show controls " + bShowControls);
	}
}
