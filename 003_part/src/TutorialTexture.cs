/*
 * Sets this renderer's main texture to the assigned tutorial texture, or to a Resources texture
 * named after it plus the language prefix. At start, language 0 or disabled localization keeps the
 * assigned texture. A language switch reloads only when localization is on, using
 * OptionController's current prefix rather than the passed index.
 */
using UnityEngine;

public class TutorialTexture : MonoBehaviour 
{
	[SerializeField] protected Texture m_txrTutorialTexture;
	[SerializeField] protected bool m_bUseLocalization;
	// Use this for initialization
	void Start () 
	{
		int iLang 		= OptionController.Language;
		string sLangPref = OptionController.LanguagePrefix;
		string sTextName = m_txrTutorialTexture.name;
		
		if(iLang != 0 && m_bUseLocalization)
		{
			renderer.material.mainTexture = Resources.Load(sTextName + sLangPref) as Texture;
		}
		else
		{
			renderer.material.mainTexture = m_txrTutorialTexture;
		}
	}
	
	
	private void TextureLocalizer_SwitchToLang(int iLang)
	{
		string sLangPref = OptionController.LanguagePrefix;
		string sTextName = m_txrTutorialTexture.name;
		
		if(m_bUseLocalization)
		{
			renderer.material.mainTexture = Resources.Load(sTextName + sLangPref) as Texture;
		}
	}
}
