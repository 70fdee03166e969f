using UnityEngine;
using System;

/// <summary>
/// The game's modal dialogs: confirm (OK), question (Yes/No), save-me with its countdown bar,
/// suit share, and the buy-item dialog with its quantity. One dialog is shown at a time, over the
/// background. A button press closes the dialog and then calls the callback once.
/// </summary>
public class Advice : MonoBehaviour
{
	#region ENUMS
	public enum AdviceType { CONFIRM, QUESTION }

	/// <summary>
	/// One positive answer under several names, so every check of OK/Yes/accept sees a press of
	/// OK or Yes.
	/// </summary>
	public enum AdviceDismissedResult { OK = 0, YES = OK, ADR_ACCEPT = OK, NO = 1, ADR_CANCEL = NO }

	/// <summary>Index into m_aoPanels and m_aoPanelLabels.</summary>
	enum ePanel { CONFIRM, QUESTION, SAVE_ME, SHARE, BUY_ITEM }
	#endregion

	#region CONSTANTS
	const int mc_iMinQuantity = 1;
	const int mc_iMaxQuantity = 99;
	#endregion

	#region SINGLETON
	static Advice m_scpInstance;
	static GameObject m_oInstance;

	public static Advice Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if( m_oInstance == null )
		{
			m_oInstance = GameObject.Find( "Advice" );
			if( m_oInstance == null ) return;
			m_scpInstance = m_oInstance.GetComponent<Advice>();
		}
	}
	#endregion

	#region INSPECTOR
	/// <summary>Parent of the background and every panel; shown while a dialog is out.</summary>
	public GameObject m_oAdviceGUI;
	public GameObject m_oBackground;
	/// <summary>Panels in ePanel order: confirm, question, save-me, share, buy-item.</summary>
	public GameObject[] m_aoPanels;
	/// <summary>Text label of each panel, same order.</summary>
	public sGUILabel[] m_aoPanelLabels;
	/// <summary>Save-me countdown bar; full at localScale.x 1, empty at 0.</summary>
	public Transform m_oSaveMeBar;
	public sGUIImage m_oShareImage;
	public sGUILabel m_oBuyItemQuantityLabel;
	#endregion

	#region MEMBERS
	Action<AdviceDismissedResult> m_actCallback;
	bool m_bSaveMeBarRunning = false;
	float m_fSaveMeElapsed = 0f;
	int m_iBuyItemQuantity = mc_iMinQuantity;
	#endregion

	#region PROPERTIES
	public int BuyItemQuantity { get { return m_iBuyItemQuantity; } }
	#endregion

	#region METHODS - SHOW
	public void ShowAdvice( AdviceType eType, LocalizedText.eLocalizedText eText, Action<AdviceDismissedResult> callback )
	{
		ShowAdvice( eType, eText, null, callback );
	}

	/// <summary>sParam replaces [1] in the text.</summary>
	public void ShowAdvice( AdviceType eType, LocalizedText.eLocalizedText eText, string sParam, Action<AdviceDismissedResult> callback )
	{
		Show( eType == AdviceType.CONFIRM ? ePanel.CONFIRM : ePanel.QUESTION, eText, sParam, callback );
	}

	/// <summary>
	/// The save-me panel has its own Save and No buttons, whatever the type. Its bar empties over
	/// GameControl's time for save, until StopSaveMeBarAnim.
	/// </summary>
	public void ShowSaveMeAdvice( AdviceType eType, string sLives, Action<AdviceDismissedResult> callback )
	{
		Show( ePanel.SAVE_ME, LocalizedText.eLocalizedText.LT_ADVICE_SAVE_ME, sLives, callback );
		m_fSaveMeElapsed = 0f;
		m_bSaveMeBarRunning = true;
		SetSaveMeBar( 1f );
	}

	public void StopSaveMeBarAnim()
	{
		m_bSaveMeBarRunning = false;
	}

	public void ShowSharePurchaseAdvice( LocalizedText.eLocalizedText eText, Texture oImage, Action<AdviceDismissedResult> callback )
	{
		Show( ePanel.SHARE, eText, null, callback );
		m_oShareImage.BaseTexture = oImage;
	}

	/// <summary>The quantity starts at 1; the store reads BuyItemQuantity in the callback.</summary>
	public void ShowBuyItemAdvice( LocalizedText.eLocalizedText eText, string sParam, Action<AdviceDismissedResult> callback )
	{
		Show( ePanel.BUY_ITEM, eText, sParam, callback );
		SetQuantity( mc_iMinQuantity );
	}

	/// <summary>Shows the background alone, e.g. between two dialogs.</summary>
	public void ShowBackground()
	{
		m_oAdviceGUI.SetActive( true );
		m_oBackground.SetActive( true );
	}

	/// <summary>Hides every dialog without calling the callback.</summary>
	public void DiscardAdvice()
	{
		m_actCallback = null;
		for( int i = 0; i < m_aoPanels.Length; i++ )
		{
			m_aoPanels[i].SetActive( false );
		}
		m_oBackground.SetActive( false );
		m_oAdviceGUI.SetActive( false );
	}
	#endregion

	#region METHODS - BUTTONS
	public void OkButtonPressed()		{ Dismiss( AdviceDismissedResult.OK ); }
	public void YesButtonPressed()		{ Dismiss( AdviceDismissedResult.YES ); }
	public void NoButtonPressed()		{ Dismiss( AdviceDismissedResult.NO ); }
	/// <summary>The close buttons answer as No.</summary>
	public void CloseAdvice()			{ Dismiss( AdviceDismissedResult.ADR_CANCEL ); }

	public void PlusButtonPressed()		{ SetQuantity( m_iBuyItemQuantity + 1 ); }
	public void MinusButtonPressed()	{ SetQuantity( m_iBuyItemQuantity - 1 ); }
	#endregion

	#region METHODS - PRIVATES
	void Show( ePanel ePanelToShow, LocalizedText.eLocalizedText eText, string sParam, Action<AdviceDismissedResult> callback )
	{
		DiscardAdvice();
		ShowBackground();
		m_actCallback = callback;
		m_aoPanels[(int)ePanelToShow].SetActive( true );
		m_aoPanelLabels[(int)ePanelToShow].SetLocText( eText, sParam );
	}

	/// <summary>The callback is taken before closing, so a callback may open the next dialog.</summary>
	void Dismiss( AdviceDismissedResult eResult )
	{
		Action<AdviceDismissedResult> actCallback = m_actCallback;
		DiscardAdvice();
		if( actCallback != null )
		{
			actCallback( eResult );
		}
	}

	void SetQuantity( int iQuantity )
	{
		m_iBuyItemQuantity = Mathf.Clamp( iQuantity, mc_iMinQuantity, mc_iMaxQuantity );
		m_oBuyItemQuantityLabel.text = "" + m_iBuyItemQuantity;
	}

	void SetSaveMeBar( float fRatio )
	{
		Vector3 vScale = m_oSaveMeBar.localScale;
		vScale.x = fRatio;
		m_oSaveMeBar.localScale = vScale;
	}

	void Update()
	{
		if( m_bSaveMeBarRunning )
		{
			m_fSaveMeElapsed += Time.deltaTime;
			SetSaveMeBar( Mathf.Clamp01( 1f - m_fSaveMeElapsed / GameControl.Instance.GetTimeForSave() ) );
		}
	}
	#endregion
}
