// Stand-in for the PG Android SDK (offer wall, purchase reports, cross-game installs): only the
// members the game calls. Each request is logged; the SDK's replies by message to PGSDK
// (ConnectionSuccess, SetTotalOfferCurrency, ...) never come from here, only from the host.
using UnityEngine;

public static class PG_Android
{
	public static void Connect()
	{
		Debug.Log("PG: Connect");
	}

	public static void ReportIAPCompleted(string sSku, string sPurchaseToken, string sSignature, string sReceipt)
	{
		Debug.Log("PG: ReportIAPCompleted sku " + sSku + ", token " + sPurchaseToken + ", signature " + sSignature + ", receipt " + sReceipt);
	}

	public static void ShowOfferwall()
	{
		Debug.Log("PG: ShowOfferwall");
	}

	/// <summary>True: the offer wall is served online, so it needs a connection.</summary>
	public static bool IsConnectionRequired()
	{
		Debug.Log("PG: IsConnectionRequired -> true (the offer wall is online content)");
		return true;
	}

	public static void CheckGameInstalled(string sSchema)
	{
		Debug.Log("PG: CheckGameInstalled " + sSchema);
	}

	public static void XGameCheckAndInstall(string sSchema)
	{
		Debug.Log("PG: XGameCheckAndInstall " + sSchema);
	}
}
