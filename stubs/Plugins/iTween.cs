// Stand-in for the iTween tweening library (an outside plug-in): only the members the game calls.
// It does the tweening for real: each tween is an iTween component on the tweened object (the camera
// fade's on the overlay object CameraFadeAdd makes in each scene), advanced by Time.deltaTime in
// Update. Easing is linear whatever "easetype" says. When done it sends "oncomplete" by message to
// "oncompletetarget" (default: the tweened object) and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
#region MEMBERS
	enum eTweenType { MOVE_TO, ROTATE_BY, VALUE_TO, CAMERA_FADE_TO }

	/// <summary>Every tween not yet finished or stopped.</summary>
	static List<iTween> ms_aoRunning = new List<iTween>();
	/// <summary>The fade overlay of the current scene; it goes with the scene.</summary>
	static GameObject ms_oCameraFade;
	static float ms_fCameraFadeAmount;

	eTweenType m_eType;
	Hashtable m_oArgs;
	float m_fTime;
	float m_fDelay;
	float m_fElapsed;
	bool m_bStarted;
	bool m_bLoop;
	bool m_bIsLocal;
	Vector3 m_vFrom;
	Vector3 m_vTo;
	Quaternion m_qFrom;
	float m_fFrom;
	float m_fTo;
#endregion

#region PUBLIC_FUNCTIONS

	/// <summary>Name/value pairs; names match whatever their case.</summary>
	public static Hashtable Hash(params object[] aoArgs)
	{
		Hashtable oArgs = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < aoArgs.Length; i += 2)
			oArgs[aoArgs[i]] = aoArgs[i + 1];
		return oArgs;
	}

	/// <summary>Adds this scene's fade overlay, clear, unless it already has one.</summary>
	public static void CameraFadeAdd()
	{
		if (ms_oCameraFade != null) return;
		ms_oCameraFade = new GameObject("iTween Camera Fade");
		ms_fCameraFadeAmount = 0f;
		Debug.Log("iTween: CameraFadeAdd (overlay clear)");
	}

	public static void CameraFadeTo(Hashtable oArgs)
	{
		if (ms_oCameraFade == null)
		{
			Debug.LogError("iTween: CameraFadeTo needs CameraFadeAdd first");
			return;
		}
		Launch(ms_oCameraFade, eTweenType.CAMERA_FADE_TO, oArgs).m_fTo = ToFloat(oArgs["amount"]);
	}

	public static void MoveTo(GameObject oTarget, Hashtable oArgs)
	{
		iTween oTween = Launch(oTarget, eTweenType.MOVE_TO, oArgs);
		oTween.m_vTo = (Vector3)oArgs["position"];
		oTween.m_bIsLocal = oArgs.Contains("islocal") && (bool)oArgs["islocal"];
	}

	/// <summary>"amount" (or "x", "y", "z") counts full turns.</summary>
	public static void RotateBy(GameObject oTarget, Hashtable oArgs)
	{
		iTween oTween = Launch(oTarget, eTweenType.ROTATE_BY, oArgs);
		oTween.m_vTo = oArgs.Contains("amount") ? (Vector3)oArgs["amount"]
			: new Vector3(ToFloat(oArgs["x"]), ToFloat(oArgs["y"]), ToFloat(oArgs["z"]));
	}

	/// <summary>Sends each value from "from" to "to" to "onupdate" on "onupdatetarget".</summary>
	public static void ValueTo(GameObject oTarget, Hashtable oArgs)
	{
		iTween oTween = Launch(oTarget, eTweenType.VALUE_TO, oArgs);
		oTween.m_fFrom = ToFloat(oArgs["from"]);
		oTween.m_fTo = ToFloat(oArgs["to"]);
	}

	/// <summary>Ends every tween on the object where it stands, without its oncomplete.</summary>
	public static void Stop(GameObject oTarget)
	{
		Debug.Log("iTween: Stop " + oTarget.name);
		foreach (iTween oTween in ms_aoRunning.Where(o => o != null && o.gameObject == oTarget).ToList())
			oTween.Remove();
	}
#endregion

#region PRIVATE_FUNCTIONS
	/// <summary>Adds the tween component; a tween of the same kind already on the object gives way.</summary>
	static iTween Launch(GameObject oTarget, eTweenType eType, Hashtable oArgs)
	{
		ms_aoRunning.RemoveAll(o => o == null);
		foreach (iTween oOld in ms_aoRunning.Where(o => o.gameObject == oTarget && o.m_eType == eType).ToList())
			oOld.Remove();
		Debug.Log("iTween: " + eType + " " + oTarget.name + " {" + string.Join(", ",
			oArgs.Keys.Cast<object>().Select(k => k + "=" + oArgs[k]).OrderBy(s => s, StringComparer.Ordinal)) + "}");

		iTween oTween = oTarget.AddComponent<iTween>();
		oTween.m_eType = eType;
		oTween.m_oArgs = oArgs;
		oTween.m_fTime = ToFloat(oArgs["time"]);
		oTween.m_fDelay = ToFloat(oArgs["delay"]);
		oTween.m_bLoop = "loop".Equals(oArgs["looptype"] as string, StringComparison.OrdinalIgnoreCase);
		ms_aoRunning.Add(oTween);
		return oTween;
	}

	static float ToFloat(object oValue)
	{
		return oValue == null ? 0f : Convert.ToSingle(oValue, CultureInfo.InvariantCulture);
	}

	/// <summary>Disabled at once, so it has no more Update before it is destroyed at the frame's end.</summary>
	void Remove()
	{
		ms_aoRunning.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		if (m_fDelay > 0f)
		{
			m_fDelay -= Time.deltaTime;
			return;
		}
		if (!m_bStarted)
		{
			// The start is read when the delay is over, as the object stands then.
			m_bStarted = true;
			m_vFrom = m_bIsLocal ? transform.localPosition : transform.position;
			m_qFrom = transform.rotation;
			if (m_eType == eTweenType.CAMERA_FADE_TO) m_fFrom = ms_fCameraFadeAmount;
		}
		m_fElapsed += Time.deltaTime;
		if (m_bLoop && m_fTime > 0f)
		{
			m_fElapsed %= m_fTime;
			Apply(m_fElapsed / m_fTime);
			return;
		}
		float fRatio = m_fTime > 0f ? Mathf.Min(1f, m_fElapsed / m_fTime) : 1f;
		Apply(fRatio);
		if (fRatio < 1f) return;

		// Removed before the message, so a tween the callback starts here is not undone.
		Remove();
		string sOnComplete = m_oArgs["oncomplete"] as string;
		if (sOnComplete == null) return;
		GameObject oTarget = m_oArgs["oncompletetarget"] as GameObject;
		if (oTarget == null) oTarget = gameObject;
		oTarget.SendMessage(sOnComplete, SendMessageOptions.DontRequireReceiver);
	}

	void Apply(float fRatio)
	{
		switch (m_eType)
		{
		case eTweenType.MOVE_TO:
			Vector3 vPos = new Vector3(Mathf.Lerp(m_vFrom.x, m_vTo.x, fRatio), Mathf.Lerp(m_vFrom.y, m_vTo.y, fRatio), Mathf.Lerp(m_vFrom.z, m_vTo.z, fRatio));
			if (m_bIsLocal) transform.localPosition = vPos;
			else transform.position = vPos;
			break;
		case eTweenType.ROTATE_BY:
			float fDegrees = 360f * fRatio;
			transform.rotation = m_qFrom * Quaternion.Euler(m_vTo.x * fDegrees, m_vTo.y * fDegrees, m_vTo.z * fDegrees);
			break;
		case eTweenType.VALUE_TO:
			string sOnUpdate = m_oArgs["onupdate"] as string;
			if (sOnUpdate == null) break;
			GameObject oTarget = m_oArgs["onupdatetarget"] as GameObject;
			if (oTarget == null) oTarget = gameObject;
			oTarget.SendMessage(sOnUpdate, Mathf.Lerp(m_fFrom, m_fTo, fRatio), SendMessageOptions.DontRequireReceiver);
			break;
		case eTweenType.CAMERA_FADE_TO:
			ms_fCameraFadeAmount = Mathf.Lerp(m_fFrom, m_fTo, fRatio);
			break;
		}
	}
#endregion
}
