// Stand-in for the Unity engine (not an engine): attributes and enums the scripts name.
using System;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }
	/// <summary>
	/// Escape is 0 here, while in Unity's KeyCode it is 27.
	/// </summary>
	public enum KeyCode { Escape }
	public enum SystemLanguage { English, Italian, French, German, Spanish, Korean, Japanese, Unknown }
}
