using UnityEngine;

/// <summary>
/// The store's list element of a suit (Suit.SuitElement); no member of it is called.
/// </summary>
public class SuitElement : MonoBehaviour
{
}
