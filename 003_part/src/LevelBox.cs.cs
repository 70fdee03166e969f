using UnityEngine;

/* This class is created to set box images like "lock" or "unlock" by button's name. 
 * This class also has the responsibility of set star images and decide them between on and off. 
 * */
public class LevelBox : MonoBehaviour
{
	public Texture	m_oLockedTexture;
	public sGUIImage[]	m_aoStars;		 
	public Texture	m_oStarOnTexture;	 
	public Texture	m_oStarOffTexture;	 
	
	private sGUIButton	m_oBoxButton;	
	private Texture	m_oMyBoxTexture;			

	// Use this for initialization
	void Start ()
	{
		m_oBoxButton = gameObject.GetComponent<sGUIButton>();
		// The unlocked texture is taken from the button so that SetUnlocked can restore it after
		// SetLocked replaced it. Start must run before either setter.
		m_oMyBoxTexture = m_oBoxButton.BaseTexture;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetUnlocked(int iStarToShow)
	{
		m_oBoxButton.BaseTexture = m_oMyBoxTexture;
		// The collider is re-enabled so the box takes presses again after SetLocked.
		gameObject.collider.enabled = true;
		
		for (int iIndex = 0; iIndex < m_aoStars.Length ; iIndex++)
		{
			m_aoStars[iIndex].gameObject.SetActive(true);
			
			// Stars below iStarToShow are lit, so 2 of 3 lights the first two. A value of zero or
			// less lights none.
			m_aoStars[iIndex].BaseTexture = (iIndex < iStarToShow)?
				m_oStarOnTexture : m_oStarOffTexture;
		}
	}
	
	public void SetLocked()
	{
		m_oBoxButton.BaseTexture = m_oLockedTexture;
		
		//to disable the box button press
		gameObject.collider.enabled = false; 
		
		//To hide stars
		for (int iIndex = 0; iIndex<m_aoStars.Length ; iIndex++)
		{
			m_aoStars[iIndex].gameObject.SetActive(false);
		}
	}
}
