/*
 * Animates the UV transform of this floor element's materials by writing a matrix to the shader's
 * "_Rotation" property, in one of four modes chosen by me_AnimType. Update dispatches to rotation,
 * panning, combined rotate-and-pan or sprite-sheet frames, and does nothing while paused or after
 * GoToFrameCoord has frozen the animation. Frame mode alternates between a random wait and one
 * pass through the frame range. OnFloorReset restarts that pass without the wait.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureAnimations : BaseFloorElement
{
	public enum TextureAnimType
	{
		Rotation,
		Pan,
		Frames,
		RotateAndPan
	};
	
	[SerializeField] protected TextureAnimType me_AnimType;
	
	[SerializeField] protected float[] m_afRotationSpeed;
	
	[SerializeField] protected Vector2 m_vPivot;
	
	[SerializeField] protected Vector2[] m_avTranslationSpeed;
	
	[SerializeField] protected float[] m_afTranslationTimeBetweenLoop;
	[SerializeField] protected float m_fMinTimeBetweenLoops = 0.8f;
	[SerializeField] protected float m_fMaxTimeBetweenLoops = 2.0f;
	
	[SerializeField] protected int m_iNumOfRowForFrames;
	[SerializeField] protected int m_iNumOfColForFrames;
	[SerializeField] protected int m_iFirstFrameIndex;
	[SerializeField] protected int m_iLastFrameIndex;
	[SerializeField] protected float m_fTimeBetweenFrames;
	[SerializeField] protected bool m_bStayOnFirstFrameAtLoopEnd;

	/// <summary>
	/// Per-material loops stop at the smaller of this count and the renderer's material count, so
	/// the speed arrays need at least this many entries.
	/// </summary>
	[SerializeField] protected int m_iNumOfMaterialToAnim;
	
	private int m_iCurrentAnimFrame;
	private float m_fTimeSinceLastFrame;
	
	private float m_fTimeSinceLastLoop;
	private bool m_bLoopStarted;
	private float m_fTimeBetweenLoops;
	
	private bool m_bAnimTextureActive;
	
	private List<float> m_afTimeElapsedBetweenLoops = new List<float>();
	
	private List<float> m_afPanElapsedTime = new List<float>();
	
	protected override void Start ()
	{
		base.Start();
		
		m_fTimeBetweenLoops = Random.Range(m_fMinTimeBetweenLoops,m_fMaxTimeBetweenLoops);
		
		m_bAnimTextureActive = true;
		
		// Overwrites any pivot set in the inspector, so rotations turn around the texture centre.
		m_vPivot = new Vector2(0.5f,0.5f);
		
		for(int i=0; i<m_iNumOfMaterialToAnim; i++)
		{
			m_afTimeElapsedBetweenLoops.Add(0.0f);
			m_afPanElapsedTime.Add(0.0f);
		}
	}
	
	protected override void Update ()
	{
		base.Update();
		
		if(!m_bAnimTextureActive || m_bPaused) return;
		
		if(me_AnimType == TextureAnimType.Rotation)
		{
			UpdateRotation();
		}
		else if(me_AnimType == TextureAnimType.Pan)
		{
			UpdatePan();
		}
		else if(me_AnimType == TextureAnimType.Frames)
		{
			if(!m_bLoopStarted)
				UpdateLoopsDelay();
			else
				UpdateFrames();
		}
		else if(me_AnimType == TextureAnimType.RotateAndPan)
		{
			RotateAndPan();
		}
	}
	
	protected override void OnFloorReset (Floor ofloor)
	{
		base.OnFloorReset (ofloor);
		
		m_fTimeBetweenLoops = Random.Range(m_fMinTimeBetweenLoops, m_fMaxTimeBetweenLoops);
		
		m_bAnimTextureActive = true;
		// Resuming mid-loop from frame 0 skips the random wait, so frame mode keeps animating
		// right after a reset.
		m_bLoopStarted = true;
		m_fTimeSinceLastLoop = 0.0f;
		m_fTimeSinceLastFrame = 0.0f;
		m_iCurrentAnimFrame = 0;
	}
	
	// Aller directement à une certaine frame d'animation (pour jouer un texture animation sans l'animation)
	public void GoToFrameCoord(Vector2 vFrameCoord)
	{
		// Clearing both flags stops Update from animating, so this offset stays until OnFloorReset
		// re-enables it. Only the first material is set.
		m_bLoopStarted = false;
		m_bAnimTextureActive = false;
		Quaternion rot = Quaternion.Euler(0,0,0);
		
		Matrix4x4 affine = Matrix4x4.TRS(vFrameCoord,rot, Vector3.one);
		
		renderer.materials[0].SetMatrix("_Rotation", affine);
	}
	
	private void UpdateLoopsDelay()
	{
		m_fTimeSinceLastLoop += Time.deltaTime;
		
		if(m_fTimeSinceLastLoop >= m_fTimeBetweenLoops)
		{
			m_bLoopStarted = true;
			m_iCurrentAnimFrame = m_iFirstFrameIndex;
			m_fTimeSinceLastFrame = 0.0f;
			GoToNextFrame();
		}
	}
	
	private void UpdateFrames()
	{
		m_fTimeSinceLastFrame += Time.deltaTime;
		
		if(m_fTimeSinceLastFrame >= m_fTimeBetweenFrames)
		{
			// Subtracting rather than zeroing keeps leftover time, so frame pacing does not drift
			// with uneven frame times.
			m_fTimeSinceLastFrame -= m_fTimeBetweenFrames;
			m_iCurrentAnimFrame += 1;
			
			// Past the last frame the pass ends. The frame shown becomes 0, or stays on the last
			// frame, and a new random delay is drawn before UpdateLoopsDelay starts again.
			// Example: first 2 and last 5 play 2, 3, 4, 5, then wait.
			if(m_iCurrentAnimFrame == m_iLastFrameIndex+1)
			{
				m_fTimeSinceLastLoop = 0.0f;
				
				if(m_bStayOnFirstFrameAtLoopEnd)
					m_iCurrentAnimFrame = 0;
				else
					m_iCurrentAnimFrame -= 1;
				
				m_fTimeBetweenLoops = Random.Range(m_fMinTimeBetweenLoops, m_fMaxTimeBetweenLoops);
				m_bLoopStarted = false;
			}
			
			GoToNextFrame();
		}
	}
	
	private void GoToNextFrame()
	{
		Quaternion rot = Quaternion.Euler(0,0,0);
		
		// Frames are numbered row by row. With 4 columns and 2 rows, frame 5 gives row 1, column 1
		// and an offset of (0.25, 0.5).
		int iRow = m_iCurrentAnimFrame / m_iNumOfColForFrames;
		int iCol = m_iCurrentAnimFrame - (m_iNumOfColForFrames * iRow);
		
		Vector2 translation;
		translation.x = iCol * (1.0f/m_iNumOfColForFrames);
		translation.y = iRow * (1.0f/m_iNumOfRowForFrames);
		
		Matrix4x4 affine = Matrix4x4.TRS(translation,rot, Vector3.one);
		
		renderer.materials[0].SetMatrix("_Rotation", affine);
	}
	
	private void UpdatePan()
	{
		if(renderer != null)
		{
			for(int i=0 ; i<renderer.materials.Length && i<m_iNumOfMaterialToAnim ; ++i)
			{
				m_afTimeElapsedBetweenLoops[i] += Time.deltaTime;
				
				// With an empty delay array the material pans continuously. Otherwise it waits for
				// its own delay, then pans until one loop ends and both timers reset.
				if( m_afTranslationTimeBetweenLoop.Length == 0 || m_afTimeElapsedBetweenLoops[i] >= m_afTranslationTimeBetweenLoop[i])
				{
					if(m_avTranslationSpeed[i].x != 0.0f || m_avTranslationSpeed[i].y != 0.0f)
					{
						Quaternion rot = Quaternion.Euler(0,0,0);
						
						m_afPanElapsedTime[i] += Time.deltaTime;
						Matrix4x4 affine = Matrix4x4.TRS(m_afPanElapsedTime[i] * m_avTranslationSpeed[i],rot, Vector3.one);
						renderer.materials[i].SetMatrix("_Rotation", affine);
						
						// The loop length comes from the x speed only, in either direction. A
						// speed of (0.5, 0) or (-0.5, 0) restarts after 2 seconds.
						if(m_afPanElapsedTime[i] >= 1.0f / Mathf.Abs(m_avTranslationSpeed[i].x))
						{
							m_afTimeElapsedBetweenLoops[i] = 0.0f;
							m_afPanElapsedTime[i] = 0.0f;
						}
					}
				}
			}
		}
	}
	
	private void UpdateRotation()
	{
		for(int i=0 ; i<renderer.materials.Length && i<m_iNumOfMaterialToAnim ; ++i)
		{
			if(m_afRotationSpeed[i] != 0.0f)
			{
				// Read right to left: move the pivot to the origin, rotate, move it back. The
				// angle is Time.time times the speed, taken from total game time rather than
				// accumulated per frame.
				Matrix4x4 matrixTranslate1 = Matrix4x4.TRS(-m_vPivot, Quaternion.identity, Vector3.one);
				Quaternion rot = Quaternion.Euler(0, 0,Time.time * m_afRotationSpeed[i]);
				Matrix4x4 matrixRot2 = Matrix4x4.TRS(Vector3.zero,rot, Vector3.one);
				Matrix4x4 matrixTranslate2 = Matrix4x4.TRS(m_vPivot, Quaternion.identity, Vector3.one);
				
				renderer.materials[i].SetMatrix("_Rotation", matrixTranslate2 * matrixRot2 * matrixTranslate1);
			}
		}
	}
	
	private void RotateAndPan()
	{
		for(int i=0 ; i<renderer.materials.Length && i<m_iNumOfMaterialToAnim ; ++i)
		{
			Matrix4x4 matrixTranslate1 = Matrix4x4.TRS(-m_vPivot, Quaternion.identity, Vector3.one);
			Quaternion rot = Quaternion.Euler(0, 0,Time.time * m_afRotationSpeed[i]);
			Matrix4x4 matrixRot2 = Matrix4x4.TRS(Vector3.zero,rot, Vector3.one);
			// Unlike UpdateRotation, the last step translates by Time.time times the pan speed
			// instead of back by the pivot, so the rotated texture also drifts.
			Matrix4x4 matrixTranslate2 = Matrix4x4.TRS(Time.time * m_avTranslationSpeed[i], Quaternion.identity, Vector3.one);
			
			renderer.materials[i].SetMatrix("_Rotation", matrixTranslate2 * matrixRot2 * matrixTranslate1);
		}
	}
}
