// Stand-in for the store's billing service (buying coins, double coins, restoring purchases). No
// store is reached: a purchase answers unpaid and a restore answers nothing bought, unless a test
// has called AnswerPaidForTests. Each request is logged with its product id. Answers come at once.
using System;
using UnityEngine;

public static class StoreBilling
{
	static bool ms_bAnswerPaid = false;

	public static void Purchase(string sProductId, Action<bool> onFinished)
	{
		Debug.Log("Billing: Purchase " + sProductId + " -> " + (ms_bAnswerPaid ? "paid" : "unpaid"));
		onFinished(ms_bAnswerPaid);
	}

	public static void Restore(Action<string[]> onFinished)
	{
		Debug.Log("Billing: Restore -> nothing bought");
		onFinished(new string[0]);
	}

	/// <summary>Only tests call this: later purchases answer paid (true) or unpaid (false).</summary>
	public static void AnswerPaidForTests(bool bPaid)
	{
		ms_bAnswerPaid = bPaid;
	}
}
