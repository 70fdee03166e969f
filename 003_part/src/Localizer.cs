/*
 * Loads a localization XML resource into text records keyed by entry name and then by language,
 * and serves the text, font size and line spacing for the current language, falling back to
 * English when an entry lacks it. The static accessors find a scene object named "Localizer", take
 * its component and run setup once, and Start also runs setup and keeps the object across scene
 * loads. Setup loads the XML, then picks the language saved in PlayerPrefs, else the system
 * language if it is listed, else English, and saves that choice. Changing language raises
 * OnLanguageChanged and saves the new choice.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Localizer : MonoBehaviour 
{
	public delegate void LanguageChangedEvent();
	/// <summary>
	/// Raised by ChangeLanguage before the new language is written to PlayerPrefs.
	/// </summary>
	public event LanguageChangedEvent OnLanguageChanged;

	#region Variables

	/// <summary>
	/// Only the name without its extension is passed to Resources.Load, so the asset is looked up
	/// as "LocalizationText".
	/// </summary>
	private const string m_ksLocalizationXMLName 	=  "LocalizationText.xml";
	/// <summary>
	/// Fallback key for entries lacking the current language; an entry with neither key makes the
	/// getters throw KeyNotFoundException.
	/// </summary>
	private const string m_ksDefaultLanguage 		= "English";
	private const string m_ksTextEnumFile			= "/Common/Scripts/Utils/";
	private const string m_ksTextEnumClass			= "LocalizedText";
	private const string m_ksKorean					= "Korean";
	private const string m_ksJapan					= "Japanese";


	[HideInInspector]
	[SerializeField]
	public Dictionary<string, Dictionary<string,TextEntry>> m_dicEntry = new Dictionary<string, Dictionary<string,TextEntry>>();
	[HideInInspector]
	[SerializeField]
	public List<string> m_oTextEntry = new List<string>();


	/// <summary>
	/// Cached by LookForData and cleared by ResetStatisticVar-style reset in ResetStaticVar, after
	/// which the next access searches the scene again.
	/// </summary>
	private static Localizer m_scpInstance 			= null;
	private static GameObject m_oInstance 			= null;
	
	private TextAsset m_oLocText 					= null;
	private string m_sCurrentLanguage 				= string.Empty;
	/// <summary>
	/// Position of m_sCurrentLanguage in m_oLanguages, or -1 when it is not listed.
	/// </summary>
	private int m_iCurrentLanguage 					= 0;


	[SerializeField]
	[HideInInspector]
	public List<string> m_oLanguages = new List<string>();
	[HideInInspector]
	[SerializeField]
	public List<string> m_oLanguagesName = new List<string>();

	
	/// <summary>
	/// Both LookForData and Start call SetupLoc, so this flag makes the XML load and language
	/// choice happen once per instance.
	/// </summary>
	private bool m_bSetupDone = false;

	
	public sGUIFont m_oKorean 						= null;
	public sGUIFont m_oJapan 						= null;

	#endregion

	#region Construct and destruct

	private Localizer( ) {}

	public static GameObject ObjectInstance
	{
		get
		{
			LookForData();
			return m_oInstance;
		}
	}
	
	public static Localizer Instance
	{
		get
		{
			LookForData();
			return m_scpInstance;
		}
	}

	public static void ResetStaticVar()
	{
		m_scpInstance = null;
		m_oInstance = null;
	}

	/// <summary>
	/// Searches only while no object is cached; once an object is found it is kept even if it has
	/// no Localizer component, so later accesses return null without searching again.
	/// </summary>
	private static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("Localizer");
			if(m_oInstance == null)
				return;
			m_scpInstance = m_oInstance.GetComponent( "Localizer" ) as Localizer;
			if (m_scpInstance == null)
				Debug.LogError("Localizer - Localizer has no script attached.");
			else
			{
				Debug.Log("Localizer - Localizer correctly loaded.");
				// Setting up here lets callers read text through Instance before the object's own
				// Start has run.
				m_scpInstance.SetupLoc();
			}
		}
	}

	#endregion

	#region MonoBehaviour

	void Start()
	{
		DontDestroyOnLoad(gameObject);	

		SetupLoc();
	}

	void Update () 
	{
	}

	#endregion

	#region Setup

	private void SetupLoc()
	{
		if (m_bSetupDone == true)
			return;
		
		m_bSetupDone = true;
		LoadXML();
		
		m_sCurrentLanguage = PlayerPrefs.GetString("CurrentLanguage", string.Empty);
		if(m_sCurrentLanguage == string.Empty)
		{
			m_sCurrentLanguage = Application.systemLanguage.ToString();
			// The enum name, such as "Japanese", is used only if it exactly matches a language
			// name attribute in the XML.
			if(m_oLanguages.IndexOf(m_sCurrentLanguage) == -1)
				m_sCurrentLanguage = m_ksDefaultLanguage;
			
			PlayerPrefs.SetString("CurrentLanguage", m_sCurrentLanguage);
			PlayerPrefs.Save();
		}

		m_iCurrentLanguage = m_oLanguages.IndexOf(m_sCurrentLanguage);
		Debug.Log("Current Language = " + m_sCurrentLanguage);
	}

	private void ReadTextFromXML( string sText )
	{
		XmlDocument xmlDoc = new XmlDocument();
		// Malformed XML throws here, before any list is cleared.
		xmlDoc.LoadXml( sText );
		
		m_oLanguages.Clear();
		m_oLanguagesName.Clear();
		XmlNodeList oLanguages = xmlDoc.GetElementsByTagName( "language" );
		foreach( XmlNode oLang in oLanguages)
		{
			m_oLanguages.Add( oLang.Attributes["name"].Value );
			m_oLanguagesName.Add( oLang.InnerText );
		}
		
		XmlNodeList oNodeList	= xmlDoc.GetElementsByTagName("text");
		m_oTextEntry.Clear();
		m_dicEntry.Clear();
		foreach(XmlNode oXmlNode in oNodeList)
		{
			string sEntry		= oXmlNode.Attributes["name"].Value;
			// A repeated text name makes Dictionary.Add throw, leaving the tables partly filled.
			m_dicEntry.Add( sEntry, new Dictionary<string, Localizer.TextEntry>() );
			m_oTextEntry.Add( sEntry );
			
			// Only direct lang children are read; each must carry name, fontSize and lineSpacing
			// attributes.
			XmlNodeList oLangNodeList	= oXmlNode.SelectNodes("lang");
			foreach(XmlNode oXmlLangNode in oLangNodeList)
			{
				TextEntry oEntry = new TextEntry();
				oEntry.m_sText = oXmlLangNode.InnerText;
				// Invariant culture keeps "1.5" parsing the same on devices whose locale uses a
				// decimal comma.
				oEntry.m_fFontSize = float.Parse( oXmlLangNode.Attributes["fontSize"].Value, System.Globalization.CultureInfo.InvariantCulture );
				oEntry.m_iLineSpacing = int.Parse( oXmlLangNode.Attributes["lineSpacing"].Value );
				m_dicEntry[sEntry].Add( oXmlLangNode.Attributes["name"].Value, oEntry);
			}
		}
	}

	/// <summary>
	/// Rewrites the current language to PlayerPrefs without raising OnLanguageChanged.
	/// </summary>
	public void ResetSave()
	{
		PlayerPrefs.SetString("CurrentLanguage", m_sCurrentLanguage);
		PlayerPrefs.Save();
	}

	#endregion

	#region Font Size And LineSpacing

	/// <summary>
	/// Returns 0 for an unknown entry, otherwise the current language's size or the English one.
	/// </summary>
	public float GetFontSizeForText(string sEntryID )
	{
		if( m_dicEntry.ContainsKey( sEntryID ) == false)
			return 0f;
		if( m_dicEntry[sEntryID].ContainsKey( m_sCurrentLanguage ) == true)
			return  m_dicEntry[sEntryID][m_sCurrentLanguage].m_fFontSize;
		return m_dicEntry[sEntryID][m_ksDefaultLanguage].m_fFontSize; 
	}

	public int GetLineSpacingForText(string sEntryID )
	{
		if( m_dicEntry.ContainsKey( sEntryID ) == false)
			return 0;
		if( m_dicEntry[sEntryID].ContainsKey( m_sCurrentLanguage ) == true)
			return  m_dicEntry[sEntryID][m_sCurrentLanguage].m_iLineSpacing;
		return m_dicEntry[sEntryID][m_ksDefaultLanguage].m_iLineSpacing; 
	}

	#endregion

	#region Font for texture with text

	/// <summary>
	/// Returns a font only for Korean or Japanese; any other language gets null.
	/// </summary>
	public sGUIFont GetFont()
	{
		switch( m_sCurrentLanguage )
		{
		case m_ksKorean:
			return m_oKorean;
		case m_ksJapan:
			return m_oJapan;
		}
		return null;
	}

	#endregion
	
	#region Get Text

	public string GetText(string sEntryID, out float fFontSize, out int iLineSpacing)
	{
		if( m_dicEntry.ContainsKey( sEntryID ) == false)
		{
			fFontSize = 0f;
			iLineSpacing = 0;
			return string.Empty;
		}
		if( m_dicEntry[sEntryID].ContainsKey( m_sCurrentLanguage ) == true)
		{
			fFontSize = m_dicEntry[sEntryID][m_sCurrentLanguage].m_fFontSize;
			iLineSpacing = m_dicEntry[sEntryID][m_sCurrentLanguage].m_iLineSpacing;
			return m_dicEntry[sEntryID][m_sCurrentLanguage].m_sText;
		}
		fFontSize = m_dicEntry[sEntryID][m_ksDefaultLanguage].m_fFontSize;
		iLineSpacing = m_dicEntry[sEntryID][m_ksDefaultLanguage].m_iLineSpacing;
		return m_dicEntry[sEntryID][m_ksDefaultLanguage].m_sText;
	}

	public string GetText(int iEntryID, out float fFontSize, out int iLineSpacing)
	{
		// Outside play mode the XML is reread on every call, so edits to the resource show up in
		// the editor.
		if(Application.isPlaying == false)
		{
			LoadXML();
		}
		// Only the upper bound is checked; a negative id throws.
		if( iEntryID < m_oTextEntry.Count )
		{
			fFontSize	= GetFontSizeForText( m_oTextEntry[iEntryID] );
			iLineSpacing	= GetLineSpacingForText( m_oTextEntry[iEntryID] );
			return GetText( m_oTextEntry[iEntryID], out fFontSize, out iLineSpacing);
		}
		fFontSize = 0f;
		iLineSpacing = 0;
		return string.Empty;
	}

	public string GetText(int iEntryID)
	{
		float fFontSize;
		int iLineSpacing;
		return GetText( iEntryID, out fFontSize, out iLineSpacing);
	}
	public string GetText(string sEntryID)
	{
		float fFontSize;
		int iLineSpacing;
		return GetText( sEntryID, out fFontSize, out iLineSpacing);
	}

	public void GoToNextLanguage()
	{
		// Wraps to the first language: with three languages, index 2 becomes 0, and -1 also
		// becomes 0.
		m_iCurrentLanguage = ( m_iCurrentLanguage + 1 ) % m_oLanguages.Count;
		m_sCurrentLanguage = m_oLanguages[m_iCurrentLanguage];
		ChangeLanguage();
	}

	public string GetCurrentLanguageName()
	{
		return m_oLanguagesName[m_iCurrentLanguage];
	}

	public string GetCurrentLanguage()
	{
		return m_sCurrentLanguage;
	}

	public void ChangeLanguage()
	{
		if( OnLanguageChanged != null)
			OnLanguageChanged();

		PlayerPrefs.SetString("CurrentLanguage", m_sCurrentLanguage);
		PlayerPrefs.Save();
	}

	#endregion

	#region Interaction

	/// <summary>
	/// Maps an integer id back to its entry name, or empty when the id is past the end.
	/// </summary>
	public string GetLocalizedStringID( int iStringIndex)
	{
		if( iStringIndex < m_oTextEntry.Count)
			return m_oTextEntry[iStringIndex];
		return string.Empty;
	}

	#endregion


	#region Utilities

	private void LoadXML()
	{
		m_oLocText = (TextAsset) Resources.Load( System.IO.Path.GetFileNameWithoutExtension(m_ksLocalizationXMLName) );
		
		ReadTextFromXML( m_oLocText.text );
	}

	/// <summary>
	/// One language's version of an entry.
	/// </summary>
	public struct TextEntry
	{
		public string m_sText;
		public float m_fFontSize;
		public int m_iLineSpacing;
	}

	#endregion

}
