using UnityEngine;

/// <summary>
/// All the parameters for a Suit
/// </summary>
[System.Serializable]
public class Suit {

	/// <summary>The texture of the suit.</summary>
	public Texture m_oSuiteTexture;

	// The suit mini icon
	public Texture m_oSuiteIconTexture;

	// Cost of the suit in coins
	private int m_iCoinCost = 0;

	/// <summary>
	/// Only the two public textures are serialized. Cost, element and object start as 0 or null and
	/// must be assigned in code.
	/// </summary>
	private SuitElement m_oSuitElement;

	private GameObject m_oSuitObject;


	public Suit() {

	}

	/// <summary>
	/// Gets or sets the cost the in coins.
	/// </summary>
	/// <value>The cost the in coins.</value>
	public int CoinCost{
		get { return m_iCoinCost; }
		set { m_iCoinCost = value; }
	}

	/// <summary>
	/// Gets or sets the suit element.
	/// </summary>
	/// <value>The suit element.</value>
	public SuitElement SuitElement{
		get { return m_oSuitElement; }
		set { m_oSuitElement = value; }
	}

	/// <summary>
	/// Gets or sets the suit object.
	/// </summary>
	/// <value>The suit object.</value>
	public GameObject SuitObject{
		get { return m_oSuitObject; }
		set { m_oSuitObject = value; }
	}
}
