/*
 * Plays the game's sounds through AudioSources assigned in the inspector, each only while
 * OptionController.SoundOn is on, and reached through a static Instance found by object name.
 * Enemy sounds pause as a group: PauseEnemySounds records the ones that were playing, and
 * UnpauseEnemySounds plays exactly those again, then empties the record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds from its AudioSources, only while OptionController.SoundOn.
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region Singleton
	static SoundManager m_scpInstance;
	static GameObject m_oInstance;

	public static SoundManager Instance { get { LookForData(); return m_scpInstance; } }

	/// <summary>
	/// Searches again on each Instance read until the "SoundManager" object exists; after that, the
	/// cached component is returned without searching.
	/// </summary>
	static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("SoundManager");
			if(m_oInstance == null) return;
			m_scpInstance = m_oInstance.GetComponent<SoundManager>();
		}
	}
	#endregion

	#region Inspector
	[SerializeField] AudioSource m_oFinalJingle;
	[SerializeField] AudioSource m_oGiftOpen;
	[SerializeField] AudioSource m_oGiftNotify;
	[SerializeField] AudioSource m_oSheepDieOnSpike;
	/// <summary>Indexed by PowerUpType.</summary>
	[SerializeField] AudioSource[] m_aoPowerUpSounds;
	/// <summary>The level's enemy sounds, paused with the game.</summary>
	[SerializeField] AudioSource[] m_aoEnemySounds;
	#endregion

	List<AudioSource> m_aoPausedEnemySounds = new List<AudioSource>();

	public void PauseEnemySounds()
	{
		foreach(AudioSource oSound in m_aoEnemySounds)
		{
			if(oSound.isPlaying)
			{
				oSound.Pause();
				m_aoPausedEnemySounds.Add(oSound);
			}
		}
	}

	public void UnpauseEnemySounds()
	{
		// With sound turned off, the paused sources are not played, yet the list is still cleared.
		foreach(AudioSource oSound in m_aoPausedEnemySounds)
			Play(oSound);
		m_aoPausedEnemySounds.Clear();
	}

	public void PlayFinalJingle() { Play(m_oFinalJingle); }
	public void StopFinalSounds() { m_oFinalJingle.Stop(); }
	public void PlayGiftOpen() { Play(m_oGiftOpen); }
	public void PlayGiftNotify() { Play(m_oGiftNotify); }
	/// <summary>
	/// iPowerUp indexes the array directly, so it must be a PowerUpType within its length.
	/// </summary>
	public void PlayPowerUpSound(int iPowerUp) { Play(m_aoPowerUpSounds[iPowerUp]); }
	public void PlaySheepDieOnSpike() { Play(m_oSheepDieOnSpike); }

	void Play(AudioSource oSound)
	{
		if(OptionController.SoundOn)
			oSound.Play();
	}
}
