using UnityEngine;

/// <summary>
/// A one-shot timer advanced in Update. It holds the current callback and at most one queued
/// callback.
/// </summary>
public class TimerUtils : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if( m_bRunning )
			ComputeTimer();
	}


	private event System.Action m_actTimeElapsed;
	private event System.Action m_actTimeElapsedNext;
	
	
	private bool m_bRunning = false;
	private float m_fElapsedTime = 0;
	private float m_fDuration = 0;
	
	
	private void ComputeTimer()
	{
		m_fElapsedTime += Time.deltaTime;
		if( m_fElapsedTime >= m_fDuration)
		{
			m_bRunning = false;
			if( m_actTimeElapsed != null)
			{
				m_actTimeElapsed();
				// The queued callback becomes current and leaves the queue, but nothing runs
				// until Start is called again.
				m_actTimeElapsed = m_actTimeElapsedNext;
				m_actTimeElapsedNext = null;
			}
			
		}
	}
	
	
	/// <summary>
	/// Ignored while running unless bStop is true. If a callback is still held, the new one is only
	/// queued and the held one fires first.
	/// </summary>
	public void Start( float fTime, System.Action actCallBack, bool bStop = false)
	{
		if( m_bRunning == false || bStop == true)
		{
			m_fElapsedTime = 0.0f;
			m_fDuration = fTime;
			if( m_actTimeElapsed != null)
			{
				m_actTimeElapsedNext = actCallBack;
			}
			else
			{
				m_actTimeElapsed = actCallBack;
				m_actTimeElapsedNext = null;
			}
			m_bRunning = true;
		}
	}
	
	public void Reset()
	{
		m_fElapsedTime = 0f;
		m_actTimeElapsed = null;
		m_actTimeElapsedNext = null;
		m_bRunning = false;
	}

	
}
