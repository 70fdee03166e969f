// The host's part of the engine: what a scene file would hold. Builds objects by name with their
// components and inspector values, and remembers them so that commands find them by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	static readonly Dictionary<string, GameObject> ms_dObjects = new Dictionary<string, GameObject>();

	/// <summary>The object of that name built by a scene, active or not (null if none or destroyed).</summary>
	public static GameObject Named(string sName)
	{
		GameObject go;
		return ms_dObjects.TryGetValue(sName, out go) && go != null ? go : null;
	}

	/// <summary>A new object under a parent, active or not, with the named components.</summary>
	public static GameObject Obj(string sName, GameObject oParent = null, bool bActive = true, params Type[] aComponents)
	{
		GameObject go = new GameObject(sName);
		if (oParent != null) go.transform.parent = oParent.transform;
		foreach (Type t in aComponents) go.AddComponent(t);
		go.SetActive(bActive);
		ms_dObjects[sName] = go;
		return go;
	}

	/// <summary>Sets an inspector field (public or [SerializeField]) on a component, by name.</summary>
	public static T Set<T>(T oComponent, string sField, object oValue) where T : Component
	{
		for (Type t = oComponent.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo fi = t.GetField(sField, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (fi == null) continue;
			fi.SetValue(oComponent, ConvertTo(oValue, fi.FieldType));
			return oComponent;
		}
		throw new ArgumentException(oComponent.GetType().Name + " has no field " + sField);
	}

	/// <summary>Arrays of objects become arrays of the field's element type (components taken from the objects).</summary>
	static object ConvertTo(object oValue, Type tField)
	{
		if (oValue is GameObject go && tField == typeof(Transform)) return go.transform;
		if (oValue is GameObject go2 && typeof(Component).IsAssignableFrom(tField)) return go2.GetComponent(tField);
		if (oValue is Array a && tField.IsArray && !tField.IsInstanceOfType(oValue))
		{
			Type tElem = tField.GetElementType();
			Array aOut = Array.CreateInstance(tElem, a.Length);
			for (int i = 0; i < a.Length; i++) aOut.SetValue(ConvertTo(a.GetValue(i), tElem), i);
			return aOut;
		}
		return oValue;
	}

	/// <summary>A GUI label.</summary>
	public static sGUILabel Label(string sName, GameObject oParent, bool bActive = true)
	{
		return Obj(sName, oParent, bActive, typeof(sGUILabel)).GetComponent<sGUILabel>();
	}

	/// <summary>A GUI image.</summary>
	public static sGUIImage Image(string sName, GameObject oParent, bool bActive = true)
	{
		return Obj(sName, oParent, bActive, typeof(sGUIImage)).GetComponent<sGUIImage>();
	}

	/// <summary>
	/// A button: sGUIButton, a BoxCollider, the button's own *_ParamGUI where the game has one, and its
	/// action (the method for "down", "up" or "drag", on the target, with an int or GameObject argument).
	/// </summary>
	public static GameObject Button(string sName, GameObject oParent, GameObject oTarget, string sEvent, string sMethod, object oArg = null)
	{
		GameObject go = Obj(sName, oParent, true, typeof(sGUIButton), typeof(BoxCollider));
		Type tParam = typeof(GameControl).Assembly.GetType(sName + "_ParamGUI");
		if (tParam != null) go.AddComponent(tParam);
		sGUIButton oButton = go.GetComponent<sGUIButton>();
		Set(oButton, "m_oTarget", oTarget);
		Set(oButton, sEvent == "down" ? "m_sOnMouseDownMethod" : sEvent == "up" ? "m_sOnMouseUpMethod" : "m_sOnMouseDragMethod", sMethod);
		if (oArg is int i) { Set(oButton, "m_eParamType", sGUIButton.eParamType.INT); Set(oButton, "m_iParam", i); }
		if (oArg is GameObject oParam) { Set(oButton, "m_eParamType", sGUIButton.eParamType.GAMEOBJECT); Set(oButton, "m_oParamObject", oParam); }
		return go;
	}

	/// <summary>
	/// A button whose action is the Actions_LevelInterface handler of its name and event
	/// (e.g. Store_List_Next, "down" -> Store_List_Next_OnMouseDown), given the object of the component it reads.
	/// </summary>
	public static GameObject Action(string sName, GameObject oParent, string sEvent, GameObject oComponentObject)
	{
		string sSuffix = sEvent == "down" ? "_OnMouseDown" : sEvent == "up" ? "_OnMouseUp" : "_OnMouseDrag";
		return Button(sName, oParent, Named("Actions_LevelInterface"), sEvent, sName + sSuffix, oComponentObject);
	}

	/// <summary>Forgets the objects of the scene left behind (kept objects stay findable).</summary>
	public static void ForgetDestroyed()
	{
		foreach (string s in new List<string>(ms_dObjects.Keys))
			if (ms_dObjects[s] == null) ms_dObjects.Remove(s);
	}
}
