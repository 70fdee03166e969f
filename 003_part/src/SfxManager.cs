using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sfx manager.
/// </summary>
public class SfxManager : MonoBehaviour {
	
	/// <summary>
	/// Cached after the first successful lookup of "Pfb_SfxManager". The search repeats while this
	/// is null.
	/// </summary>
	private static SfxManager m_scpInstance = null;

	/// <summary>
	/// Null until Start runs, so Play, PlayOnce and Stop throw if called before then.
	/// </summary>
	private Dictionary<SfxEnum, SfxPool> m_dPools;

	private SfxManager() {
	}

	/// <summary> Gets instance of this class. </summary>
	public static SfxManager Instance {
		get {
			LookForData();
			return m_scpInstance;
		}
	}

	/// <summary> Looks for a reference for the data object. </summary>
	private static void LookForData(){
		if (m_scpInstance == null) {
			GameObject oTemp = GameObject.Find("Pfb_SfxManager");
			if (oTemp == null) {
				Debug.LogError("SfxManager - Cannot Find Pfb_SfxManager inside the current scene.");
				return;
			}

			m_scpInstance = oTemp.GetComponent<SfxManager>();
			if (m_scpInstance == null) {
				Debug.LogError("SfxManager - Pfb_SfxManager has no script attached.");
				return;
			}
			Debug.Log("SfxManager - Pfb_SfxManager correctly loaded.");

		}
	}


	// Use this for initialization
	void Start () {
		LookForData();
		if (m_dPools != null) {
			m_dPools.Clear();
		}
		m_dPools = new Dictionary<SfxEnum, SfxPool>();

		// Only objects tagged "SFX" that are active at Start get pools. Objects added later are
		// ignored.
		GameObject[] oSFXs = GameObject.FindGameObjectsWithTag("SFX");
		foreach (GameObject oSfx in oSFXs) {
			SfxData oData = oSfx.GetComponent<SfxData>();
			if (oData != null) {
				// The values are copied before Destroy. The tagged object itself becomes the pool
				// template.
				SfxEnum eType = oData.EmitterType;
				int iCount = oData.EmitterCount;
				Destroy(oData);

				CreateSFXPool(oSfx, eType, iCount);
			} else {
				Debug.LogWarning("SfxManager - Start(). Cannot find SfxData inside: " + oSfx.name);
			}
		}
	}
	
	/// <summary>Plays only once. Used for animations and characters. (Are those of tipe SfxInfo.OneshotOnly == true).</summary>
	/// <param name="eType">The SfxEnum type of sound.</param>
	/// <param name="vPos">Position.</param>
	public void PlayOnce(SfxEnum eType, Vector3 vPos) {
		if (m_dPools.ContainsKey(eType)){
			m_dPools[eType].PlayOnce(vPos);
		} else {
			Debug.LogWarning("SfxManager - PlayOnce(). No pool available for " + eType);
		}
	}

	/// <summary>Play the specified SfxEnum sound eType, at the specified position vPos.</summary>
	/// <param name="eType">The SfxEnum type of sound.</param>
	/// <param name="vPos">The position where we play the sound.</param>
	public int Play(SfxEnum eType, Vector3 vPos){
		if ( m_dPools.ContainsKey(eType)){
			return m_dPools[eType].Play(vPos);
		} else {
			Debug.LogWarning("SfxManager - Play(). No pool available for " + eType);
			// -1 means no pool exists for eType.
			return -1;
		}
	}

	/// <summary> The same method as in the Play(SfxEnum eType, Vector3 vPos) but we get the position from the SfxManager manually.</summary>
	/// <param name="eType">The SfxEnum type of sound.</param>
	public int Play(SfxEnum eType){
		// Plays at the manager object's own position.
		return Play(eType, gameObject.transform.position);
	}

	/// <summary>Stops the sfx instance of type SfxEnum, eType.</summary>
	/// <param name="eType">The SfxEnum type of sound.</param>
	/// <param name="iElement">I element.</param>
	/// <param name="bNow">If set to <c>true</c> set the volume instantly to 0. If <c>false</c> make a timed fadeOut.</param>
	public void Stop(SfxEnum eType, int iElement, bool bNow = false){
		if ( m_dPools.ContainsKey(eType)){
			m_dPools[eType].Stop(iElement, bNow);
		} else {
			Debug.LogWarning("SfxManager - Stop(). No pool available for " + eType);
		}
	}
	
	
	/// <summary>Creates the SFX pool of type eType.</summary>
	/// <param name="oReference">The GameObject to duplicate in the pool for this SfxEnum eType.</param>
	/// <param name="eType">The SfxEnum type of sound.</param>
	/// <param name="iPoolSize">The number of elements this pool will contain.</param>
	private void CreateSFXPool(GameObject oReference, SfxEnum eType, int iPoolSize ){
		// The first tagged object of a type wins. Later duplicates only log a warning.
		if (!m_dPools.ContainsKey(eType)) {
			m_dPools.Add (eType, new SfxPool(oReference, iPoolSize));
		} else {
			Debug.LogWarning("SfxManager - CreateSFXPool(). Trying to create again a pool for " + eType);
		}
	}
}
