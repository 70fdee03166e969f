using UnityEngine;

/// <summary>
/// A font asset of the sGUI layer, referenced by labels (sGUILabel.cachedFont) and by the Localizer
/// for languages with their own font.
/// </summary>
public class sGUIFont : MonoBehaviour
{
}
