// Stand-in for the Flurry analytics plug-in: only the members the game calls. Nothing is sent;
// each event is logged as the service would have received it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Flurry
{
	public static Flurry Instance { get; } = new Flurry();

	public void LogEvent(string sEvent)
	{
		Debug.Log("Flurry: LogEvent \"" + sEvent + "\"");
	}

	public void LogEvent(string sEvent, Dictionary<string, string> dictParams)
	{
		Debug.Log("Flurry: LogEvent \"" + sEvent + "\" {" + string.Join(", ", dictParams.Select(p => p.Key + "=" + p.Value)) + "}");
	}
}
