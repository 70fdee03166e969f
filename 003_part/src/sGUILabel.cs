using UnityEngine;

/// <summary>
/// A text element of the sGUI layer. The text is either set as it is (text) or taken from the
/// Localizer (SetLocText); a localized text follows Localizer.OnLanguageChanged and shows the new
/// language.
/// </summary>
public class sGUILabel : sBaseComponents
{
	#region VARIABLES
	/// <summary>The font the text is drawn with.</summary>
	public sGUIFont cachedFont = null;

	[SerializeField]
	private string m_sText = string.Empty;

	/// <summary>Localizer entry shown; null while the label shows a plain text.</summary>
	private string m_sLocEntry = null;
	/// <summary>Replaces "[1]" in the localized text; null for none.</summary>
	private string m_sLocParam = null;
	/// <summary>The Localizer this label listens to; null until a localized text is set.</summary>
	private Localizer m_oLocalizer = null;
	#endregion

	#region PROPERTIES
	/// <summary>
	/// The text shown. Setting it makes the label a plain text, no longer localized.
	/// </summary>
	public string text
	{
		get { return m_sText; }
		set
		{
			m_sLocEntry = null;
			m_sText = value;
		}
	}
	#endregion

	#region METHODS - LOCALIZATION
	public void SetLocText(LocalizedText.eLocalizedText eText)
	{
		SetLocText(eText, null);
	}

	/// <summary>
	/// Shows the text with sParam in place of "[1]", e.g. a coin count.
	/// </summary>
	public void SetLocText(LocalizedText.eLocalizedText eText, string sParam)
	{
		ShowLocText(Localizer.Instance.GetLocalizedStringID((int)eText), sParam);
	}

	public void SetLocText(string sEntryId)
	{
		ShowLocText(sEntryId, null);
	}

	private void ShowLocText(string sEntryId, string sParam)
	{
		m_sLocEntry = sEntryId;
		m_sLocParam = sParam;
		m_oLocalizer = Localizer.Instance;
		// Removing first keeps a label that is set again from listening twice.
		m_oLocalizer.OnLanguageChanged -= LanguageChanged;
		m_oLocalizer.OnLanguageChanged += LanguageChanged;
		LanguageChanged();
	}

	/// <summary>
	/// Reads the entry again in the current language.
	/// </summary>
	private void LanguageChanged()
	{
		if (m_sLocEntry == null)
			return;

		string sText = m_oLocalizer.GetText(m_sLocEntry);
		if (m_sLocParam != null)
			sText = sText.Replace("[1]", m_sLocParam);
		m_sText = sText;
	}

	/// <summary>
	/// The Localizer outlives the scene, so a destroyed label stops listening.
	/// </summary>
	void OnDestroy()
	{
		if (m_oLocalizer != null)
			m_oLocalizer.OnLanguageChanged -= LanguageChanged;
	}
	#endregion
}
