using UnityEngine;

/// <summary>
/// A pool of copies of one sound emitter (SfxManager builds one per SfxEnum). Play takes a free
/// copy (or the next one in turn when all play) and returns its index, which Stop takes.
/// </summary>
public class SfxPool
{
	GameObject[] m_aoElements;
	float m_fVolume;
	int m_iNextElement = 0;

	public SfxPool(GameObject oTemplate, int iSize)
	{
		m_fVolume = oTemplate.GetComponent<AudioSource>().volume;
		m_aoElements = new GameObject[iSize];
		for(int i = 0; i < iSize; i++)
		{
			m_aoElements[i] = (GameObject)Object.Instantiate(oTemplate);
			m_aoElements[i].AddComponent<AudioFader>();
		}
	}

	/// <summary>Plays at vPos (silent while OptionController.SoundOn is off); returns the element.</summary>
	public int Play(Vector3 vPos)
	{
		int iElement = m_iNextElement;
		for(int i = 0; i < m_aoElements.Length; i++)
		{
			if(!Source(i).isPlaying) { iElement = i; break; }
		}
		m_iNextElement = (iElement + 1) % m_aoElements.Length;

		m_aoElements[iElement].transform.position = vPos;
		AudioSource oSource = Source(iElement);
		oSource.volume = m_fVolume;
		if(OptionController.SoundOn)
		{
			oSource.Play();
			// Ends a fade-out still running on this element (Stop without bNow), which would stop it.
			m_aoElements[iElement].GetComponent<AudioFader>().AudioFader_Play(oSource);
		}
		return iElement;
	}

	/// <summary>A one-shot: nobody keeps its element to stop it.</summary>
	public void PlayOnce(Vector3 vPos)
	{
		Play(vPos);
	}

	/// <summary>bNow: silent at once; otherwise it fades out, then stops.</summary>
	public void Stop(int iElement, bool bNow)
	{
		AudioSource oSource = Source(iElement);
		if(bNow)
		{
			oSource.volume = 0.0f;
			oSource.Stop();
		}
		else
		{
			m_aoElements[iElement].GetComponent<AudioFader>().AudioFader_Stop(oSource);
		}
	}

	AudioSource Source(int iElement)
	{
		return m_aoElements[iElement].GetComponent<AudioSource>();
	}
}
