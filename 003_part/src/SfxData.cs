using UnityEngine;

/// <summary>
/// Sfx data.
/// </summary>
public class SfxData : MonoBehaviour {

	/// <summary>The emitter type.</summary>
	[SerializeField] private SfxEnum m_eEmitterType;

	/// <summary>The emitter count.</summary>
	[SerializeField] private int m_iEmitterCount;
	
	/// <summary> Gets the type of the emitter. </summary>
	public SfxEnum EmitterType {
		// SfxManager.Start reads both values once and then destroys this component.
		get { return m_eEmitterType; }
	}
	
	/// <summary> Gets the emitter count. </summary>
	public int EmitterCount {
		get { return m_iEmitterCount; }
	}
}
