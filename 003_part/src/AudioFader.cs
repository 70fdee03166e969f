using UnityEngine;

/// <summary>
/// Fades an AudioSource in on play and out on pause or stop (then pauses or stops it). The
/// methods without argument act on this object's own AudioSource (sent by message).
/// </summary>
public class AudioFader : MonoBehaviour
{
	enum eAfterFade { NONE, PAUSE, STOP }

	[SerializeField] float m_fFadeTime = 0.5f;

	AudioSource m_oSource;
	float m_fFullVolume;
	float m_fTargetVolume;
	eAfterFade m_eAfterFade;
	bool m_bFading = false;

	public void AudioFader_Play() { AudioFader_Play(GetComponent<AudioSource>()); }
	public void AudioFader_Stop() { AudioFader_Stop(GetComponent<AudioSource>()); }

	public void AudioFader_Play(AudioSource oSource)
	{
		Fade(oSource, 1.0f, eAfterFade.NONE);
		if(!oSource.isPlaying)
		{
			oSource.volume = 0.0f;
			oSource.Play();
		}
	}

	public void AudioFader_Pause(AudioSource oSource) { Fade(oSource, 0.0f, eAfterFade.PAUSE); }
	public void AudioFader_Stop(AudioSource oSource) { Fade(oSource, 0.0f, eAfterFade.STOP); }

	/// <summary>The volume the source had when first given is its full volume.</summary>
	void Fade(AudioSource oSource, float fRatio, eAfterFade eAfter)
	{
		if(m_oSource != oSource)
		{
			m_oSource = oSource;
			m_fFullVolume = oSource.volume;
		}
		m_fTargetVolume = m_fFullVolume * fRatio;
		m_eAfterFade = eAfter;
		m_bFading = true;
	}

	void Update()
	{
		if(!m_bFading) return;
		m_oSource.volume = Mathf.MoveTowards(m_oSource.volume, m_fTargetVolume, m_fFullVolume * Time.deltaTime / m_fFadeTime);
		if(m_oSource.volume != m_fTargetVolume) return;
		m_bFading = false;
		if(m_eAfterFade == eAfterFade.PAUSE) m_oSource.Pause();
		else if(m_eAfterFade == eAfterFade.STOP) m_oSource.Stop();
	}
}
