using UnityEngine;

/// <summary>
/// The options panel (main menu options and the level's pause menu): sound, music, tap or tilt
/// control, tilt sensibility, calibration, and the life and coin totals. Settings live in
/// OptionController; the control mode, which it does not hold, is kept here under one key.
/// </summary>
public class OptionManager : MonoBehaviour
{
	#region CONSTANTS
	/// <summary>0 -> tap control (the first-time value), 1 -> tilt control.</summary>
	const string mc_sTiltControl = "TiltControl";
	const float mc_fSensibilityStep = 0.1f;
	const string mc_sMenuMusic = "MenuMusic";
	#endregion

	#region SINGLETON
	static OptionManager m_scpInstance;
	static GameObject m_oInstance;

	public static OptionManager Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if( m_oInstance == null )
		{
			m_oInstance = GameObject.Find( "OptionManager" );
			if( m_oInstance == null ) return;
			m_scpInstance = m_oInstance.GetComponent<OptionManager>();
		}
	}
	#endregion

	#region INSPECTOR
	/// <summary>Each "off" image is shown while its setting is off.</summary>
	public sGUIImage m_oSoundOffImage;
	public sGUIImage m_oMusicOffImage;
	/// <summary>Each "selected" image is shown while its control mode is chosen.</summary>
	public sGUIImage m_oTapSelectedImage;
	public sGUIImage m_oTiltSelectedImage;
	/// <summary>The knob moves from the slider's start (0) to its end (1).</summary>
	public Transform m_oSensibilityKnob;
	public Transform m_oSliderStart;
	public Transform m_oSliderEnd;
	public GameObject m_oCalibratePanel;
	public sGUILabel m_oCalibrateLabel;
	public sGUILabel m_oLifeLabel;
	public sGUILabel m_oCoinsLabel;
	#endregion

	#region MEMBERS
	/// <summary>The sensibility shown while dragging; saved on release.</summary>
	float m_fSensibility;
	#endregion

	#region METHODS - PANEL
	public void ShowOptions()
	{
		m_oCalibratePanel.SetActive( false );
		SetSensibility( OptionController.Sensibility );
		UpdateButtons();
		UpdateLifeAndCoins();
	}

	public void HideOptions()
	{
		m_oCalibratePanel.SetActive( false );
	}

	public void UpdateLifeAndCoins()
	{
		m_oLifeLabel.text = "" + PlayerPrefs.GetInt( StoreManager.m_ksTotalLife, 0 );
		m_oCoinsLabel.text = "" + StoreManager.GetCoins();
	}

	/// <summary>
	/// Called after OptionController.ResetSavegame: the control mode goes back to its first-time
	/// value, the buttons show the reset settings and the music follows them.
	/// </summary>
	public void ResetOption()
	{
		PlayerPrefs.SetInt( mc_sTiltControl, 0 );
		PlayerPrefs.Save();
		ShowOptions();
		MusicFollows();
	}
	#endregion

	#region METHODS - BUTTONS
	public void SoundButtonPressed()
	{
		OptionController.SoundOn = !OptionController.SoundOn;
		UpdateButtons();
	}

	public void MusicButtonPressed()
	{
		OptionController.MusicOn = !OptionController.MusicOn;
		MusicFollows();
		UpdateButtons();
	}

	public void TapControlPressed()		{ SetTiltControl( 0 ); }
	public void TitlControlPressed()	{ SetTiltControl( 1 ); }

	public void MinusSensibilityStep()
	{
		SetSensibility( m_fSensibility - mc_fSensibilityStep );
		UpdateSensibility();
	}

	public void PlusSensibilityStep()
	{
		SetSensibility( m_fSensibility + mc_fSensibilityStep );
		UpdateSensibility();
	}

	/// <summary>The sensibility follows the pointer's y along the (upright) slider, as the GUI camera shows it.</summary>
	public void DragSensibility()
	{
		Camera oCam = GameObject.FindWithTag( sBaseComponents.m_ksGUICameraTag ).camera;
		float fStartY = oCam.WorldToScreenPoint( m_oSliderStart.position ).y;
		float fEndY = oCam.WorldToScreenPoint( m_oSliderEnd.position ).y;
		SetSensibility( ( Input.mousePosition.y - fStartY ) / ( fEndY - fStartY ) );
	}

	/// <summary>Saves the sensibility shown (on release of the slider).</summary>
	public void UpdateSensibility()
	{
		OptionController.Sensibility = m_fSensibility;
	}

	public void CalibratePressed()
	{
		m_oCalibratePanel.SetActive( true );
		m_oCalibrateLabel.SetLocText( LocalizedText.eLocalizedText.LT_ADVICE_CALIBRATE );
	}

	/// <summary>The device's present tilt becomes the rest position; the panel closes.</summary>
	public void Calibration()
	{
		OptionController.SetCalibration( Input.acceleration );
		m_oCalibratePanel.SetActive( false );
	}

	public void BackFromCalibrate()
	{
		m_oCalibratePanel.SetActive( false );
	}
	#endregion

	#region METHODS - PRIVATES
	void SetTiltControl( int iTilt )
	{
		PlayerPrefs.SetInt( mc_sTiltControl, iTilt );
		PlayerPrefs.Save();
		UpdateButtons();
	}

	void SetSensibility( float fSensibility )
	{
		m_fSensibility = Mathf.Clamp01( fSensibility );
		m_oSensibilityKnob.position = m_oSliderStart.position + ( m_oSliderEnd.position - m_oSliderStart.position ) * m_fSensibility;
	}

	void UpdateButtons()
	{
		bool bTilt = PlayerPrefs.GetInt( mc_sTiltControl, 0 ) == 1;
		m_oSoundOffImage.gameObject.SetActive( !OptionController.SoundOn );
		m_oMusicOffImage.gameObject.SetActive( !OptionController.MusicOn );
		m_oTapSelectedImage.gameObject.SetActive( !bTilt );
		m_oTiltSelectedImage.gameObject.SetActive( bTilt );
	}

	/// <summary>
	/// In a level the options show only in the pause menu, where the music is paused:
	/// GameControl.PlayInGameMusic reads MusicOn at unpause. In the menu the menu music starts or stops.
	/// </summary>
	void MusicFollows()
	{
		if( GameControl.Instance != null )
			return;
		GameObject oMusic = GameObject.Find( mc_sMenuMusic );
		if( oMusic )
		{
			oMusic.SendMessage( OptionController.MusicOn ? "AudioFader_Play" : "AudioFader_Stop" );
		}
	}
	#endregion
}
