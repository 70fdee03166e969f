using UnityEngine;

/* in store LifePackElement are created trasnaparent of UI_ImageElement_LifePack, but they need to be organized within a given list. 
 * So after switching parent with SetupChildrenParent, the parent has to be changed as well, including info like num of lifes to give, 
 * number of coins like cost and description
 * */

public class LifePackElement : MonoBehaviour {
	
	public sGUILabel	m_oNumOfLifeLabel;
	public sGUILabel	m_oCoinsCostLabel;
	public sGUILabel	m_oDescriptionLabel;
	
	private int			m_iPackIndex;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Three lives show as "x 3". sDescription is passed to SetLocText, not shown as raw text. The
	/// index is kept for GetPackIndex.
	/// </summary>
	public void SetupLifepack(int iNumOfLifes, int iCoinsCost, int iPackIndex, string sDescription)
	{
		m_oNumOfLifeLabel.text = "x " + iNumOfLifes;
		m_oCoinsCostLabel.text = "" + iCoinsCost;
		m_oDescriptionLabel.SetLocText(sDescription);
		
		m_iPackIndex = iPackIndex;
	}
	
	public int GetPackIndex()
	{
		return m_iPackIndex;
	}
	
	/// <summary>
	/// The fonts are taken from the store's life-pack prefab. The three labels then become siblings
	/// of this element, and setting transform.parent keeps their world positions. After this they
	/// no longer move with this element.
	/// </summary>
	public void SetupChildrenParent()
	{
		m_oNumOfLifeLabel.cachedFont = StoreManager.Instance.m_oLifepackElement_Prefab.GetComponent<LifePackElement>().m_oNumOfLifeLabel.cachedFont;
		
		m_oCoinsCostLabel.cachedFont = StoreManager.Instance.m_oLifepackElement_Prefab.GetComponent<LifePackElement>().m_oCoinsCostLabel.cachedFont;
		
		m_oDescriptionLabel.cachedFont = StoreManager.Instance.m_oLifepackElement_Prefab.GetComponent<LifePackElement>().m_oDescriptionLabel.cachedFont;
	
		m_oNumOfLifeLabel.transform.parent = transform.parent; 
		m_oCoinsCostLabel.transform.parent = transform.parent; 
		m_oDescriptionLabel.transform.parent = transform.parent; 
		
	}
	
}
