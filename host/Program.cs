// The start: does the engine's part and no more. Runs the frame loop, builds the scenes (Scenes.cs),
// and feeds the input read line by line from standard input (commands listed in the README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>Frames a drag takes.</summary>
	const int mc_iDragFrames = 5;
	const string mc_sCommands = "commands: tap <object>, touch, drag <object> <dy>, key <name>, collide <object>, send <object> <method> [arg], wait <seconds>, show <object>, prefs";

	static void Main()
	{
		Start();
		string sLine;
		while (!EngineLoop.QuitRequested && (sLine = Console.ReadLine()) != null)
		{
			if (sLine.Trim().Length == 0 || sLine.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + sLine);
			// A missing argument, or a word for a number, is answered like an unknown command.
			try { Execute(sLine); }
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine(mc_sCommands); }
		}
	}

	/// <summary>Loads the first scene, _MainMenu, and runs its first frame.</summary>
	public static void Start()
	{
		EngineLoop.SceneBuilder = Scenes.Build;
		EngineLoop.LoadScene("_MainMenu");
		EngineLoop.Step();
	}

	/// <summary>Runs one command; what it shows goes to the console.</summary>
	public static void Execute(string sLine)
	{
		string[] a = sLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// This frame's input reaches the objects after the Start of those not started yet.
		EngineLoop.StartPending();
		GameObject go = a.Length > 1 ? SceneKit.Named(a[1]) : null;
		switch (a[0])
		{
		case "tap":
			if (!Pressable(go, a[1])) return;
			Press(go, "OnMouseDown", true);
			Press(go, "OnMouseUp", false);
			break;
		case "touch":
			EngineLoop.PointerDown(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			EngineLoop.Step();
			EngineLoop.PointerUp(Input.mousePosition);
			EngineLoop.Step();
			break;
		case "drag":
			if (!Pressable(go, a[1])) return;
			float fDy = float.Parse(a[2], CultureInfo.InvariantCulture);
			Press(go, "OnMouseDown", true);
			for (int i = 0; i < mc_iDragFrames; i++)
			{
				EngineLoop.PointerMove(Input.mousePosition + new Vector3(0, fDy / mc_iDragFrames, 0));
				go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
				EngineLoop.Step();
			}
			Press(go, "OnMouseUp", false);
			break;
		case "key":
			EngineLoop.KeyDown(a[1]);
			EngineLoop.Step();
			break;
		case "collide":
			if (go == null || !go.activeInHierarchy) { Console.WriteLine("collide: no " + a[1] + " in the scene"); return; }
			if (go.collider != null && !go.collider.enabled) { Console.WriteLine(a[1] + " takes no hit"); return; }
			go.SendMessage("OnCollisionEnter", new Collision(SceneKit.Named("BouncingBall")), SendMessageOptions.DontRequireReceiver);
			EngineLoop.Step();
			break;
		case "send":
			if (go == null) { Console.WriteLine("send: no " + a[1] + " in the scene"); return; }
			// The native side sends its replies as strings.
			if (a.Length > 3) go.SendMessage(a[2], a[3]);
			else go.SendMessage(a[2]);
			EngineLoop.Step();
			break;
		case "wait":
			EngineLoop.Run(float.Parse(a[1], CultureInfo.InvariantCulture));
			break;
		case "show":
			if (go == null) { Console.WriteLine(a[1] + ": not in the scene"); return; }
			sGUILabel oLabel = go.GetComponent<sGUILabel>();
			Console.WriteLine(a[1] + ": " + (go.activeInHierarchy && (go.renderer == null || go.renderer.enabled) ? "shown" : "hidden") + (oLabel != null ? " \"" + oLabel.text + "\"" : "")
				+ (go.renderer != null && go.renderer.material.mainTexture != null ? " texture " + go.renderer.material.mainTexture.name : ""));
			break;
		case "prefs":
			if (File.Exists(EngineLoop.PrefsFile))
				foreach (string s in File.ReadAllLines(EngineLoop.PrefsFile).OrderBy(s => s.Split('\t')[1]))
					Console.WriteLine("  " + Uri.UnescapeDataString(s.Split('\t')[1]) + " = " + Uri.UnescapeDataString(s.Split('\t')[2]));
			break;
		default:
			Console.WriteLine(mc_sCommands);
			break;
		}
	}

	/// <summary>The engine sends mouse events only to active objects whose collider is enabled.</summary>
	static bool Pressable(GameObject go, string sName)
	{
		if (go == null || !go.activeInHierarchy) { Console.WriteLine(sName + " is not on screen"); return false; }
		if (go.collider != null && !go.collider.enabled) { Console.WriteLine(sName + " takes no press"); return false; }
		return true;
	}

	/// <summary>The pointer goes down (or up) on the object this frame, where the GUI camera shows it, and the object gets the engine's message.</summary>
	static void Press(GameObject go, string sMessage, bool bDown)
	{
		Camera oCam = GameObject.FindWithTag(sBaseComponents.m_ksGUICameraTag) is GameObject oGUICam ? oGUICam.camera : Camera.mainCamera;
		Vector3 vPos = oCam != null ? oCam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
		if (bDown) EngineLoop.PointerDown(vPos); else EngineLoop.PointerUp(Input.mousePosition);
		go.SendMessage(sMessage, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
	}
}
