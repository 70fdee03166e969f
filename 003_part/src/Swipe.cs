/*
 * Scrolls this object vertically with mouse drags and lets it coast after a quick release. Update
 * runs only while the scroller is enabled. While not spinning, it tracks the press, drag and
 * release states. While spinning, it slows the coast with friction. The y limits are scaled by
 * screen aspect in Start. During a drag, Swipe_CheckSpeed keeps a two-sample record of per-frame
 * pixel movement and frame time, and this record sets the release speed.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {
	
	sGUIRoot m_scrGuiRoot;
	
	/// <summary>
	/// The y limits are authored for a 2:3 aspect ratio and rescaled to the actual camera aspect.
	/// </summary>
	private const float m_kfBaseScreenRatio = 0.666666f;
	
	public float m_fInitialY;
	public float m_fMinYPosition = -0.5f;
	public float m_fMaxYPosition = 0.5f;
	public float m_fMinMovingDistance = 0.05f;
	public float m_fScreenMovingRatio = 0.1f;
	public float m_fMaxSpeed = 3.5f;
	
	private Vector2 m_vStartTouchPosition;
	private bool m_bIsTouching;
	private bool m_bIsMoving;
	private float m_vInitialYPosition;
	private bool m_bIsSpinning;
	private float m_fCurrentSpeed;
	private float m_fLastTouchPos;
	private float m_fTotalMoveTime;
	/// <summary>
	/// These are two-slot ring buffers of pixel movement and deltaTime, indexed by
	/// m_iCurrentTouchIndex, so the release speed reflects only the last two frames.
	/// </summary>
	private float[] m_afMoveList;
	private float[] m_afTimeList;
	private int m_iCurrentTouchIndex;
	
	private float m_fMaxSpinFriction = 15.0f;
	private float m_fMinSpinFriction = 2.0f;
	
	private float m_fTotalDistance;
	private float m_fLastDistance;
	
	private float mf_MaxSpeed = 10.0f;
	private float m_fMinSpeed = 2.0f;

	private bool m_bIsEnabled = false;

	//--------------------------------------------------------------------------------------//

	void Start()
	{
		m_afMoveList = new float[2];
		m_afTimeList = new float[2];

		GameObject goGUIRoot = GameObject.Find( SU_Objects.m_sGUIRoot );
		m_scrGuiRoot = goGUIRoot.GetComponent<sGUIRoot>();

		// With a 9:16 camera (aspect 0.5625), the factor is 0.5625 / 0.666666 ≈ 0.84, so a limit
		// of 0.5 becomes about 0.42.
		m_fInitialY *= (Camera.mainCamera.aspect / m_kfBaseScreenRatio);
		m_fMinYPosition *= (Camera.mainCamera.aspect / m_kfBaseScreenRatio);
		m_fMaxYPosition *= (Camera.mainCamera.aspect / m_kfBaseScreenRatio);
	}

	//--------------------------------------------------------------------------------------//
	
	void Update()
	{
		if	( !m_bIsEnabled ){
			return;
		}
		if	( !m_bIsSpinning ){
			Swipe_ComputeMenuPosition();
		} else {
			Swipe_ComputeSpin();
		}
	}

	//--------------------------------------------------------------------------------------//

	public void SetMaxYPosition( float fMaxYPosition )
	{
		// Expects an unscaled value, because the same aspect factor as in Start is applied here.
		m_fMaxYPosition = (fMaxYPosition * (Camera.mainCamera.aspect / m_kfBaseScreenRatio));
	}

	//--------------------------------------------------------------------------------------//
	
	public void Swipe_Enable( bool bResetToInitialPos )
	{
		m_bIsEnabled = true;
		// Resets touch and spin state so that input from before enabling does not start a drag or
		// a coast.
		m_vStartTouchPosition = Input.mousePosition;
		m_vInitialYPosition = transform.position.y;
		m_fCurrentSpeed = 0.0f;
		m_bIsTouching = false;
		m_bIsSpinning = false;

		if( bResetToInitialPos ){
			Vector3 pos = transform.position;
			pos.y = m_fInitialY;
			transform.position = pos;
		}
	}
	
	//--------------------------------------------------------------------------------------//
	
	public void Swipe_Disable()
	{
		m_bIsEnabled = false;
	}

	//--------------------------------------------------------------------------------------//

	public bool IsMoving()
	{
		return (m_bIsSpinning || m_bIsMoving);
	}

	//--------------------------------------------------------------------------------------//
	
	private void Swipe_ComputeSpin()
	{
		//If mouse button pressed, stop sliding
		if	( Input.GetKeyDown( "mouse 0" ) )
        {
			m_vStartTouchPosition = Input.mousePosition;
			m_vInitialYPosition = transform.position.y;
			m_fCurrentSpeed = 0.0f;
			m_bIsTouching = true;
			m_bIsSpinning = false;
			return;
		}

		float fMoveDistance = 0.0f;
		// Friction rises with speed between 2 and 10. At speed 3.5 the ratio is (3.5-2)/8 =
		// 0.1875, giving friction 2 + 13 * 0.1875 ≈ 4.44. Below speed 2 the ratio is negative, and
		// the clamp below keeps friction at 2.
		float	fCurSpeedRatio = (Mathf.Abs(m_fCurrentSpeed) - m_fMinSpeed) / (mf_MaxSpeed - m_fMinSpeed);
		float fCurrentFriction = m_fMinSpinFriction + (m_fMaxSpinFriction - m_fMinSpinFriction) * fCurSpeedRatio;

		if( fCurrentFriction < m_fMinSpinFriction )
			fCurrentFriction = m_fMinSpinFriction;

		if	( m_fCurrentSpeed > 0.0f )
		{
			m_fCurrentSpeed -= fCurrentFriction * Time.deltaTime;
			if	( m_fCurrentSpeed <= 0.0f )
			{
				m_fCurrentSpeed = 0.0f;
				m_bIsSpinning = false;
			}
		}
		else
		{
			m_fCurrentSpeed += fCurrentFriction * Time.deltaTime;
			if	( m_fCurrentSpeed >= 0.0f )
			{
				m_fCurrentSpeed = 0.0f;
				m_bIsSpinning = false;
			}
		}
		
		// The speed sign matches the drag sign. A negative speed (finger moved up) raises y.
		fMoveDistance = -m_fCurrentSpeed * Time.deltaTime;
		Vector3 pos = transform.position;
		pos.y += fMoveDistance;
		
		// Reaching either limit ends the coast immediately.
		if	( pos.y <= m_fMinYPosition ) {
			pos.y = m_fMinYPosition;
			m_bIsSpinning = false;
		}else if( pos.y > m_fMaxYPosition ){
			pos.y = m_fMaxYPosition;
			m_bIsSpinning = false;
		}
		
		transform.position = pos;
	}
	
	//--------------------------------------------------------------------------------------//
	
	private void Swipe_ComputeMenuPosition()
	{
		Vector2 vTouchPosition = Vector2.zero;
		
		//If we aren't touching
		if	( !m_bIsTouching )
        {
			//If mouse button pressed, start a touch
			if	( Input.GetKeyDown( "mouse 0" ) )
            {
				m_vStartTouchPosition = Input.mousePosition;
				m_vInitialYPosition = transform.position.y;
				m_fCurrentSpeed = 0.0f;
				m_bIsTouching = true;
				m_bIsSpinning = false;
			}
		}
        
		//If we are already touching
		else
        {	//If not yet moving
			if	( !m_bIsMoving )
            {	//If mouse button released, end touch
				if	( Input.GetKeyUp( "mouse 0" ) )
                {
					m_bIsTouching = false;
					return;
				}
				
				vTouchPosition = Input.mousePosition;
				// The drag starts only after the pointer travels m_fMinMovingDistance of the
				// screen height, which is 5% by default.
				float fYDist = Mathf.Abs(m_vStartTouchPosition.y - vTouchPosition.y);
				fYDist /= Screen.height;
				
				//If we've moved more than the min distance, start moving menu
				if	( fYDist >= m_fMinMovingDistance )
                {
					// Rebasing the start point here avoids a jump by the threshold distance when
					// the drag begins.
					m_vStartTouchPosition = vTouchPosition;
					m_fLastTouchPos = (m_vStartTouchPosition.y);
					m_iCurrentTouchIndex = 0;
					m_fTotalDistance = 0.0f;
					m_fLastDistance = 0.0f;
					m_fTotalMoveTime = 0.0f;
					for	( int i=0; i<m_afMoveList.Length; i++ )
                    {
						m_afMoveList[i] = 0.0f;
						m_afTimeList[i] = 0.0f;
					}
					m_bIsMoving = true;
				}
			}
            
			//If already moving
			else
            {	//If mouse button released, stop moving and release
				if	( Input.GetKeyUp( "mouse 0" ) )
                {
					m_bIsTouching = false;
					m_bIsMoving = false;
					//If there's still movement left, compute speed
					if	( Mathf.Abs(m_fTotalDistance) >= 30.0f )
                    {
						// The 30 threshold is in pixels. For example, two frames of -20 and -15
						// pixels over 0.032 s on a 960-pixel screen give -35/960/0.032 ≈ -1.14
						// units per second.
						m_fTotalDistance /= Screen.height;
						m_fCurrentSpeed = (m_fTotalDistance) / m_fTotalMoveTime;
						if	( m_fCurrentSpeed != 0.0f )
                        {
							//If the mouse is not holded
							if	( m_fLastTouchPos != Input.mousePosition.y )
                            {
								//Start spinning
								m_bIsSpinning = true;
								// A coast starts only if the pointer moved since the last sampled
								// frame. Its speed is clamped to ±m_fMaxSpeed.
								if	( m_fCurrentSpeed > m_fMaxSpeed )
									m_fCurrentSpeed = m_fMaxSpeed;
								else if	( m_fCurrentSpeed < -m_fMaxSpeed )
									m_fCurrentSpeed = -m_fMaxSpeed;
							}
						}
					}
					return;
				}
				
				vTouchPosition = Input.mousePosition;
				// Dragging across the full screen height moves the object by m_fScreenMovingRatio
				// units, which is 0.1 by default. The drag is measured from the position at touch
				// start.
				float fYDist = (m_vStartTouchPosition.y - vTouchPosition.y);
				fYDist /= Screen.height;
				fYDist *= m_fScreenMovingRatio;
				
				Vector3 pos = transform.position;
				pos.y = (m_vInitialYPosition - fYDist);
				
				if	( pos.y <= m_fMinYPosition ){
					pos.y = m_fMinYPosition;
				}else if( pos.y > m_fMaxYPosition ){
					pos.y = m_fMaxYPosition;
				}
				
				transform.position = pos;
				//If we've moved backwards in the other direction, reset moved distance and speed
				if	( ( ( m_fLastDistance < 0.0f ) && ( fYDist > 0.0f ) )
				   || ( ( m_fLastDistance > 0.0f ) && ( fYDist < 0.0f ) )
					)
                {
					// Clears the speed samples after a reversal, so a release speed is based only
					// on movement in the newest direction.
					m_fTotalDistance = 0.0f;
					m_fTotalMoveTime = 0.0f;
					m_iCurrentTouchIndex = 0;
					m_vStartTouchPosition.y = m_fLastTouchPos;
					for	( int i=0; i<m_afMoveList.Length; i++ )
                    {
						m_afMoveList[i] = 0.0f;
						m_afTimeList[i] = 0.0f;
					}
				}
				m_fLastDistance = fYDist;
				
				Swipe_CheckSpeed();
			}
		}
	}
	
	//--------------------------------------------------------------------------------------//
	
	void Swipe_CheckSpeed()
	{
		// Replaces the oldest slot in the running totals. Distance is the pixel change since the
		// last frame, and it is positive when the pointer moves down.
		m_fTotalDistance -= m_afMoveList[m_iCurrentTouchIndex];
		m_afMoveList[m_iCurrentTouchIndex] = ( m_fLastTouchPos - Input.mousePosition.y  );
		m_fTotalDistance += m_afMoveList[m_iCurrentTouchIndex];
		m_fTotalMoveTime -= m_afTimeList[m_iCurrentTouchIndex];
		m_afTimeList[m_iCurrentTouchIndex] = Time.deltaTime;
		m_fTotalMoveTime += m_afTimeList[m_iCurrentTouchIndex];
		
		m_fLastTouchPos = Input.mousePosition.y;

		// Advances the ring index, wrapping at 2.
		m_iCurrentTouchIndex = ( m_iCurrentTouchIndex + 1 ) % m_afMoveList.Length;
	}
	
	//--------------------------------------------------------------------------------------//
}
