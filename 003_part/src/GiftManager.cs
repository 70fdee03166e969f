/*
 * Gives the player at most one gift per calendar day, chosen at random from the entries for the
 * current gift count in an XML resource. Start reads the saved count from PlayerPrefs and parses
 * that day's gift list. One second later CheckGift shows the box only when the GameSessionGift
 * preference is 1, the saved day or year is earlier than today, and the day has gifts; it then
 * saves today and advances the count. The first click on the box calls OpenGift, which animates it
 * and, after 0.167 s, AfterOpenedGift picks a weighted gift and grants coins or a suit; the next
 * click closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class GiftManager : MonoBehaviour {

    #region classes
    /// <summary>
    /// Filled only by ReadGiftFromXML; m_fRatio holds the XML percentage divided by 100, so
    /// ratio="25" becomes 0.25, and m_iMisc is a coin amount or a suit id depending on m_eType.
    /// </summary>
    [System.Serializable]
    public class GiftInfo
    {
        [System.NonSerialized]
        public ePossibleGifts   m_eType;         // Gift link
        [System.NonSerialized]
        public float            m_fRatio;        // Chance to have it
        [System.NonSerialized]
        public int              m_iMisc;         // More data (coin number or Suit ID)
    }

    public enum ePossibleGifts
    {
        COINS = 0,
        SUIT  = 1,

        COUNT,
    };
    #endregion
	
    #region constants
    /// <summary>
    /// Resources.Load receives the name without its extension, so the asset is looked up as
    /// SheepUp_GiftInfo.
    /// </summary>
    private const string    m_ksGiftXMLName = "SheepUp_GiftInfo.xml";
    /// <summary>
    /// PlayerPrefs key for the number of gift boxes shown so far.
    /// </summary>
    private const string    m_ksGiftGived   = "Gift_Gived";
    /// <summary>
    /// PlayerPrefs key; CheckGift acts only when its stored value is 1 and resets it to 0
    /// afterwards.
    /// </summary>
    private const string    m_ksGiftCheck   = "GameSessionGift";
    private const string    m_ksGiftAnim      = "Ani_GUI_ScaleDown";
    private const string    m_ksGiftIdleAnim  = "Ani_GUI_WorldMenu_Stamp";
    #endregion

    #region vars
    // Singleton GameObject and script access
    private static GiftManager      m_scpInstance  = null;
    /// <summary>
    /// Cached by LookForData on first access through ObjectInstance or Instance.
    /// </summary>
    private static GameObject       m_oInstance    = null;

    public GameObject               m_oGiftGUI;
    public sGUIButton               m_oGiftSelectionButton;
    public sGUILabel                m_oGiftLabel;
    public Texture                  m_oGiftOpenTexture;
    public AnimChangeByDifferentSpawn   m_oAnimatedDog;
    public GameObject               m_oCoinGiftImage;
    public sGUIImage                m_oSuitGiftImage;

    private TimerUtils              m_oTimer;

    /// <summary>
    /// Saved under Gift_Gived; its value at Start is the 0-based index of the XML day whose gifts
    /// are loaded.
    /// </summary>
    private int                     m_iCurrentGiftNumber;  // How many gift he has open
    /// <summary>
    /// Gifts of the loaded day in XML order; SelectDayGift sums their ratios in this order.
    /// </summary>
    private List<GiftInfo>          m_oDayPossibleGift = new List<GiftInfo>();


    private int         m_iSelectedGift;    // Which gift is it ?
    private bool        m_bGiftExistForDay;
    /// <summary>
    /// Switches OpenGift from opening the box to closing the panel.
    /// </summary>
    private bool        m_bGiftAlreadyOpened;
    private bool        m_bGiftForTomorrow;
    private TextAsset   mt_GiftXML;
    #endregion
    
    private GiftManager()
    {
    }

    #region external var
    public static GameObject    ObjectInstance
    {
        get
        {
            LookForData();
            return m_oInstance;
        }
    }
    public static GiftManager   Instance
    {
        get
        {
            LookForData();
            return m_scpInstance;
        }
    }
    #endregion

    #region functions
    /// <summary>
    /// Looks up the scene object named GiftManager once. If no object is found, both statics stay
    /// null and the search repeats on the next access. If the object has no GiftManager script,
    /// m_oInstance stays set, so later accesses return a null Instance without searching again.
    /// </summary>
    private static void     LookForData()
    {
        if (m_oInstance == null)
        {
            m_oInstance = GameObject.Find("GiftManager");
            if (m_oInstance == null)
            {
                Debug.LogError("GiftManager - Cannot Find GiftManager inside the current scene.");
                return;
            }

            m_scpInstance = m_oInstance.GetComponent< GiftManager >();
            if (m_scpInstance == null)
            {
                Debug.LogError("GiftManager - GiftManager has no script attached.");
                return;
            }

            Debug.Log("GiftManager - GiftManager correctly loaded.");        
        }
    }

    // Use this for initialization
    void Start () {
        // The timer is added at runtime; its first use runs CheckGift one second after Start.
        gameObject.AddComponent< TimerUtils >();
        m_oTimer = gameObject.GetComponent< TimerUtils >();
        m_oTimer.Start(1, CheckGift, false);
        m_iCurrentGiftNumber    = PlayerPrefs.GetInt(m_ksGiftGived, 0);
        m_oGiftGUI.SetActive(false);

        mt_GiftXML = (TextAsset)Resources.Load(Path.GetFileNameWithoutExtension(m_ksGiftXMLName));
        // An empty string makes ReadGiftFromXML use the loaded resource text.
        ReadGiftFromXML("", m_iCurrentGiftNumber);
    }

    /// <summary>
    /// Keeps Update from restarting the idle animation until DeactivateGiftIdleAnim clears it three
    /// seconds later.
    /// </summary>
    bool m_bGiftIdleAnim = false;

    void Update()
    {
        // While the gift panel is visible, the stamp animation replays about every three seconds.
        if (m_oGiftGUI.activeInHierarchy && !m_bGiftIdleAnim)
        {
            m_bGiftIdleAnim = true;
            m_oGiftSelectionButton.animation.Play(m_ksGiftIdleAnim);
            m_oTimer.Start(3.0f, DeactivateGiftIdleAnim, false);
        }
    }


    public void             OpenGift()
    {
        Debug.Log("Open giftbox");

        // If he already open it nothing happen
        if (!m_bGiftAlreadyOpened)
        {
            m_bGiftIdleAnim = true;
            m_oTimer.Reset();
            // The scale-down runs on layer 1 above the idle stamp on layer 0, both at full weight,
            // so the two animations play together.
            m_oGiftSelectionButton.animation[m_ksGiftAnim].layer = 1;
            m_oGiftSelectionButton.animation[m_ksGiftAnim].weight = 1.0f;
            m_oGiftSelectionButton.animation.Play(m_ksGiftAnim);

            m_oGiftSelectionButton.animation[m_ksGiftIdleAnim].layer = 0;
            m_oGiftSelectionButton.animation[m_ksGiftIdleAnim].weight = 1.0f;
            m_oGiftSelectionButton.animation.Play(m_ksGiftIdleAnim);

            // The open texture and the reward appear 0.167 s after the click, once the scale-down
            // has had time to play.
            m_oTimer.Start(0.167f, AfterOpenedGift, false);

            // Else if giftbox closed and click -> reopen. Disable alpha panel and display dog
        }
        else
        {
            // A second click, after the gift is granted, hides the panel and shows the dog again.
            m_oGiftGUI.SetActive(false);
            m_oAnimatedDog.gameObject.SetActive(true);
        }
    }

    void        DeactivateGiftIdleAnim()
    {
        m_bGiftIdleAnim = false;
    }

    void        AfterOpenedGift()
    {
        m_oGiftSelectionButton.BaseTexture = m_oGiftOpenTexture;
        SelectDayGift();

        SoundManager.Instance.PlayGiftOpen();
        m_bGiftAlreadyOpened = true;
    }

    /////////////////////// Gift selection managing ///////////////////////

    void        ReadGiftFromXML(string sText, int iDayGift)
    {
        // If sText is empty, read text from XML from the assets folder
        if (sText == string.Empty)
            sText = mt_GiftXML.text;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(sText);

        // Expects day elements with an integer number attribute and gift children that carry type,
        // ratio and either number (coins) or id (suit).
        XmlNodeList nodes = doc.GetElementsByTagName("day");

        m_bGiftExistForDay = false;
        m_bGiftForTomorrow = false;

        // Search which day in txt file corresponding to gift
        foreach (XmlNode node in nodes)
        {
            // iDayGift is 0 indexed, XML is 1 indexed
            if (iDayGift + 1 == int.Parse(node.Attributes["number"].Value))
            {
                // i indexes the entry just appended to m_oDayPossibleGift.
                int             i       = 0;
                float           fRatio  = 0.0f;
                XmlNodeList     nodes2  = node.SelectNodes("gift");

                foreach (XmlNode subNode in nodes2)
                {
                    // Set only when the matching day has at least one gift child.
                    m_bGiftExistForDay = true;
                    m_oDayPossibleGift.Add(new GiftInfo());

                    // A type other than COINS or SUIT leaves the entry as COINS with m_iMisc 0.
                    if (subNode.Attributes["type"].Value == "COINS")
                    {
                        m_oDayPossibleGift[i].m_eType = ePossibleGifts.COINS;
                        m_oDayPossibleGift[i].m_iMisc = int.Parse(subNode.Attributes["number"].Value);
                    }
                    else if (subNode.Attributes["type"].Value == "SUIT")
                    {
                        m_oDayPossibleGift[i].m_eType = ePossibleGifts.SUIT;
                        m_oDayPossibleGift[i].m_iMisc = int.Parse(subNode.Attributes["id"].Value);
                    }

                    // The ratio is parsed with the invariant culture, so "12.5" becomes 0.125
                    // whatever the device locale.
                    m_oDayPossibleGift[i].m_fRatio = float.Parse(subNode.Attributes["ratio"].Value, System.Globalization.CultureInfo.InvariantCulture) / 100.0f;
                    fRatio += m_oDayPossibleGift[i].m_fRatio;
                    i++;
                }
                // SelectDayGift compares the summed ratios with a random value between 0 and 1, so
                // this total is logged for checking.
                Debug.Log("Total ratio gift = " + fRatio);
            }
            // iDayGift is 0 indexed, XML is 1 indexed
            if (iDayGift + 2 == int.Parse(node.Attributes["number"].Value))
            {
                // With a count of 3, day 4 supplies today's gifts and a day 5 element sets this
                // flag.
                m_bGiftForTomorrow = true;
            }
        }
    }

    /////////////////////// Gift GUI ///////////////////////

    void    CheckGift()
    {
        Debug.Log("Check gift");
        int         m_iLastDayPlayed    = PlayerPrefs.GetInt("Gift_LastDay", 0);
        int         m_iLastYearPlayed   = PlayerPrefs.GetInt("Gift_LastYear", 0);
        bool        m_bIsGiftCheck      = PlayerPrefs.GetInt(m_ksGiftCheck, 0) == 1;

        Debug.Log("Data = " + System.DateTime.Now);

        // If it's the first session of the game of the day
        if (m_bIsGiftCheck)
        {
            // Bricolage in ze jungle
            if (m_iLastYearPlayed == 0 ||
                m_iLastDayPlayed <  System.DateTime.Now.DayOfYear ||
                m_iLastYearPlayed < System.DateTime.Now.Year)
            {
                // Reached on first play (saved year 0), on a later day of the same year (saved day
                // 40, today day 41), or in a new year (saved day 360, today day 3 of the next
                // year).
                ShowGiftBox();

                // Register the day and year when gift appear
                PlayerPrefs.SetInt("Gift_LastDay", System.DateTime.Now.DayOfYear);
                PlayerPrefs.SetInt("Gift_LastYear", System.DateTime.Now.Year);

                // Count of gift already gived increase
                m_iCurrentGiftNumber++;
                // The count increases after Start has parsed the XML, so the next session loads
                // the next day's entry.
                PlayerPrefs.SetInt(m_ksGiftGived, m_iCurrentGiftNumber);
                PlayerPrefs.Save();
            }

            // Cleared whether or not a box was shown, so one check happens per flagged session.
            PlayerPrefs.SetInt(m_ksGiftCheck, 0);
        }
    }

    /// <summary>
    /// Reflects whether the XML has a day numbered count + 2, based on the count read at Start.
    /// </summary>
    public bool     WillTomorroHaveAGift()
    {
        return m_bGiftForTomorrow;
    }

    void    ShowGiftBox()
    {
        // A day without gift entries shows nothing, but CheckGift still records the date and
        // advances the count.
        if (m_bGiftExistForDay)
        {
            m_oGiftGUI.SetActive(true);

            m_oGiftLabel.gameObject.SetActive(true);
            SoundManager.Instance.PlayGiftNotify();
            m_oGiftLabel.SetLocText(LocalizedText.eLocalizedText.LT_GIFT_1);

            // Both reward images and the dog stay hidden until AfterOpenedGift chooses the gift.
            m_oCoinGiftImage.SetActive(false);
            m_oSuitGiftImage.gameObject.SetActive(false);
            m_oAnimatedDog.gameObject.SetActive(false);
        }
    }

    void    GiftCoins(int iNumOfCoins)
    {
        m_oGiftLabel.SetLocText(LocalizedText.eLocalizedText.LT_GIFT_2, "" + iNumOfCoins);
        m_oCoinGiftImage.SetActive(true);
        // The coins are credited immediately, not when the panel closes.
        StoreManager.Instance.AddCoins(iNumOfCoins);
    }

    void    SelectDayGift()
    {
        // Select an offers with given offers probabilities
        float  fRandom      = UnityEngine.Random.value;
        // Walks the cumulative ratios. For ratios 0.5, 0.3 and 0.2 with a random value of 0.65,
        // the sums are 0.5 (no match), then 0.8 (match), so index 1 is chosen. If the random value
        // exceeds the total, the index stays 0.
        bool   found        = false;
        float  sum          = 0;
        int    sort         = 0;

        m_iSelectedGift = 0;

        while (sort < m_oDayPossibleGift.Count && !found)
        {
            sum += m_oDayPossibleGift[sort].m_fRatio;
            if (fRandom <= sum)
            {
                m_iSelectedGift = sort;
                found = true;
            }
            sort++;
        }


        // Manage gift type
        // Coin
        if (m_oDayPossibleGift[m_iSelectedGift].m_eType == ePossibleGifts.COINS)
        {
            GiftCoins(m_oDayPossibleGift[m_iSelectedGift].m_iMisc);
            Flurry.Instance.LogEvent("Gift box coins");
        }
        // Suit
        else if (m_oDayPossibleGift[m_iSelectedGift].m_eType == ePossibleGifts.SUIT)
        {
            if (!StoreManager.Instance.IsSuiteBuyed(m_oDayPossibleGift[m_iSelectedGift].m_iMisc))
            {
                m_oGiftLabel.SetLocText(LocalizedText.eLocalizedText.LT_GIFT_3);
                m_oSuitGiftImage.gameObject.SetActive(true);
                m_oSuitGiftImage.BaseTexture = StoreManager.Instance.GetSuitIcon(m_oDayPossibleGift[m_iSelectedGift].m_iMisc);
                // Marks the suit as owned, so the same gift on a later day falls into the 200-coin
                // branch.
                StoreManager.Instance.SetSuitBuyed(m_oDayPossibleGift[m_iSelectedGift].m_iMisc);
                // The event name carries the list index of the gift, not the suit id.
                Flurry.Instance.LogEvent("Gift box suit " + m_iSelectedGift);
            }
            // If gift suit but already have it, 200 coins as bonus
            else
            {
                GiftCoins(200);
                Flurry.Instance.LogEvent("Gift box coins");
            }
        }
    }
    #endregion
}
