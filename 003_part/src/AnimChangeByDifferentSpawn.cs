using UnityEngine;

/// <summary>
/// Marks the animated dog of the menus; the menus only show and hide its object.
/// </summary>
public class AnimChangeByDifferentSpawn : MonoBehaviour
{
}
